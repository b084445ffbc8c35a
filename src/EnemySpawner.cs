/*
 * Spawns the members of a Formation one at a time. SetCurrentFormation picks a random lane offset
 * and calls startWave, and then Update calls SpawnEnemy whenever the next member's time offset has
 * passed, until amountSpawned reaches AmountToSpawn. Each spawn reserves room in NewGameManager's
 * enemy count before asking the EnemyInstantiator in the chosen lane, and gives that room back if
 * the pool has nothing free. Members of type "Random", or with randomLevel set, draw from weighted
 * tables built from the four difficulty-range arrays. lastEnemy holds the latest spawn, so other
 * code can query or stun it while it is still spawning.
 */
using UnityEngine;
using System;
using System.Collections;



public class EnemySpawner : MonoBehaviour 
{

	/// <summary>
	/// Indexed by lane, the final value of randomSpawnLocation. Splitters use behemothSpawnArray
	/// instead, with the lane clamped to 1–4.
	/// </summary>
	public EnemyInstantiator[] SpawnArray;
	public EnemyInstantiator[] behemothSpawnArray;

	private ArrayList enemyList;
	private ArrayList[] enemyListAtLevel;

	[NonSerialized]
	public GameObject spawnUnit;
	[NonSerialized]
	public float spawnRate;
	[NonSerialized]
	public float AmountToSpawn;
	[NonSerialized]
	public bool isSpawning;
			
	[NonSerialized]
	public int amountSpawned;

	/// <summary>
	/// Row j is the inclusive [first, last] formation difficulty at which level j+1 of that type
	/// may appear. For example, Grunt level 1 appears at difficulties 1 to 7.
	/// </summary>
	private int[][] gruntDifficultyLevels = { new int[]{1,7}, new int[]{6,13}, new int[]{10,17}, new int[]{16,21} };
	private int[][] dodgerDifficultyLevels = { new int[]{3,8}, new int[]{7,14}, new int[]{11,18}, new int[]{16,21} };
	private int[][] behemothDifficultyLevels = { new int[]{6,8}, new int[]{8,14}, new int[]{12,19}, new int[]{16,21} };
	private int[][] splitterDifficultyLevels = { new int[]{6,11}, new int[]{9,14}, new int[]{12,16}, new int[]{16,21} };
	private float nextEnemyTime;

	private int randomSpawnLocation;

	private Formation currentFormation;
	private int currentIndex;

	private WaveMember nextEnemy;

	/// <summary>
	/// Added to every member's lane for the whole formation, so the pattern keeps its shape while
	/// shifting sideways.
	/// </summary>
	private int formationOffset;

	private EnemyStatus lastEnemy;

	/// <summary>
	/// Set by SetCurrentFormationIndex so the next SetCurrentFormation resumes at currentIndex
	/// instead of restarting at 0.
	/// </summary>
	private bool dontRestart;


	void Awake()
	{
		CreateEnemyLists();
	}

	// Update is called once per frame
	void Update () 
	{
		if( isSpawning )
		{
			// SpawnEnemy can return without spawning, for example when the lane is taken or the
			// field is full. The same member is then retried every frame.
			if( ( amountSpawned <= AmountToSpawn ) && ( Time.time > nextEnemyTime ) )
			{
				SpawnEnemy();
			}

			if( amountSpawned >= AmountToSpawn )
			{
				stopWave();
			}
		}
	}

	public void startWave()
	{
		// Counts only the members from currentIndex onward, so a resumed formation spawns just the
		// rest, while amountSpawned restarts at 0.
		AmountToSpawn = currentFormation.enemyList.Length - currentIndex;
		isSpawning = true;
		nextEnemy = currentFormation.enemyList[currentIndex];
		amountSpawned = 0;
		nextEnemyTime = Time.time + currentFormation.enemyList[currentIndex].spawnTimeOffset;
	}

	public void stopWave()
	{
		isSpawning = false;
		spawnUnit = null;
	}

	private void CreateEnemyLists()
	{
		// Builds one weighted list of "Type level" strings per difficulty 1–21. Each level in
		// range is added (difficulty − rangeStart + 1) times. At difficulty 7, Grunt 1 is added 7
		// times, Grunt 2 twice, and Dodger 1 five times. Only Grunt, Dodger and Behemoth entries
		// are added.
		enemyListAtLevel = new ArrayList[21];

		for( int i = 0; i < 21; ++i )
		{
			enemyListAtLevel[i] = new ArrayList();

			for( int j = 0; j < 4; ++j )
			{
				if( ( gruntDifficultyLevels[j][0] <= i + 1 ) && ( gruntDifficultyLevels[j][1] >= i + 1 ) )
				{
					int differenceValue = ( i + 1 ) - ( gruntDifficultyLevels[j][0] );
					for( int k = 0; k <= differenceValue; ++k )
					{
						enemyListAtLevel[i].Add( "Grunt " + ( j + 1 ) );
					}
				}

				if( ( dodgerDifficultyLevels[j][0] <= i + 1 ) && ( dodgerDifficultyLevels[j][1] >= i + 1 ) )
				{
					int differenceValue = ( i + 1 ) - ( dodgerDifficultyLevels[j][0] );
					
					for( int k = 0; k <= differenceValue; ++k )
					{
						enemyListAtLevel[i].Add( "Dodger " + ( j + 1 ) );
					}
				}

				if( ( behemothDifficultyLevels[j][0] <= i + 1 ) && ( behemothDifficultyLevels[j][1] >= i + 1 ) )
				{
					int differenceValue = ( i + 1 ) - ( behemothDifficultyLevels[j][0] );
					
					for( int k = 0; k <= differenceValue; ++k )
					{
						enemyListAtLevel[i].Add( "Behemoth " + ( j + 1 ) );
					}
				}
			}
		}
	}

	private string SelectRandomEnemyType( int formationDifficulty )
	{
		// formationDifficulty must be 1–21 to index the lists. An empty list yields "Grunt 1".
		int size = enemyListAtLevel[formationDifficulty - 1].Count;
		if( size > 0 )
		{
			int randomValue = UnityEngine.Random.Range( 0, size );

			return (string)enemyListAtLevel[formationDifficulty - 1][randomValue];
		}
		else
		{
			return "Grunt 1";
		}
	}

	private int SelectRandomEnemyLevel( int formationDifficulty, string enemyType )
	{
		// Level 1 is always used while the same formation repeats.
		if( NewGameManager.instance.repeatSameFormation )
		{
			return 1;
		}

		enemyList = new ArrayList();

		if( enemyType == "Grunt" )
		{
			for( int i = 0; i < 4; ++i )
			{
				if( ( gruntDifficultyLevels[i][0] <= formationDifficulty ) && ( gruntDifficultyLevels[i][1] >= formationDifficulty ) )
				{
					// Uses the same weighting as CreateEnemyLists. At difficulty 7, Grunt yields
					// seven 1s and two 2s, so level 1 has a 7/9 chance. No matching range gives 4,
					// and an unknown type gives 0.
					int differenceValue = formationDifficulty - ( gruntDifficultyLevels[i][0] );
					
					for( int j = 0; j <= differenceValue; ++j )
					{
						enemyList.Add( i + 1 );
					}
				}
			}

			if( enemyList.Count <= 0 )
			{
				return 4;
			}
			else
			{
				int randomValue = UnityEngine.Random.Range( 0, enemyList.Count );
				return (int)enemyList[randomValue];
			}
		}
		else if( enemyType == "Dodger" )
		{
			for( int i = 0; i < 4; ++i )
			{
				if( ( dodgerDifficultyLevels[i][0] <= formationDifficulty ) && ( dodgerDifficultyLevels[i][1] >= formationDifficulty ) )
				{
					int differenceValue = formationDifficulty - ( dodgerDifficultyLevels[i][0] );
					
					for( int j = 0; j <= differenceValue; ++j )
					{
						enemyList.Add( i + 1 );
					}
				}
			}
			
			if( enemyList.Count <= 0 )
			{
				return 4;
			}
			else
			{
				int randomValue = UnityEngine.Random.Range( 0, enemyList.Count );
				return (int)enemyList[randomValue];
			}
		}
		else if( enemyType == "Behemoth" )
		{	
			for( int i = 0; i < 4; ++i )
			{
				if( ( behemothDifficultyLevels[i][0] <= formationDifficulty ) && ( behemothDifficultyLevels[i][1] >= formationDifficulty ) )
				{
					int differenceValue = formationDifficulty - ( behemothDifficultyLevels[i][0] );
					
					for( int j = 0; j <= differenceValue; ++j )
					{
						enemyList.Add( i + 1 );
					}
				}
			}
			
			if( enemyList.Count <= 0 )
			{
				return 4;
			}
			else
			{
				int randomValue = UnityEngine.Random.Range( 0, enemyList.Count );
				return (int)enemyList[randomValue];
			}
		}
		else if( enemyType == "Splitter" )
		{			
			for( int i = 0; i < 4; ++i )
			{
				if( ( splitterDifficultyLevels[i][0] <= formationDifficulty ) && ( splitterDifficultyLevels[i][1] >= formationDifficulty ) )
				{
					int differenceValue = formationDifficulty - ( splitterDifficultyLevels[i][0] );
					
					for( int j = 0; j <= differenceValue; ++j )
					{
						enemyList.Add( i + 1 );
					}
				}
			}
			
			if( enemyList.Count <= 0 )
			{
				return 4;
			}
			else
			{
				int randomValue = UnityEngine.Random.Range( 0, enemyList.Count );
				return (int)enemyList[randomValue];
			}
		}

		return 0;
	}

	public void SetCurrentFormation( Formation setTo )
	{
		currentFormation = setTo;
		// dontRestart applies to a single call and is cleared right after.
		if( !dontRestart )
		{
			currentIndex = 0;
		}
		dontRestart = false;

		// Random.Range with ints excludes its maximum, so the + 1 includes positionOffsetRange. A
		// range of 2 gives an offset of 0, 1 or 2.
		formationOffset = UnityEngine.Random.Range( 0, currentFormation.positionOffsetRange + 1 );
		startWave();
	}
	
	/// <summary>
	/// Check if there is an enemy at or coming to the location
	/// </summary>
	public bool IsEnemySpawningInLane( int lane )
	{
		// True only while the latest enemy is active, in this lane and not yet done spawning.
		if( ( lastEnemy ) && ( lastEnemy.gameObject.activeInHierarchy ) && ( lastEnemy.GetLane() == lane ) && ( !lastEnemy.GetSpawned() ) )
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Stun an enemy that spawning so he can't move until the time is up
	/// </summary>
	public void StunSpawningEnemy( float stunTime )
	{
		if( ( lastEnemy ) && ( lastEnemy.gameObject.activeInHierarchy ) )
		{
			lastEnemy.StunEnemy( stunTime );
		}
	}
	
	public int GetLastEnemyLane()
	{
		if( ( lastEnemy ) && ( !lastEnemy.GetSpawned() ) )
		{
			return lastEnemy.GetLane();
		}
		// -1 means there is no enemy, or the latest one has finished spawning.
		return -1;
	}
	
	public GameObject GetLastEnemy()
	{
		if( lastEnemy )
		{
			return lastEnemy.gameObject;
		}
		return null;
	}

	private void SpawnEnemy()
	{
		// The + 1 makes maxLocation inclusive. With min 1, max 3 and offset 1, lanes 2–4 result.
		randomSpawnLocation = UnityEngine.Random.Range( nextEnemy.minLocation, nextEnemy.maxLocation + 1 );

		randomSpawnLocation += formationOffset;

		// An occupied lane returns without advancing, so the same member retries next frame.
		if( NewGameManager.instance.IsEnemyAtLocation( randomSpawnLocation, 0 ) )
		{
			return;
		}

		// Blocks a new spawn only while the previous enemy is still spawning in this same lane.
		if( ( !lastEnemy ) || ( !lastEnemy.gameObject.activeInHierarchy ) || ( lastEnemy.GetLane() != randomSpawnLocation ) || ( lastEnemy.GetSpawned() ) )
		{
			string enemyType = nextEnemy.enemyType;
			int enemyLevel = nextEnemy.level;

			bool added;
			// A Splitter also needs the next lane clear and counts as two enemies on the field.
			if( enemyType == "Splitter" )
			{
				if( NewGameManager.instance.IsEnemyAtLocation( randomSpawnLocation + 1, 0 ) )
				{
					added = false;
				}
				else
				{
					added = NewGameManager.instance.SetNumEnemiesOnField( NewGameManager.instance.GetNumEnemiesOnField() + 2 );
				}
			}
			else
			{
				added = NewGameManager.instance.SetNumEnemiesOnField( NewGameManager.instance.GetNumEnemiesOnField() + 1 );
			
				if( added && enemyType == "Dodger" )
				{
					NewGameManager.instance.IncreaseNumberOfDodgers( 1 );
				}
				else if( added && enemyType == "Behemoth" )
				{
					NewGameManager.instance.IncreaseNumberOfBehemoths( 1 );
				}
			}

			// A refused count means nothing spawns and currentIndex is unchanged.
			if( !added )
			{
				return;
			}

			// The real type is known only after the roll. For that reason, the Dodger and Behemoth
			// counters are raised here and not above. A choice such as "Dodger 3" splits at the
			// space into type "Dodger" and level 3.
			if( enemyType == "Random" )
			{
				string randomEnemyChoice = SelectRandomEnemyType( currentFormation.difficultyValue );
				int index = randomEnemyChoice.IndexOf(" ");
				enemyType = randomEnemyChoice.Substring( 0, index );
				enemyLevel = Convert.ToInt32(randomEnemyChoice.Substring( index + 1, ( randomEnemyChoice.Length - 1 ) - index ) );

				if( enemyType == "Dodger" )
				{
					NewGameManager.instance.IncreaseNumberOfDodgers( 1 );
				}
				else if( enemyType == "Behemoth" )
				{
					NewGameManager.instance.IncreaseNumberOfBehemoths( 1 );
				}

				lastEnemy = SpawnArray[randomSpawnLocation].instantiateEnemy( enemyType, enemyLevel, randomSpawnLocation );
			}
			else
			{
				if( nextEnemy.randomLevel )
				{
					enemyLevel = SelectRandomEnemyLevel( currentFormation.difficultyValue, enemyType );
				}

				if( enemyType == "Splitter" )
				{
					// Lanes of 5 or more become 4 and lane 0 becomes 1 before the Splitter is
					// taken from behemothSpawnArray.
					if( randomSpawnLocation >= 5 )
					{
						randomSpawnLocation = 4;
					}
					else if( randomSpawnLocation == 0 )
					{
						randomSpawnLocation = 1;
					}

					lastEnemy = behemothSpawnArray[randomSpawnLocation].instantiateEnemy( enemyType, enemyLevel, randomSpawnLocation );
				}
				else
				{
					lastEnemy = SpawnArray[randomSpawnLocation].instantiateEnemy( enemyType, enemyLevel, randomSpawnLocation );
				}
			}

			// Every pooled enemy of this type is in use: what was counted above is given back, and
			// the same member is tried again next frame.
			if( !lastEnemy )
			{
				NewGameManager.instance.SetNumEnemiesOnField( NewGameManager.instance.GetNumEnemiesOnField() - ( enemyType == "Splitter" ? 2 : 1 ) );
				NewGameManager.instance.IncreaseNumberOfDodgers( enemyType == "Dodger" ? -1 : 0 );
				NewGameManager.instance.IncreaseNumberOfBehemoths( enemyType == "Behemoth" ? -1 : 0 );
				return;
			}
			
			amountSpawned++;

			// After the last member no index advance happens, and Update then stops the wave. A
			// zero time offset spawns the next member in the same frame by recursion.
			if( amountSpawned < AmountToSpawn )
			{
				currentIndex++;

				nextEnemy = currentFormation.enemyList[currentIndex];

				if( currentFormation.enemyList[currentIndex].spawnTimeOffset == 0 )
				{
					SpawnEnemy();
				}
				else
				{
					nextEnemyTime = Time.time + currentFormation.enemyList[currentIndex].spawnTimeOffset;
				}
			}
		}
	}

	/// <summary>
	/// Paired with SetCurrentFormationIndex, this saves a position that can later be resumed.
	/// </summary>
	public int GetCurrentFormationIndex()
	{
		return currentIndex;
	}

	/// <summary>
	/// Takes effect only if called before SetCurrentFormation, which consumes dontRestart.
	/// </summary>
	public void SetCurrentFormationIndex( int setTo )
	{
		currentIndex = setTo;
		dontRestart = true;
	}
}
