/*
 * A pooled shotgun pellet that a tracker moves in steps. As it moves it keeps its row and lane on
 * a fixed grid up to date. It tests for hits with a swept check along z and an x radius, and Reset
 * hands it back to the pool.
 */
using UnityEngine;

public class NewShotgunBullet : NewBullet
{
	private ShotgunBulletTracker trackingScript;
	
	protected float[] rowPositions;
	protected float[] lanePositions;
	protected int row;
	protected Vector3 lastPos;
	
	void Start()
	{
		// Rows run from z 1.8 down in 0.5 steps to -1.7. Row 7 is the nearest row and row 0 the
		// farthest.
		rowPositions = new float[8];
		rowPositions[0] = 1.8f;
		for(int i=1; i<8; i++)
		{
			rowPositions[i] = rowPositions[i-1] - 0.5f;
		}
		
		// Lane centers are 0.5 apart, from -1.75 for lane 0 to 1.25 for lane 6.
		lanePositions = new float[7];
		lanePositions[0] = -1.75f;
		lanePositions[1] = -1.25f;
		lanePositions[2] = -0.75f;
		lanePositions[3] = -0.25f;
		lanePositions[4] = 0.25f;
		lanePositions[5] = 0.75f;
		lanePositions[6] = 1.25f;
	}
	
	void OnEnable()
	{
		killTime = Time.time + life;
		hitTarget = false;
		enemyToHit = -1;
		// Each new shot starts in the nearest row.
		row = 7;
	}
	
	void FixedUpdate ()
	{
	}
	
	public void MoveForward(float steps)
	{
		transform.Translate(Vector3.forward * steps);
		if(row > 0)
		{
			if(transform.position.z >= rowPositions[row-1])
			{
				row--;
			}
		}
		
		// A lane changes once x is within 0.25 of the next lane's center. For example, lane 3
		// becomes 2 at x <= -0.5. The return allows only one lane change per step.
		if(lane > 0)
		{
			if(transform.position.x <= lanePositions[lane-1] + 0.25)
			{
				lane--;
				return;
			}
		}
		if(lane < 6)
		{
			if(transform.position.x >= lanePositions[lane+1] - 0.25)
			{
				lane++;
			}
		}
	}
	
	public bool CheckCollisionWithEnemy(GameObject enemy)
	{
		float radius = 0.2f;
		
		EnemyStatus enemyScript = enemy.GetComponent<EnemyStatus>();
		
		Vector3 currentPos = transform.position;
		Vector3 enemyPos = enemy.transform.position;
		
		
		// The hit counts if the enemy's z lies between the last recorded z and the current z plus
		// the radius, and x is within 0.2.
		if((lastPos.z <= enemyPos.z) && (currentPos.z + radius >= enemyPos.z))
		{
			if((currentPos.x >= enemyPos.x && (currentPos.x - radius <= enemyPos.x)) ||
				(currentPos.x <= enemyPos.x && (currentPos.x + radius >= enemyPos.x)))
			{
				ApplyDamage(enemyScript);
				ScoreManager.instance.incrementHits();
				trackingScript.SetBulletResult(true);
				Reset();
				return true;
			}
		}
		return false;
	}
	
	public void SetTrackingScript(ShotgunBulletTracker setTo)
	{
		trackingScript = setTo;
	}
	
	public override void Reset()
	{
		gameObject.SetActive(false);
		// Parks the inactive pellet off to the side, offset by its index, and marks its slot free.
		transform.position = new Vector3(5f + index*0.5f,0f,0f);
		amtToMove = 0f;
		killTime = 0f;
		BulletManager.instance.SetShotgunBulletsAvaialable(index, true);
	}
	
	public override void SetLane(int setTo)
	{
		// Lanes outside 0 to 6 are ignored and the current lane is kept.
		if(setTo >= 0 && setTo <= 6)
		{
			lane = setTo;
		}
	}
	
	public void ReportResult(bool result)
	{
		trackingScript.SetBulletResult(result);
	}
	
	public void SetLastPos(Vector3 setTo)
	{
		lastPos = new Vector3(setTo.x, setTo.y, setTo.z);
	}
}
