/*
 * Spawned for each shot and filled through its setters with copies of the pellets, the chosen
 * enemies, their distances, the destinations, the timing and the damage. Until endWait passes,
 * FixedUpdate advances every active pellet. After that it returns the pellets to the pool, damages
 * each chosen enemy by its distance, updates the hit or miss counters and destroys itself.
 */
using UnityEngine;

public class ShotgunBulletTracker : MonoBehaviour
{
	private int numBullets = 0;
	private int numResponses = 0;
	private bool hitDetected = false;
	
	protected GameObject[] shotgunBulletObject;//game object of each bullet
	protected Vector3[] shoutgunBulletDestination;//destination for each bullet
	protected GameObject[] enemyList;//enemy to find the first enemy for each bullet
	protected int[] enemyDistance;//distance of each enemy from bullet
	protected Vector3 bulletStartPos;
	protected float endWait = -1.0f;
	protected float waitLength = 0.5f;
	protected int bulletDamage = 2;

	protected float[] distanceMultiplier;
	
	void FixedUpdate()
	{
		// An endWait of -1 means no shot is set, so nothing happens until SetEndWait supplies a
		// time.
		if(endWait > -1.0f)
		{
			if(Time.time >= endWait)
			{
				// Any pellet still in flight goes back to the pool.
				for(int i=0; i<numBullets; i++)
				{
					if(shotgunBulletObject[i].activeInHierarchy)
					{
                        NewShotgunBullet shotgunBulletScript = shotgunBulletObject[i].GetComponent<NewShotgunBullet>();
                        shotgunBulletScript.Reset();
					}
				}

				int numEnemiesHit = 0;
				for(int i=0; i<enemyList.Length; i++)
				{
					if(enemyList[i] != null)
					{
						numEnemiesHit++;
						
						EnemyStatus enemyScript = enemyList[i].GetComponent<EnemyStatus>();
						// Damage example: 6 pellets at damage 2 give 12. At distance 2 with
						// distanceMultiplier[1] = 0.45, 12 × 0.45 = 5.4, which the cast truncates
						// to 5. Distances outside 1 to 4 deal no damage.
						int totalDamage = numBullets*bulletDamage;
						if(enemyDistance[i] == 1)
						{
							enemyScript.TakeDamage( (int)(totalDamage * distanceMultiplier[0]) );
						}
						else if(enemyDistance[i] == 2)
						{
							enemyScript.TakeDamage( (int)(totalDamage * distanceMultiplier[1]) );
						}
						else if(enemyDistance[i] == 3)
						{
							enemyScript.TakeDamage( (int)(totalDamage * distanceMultiplier[2]) );
						}
						else if(enemyDistance[i] == 4)
						{
							enemyScript.TakeDamage( (int)(totalDamage * distanceMultiplier[3]) );
						}
					}
					// The slot is cleared so the enemy cannot be damaged twice.
					enemyList[i] = null;
				}
				// Each enemy struck adds one hit and clears the miss streak. If none was struck,
				// the combo is reset and one miss is counted.
				if(numEnemiesHit > 0)
				{
					for(int i=0; i< numEnemiesHit; i++)
					{
						ScoreManager.instance.incrementHits();
					}

                    NewGameManager.instance.ZeroMisses();
				}
				else
				{
					ScoreManager.instance.ResetComboLevels();
                    NewGameManager.instance.IncrementMisses();
				}
				// The timer is reset before self-destruction so no later step can run the
				// resolution again.
				endWait = -1.0f;
				Destroy(this.gameObject);
			}
			else//wait for bullets to arive
			{
				for(int i=0; i<numBullets; i++)
				{
					if(shotgunBulletObject[i].activeInHierarchy)
					{
						// The total distance is split over floor(waitLength / deltaTime + 1)
						// steps. For 1.5 units, 0.5 s and 0.02 s steps, that is 26 steps of about
						// 0.058. Inside FixedUpdate, Time.deltaTime is the fixed step.
						float moveAmount = (shoutgunBulletDestination[i].z - bulletStartPos.z)/((float)System.Math.Floor((waitLength/Time.deltaTime + 1)));
						shotgunBulletObject[i].GetComponent<NewShotgunBullet>().MoveForward(moveAmount);
					}
				}
			}
		}
	}
	
	public void SetBulletObjects(GameObject[] setTo)
	{
		// The array is copied, so later changes to the caller's array do not reach the tracker.
		// The GameObject references inside it are shared.
		shotgunBulletObject = new GameObject[setTo.Length];
		for(int i=0; i<setTo.Length; i++)
		{
			shotgunBulletObject[i] = setTo[i];
		}
	}
	
	public void SetEnemyList(GameObject[] setTo)
	{
		enemyList = new GameObject[setTo.Length];
		for(int i=0; i<setTo.Length; i++)
		{
			enemyList[i] = setTo[i];
		}
	}
	
	public void SetEnemyDistance(int[] setTo)
	{
		enemyDistance = new int[setTo.Length];
		for(int i=0; i<setTo.Length; i++)
		{
			enemyDistance[i] = setTo[i];
		}
	}
	
	public void SetBulletDestination(Vector3[] setTo)
	{
		shoutgunBulletDestination = new Vector3[setTo.Length];
		for(int i=0; i<setTo.Length; i++)
		{
			shoutgunBulletDestination[i] = setTo[i];
		}
	}
	
	public void SetStartPos(Vector3 setTo)
	{
		bulletStartPos = setTo;
	}
	
	public void SetEndWait(float setTo)
	{
		endWait = setTo;
	}
	
	public void SetWaitLength(float setTo)
	{
		waitLength = setTo;
	}
	
	public void SetBulletDamage(int setTo)
	{
		bulletDamage = setTo;
	}
	
	public void SetDistanceMultiplier(float[] setTo)
	{
		// Exactly four entries are copied, so the source array needs at least four.
		distanceMultiplier = new float[4];
		for(int i=0; i<4; i++)
		{
			distanceMultiplier[i] = setTo[i];
		}
	}
	
	public void SetNumBullets(int setTo)
	{
		// Zero or negative counts are ignored and the previous count is kept, which starts at 0.
		if(setTo > 0)
		{
			numBullets = setTo;
		}
	}
	
	public void SetBulletResult(bool response)
	{
		numResponses++;
		if(response)
		{
			hitDetected = true;
		}
	}
}
