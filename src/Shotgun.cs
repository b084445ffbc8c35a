using UnityEngine;

/// <summary>
/// Fans numBullets pellets across spread degrees; which enemies are hit is decided at fire time and
/// damage is applied by the tracker.
/// </summary>
public class Shotgun : Weapon
{
    public int numBullets = 6;//number of bullets that are fired from a trigger pull
    public float spread = 50;//angle of the outermost bullets from dead center
	public GameObject tracker;//bullet tracking object
	public float[] distanceMultiplier;
	
	protected GameObject[] shotgunBulletObject;//game object of each bullet
	protected Vector3[] shoutgunBulletDestination;//destination for each bullet
	protected GameObject[] enemyList;//enemy to find the first enemy for each bullet
	protected int[] enemyDistance;//distance of each enemy from bullet


	public override void Fire ()
	{
		if (Time.time > reload)
		{	
			//animate player
			playerScript.GetComponent<PlayerStatus>().PlayFire();
			
			//tell the game the user fired the gun
			NewGameManager.instance.SetBulletFired(true);
			
			//reset the reload
			reload = Time.time + reloadTime;
			
			//gun sound
			if (fireSound)
			{
				MusicManager.instance.PlaySoundClip(fireSound, fireSoundVolume);
			}
			
			//flash and bullet if requested
			if (muzzleFlash[0] != null)
			{
				Instantiate(muzzleFlash[0], new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z + 0.37f), Quaternion.identity);
			}
			
			//release the bullets
			shotgunBulletObject = new GameObject[numBullets];
			shoutgunBulletDestination = new Vector3[numBullets];
			for(int i=0; i < numBullets; i++)
			{	
				endWait = Time.time + waitLength;
				
				bulletStartPos = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z + 0.37f);
				
				// Needs numBullets of at least 2, since 1 divides by zero; with 6 pellets and 50
				// degrees the gap is 20, giving angles -50, -30, -10, 10, 30, 50.
				float minAngle = spread * 2 / (numBullets - 1);
				float rotY = (spread * -1) + (minAngle * i);
				
				//rotate each bullet
				Quaternion rotation = Quaternion.identity;
				rotation.eulerAngles = new Vector3(0,rotY, 0);
				
				//get bullet to be set to active
				shoutgunBulletDestination[i] = bulletStartPos + Vector3.forward *1.5f;
				// Each pellet is taken from the shared pool and set active before its lane and
				// start point are assigned.
				shotgunBulletObject[i] = BulletManager.instance.GetNextAvaialableShotgunBullet();
				shotgunBulletObject[i].transform.position = bulletStartPos;
				shotgunBulletObject[i].transform.rotation = rotation;
				shotgunBulletObject[i].SetActive(true);
				
				NewShotgunBullet bulletScript = shotgunBulletObject[i].GetComponent<NewShotgunBullet>();
				bulletScript.SetLane(playerScript.GetComponent<PlayerStatus>().GetCurrentLane());
				bulletScript.SetLastPos(bulletStartPos);
			}
			
			int bulletLane = playerScript.GetComponent<PlayerStatus>().GetCurrentLane();
			
			// Index 0 is the left lane, 1 the player's lane and 2 the right lane; distances 1 to 4
			// pick the damage multiplier.
			enemyList = new GameObject[3];//first elememtn is the lane to the left, second is k current lane, third is to the right of player
			enemyDistance = new int[3];
			bool directEnemyFound = false;
			
			GameObject closestEnemy = NewGameManager.instance.GetFirstEnemyInLaneAndShotgunRange(bulletLane, true, true);
			if(closestEnemy != null)
			{
				Vector3 enemyPos = closestEnemy.transform.position;
				// An enemy at z -1.0 or closer counts as point blank, gets distance 1 and skips
				// the side lanes.
				if(enemyPos.z <= -1.0f)
				{
					EnemyStatus enemyScript = closestEnemy.GetComponent<EnemyStatus>();
					
					if(enemyScript != null)
					{
						enemyScript.SetWillBeHit(true, 1);//this enemy will be hit by bullet
						enemyList[0] = null;
						enemyList[1] = closestEnemy;
						enemyList[2] = null;
						enemyDistance[1] = 1;
						directEnemyFound = true;
					}
				}
				else
				{
					IsValidEnemy(closestEnemy, enemyPos, 1);
				}
			}
			else
			{
				enemyList[1] = null;
			}
			
			//see if enemies in two lanes
			if(!directEnemyFound)
			{
				if(bulletLane > 0)
				{
					closestEnemy = NewGameManager.instance.GetFirstEnemyInLaneAndShotgunRange(bulletLane - 1, true, true);
					if(closestEnemy != null)
					{
						IsValidEnemy(closestEnemy, closestEnemy.transform.position, 0);
					}
					else
					{
						enemyList[0] = null;
					}
				}
				if(bulletLane < 6)
				{
					closestEnemy = NewGameManager.instance.GetFirstEnemyInLaneAndShotgunRange(bulletLane + 1, true, true);
					if(closestEnemy != null)
					{
						IsValidEnemy(closestEnemy, closestEnemy.transform.position, 2);
					}
					else
					{
						enemyList[2] = null;
					}
				}
			}
			
			
			// Pellets travel to the farthest chosen enemy, one step short; 0.5 per step, so
			// distance 4 gives 1.5 units.
			int totalToMove = 0;
			
			for(int i=0; i <enemyDistance.Length; i++)
			{
				if(enemyDistance[i] > totalToMove)
				{
					totalToMove = enemyDistance[i];
				}
			}
			
			// With no target pellets travel 3 steps, 1.5 units.
			if(totalToMove == 0)
			{
				//shots that will miss will go through players 
				totalToMove = 3;
			}
			else
			{
				totalToMove--;
			}
			
			float scale = 0.5f;
			for(int i=0; i < numBullets; i++)
			{	
				shoutgunBulletDestination[i] = bulletStartPos + Vector3.forward * (scale*totalToMove);
			}
			
			// A new tracker per shot receives copies of these arrays, so the next shot can reuse
			// the fields.
			GameObject trackingObject = (GameObject)Instantiate(tracker, transform.position, Quaternion.identity);
			
			ShotgunBulletTracker trackingScript = trackingObject.GetComponent<ShotgunBulletTracker>();
			trackingScript.SetBulletObjects(shotgunBulletObject);
			trackingScript.SetEnemyList(enemyList);
			trackingScript.SetEnemyDistance(enemyDistance);
			trackingScript.SetBulletDestination(shoutgunBulletDestination);
			trackingScript.SetStartPos(bulletStartPos);
			trackingScript.SetEndWait(endWait);
			trackingScript.SetWaitLength(waitLength);
			trackingScript.SetBulletDamage(bulletDamage);
			trackingScript.SetNumBullets(numBullets);
			trackingScript.SetDistanceMultiplier(distanceMultiplier);
		}
	}
	
	/// <summary>
	/// Maps enemy z to a distance class: up to -0.5 is 2, up to 0 is 3, up to 0.5 is 4; farther
	/// enemies are left out.
	/// </summary>
	protected void IsValidEnemy(GameObject enemy, Vector3 enemyPos, int enemyIndex)
	{
		EnemyStatus enemyScript = enemy.GetComponent<EnemyStatus>();
		
		if(enemyPos.z <= -0.5f)
		{
			if(enemyScript != null)
			{
				enemyScript.SetWillBeHit(true, 1);//this enemy will be hit by bullet
				enemyList[enemyIndex] = enemy;
				enemyDistance[enemyIndex] = 2;
			}
		}
		else if(enemyPos.z <= 0.0f)
		{
			if(enemyScript != null)
			{
				enemyScript.SetWillBeHit(true, 1);//this enemy will be hit by bullet
				enemyList[enemyIndex] = enemy;
				enemyDistance[enemyIndex] = 3;
			}
		}
		else if(enemyPos.z <= 0.5f)
		{
			if(enemyScript != null)
			{
				enemyScript.SetWillBeHit(true, 1);//this enemy will be hit by bullet
				enemyList[enemyIndex] = enemy;
				enemyDistance[enemyIndex] = 4;
			}
		}
		else
		{
			enemyList[enemyIndex] = null;
		}
	}
}
