/*
 * A projectile that moves forward until its lifetime ends and damages objects tagged Enemy on
 * trigger contact. It moves either by one force push in Awake or by a fixed step in every
 * FixedUpdate. OnTriggerEnter and DestroyBullet set hitTarget. Update reads it at expiry and
 * resets the score combo only for a bullet that never hit an enemy or pickup. Bullets tagged
 * Piercing survive their hits and expire by time.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
	private const float BULLET_SPEED_MULTIPLIER = 40;
	private const float RAY_DISTANCE = 0.1f;
	
	public enum MovementTypes{RigidBody,TransformPosition}
	public MovementTypes movementType = MovementTypes.TransformPosition;
	public float speed = 2.0f;
	public float life = 2.0f;
	public int damage = 5;
	public float bounceStrength = 20f;
	
	[System.NonSerialized ()] public bool hitTarget = false;
	[System.NonSerialized ()] public bool burningBullet = false;
	
	private float killTime;
	private Ray ray;
	private Rigidbody rigidBody;
	private float amtToMove;
	
	
	
	void Awake()
	{
		// The expiry time is fixed once here, so changing life later has no effect; Awake at time
		// 10 with life 2 destroys the bullet in the first Update at or after 12.
		killTime = Time.time + life;
		// A bullet using RigidBody movement must have a Rigidbody.
		rigidBody = GetComponent<Rigidbody>();
		
		// for rigid body movement
		if(movementType == MovementTypes.RigidBody)
		{
			// The push is applied once, along world forward rather than the bullet's own facing;
			// speed 2 gives a force of 80.
			rigidBody.AddForce((Vector3.forward * speed) * BULLET_SPEED_MULTIPLIER);
		}
	}
	
	
	
	void Update()
	{
		if(killTime <= Time.time)
		{
			// A bullet that expires without a hit breaks the player's combo.
			if(!hitTarget){
				ScoreManager.instance.ResetComboLevels();	
			}
			Destroy(this.gameObject);
		}
	}
	
	
    void FixedUpdate()
	{
		if(movementType == MovementTypes.TransformPosition)
		{
			MoveBullet();
		}
	}
	
	
    void MoveBullet()
	{
		// Translate works in local space, so the bullet follows the yaw Gun gave it; speed 2 with
		// a 0.02 fixed step moves it 0.04 units per step.
		amtToMove = speed * Time.fixedDeltaTime;
        transform.Translate(Vector3.forward * amtToMove);
	}
	
	
	void CheckRaycastCollision()
	{
		Vector3 smallestHitPoint = transform.position;
		RaycastHit hit;
		
        if (Physics.Linecast(smallestHitPoint, transform.position, out hit))
        {
			if(hit.collider.tag == "Enemy")
			{
				Debug.Log("I hit: "+hit.collider.name);
				ApplyDamage(hit.collider.gameObject);
				ScoreManager.instance.incrementHits();
				if(hit.collider.GetComponent<EnemyBehaviour>().BouncesBack)
				{
					BounceBackTarget(hit.collider.gameObject);
				}
				if(tag!="Piercing"){
					Destroy(this.gameObject);	
				}
			}
        }
	}
	
	void ApplyDamage(GameObject target)
	{
		Status stat = target.GetComponent<Status>();
		if(stat.HitEffect != null)
        {
            Instantiate(stat.HitEffect, transform.position, stat.HitEffect.transform.rotation);
        }
		// Hit points can go below zero; Status removes the object on its next Update once they are
		// at or below zero.
		stat.HitPoints -= damage;
	}
	
	
    /// <summary>
    /// Enemy targets must carry Status and EnemyBehaviour, and a burning bullet must carry a
    /// burningBullet component.
    /// </summary>
    void OnTriggerEnter(Collider collided)
	{
		if(collided.tag == "Enemy")
		{
			hitTarget = true;
			ApplyDamage(collided.gameObject);
			ScoreManager.instance.incrementHits();
			if(this.burningBullet){
				GetComponent<burningBullet>().BurnEnemy(collided.gameObject);
			}
			if(collided.GetComponent<EnemyBehaviour>().BouncesBack)
			{
				BounceBackTarget(collided.gameObject);
			}
			// Damage, the hit count, the burn and the knock-back all happen before the bullet may
			// be removed here.
			DestroyBullet();
		}
		else if(collided.tag == "DropItem")
		{
			hitTarget = true;
			// Pickups are activated without removing the bullet.
			collided.GetComponent<ClickableItem>().ActivatePowerUp();
			
		}
	}
	
	
	void BounceBackTarget(GameObject target)
	{
		// The push uses the target's own forward axis scaled by one frame's deltaTime; strength 20
		// at 0.016 s moves it 0.32 units.
		target.transform.Translate(Vector3.forward *bounceStrength*Time.deltaTime);
	}
	
	
	void DestroyBullet()
	{
		if(tag != "Piercing"){
			Destroy(this.gameObject);
		}
		else{
			// A piercing bullet stays alive, and marking the hit stops its expiry from resetting
			// the combo.
			hitTarget = true;
		}
	}
}
