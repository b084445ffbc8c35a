/*
 * Floats a text mesh upward at speed units per second while fading its material alpha from 1 to 0
 * over life seconds, then destroys the object.
 */
using UnityEngine;

[RequireComponent(typeof(TextMesh))]
public class AnimScore : MonoBehaviour
{
	public float speed;
	public float life;
	
	private Transform lookAt;
	
	private float killTime;
	private float birthTime;
	
	
	void Start()
	{
		transform.Rotate(Vector3.up);
		birthTime = Time.time;
		killTime = Time.time + life;
	}
	
	// Update is called once per frame
	void Update()
	{
		if(Time.time <= killTime)
		{
			transform.Translate(Vector3.up * speed * Time.deltaTime);
			// Alpha falls linearly with age; with life 2, a one-second-old score has alpha 0.5.
			float alpha=Mathf.Lerp(1f,0f,(Time.time-birthTime)/life);
			renderer.material.SetColor("_Color", new Color(renderer.material.color.r,renderer.material.color.g,renderer.material.color.b,alpha));
		}
		else
		{
			Destroy(gameObject);
		}
	}
}
