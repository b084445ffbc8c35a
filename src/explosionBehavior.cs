using UnityEngine;

// Public class that governs how the explosion functions when
// spawned by the player.
public class explosionBehavior : MonoBehaviour {

	// We need to know how long to keep the explosion alive for
	private float killTime;
	
	// How fast should the sphere grow?
	public float speed = 2.0f;
	public int Damage = 50;

	// How long to keep the explosion alive?
	public float life = 2.0f;

	// Measure and set up our killtime
	void Awake () {
		// Lifetime is fixed here; changing life afterwards has no effect.
		killTime = Time.time + life;
	}
	
	// Check if it is time to get rid of the
	// explosion. 
	void Update () {
		if(killTime <= Time.time)
		{
			Destroy(gameObject);
		}
		else
		{
			float move = speed * Time.deltaTime;
			// Linear growth: speed 2 over life 2 adds 4 to each axis.
			transform.localScale += new Vector3( move, move, move);
		}
	}

	// If our sphere trigger finds an enemy or a house, damage it
	void OnTriggerEnter(Collider collided)
	{	
		if(collided.tag == "Enemy" || collided.tag == "House")
		{
			Debug.Log("I hit: " + collided.tag);
			
			//make the enemy take the damage of the ability
			Status collidedStatus = collided.GetComponent<Status>();
			// Hits once per entry; Enemy or House objects must carry Status.
			collidedStatus.HitPoints -= Damage;
		}
	}
}
