using UnityEngine;

/// <summary>
/// Short-lived visual bolt that flies forward and removes itself after life seconds.
/// </summary>
public class RaygunBullet : MonoBehaviour
{
	protected float killTime;
	
	public float speed = 15;//speed of the bullet
	public float life = 0.2f;
	
	void Start()
	{
		//set lifespan of the bullet
		killTime = Time.time + life;
	}
	
	void Update()
	{
		//destroy bullet is time has elapsed
		if (killTime <= Time.time)
		{
			//if this time elapses, then the bullet hit nothing and the player missed
			Destroy(this.gameObject);
		}
	}
	
	void FixedUpdate()
	{
		//calculate the distance to move
		float moveAmount = speed * Time.fixedDeltaTime ;
		
		//move the bullet forward
		transform.Translate(Vector3.forward * moveAmount);	
	}
}
