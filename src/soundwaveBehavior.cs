using UnityEngine;

// Public class that governs how the soundwave functions when
// spawned by the player.
public class soundwaveBehavior : MonoBehaviour {

	// We need to know how long to keep the soundwave alive for
	private float killTime;
	
	// How fast should the sphere expand?
	public float speed = 2.0f;
	public float WavePower = 50.0f;

	// How long to keep the wave alive?
	public float life = 2.0f;

	// Measure and set up our killtime
	void Awake () {
		killTime = Time.time + life;
	}
	
	// Check if it is time to get rid of the
	// wave. 
	void Update () {
		if(killTime <= Time.time)
		{
			Destroy(gameObject);
		}
		else
		{
			float move = speed * Time.deltaTime;
			transform.localScale += new Vector3( move, move, move);
		}
	}

	// If our sphere trigger finds an enemy, push it along its forward axis
	void OnTriggerEnter(Collider collided)
	{	
		if(collided.tag == "Enemy")
		{
			// One push on entry, along the enemy's own forward axis, scaled by one frame;
			// WavePower 50 at 60 fps moves about 0.83 units.
			collided.transform.Translate(Vector3.forward * WavePower * Time.deltaTime);
		}
	}
}
