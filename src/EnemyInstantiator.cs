using UnityEngine;


public class EnemyInstantiator : MonoBehaviour 
{
	public EnemyInstantiator()
	{
	}

	/// <summary>
	/// Any type other than Behemoth, Dodger or Splitter is taken from the grunt pool. The pooled
	/// object is moved to this spawner's position before it is activated. Returns null when every
	/// pooled object of that type is in use.
	/// </summary>
	public EnemyStatus instantiateEnemy( string enemyType, int level, int lane )
	{
		GameObject objectToSpawn;
		if( enemyType == "Behemoth" )
		{
			objectToSpawn = EnemyManager.instance.GetNextAvaialableBehemoth();
		}
		else if( enemyType == "Dodger" )
		{
			objectToSpawn = EnemyManager.instance.GetNextAvaialableDodger();
		}
		else if( enemyType == "Splitter" )
		{
			objectToSpawn = EnemyManager.instance.GetNextAvaialableSplitter();
		}
		else
		{
			objectToSpawn = EnemyManager.instance.GetNextAvaialableGrunt();
		}

		if( objectToSpawn == null )
		{
			return null;
		}

		objectToSpawn.transform.position = transform.position;
		objectToSpawn.SetActive( true );

		EnemyStatus status = objectToSpawn.GetComponent<EnemyStatus>();
		status.SetLane( lane );
		status.SetLevel( level );
		status.AttachBeamInGlow();

		return status;
	}
}
