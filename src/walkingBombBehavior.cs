using UnityEngine;


public class walkingBombBehavior : MonoBehaviour {

	// The explosion sphere, for killing enemies.
	public GameObject explosionSphere; 
	
	// The speed of the bomb
	public float speed = 2.0f;
	
	public LayerMask attackLayer;
	
	private Status myStatus;
	
	void Awake()
	{
		myStatus = GetComponent<Status>();
	}
	
	// Move the Walking Bomb about
	void Update () {
		
		float move = speed * Time.deltaTime;
		// Walks along its own facing at speed units per second.
		gameObject.transform.Translate(Vector3.forward * move);
		
	}

	void OnTriggerEnter(Collider collided)
	{
		//make sure that the ability is not the enemy
		if(tag != "Enemy" && collided.gameObject.layer != 10)
		{
			//change hitpoints to 0 to kill it
			myStatus.HitPoints = 0;
			
			Instantiate(explosionSphere, transform.position, Quaternion.identity);
		}
	}
}
