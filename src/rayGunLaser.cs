using UnityEngine;

public class rayGunLaser : MonoBehaviour
{
	public float chargeTime = 5;//charge time for the laser sight

	/// <summary>
	/// Sets the line on or off
	/// </summary>
	/// <param name='setTo'>
	/// True to set the line on, false to turn off the line
	/// </param>
	public void EnableLine(bool setTo)
	{
		//set the active of the renderer
		renderer.enabled = setTo;
		if(setTo)//if setting to true, set the physics of the line
		{
			//store renderer
			LineRenderer line = GetComponent<LineRenderer>();
			
			//set the position of the first marker at the gun
			Vector3 pos = new Vector3(transform.position.x, 0.52f, -1.6f);
			line.SetPosition(0,pos);
			
			//far position
			pos = new Vector3(transform.position.x, 0.52f, 2.5f);
			line.SetPosition(1,pos);
		}
	}
}
