using UnityEngine;

public class EnemyStatus : MonoBehaviour
{
	public int hitPoints = 10;													// the health total of this enemy unit
	public int pointsWorth = 5;													// the score worth of this unit when killed
	public int[] hitPointsPerLevel;												// health total per level from 1 to max
	public int[] pointsWorthPerLevel;											// points worth per level from 1 to max
	public int[] attackStrengthPerLevel;										// attack strength per level from 1 to max
	public int attackStrength = 5;												// how much damage the unit does to a house when it attacks
	public float speed = 1.0f;													// the speed at which the enemy moves across a lane
	public bool bouncesBack = true;												// this is true when a bomb vortex hits this unit causing it to bounce back
	public Spoils spoils;														// spoils generated when this unit is killed
	public int[] minSpoilsPerLevel;												// min spoils generated per level from 1 to max
	public int[] maxSpoilsPerLevel;												// max spoils generated per level from 1 to max
	public GameObject spawnEffect;												// the effect generated when the unit pops on to the field
	public GameObject killEffect;												// the effect generated when the unit is killed off
	public GameObject[] attackEffect;											// the effect when the last death blow to an enemy is landed by a house, depending on the house's special ability
	public ColourChange[] damagedMaterials;										// materials used for when an unit has been partially destroyed
	public AudioClip spawningClip;												// the sound clip played when the enemy spawns
	public float spawningClipVolume = 1.0f;										// the audio volume for the sound clip played when the enemy spawns
	public AudioClip attackingClip;												// the sound clip played when the unit attacks a house
	public float attackingClipVolume = 1.0f;									// the audio volume for the sound clip played when the unit attacks a house
	public AudioClip noArmorDamageClip;											// the sound clip played when an enemy takes damage but has no armor
	public float noArmorDamageClipVolume = 1.0f;								// the audio volume for the sound clip played when an enemy takes damage but has no armor
	public AudioClip[] armorDamageClips;										// an array of sound clips played when the enemy has taken damage and has armor
	public float[] armorDamageClipsVolume;										// an array of volumes for audio clips played when the enemy has taken damage and has armor
	public AudioClip armorDetachClip;											// the sound clip played when the enemy taken enough damage to detach a piece of armor
	public float armorDetachClipVolume = 1.0f;									// the audio volume for the sound clip played when the enemy taken enough damage to detach a piece of armor
	public AudioClip[] deathClip;												// an array of sound clips played when the enemy dies
	public float[] deathClipVolume;												// an array of volumes for audio clips played when the unit dies
	public AudioClip spawnOrbsClip;												// the sound clip played when the spoil orbs of the enemy spawn
	public float spawnOrbsClipVolume = 1.0f;									// the audio volume for the sound clip played when the spoil orbs of the enemy spawn
	public string walkAnimName = "WALK";										// the name of the walk animation the enemy uses
	public int index;															// an index of reference corresponding to the unit type
	public int level = 1;														// the level
	public float moveInterval = 0.05f;											// the time interval for movement update
	public float splitterSpawnMoveSpeed = 0.75f;								// the speed which the unit moves at when spawned from a splitter
	public Material[] glowMaterials;											// an array of "Beam in" glow materials
	
	protected const string FIRST_KILL = "YOUR_ACHIEVEMENT_ID_FIRST_KILL";
	protected const string GRUNT_MUSKET_1 = "YOUR_ACHIEVEMENT_ID_GRUNT_MUSKET_1";
	protected const string GRUNT_MUSKET_2 = "YOUR_ACHIEVEMENT_ID_GRUNT_MUSKET_2";
	protected const string GRUNT_MUSKET_3 = "YOUR_ACHIEVEMENT_ID_GRUNT_MUSKET_3";
	protected const string GRUNT_SHOTGUN_1 = "YOUR_ACHIEVEMENT_ID_GRUNT_SHOTGUN_1";
	protected const string GRUNT_SHOTGUN_2 = "YOUR_ACHIEVEMENT_ID_GRUNT_SHOTGUN_2";
	protected const string GRUNT_SHOTGUN_3 = "YOUR_ACHIEVEMENT_ID_GRUNT_SHOTGUN_3";
	protected const string GRUNT_RAYGUN_1 = "YOUR_ACHIEVEMENT_ID_GRUNT_RAYGUN_1";
	protected const string GRUNT_RAYGUN_2 = "YOUR_ACHIEVEMENT_ID_GRUNT_RAYGUN_2";
	protected const string GRUNT_RAYGUN_3 = "YOUR_ACHIEVEMENT_ID_GRUNT_RAYGUN_3";
	protected const string LAST_SQUARE_10 = "YOUR_ACHIEVEMENT_ID_LAST_SQUARE_10";
	protected const string LAST_SQUARE_100 = "YOUR_ACHIEVEMENT_ID_LAST_SQUARE_100";
	protected const string LAST_SQUARE_1000 = "YOUR_ACHIEVEMENT_ID_LAST_SQUARE_1000";
	protected const string DODGER_MUSKET_1 = "YOUR_ACHIEVEMENT_ID_DODGER_MUSKET_1";
	protected const string DODGER_MUSKET_2 = "YOUR_ACHIEVEMENT_ID_DODGER_MUSKET_2";
	protected const string DODGER_MUSKET_3 = "YOUR_ACHIEVEMENT_ID_DODGER_MUSKET_3";
	protected const string DODGER_SHOTGUN_1 = "YOUR_ACHIEVEMENT_ID_DODGER_SHOTGUN_1";
	protected const string DODGER_SHOTGUN_2 = "YOUR_ACHIEVEMENT_ID_DODGER_SHOTGUN_2";
	protected const string DODGER_SHOTGUN_3 = "YOUR_ACHIEVEMENT_ID_DODGER_SHOTGUN_3";
	protected const string DODGER_RAYGUN_1 = "YOUR_ACHIEVEMENT_ID_DODGER_RAYGUN_1";
	protected const string DODGER_RAYGUN_2 = "YOUR_ACHIEVEMENT_ID_DODGER_RAYGUN_2";
	protected const string DODGER_RAYGUN_3 = "YOUR_ACHIEVEMENT_ID_DODGER_RAYGUN_3";
	protected const string BEHEMOTH_MUSKET_1 = "YOUR_ACHIEVEMENT_ID_BEHEMOTH_MUSKET_1";
	protected const string BEHEMOTH_MUSKET_2 = "YOUR_ACHIEVEMENT_ID_BEHEMOTH_MUSKET_2";
	protected const string BEHEMOTH_MUSKET_3 = "YOUR_ACHIEVEMENT_ID_BEHEMOTH_MUSKET_3";
	protected const string BEHEMOTH_SHOTGUN_1 = "YOUR_ACHIEVEMENT_ID_BEHEMOTH_SHOTGUN_1";
	protected const string BEHEMOTH_SHOTGUN_2 = "YOUR_ACHIEVEMENT_ID_BEHEMOTH_SHOTGUN_2";
	protected const string BEHEMOTH_SHOTGUN_3 = "YOUR_ACHIEVEMENT_ID_BEHEMOTH_SHOTGUN_3";
	protected const string BEHEMOTH_RAYGUN_1 = "YOUR_ACHIEVEMENT_ID_BEHEMOTH_RAYGUN_1";
	protected const string BEHEMOTH_RAYGUN_2 = "YOUR_ACHIEVEMENT_ID_BEHEMOTH_RAYGUN_2";
	protected const string BEHEMOTH_RAYGUN_3 = "YOUR_ACHIEVEMENT_ID_BEHEMOTH_RAYGUN_3";
	protected const string TANK_MUSKET_1 = "YOUR_ACHIEVEMENT_ID_TANK_MUSKET_1";
	protected const string TANK_MUSKET_2 = "YOUR_ACHIEVEMENT_ID_TANK_MUSKET_2";
	protected const string TANK_MUSKET_3 = "YOUR_ACHIEVEMENT_ID_TANK_MUSKET_3";
	protected const string TANK_SHOTGUN_1 = "YOUR_ACHIEVEMENT_ID_TANK_SHOTGUN_1";
	protected const string TANK_SHOTGUN_2 = "YOUR_ACHIEVEMENT_ID_TANK_SHOTGUN_2";
	protected const string TANK_SHOTGUN_3 = "YOUR_ACHIEVEMENT_ID_TANK_SHOTGUN_3";
	protected const string TANK_RAYGUN_1 = "YOUR_ACHIEVEMENT_ID_TANK_RAYGUN_1";
	protected const string TANK_RAYGUN_2 = "YOUR_ACHIEVEMENT_ID_TANK_RAYGUN_2";
	protected const string TANK_RAYGUN_3 = "YOUR_ACHIEVEMENT_ID_TANK_RAYGUN_3";
	protected EnemyStatus Instance;
	
	protected int startingHP;
	protected int lane;															// the game lane this unit is allocated to
	protected bool generateSpoils = true;										// turned on when spoils are generated so that the number of spoils generated cannot be overwritten by any other code
	protected ScoreManager scoreManager;										// a reference to the score manager utility class
	protected Material orignalMaterial;											// the original unit material, used when unit is partially destroyed
	protected bool playSpawn = true;											// boolean to play the default spawn animation
	protected string altSpawn = "SPAWN";										// an alternative spawn animation to be played
	protected float[] rowPositions;												// an array of Z values corresponding to each row on the grid
	protected int currentRow;													// the current row the unit is resident on
	protected GameObject enemyInFront;											// the game object residing in front of this unit
	protected EnemyStatus enemyInFrontScript;									// the script component of the game object residing in front of this unit
	protected bool behindBehemoth;												// boolean that is true when a unit is behind a behemoth
	protected float originalSpeed;												// original speed of this unit
	protected Vector3 hitEffectSpawn = new Vector3(0, 0.2161997f, -0.09175968f);// a vector 3 the represents the relative position of this unit that a hit effect spawns at
	protected bool killedByHouse;												// boolean that is set to true when this unit is killed by a house's attack
	protected int currentHPLevel;												// the HP level
	protected bool preadvanceFlag;												// boolean to obtain whether the unit is preadvanced/has pare abilities
	protected bool spawned;														// boolean to show whether the unit hs been spawned
	protected bool victory;														// boolean to show whether the player has won
	protected int listIndex = -1;												// the list index on the global enemy list that this unit resides at
	protected BoxCollider colliderBox;											// reference to the unit collider component
	protected EnemyAnimator animations;											// reference to the unit animations component
	protected SkinnedMeshRenderer mesh;											// reference to the unit skinned mesh renderer component
	protected bool started;														// boolean that shows whether the Start() method has been called before
	protected bool stunned;														// boolean that is true when an enemy is stunned by a soundwave
	protected float endStunTime;												// the time in which the unit will end the stun caused by the soundwave
	protected float splitEndPos;												// used for splitter units, to indicate position that when reached, will stop movement
	protected bool willBeHit;													// set to true when a fire weapon makes contact with a hit box that has this unit in it
	protected bool beamInAnimation;												// boolean set to true when the beam in animation is playing
	protected float beamInAnimationStartTime;									// the time in which the beam in animation started to play
	protected float beamInAnimationLength;										// the length of time the be in animation will play for
	protected SkinnedMeshRenderer[] preGlowSkinnedRenderers;					// an array of references to skinned mesh renderers before the beam in animation plays
	protected Material[] preGlowSkinnedMaterials;								// an array of references to materials attached to certain skinned mesh renderers before the beam in animation plays
	protected MeshRenderer[] preGlowMeshRenderers;								// an array of references to mesh renderers before the beam in animation plays
	protected Material[] preGlowMeshMaterials;									// an array of references to materials attached to certain mesh renderers before the beam in animation plays
	protected GameObject spawnEffectInstance;									// reference to the spawn effect game object
	protected int preadvanceCount;												// the number of preadvances in this unit has done, otherwise know as the credit to restore to the global count
	
	protected EncryptionManager encryptionManager;
	protected int weaponHitBy = -1;
	
	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake()
	{
		// When this unit is instantited it retrieves o references to the game object mesh and animation components
		mesh = GetComponentInChildren<SkinnedMeshRenderer>();
		animations = GetComponentInChildren<EnemyAnimator>();
	}
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start ()
	{
		Instance = this;
		
		encryptionManager = GameObject.Find("Encryption Manager").GetComponent<EncryptionManager>();

		startingHP = hitPoints;
		
		// An original speed value which the speed var can be set to when this unit is revived
		originalSpeed = speed;

		// Fill the damaged materials array with the materials the unit will use when partially destroyed
		if(damagedMaterials.Length > 0)
		{
			// The undamaged material is kept only when damaged variants exist, so KillEnemy can
			// put it back when the unit is reused.
			orignalMaterial = mesh.sharedMaterial;
		}
		
		// Populate the array of grid row z positions
		rowPositions = new float[8];
		// Rows are 0.5 apart from 2.25 down to -1.25, so row 0 is at z 2.25 and row 7 at z -1.25.
		// Units walk toward negative z.
		rowPositions[0] = 2.25f;
		for(int i=1; i < 8; i++)
		{
			rowPositions[i] = rowPositions[i-1] - 0.5f;
		}
				
		// Obtain a reference to the box collider game object component
		colliderBox = GetComponent<BoxCollider>();
		
		// Obtain the max HP level
		currentHPLevel = hitPointsPerLevel[hitPointsPerLevel.Length-1];
		
		started = true;
		
		// The unit starts inactive and hidden. The started flag set just above lets OnEnable tell
		// a real activation apart from the first enable, which Unity runs before Start.
		gameObject.SetActive(false);
		mesh.enabled = false;
	}
	
	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	void OnDestroy()
	{
		spawningClip = null;
		attackingClip = null;
		noArmorDamageClip = null;
		for(int i = 0; i < armorDamageClips.Length; i++)
		{
			armorDamageClips[i] = null;
		}
		armorDetachClip = null;
		for(int i = 0; i < deathClip.Length; i++)
		{
			deathClip[i] = null;
		}
		spawnOrbsClip = null;
		
		for(int i = 0; i < damagedMaterials.Length; i++)
		{
			damagedMaterials[i] = null;
		}
		
		spawnEffect = null;
		killEffect = null;
		for(int i = 0; i < attackEffect.Length; i++)
		{
			attackEffect[i] = null;
		}
		for(int i = 0; i < spoils.spoilsPrefab.Length; i++)
		{
			spoils.spoilsPrefab[i] = null;
		}
	}

	/// <summary>
	/// Raises the enable event.
	/// </summary>
	void OnEnable()
	{
		// If the Start() method has been called once
		if(started)
		{
			// Set props
			currentRow = 0;
			mesh.enabled = true;
			
			// If the unit is to play the default spawn animation
			if(playSpawn)
			{
				// The sound and the spawn effect are only used by the default spawn. Alt spawns
				// play only their own animation.
				if(spawningClip)
				{
					MusicManager.instance.PlaySoundClip(spawningClip, spawningClipVolume);
				}
				
				// Instantiate a spawn effect game object if attached when unit is instantiated
				if(spawnEffect != null)
				{
					spawnEffectInstance = Instantiate(spawnEffect, transform.position, Quaternion.identity) as GameObject;
				}
				
				// Play the spawn animation
				if(animations)
				{
					animations.PlayAnimNoBlending("SPAWN");
				}
			}
			// But if the player is to play an alternative spawn animation
			else if(altSpawn != "SPAWN")
			{
				animations.PlayAnimNoBlending(altSpawn);
				
				// If the animation is a split animation, get the position of the unit after it has done
				// the animation and exited left/right
				if(altSpawn == "SPLITRIGHT")
				{
					splitEndPos = transform.position.x - 0.5f;
				}
				else if(altSpawn == "SPLITLEFT")
				{
					splitEndPos = transform.position.x + 0.5f;
				}
			}
			
			// Invoke the unit movement method at a movement interval
			InvokeRepeating("MoveEnemy", moveInterval, moveInterval);
		}
	}
	
	/// <summary>
	/// Raises the disable event.
	/// </summary>
	void OnDisable()
	{
		// Armour pieces are put back when the pooled unit is disabled, so the next spawn starts
		// fully armoured.
		for(int i = 0; i < damagedMaterials.Length; i++)
		{
			for(int j = 0; j < damagedMaterials[i].armourPieces.Length; j++)
			{
				if(damagedMaterials[i].armourPieces[j])
				{
					damagedMaterials[i].armourPieces[j].Reset();
				}
			}
		}
	}
	
	void Update()
	{
		// If the unit is alive
		if(hitPoints > 0 && !victory)
		{
			// See if the player has time stopped power up active
			// In which case prevent unit movement
			if(!(NewGameManager.instance.GetPowerupActive() && 
				NewGameManager.instance.GetPowerupType() == PlayerStatus.consumables.CaneTime))
			{
				// If the unit has not reached the most forward - but one grid row
				if(currentRow < 7)
				{
					// Of the z position of the unit is at or past the threshhold for advancing to the next row
					// which is the z position of the next row in the array minus the half gizmo length of a 
					// grid row square, in which case the unit advances to the next row
					if(transform.position.z <= rowPositions[currentRow + 1])
					{
						currentRow++;
						
						// If the unit has been preadvanced
						if(preadvanceFlag)
						{
							// Check to see if, when it has advanced to a new row (therefore this 'if' condition being true)
							// whether it has any credits left to pass on
							preadvanceCount--;
							
							// If it has no credits left, then set the boolean to false and the credit count to zero
							if(preadvanceCount <= 0)
							{
								preadvanceCount = 0;
								preadvanceFlag = false;
							}
						}
						else
						{
							// Update the position values for that on the swipe action targets
							NewGameManager.instance.UpdateEnemyListPosition(listIndex, gameObject, lane, currentRow, Vector3.zero);
						}
					}
				}
			}
		}
		
		// If the unit's HP has fallen below 1 and death/death2 animation is not in progress
		if(hitPoints <= 0 && !animations.IsPlaying("DEATH") && !animations.IsPlaying("DEATH2"))
		{
			// If the unit was not killed by a house
			if(!killedByHouse && generateSpoils)
			{
				// Increase number of units the player has killed
				NewGameManager.instance.IncreaseNumberOfEnemiesKilled();
				
				// Add score
				ScoreManager.instance.AddScore(pointsWorth);
			}
			
			// Kill the enemy
			KillEnemy();
		}
		// If the unit is not dead
		else
		{
			// If the unit has a target in front of it
			if(enemyInFront)
			{
				// Get the lane that the target unit is in
				int inFrontLane = enemyInFrontScript.GetLane();
				
				// If the unit in front is not active in the scene, OR is not the same behemoth but in a different lane
				// OR is not the same behemoth and is not in the same lane as this unit, null references to the unit in front
				if(!enemyInFront.activeInHierarchy || (!behindBehemoth && inFrontLane != lane) || 
					(behindBehemoth && (inFrontLane - 1 != lane && inFrontLane != lane && inFrontLane + 1 != lane)))
				{
					// But just ignore it if the target was a splitter and is one lane over at the moment
					if(enemyInFrontScript is Splitter && inFrontLane == lane- 1 && enemyInFront.activeInHierarchy)
					{}
					// Otherwise null references to target
					else
					{
						enemyInFront = null;
						enemyInFrontScript = null;
						behindBehemoth = false;
						
						// Reset speed
						speed = originalSpeed;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Moves the enemy.
	/// </summary>
	public virtual void MoveEnemy()
	{
		// If the unit's HP is above zero and the unit is not in the cheer state due to the player having won
		if(hitPoints > 0 && !victory)
		{
			// If the unit has been spawned - this prevents the unit from increasing its z position until the spawn animation has been played
			if(spawned)
			{
				// If the unit has been stunned by a soundwave and the end stun time as been exceeded, disable the stun
				if(stunned)
				{
					// Stun ends on the first movement tick at or after endStunTime. Until then the
					// unit does not advance.
					if(Time.time >= endStunTime)
					{
						endStunTime = 0;
						stunned = false;
					}
				}
				// Otherwise
				else
				{
					// If the unit is not in front of another unit OR ...
					// is behind a behemoth AND its behind a behemoth, BUT the behemoth is playing its block animation
					// OR is not behind a behemoth AND the unit in front is not being held up by another behemoth
					if(!enemyInFrontScript || behindBehemoth && enemyInFrontScript is Behemoth && !((Behemoth)enemyInFrontScript).GetPlayingBlock() ||
						!behindBehemoth && !enemyInFrontScript.GetStalledByBehemoth())
					{
						// Set the value to alter the z position, in a negative direction because the camera is facing down the negative t axis
						float moveZ = speed * moveInterval * -1;
					
						// Move enemy forward in its row by a set speed, adjusting for the time interval
						transform.position += new Vector3(0, 0, moveZ);
					}
				}
			}
			// Otherwise
			else
			{
				// If the player has not requested an alt spawn animation, i.e. the spawn animation is playing or has played
				if(!animations.IsPlaying(altSpawn))
				{
					// Finish the beam in animation
					if(beamInAnimation)
					{
						DetachBeamInGlow();
						beamInAnimation = false;
						
						if(spawnEffectInstance)
						{
							Destroy(spawnEffectInstance);
						}
					}
					
					// Spawn the unit
					spawned = true;
					
					// The unit is registered in the global list only once. SetLane may already
					// have added it.
					if(listIndex == -1)
					{
						listIndex = NewGameManager.instance.AddEnemyToList(lane, 0, gameObject);
					}
				
					// If the player has not won, play the walk
					if(!NewGameManager.instance.GetLost())
					{
						animations.PlayAnim(walkAnimName);
					}
					// Otherwise play the victory animation
					else
					{
						PlayCheer();
					}
				}
				// If the player has requested an alt spawn unit animation
				else
				{
					// And is a splitter
					if(altSpawn == "SPLITRIGHT" || altSpawn == "SPLITLEFT")
					{
						// And it is playing the animation
						if(animations.IsPlaying(altSpawn))
						{
							// While a split animation plays, the unit slides sideways toward
							// splitEndPos before it starts walking down its row.
							MoveFromSplitter();
						}
					}
				}
			}
		}
		// Otherwise if the unit is alive but in the cheer state
		else if(hitPoints > 0 && !animations.IsPlaying(altSpawn))
		{
			if(listIndex == -1)
			{
				listIndex = NewGameManager.instance.AddEnemyToList(lane, 0, gameObject);
			}
			
			// Finish the beam in animation
			if(beamInAnimation)
			{
				DetachBeamInGlow();
				beamInAnimation = false;
				
				if(spawnEffectInstance)
				{
					Destroy(spawnEffectInstance);
				}
			}
			
			// Spawn the unit
			spawned = true;
		}
	}
	
	private static void PrintLog(string printStr, System.Diagnostics.StackFrame frame)
	{
		UnityEngine.Debug.Log(frame.GetFileName() + " (" + frame.GetFileLineNumber()+ "): " + printStr);
	}
	
	/// <summary>
	/// Raises the trigger enter event.
	/// </summary>
	/// <param name='target'>
	/// Target.
	/// </param>
	void OnTriggerEnter(Collider target)
	{
		// If the colliding object is a house
		if(target.CompareTag("House"))
		{
			// If the unit is alive (as the unit deactivates on...
			// the update() method before this method call)
			if(hitPoints > 0)
			{
				HouseStatus house = target.GetComponent<HouseStatus>();
				
				if(attackingClip)
				{
					MusicManager.instance.PlaySoundClip(attackingClip, attackingClipVolume);
				}
				
				// Deduct health from the house
				house.TakeDamage(attackStrength);
				
				// Do so that no spoils/points are generated
				generateSpoils = false;
				killedByHouse = true;
				
				// Kill this unit
				hitPoints = 0;

				NewGameManager.instance.RegisterEnemyHitHouse(gameObject.name, level);
				
				// Get rid of from the global list that records unit positions
				if(!(this is Splitter))
				{
					NewGameManager.instance.RemoveEnemyFromList(listIndex);
				}
				else
				{
					NewGameManager.instance.RemoveSplitterFromList(listIndex);
				}
			}
		}
		// If the target is a unit
		else if(target.CompareTag("Enemy"))
		{
			// Get a reference to the object collided with and it's enemy status component
			GameObject collidedWithObject = target.gameObject;
			EnemyStatus script = collidedWithObject.GetComponent<EnemyStatus>();
			
			// If the unit has already been spawned
			if(spawned)
			{
				// If the unit does not have a target yet
				if(!enemyInFront || collidedWithObject == enemyInFront)
				{
					// If this unit is behind the spawning unit, OR the unit that has spawned is a dodger
					if(GetEffectiveRow() < script.GetEffectiveRow() || script is Dodger )
					{
						// Set the unit as this unit's target, and save its speed so this unit can change
						// its speed to that of the target (prevents speed conflicts)
						enemyInFront = collidedWithObject;
						enemyInFrontScript = script;
						speed = enemyInFrontScript.speed;
						
						// Lets this unit know whether the current target is a behemoth or not
						if(enemyInFrontScript is Behemoth)
						{
							behindBehemoth = true;
						}
					}
				}
			}
		}
		
		// If the colliding object is the behemoth anti-clipping hitbox
		else if(target.CompareTag("Behemoth Reach"))
		{
			// Get a reference to the enemy status component of the behemoth owning the hitbox
			EnemyStatus script = target.GetComponent<BehemothReachCollider>().GetParentScript();
						
			// If the unit does not have a target yet
			if(!enemyInFront || script.gameObject == enemyInFront)
			{
				// If this unit is behind the spawning unit
				if(GetEffectiveRow() < script.GetEffectiveRow())
				{
					// Set the unit as this unit's target, and save its speed so this unit can change
					// its speed to that of the target (prevents speed conflicts)
					enemyInFront = script.gameObject;
					enemyInFrontScript = script;
					speed = enemyInFrontScript.speed;
					
					// Lets this unit know whether the current target is a behemoth or not
					behindBehemoth = true;
				}
			}
		}
	}
	
	/// <summary>
	/// Raises the trigger exit event.
	/// </summary>
	/// <param name='target'>
	/// Target.
	/// </param>
	void OnTriggerExit(Collider target)
	{
		GameObject collidedWithObject = target.gameObject;
		
		// Checks references and that the unit that exited the trigger zone is ths current target
		if(enemyInFront != null && collidedWithObject == enemyInFront)
		{
			// If the object is a unit
			if(target.CompareTag("Enemy"))
			{
				// Ready this unit to move again
				enemyInFront = null;
				enemyInFrontScript = null;
				behindBehemoth = false;
				speed = originalSpeed;
			}
			// If the object is a behemoth anti-clipping hitbox
			else if(target.CompareTag("Behemoth Reach"))
			{
				// Ready this unit to move again
				enemyInFront = null;
				enemyInFrontScript = null;
				behindBehemoth = false;
				speed = originalSpeed;
			}
		}
	}

	/// <summary>
	/// Kills the enemy.
	/// </summary>
	public virtual void KillEnemy()
	{
		// Cancel the movement invoke method. There is a chance that when killing the unit this
		// method is called while the unit is in the air due to being knocked by a soundwave,
		// plus between the cancel invoke call and the start invoke call its possible
		// the MoveEnemy method is called, resulting in the unit being teleported to the sky
		CancelInvoke();
		
		// Increase killount numnber
		NewGameManager.instance.increaseKillCount();
		
		if(spawnOrbsClip)
		{
			MusicManager.instance.PlaySoundClip(spawnOrbsClip, spawnOrbsClipVolume);
		}
		
		// If the unit has been killed by a house spawn a special effect if one is attached
		if(killedByHouse)
		{
			// Compute the lane x positions
			float[] laneXPositions = {-1.45f, -1.05f, -0.65f, -0.25f, 0.15f, 0.55f, 0.95f};
			
			// Pick a random attack effect
			int random = Random.Range(0, attackEffect.Length);
			if(attackEffect[random] != null)
			{
				// Instantiate effect
				Instantiate(attackEffect[random], new Vector3(laneXPositions[lane], transform.position.y + 0.5f, transform.position.z - 0.25f), 
					Quaternion.identity);
			}
		}
		// But spawn the killed by player effect if one is attached
		else if(killEffect != null)
		{
			// Instantiate effect
			Instantiate(killEffect, new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.25f), 
				Quaternion.identity);
		}
		
		// If the unit is designated to generate spoils
		if(generateSpoils)
		{
			GenerateSpoils();
			
			// If we are not running in the editor...
			if(AndroidAchievements.instance && Application.platform != RuntimePlatform.OSXEditor && 
				Application.platform != RuntimePlatform.WindowsEditor)
			{
				// ...first kill achievement
				AndroidAchievements.instance.RegisterAchievementIfNotComplete(FIRST_KILL, 0);
				
				// Check equipped weapon
				// Get a reference to the player status script
				PlayerStatus playerScript = NewGameManager.instance.playerScript;
				string curEquippedWeaponName = playerScript.GetCurrentWeaponType();
				
				// .. and achievement progress...
				if(curEquippedWeaponName == "Musket")
				{
					AndroidAchievements.instance.RegisterAchievementIfNotComplete(GRUNT_MUSKET_1, 1);
					AndroidAchievements.instance.RegisterAchievementIfNotComplete(GRUNT_MUSKET_2, 1);
					AndroidAchievements.instance.RegisterAchievementIfNotComplete(GRUNT_MUSKET_3, 1);
				}
				else if(curEquippedWeaponName == "Shotgun")
				{
					AndroidAchievements.instance.RegisterAchievementIfNotComplete(GRUNT_SHOTGUN_1, 1);
					AndroidAchievements.instance.RegisterAchievementIfNotComplete(GRUNT_SHOTGUN_2, 1);
					AndroidAchievements.instance.RegisterAchievementIfNotComplete(GRUNT_SHOTGUN_3, 1);
				}
				else if(curEquippedWeaponName == "Raygun")
				{
					AndroidAchievements.instance.RegisterAchievementIfNotComplete(GRUNT_RAYGUN_1, 1);
					AndroidAchievements.instance.RegisterAchievementIfNotComplete(GRUNT_RAYGUN_2, 1);
					AndroidAchievements.instance.RegisterAchievementIfNotComplete(GRUNT_RAYGUN_3, 1);
				}
				
				// This counts kills on the last square: row 7, or late in row 6 with z at or below
				// -1.0, which is 0.25 past row 7's z of -1.25.
				if(currentRow == 7 || currentRow == 6 && transform.position.z <= (rowPositions[7] + 0.25)) 
				{
					AndroidAchievements.instance.RegisterAchievementIfNotComplete(LAST_SQUARE_10, 1);
					AndroidAchievements.instance.RegisterAchievementIfNotComplete(LAST_SQUARE_100, 1);
					AndroidAchievements.instance.RegisterAchievementIfNotComplete(LAST_SQUARE_1000, 1);
				}
			}
		}

		// Move it far from view to save rendering resources
		transform.localPosition = new Vector3(9999, 9999, -9999);
		
		// Set the hit points back to the original total
		hitPoints = startingHP;
		currentHPLevel = hitPointsPerLevel[hitPointsPerLevel.Length-1];
		
		// Reset to original materials if needed
		if(damagedMaterials.Length > 0)
		{
			SkinnedMeshRenderer meshRenderer = GetComponentInChildren<SkinnedMeshRenderer>();
			meshRenderer.sharedMaterial = orignalMaterial;
		}
		
		// The unit's type index is marked free in the enemy manager so the pool can hand it out
		// again.
		EnemyManager.instance.SetGruntsAvaialable(index, true);
		
		// Set bools and variables ready for reuse when this unit is enabled again
		generateSpoils = true;
		killedByHouse = false;
		enemyInFront = null;
		enemyInFrontScript = null;
		behindBehemoth = false;
		speed = originalSpeed;
		preadvanceFlag = false;
		preadvanceCount = 0;
		spawned = false;
		colliderBox.enabled = true;
		playSpawn = true;
		endStunTime = 0;
		stunned = false;
		altSpawn = "SPAWN";
		mesh.enabled = false;
		willBeHit = false;
		// listIndex goes back to -1 so the next spawn registers again in the global list.
		listIndex = -1;
		weaponHitBy = -1;
		// Deactivate this unit game object
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Generates the spoils.
	/// </summary>
	public virtual void GenerateSpoils()
	{
		int numberOfSpoils = spoils.numberOfSpoils();
		
		// A value of -1 from numberOfSpoils means this kill drops no orb.
		if(numberOfSpoils == -1)
		{
			return;
		}
		
		// The doubler applies only when its key exists and its encrypted count is above zero.
		if(PlayerPrefs.HasKey("Doubler") 
			&& encryptionManager.GetEncryptedItem(EncryptionManager.EncryptedItems.DOUBLER) > 0)
		{
			numberOfSpoils *= 2;
		}
		
		// Spawn a skill point orb based on this unit instance's number of points worth
		GameObject instantiated;
		
		// Instantiate different spoils based on the minimum value the unit will generate
		if(numberOfSpoils >= 10) // Lightning Bolt
		{
			instantiated = spoils.spoilsPrefab[0];
		}
		else if(numberOfSpoils >= 5) // Diamond
		{
			instantiated = spoils.spoilsPrefab[1];
		}
		else // Sphere
		{
			instantiated = spoils.spoilsPrefab[2];
		}
		
		// Spawn the skill point orb
		GameObject orb = Instantiate(instantiated, new Vector3(transform.position.x, transform.position.y + 0.05f, 
			transform.position.z - 0.25f), Quaternion.identity) as GameObject;
		// Get a reference to the orb's script
		OrbStatus orbScript = orb.GetComponent<OrbStatus>();
		orbScript.SetSpoilsValue(numberOfSpoils);
	}
	
	/// <summary>
	/// Bounces back from a certain distance.
	/// </summary>
	/// <param name='distance'>
	/// Distance.
	/// </param>
	public void BounceBack(Vector3 distance)
	{
		// Units that do not bounce, and units still spawning, ignore the push.
		if(bouncesBack && spawned)
		{
			transform.Translate(distance);
		}
	}
	
	/// <summary>
	/// Takes the damage of the supplied amount and performs the appropriate operations.
	/// </summary>
	/// <param name='damage'>
	/// Damage.
	/// </param>
	public virtual void TakeDamage(int damage)
	{
		// If the unit is both alive and is spawned
		if(spawned && hitPoints > 0)
		{
			// Any pending hit marker is cleared once the hit lands.
			willBeHit = false;
			// Save the current hitpoints value
			int hpBefore = hitPoints;
			
			// Reduce the units health by the supplied amount
			hitPoints -= damage;
			
			// IF the unit has exceeded it's health...
			if(hitPoints <= 0)
			{
				// Play one of the available death sounds
				int randomClip = Random.Range(0, deathClip.Length);
				if(deathClip[randomClip] != null)
				{
					MusicManager.instance.PlaySoundClip(deathClip[randomClip], deathClipVolume[randomClip]);
				}
				
				// Stop all the animations on the unit and play the death animation
				animations.StopAnims();
				// Random.Range(1, 3) returns 1 or 2, so the two death animations are picked about
				// equally.
				int random = Random.Range(1, 3);
				if(random == 1)
				{
					animations.PlayAnimNoBlending("DEATH");
				}
				else
				{
					animations.PlayAnimNoBlending("DEATH2");
				}
				
				// Disable the box collider component
				colliderBox.enabled = false;
				
				// Remove this unit from the global enemy list
				NewGameManager.instance.RemoveEnemyFromList(listIndex);
				
				// Increase the bullet time power up kill count if this unit is worth points
				// and only if the bullet time power up has been activated AND in cane time
				if(generateSpoils)
				{
					if(NewGameManager.instance.GetPowerupActive() && NewGameManager.instance.IsCaneTimeActive())
					{
						NewGameManager.instance.IncrementBulletTimeKills();
					}
				}
			}
			// Otherwise play the hit animation and spawn hit effect
			else
			{
				// Play damage sound if the temporary hit points variable is greater than the first value of this unit's...
				// hit points value for the various levels, i.e. it is still not in its damaged state
				if(hpBefore > hitPointsPerLevel[0])
				{
					// Play a random clip out of an array of possible damage hit sounds
					int randomClip = Random.Range(0, armorDamageClips.Length);
					if(armorDamageClips[randomClip])
					{
						MusicManager.instance.PlaySoundClip(armorDamageClips[randomClip], armorDamageClipsVolume[randomClip]);
					}
				}
				else if(noArmorDamageClip)
				{
					MusicManager.instance.PlaySoundClip(noArmorDamageClip, noArmorDamageClipVolume);
				}
				
				animations.PlayAnim("HIT");
			}
			
			// Spawn effect(s)
			for(int i = 0; i < damagedMaterials.Length; i++)
			{
				// If a hit effect is attached, create a new one
				if(damagedMaterials[i].hitEffect != null)
				{
					// Instantiate hit effect
					Instantiate(damagedMaterials[i].hitEffect, transform.position + hitEffectSpawn, 
						Quaternion.identity);
				}
			}
			
			// See if the unit has fallen below the damage thresholds
			// where the materials change, or the unit is destroyed
			bool armorBroke = false;
			// Thresholds are checked from the second-highest down. Every one that the new hit
			// points reach or pass is applied in turn, so a single big hit can drop several
			// stages. For example, with thresholds {10,20,30,40} and 40 going to 5, stages 2, 1
			// and 0 are applied and currentHPLevel ends at 0.
			if(hitPoints < currentHPLevel)
			{
				for(int i = hitPointsPerLevel.Length - 2; i >= 0; i--)
				{
					if(hitPoints <= hitPointsPerLevel[i])
					{
						SkinnedMeshRenderer meshRenderer = GetComponentInChildren<SkinnedMeshRenderer>();
						// Change the material
						// A damaged/poorly coloured version of the properly coloured/non damaged material
						meshRenderer.sharedMaterial = damagedMaterials[i].material;
						
						// And detach the associated armour pieces
						for(int j = 0; j < damagedMaterials[i].armourPieces.Length; j++)
						{
							// Note whether any armour piece was still attached
							if(damagedMaterials[i].armourPieces[j].gameObject.active)
							{
								armorBroke = true;
							}
							
							damagedMaterials[i].armourPieces[j].Detach();
						}
						
						// Set the current hp level so that next time the unit will be compared to the next
						// below the one just accessed...
						if(i == 0)
						{
							currentHPLevel = 0;
						}
						else
						{
							currentHPLevel = hitPointsPerLevel[i - 1];
						}
					}
				}
				
				if(armorBroke && armorDetachClip)
				{
					MusicManager.instance.PlaySoundClip(armorDetachClip, armorDetachClipVolume);
				}
			}
		}
	}
	
	/// <summary>
	/// Bumps the enemy back one lane.
	/// </summary>
	/// <param name='direction'>
	/// Direction.
	/// </param>
	public virtual void BumpEnemyBack(Vector3 direction)
	{
		Debug.Log("BUMP ENEMY BACK HAS BEEN CALLED!!!!");
		
		// If the enemy is being bumped to the right
		if(direction == Vector3.left)
		{
			Debug.Log("bump right");
			
			// If the enemy is in lane 6, bump it forward instead
			if(lane == 6)
			{
				BumpEnemyBack(Vector3.forward);
			}
			// Otherwise bump it right one lane
			else
			{
				NewGameManager.instance.UpdateEnemyPosition(gameObject, currentRow, currentRow,
					lane + 1, lane, direction, true);
				lane++;
				
				transform.Translate(Vector3.right * 0.5f);
			}
		}
		// Otherwise if the enemy is be bumped to the left
		else if(direction == Vector3.right)
		{
			Debug.Log("bump left");
			
			// If the enemy is in lane 0, bump it forwards instead
			if(lane == 0)
			{
				BumpEnemyBack(Vector3.forward);
			}
			// Otherwise bump it left one lane
			else
			{
				NewGameManager.instance.UpdateEnemyPosition(gameObject, currentRow, currentRow,
					lane - 1, lane, direction, true);
				lane--;
				
				transform.Translate(Vector3.left * 0.5f);
			}
		}
		// Otherwise if the enemy is to be bumped back a row
		else if(direction == Vector3.forward)
		{
			Debug.Log("bump backwards");
			
			// Add a move to the bump unit action stack
			NewGameManager.instance.UpdateEnemyPosition(gameObject, currentRow - 1, currentRow,
				lane, lane, direction, true);
			// Bumping back lowers the row by one. The manager is told the new row first, then the
			// old row.
			currentRow -= 1;
			
			transform.Translate(direction * 0.5f);
		}
		// Otherwise if the enemy is to be bumped forward a row
		else if(direction == Vector3.back)
		{
			Debug.Log("bump forwards");
			
			// Add a move to the bump unit action stack
			NewGameManager.instance.UpdateEnemyPosition(gameObject, currentRow + 1, currentRow,
				lane, lane, direction, true);
			currentRow += 1;
			
			transform.Translate(direction * 0.5f);
		}
	}
	
	/// <summary>
	/// Plays the cheer.
	/// </summary>
	public virtual void PlayCheer()
	{
		victory = true;
		animations.PlayAnimNoBlending("CHEER");
	}
	
	/// <summary>
	/// Stops the cheer.
	/// </summary>
	/// <param name='killEnemy'>
	/// Kill enemy.
	/// </param>
	public void StopCheer(bool killEnemy)
	{
		victory = false;
		animations.StopAnims();
		if(killEnemy)
		{
			// Prevent spoils being generated
			generateSpoils = false;
			
			// Dealing damage equal to the current health kills the unit through the normal death
			// path. generateSpoils is cleared first so that no spoils or bullet-time kill are
			// counted.
			TakeDamage(hitPoints);
		}
		else
		{
			animations.PlayAnim(walkAnimName);
		}
	}
	
	/// <summary>
	/// Adjusts the values of unit properties and sets correct materials to match the level.
	/// </summary>
	protected virtual void AdjustToLevel()
	{
		// Adjust everything we can based on the unit's level
		
		// Adjust HP
		hitPoints = hitPointsPerLevel[level-1];
		// Adjust points worth
		pointsWorth = pointsWorthPerLevel[level-1];
		// Adjust attack strength
		attackStrength = attackStrengthPerLevel[level-1];
		// Adjust spoils
		spoils.min = minSpoilsPerLevel[level-1];
		spoils.max = maxSpoilsPerLevel[level-1];
		
		// When the unit starts below the top threshold, the damaged material for its stage is used
		// and currentHPLevel is lowered to match. That way TakeDamage picks up from the right
		// stage.
		if(hitPoints < hitPointsPerLevel[hitPointsPerLevel.Length - 1])
		{
			for(int i = 0; i < hitPointsPerLevel.Length - 1; i++)
			{
				if(hitPoints < hitPointsPerLevel[i+1])
				{
					SkinnedMeshRenderer meshRenderer = GetComponentInChildren<SkinnedMeshRenderer>();
					// Change the material
					// A damaged/poorly coloured version of the properly coloured/non damaged material
					meshRenderer.sharedMaterial = damagedMaterials[i].material;
					
					// And reset the associated armour pieces
					for(int j = 0; j < damagedMaterials[i].armourPieces.Length; j++)
					{
						damagedMaterials[i].armourPieces[j].Reset();
					}
					
					// Set the current hp level so that next time the unit will be compared to the next
					// below the one just accessed...
					if(i == 0)
					{
						currentHPLevel = 0;
					}
					else
					{
						currentHPLevel = hitPointsPerLevel[i - 1];
					}
				}
			}
		}
		
		// Higher levels switch on extra armour stages: level 2 enables stage 0, level 3 also
		// enables stage 1, and level 4 also enables stage 2.
		if(level >= 2)
		{
			for(int i = 0; i < damagedMaterials[0].armourPieces.Length; i++)
			{
				damagedMaterials[0].armourPieces[i].gameObject.SetActive(true);
			}
			
			if(level >= 3)
			{
				for(int i = 0; i < damagedMaterials[1].armourPieces.Length; i++)
				{
					damagedMaterials[1].armourPieces[i].gameObject.SetActive(true);
				}
				
				if(level == 4)
				{
					for(int i = 0; i < damagedMaterials[2].armourPieces.Length; i++)
					{
						damagedMaterials[2].armourPieces[i].gameObject.SetActive(true);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Starts the stun.
	/// </summary>
	/// <param name='stunTime'>
	/// How long until the soundwave lets the unit continue moving
	/// </param>
	public void StunEnemy(float stunTime)
	{
		// The time in which the soundwave will let the unit continue moving
		endStunTime = Time.time + stunTime;
		// Set the stunned flag
		stunned = true;
	}
	
	/// <summary>
	/// Hits the with soundwave.
	/// </summary>
	/// <param name='stunTime'>
	/// Stun time.
	/// </param>
	/// <param name='destinationRow'>
	/// Destination row.
	/// </param>
	public virtual void HitWithSoundwave(float stunTime, int destinationRow)
	{
		// Preadvance credit is cleared, because the soundwave sets the row directly.
		SetPreadvanced(false);
		
		// Set the row the unit will move to after the soundwave
		// passes, i.e. current row can only be increased during gameplay
		// if it is behind the destination row
		if(currentRow != destinationRow)
		{
			// The manager list is only updated when the row actually changes.
			currentRow = destinationRow;
		
			NewGameManager.instance.UpdateEnemyListPosition(listIndex, gameObject, lane, currentRow, Vector3.zero);
		}

		// Stun the enemy
		StunEnemy(stunTime);
	}
	
	/// <summary>
	/// Moves the unit forward to the destination row after a soundwave.
	/// </summary>
	/// <param name='destinationRow'>
	/// Destination row.
	/// </param>
	public void MoveForwardFromSoundwave(int destinationRow)
	{
		// The manager's list is kept in step with the row set here.
		currentRow = destinationRow;
		NewGameManager.instance.UpdateEnemyListPosition(listIndex, gameObject, lane, currentRow, Vector3.zero);
	}
	
	/// <summary>
	/// Handles the movement of a unit after it has been split from a splitter unit.
	/// </summary>
	void MoveFromSplitter()
	{
		// If the unit is to alter course to the left
		if(altSpawn == "SPLITRIGHT")
		{
			// Get an amount of space to travel per frame interval
			float moveX = splitterSpawnMoveSpeed * moveInterval;
			
			// If the unit has reached the split end destination
			if(transform.position.x <= splitEndPos)
			{
				// Move to the correct position
				transform.position = new Vector3(splitEndPos, transform.position.y, transform.position.z);
			}
			else
			{
				// Move the unit
				transform.Translate(Vector3.left * moveX);
			}
		}
		// Otherwise if the unit is to alter course to the right
		else if(altSpawn == "SPLITLEFT")
		{
			// Get an amount of space to travel per frame interval
			float moveX = splitterSpawnMoveSpeed * moveInterval;
			
			// If the unit has reached the split end destination
			if(transform.position.x >= splitEndPos)
			{
				// Move to the correct position
				transform.position = new Vector3(splitEndPos, transform.position.y, transform.position.z);
			}
			else
			{
				// Move the unit
				transform.Translate(Vector3.right * moveX);
			}
		}
	}
	
	/// <summary>
	/// Detaches the beam in backlight glow material
	/// </summary>
	public void DetachBeamInGlow()
	{
		// Detach beam in glow material from skinned mesh renderers
		for(int i = 0; i < preGlowSkinnedRenderers.Length; i++)
		{
			if(preGlowSkinnedRenderers[i].materials.Length > 1)
			{
				bool complete = false;
				Material[]newMaterials = new Material[preGlowSkinnedRenderers[i].materials.Length];
				int counter = 0;
				
				for(int j = 0; j < preGlowSkinnedRenderers[i].materials.Length && !complete; j++)
				{
					for(int z = 0; z < preGlowSkinnedMaterials.Length; z++)
					{
						// A glow material's name is its original's name followed by "_Glow". The
						// part before the suffix is matched against the saved original, with
						// Unity's "(Instance)" suffix removed.
						if(preGlowSkinnedRenderers[i].materials[j].name.IndexOf("_Glow") > 0)
						{
							string match = preGlowSkinnedRenderers[i].materials[j].name.Substring(0, 
								preGlowSkinnedRenderers[i].materials[j].name.IndexOf("_Glow"));
							
							if(preGlowSkinnedMaterials[z] && match == preGlowSkinnedMaterials[z].name.Replace(" (Instance)", 
								string.Empty).Replace("(Instance)", string.Empty))
							{
								newMaterials[counter++] = preGlowSkinnedMaterials[z];
								break;
							}
						}
					}
					
					if(counter == preGlowSkinnedRenderers[i].materials.Length)
					{
						break;
					}
				}
				
				// Renderer.materials is assigned as a whole array, because changing single entries
				// of the returned copy would not reach the renderer.
				preGlowSkinnedRenderers[i].materials = newMaterials;
			}
			else
			{
				for(int j = 0; j < preGlowSkinnedMaterials.Length; j++)
				{
					if(preGlowSkinnedRenderers[i].material.name.IndexOf("_Glow") > 0)
					{
						string match = preGlowSkinnedRenderers[i].material.name.Substring(0, 
							preGlowSkinnedRenderers[i].material.name.IndexOf("_Glow"));
						
						if(match == preGlowSkinnedMaterials[j].name.Replace(" (Instance)", string.Empty).Replace("(Instance)", string.Empty))
						{
							preGlowSkinnedRenderers[i].material = preGlowSkinnedMaterials[j];
							break;
						}
					}
				}
			}
		}
		
		// Detac beam in glow material from mesh renderers
		for(int i = 0; i < preGlowMeshRenderers.Length; i++)
		{
			if(preGlowMeshRenderers[i].materials.Length > 1)
			{
				bool complete = false;
				Material[]newMaterials = new Material[preGlowMeshRenderers[i].materials.Length];
				int counter = 0;
				
				for(int j = 0; j < preGlowMeshRenderers[i].materials.Length; j++)
				{
					for(int z = 0; z < preGlowMeshMaterials.Length; z++)
					{
						if(preGlowMeshRenderers[i].materials[j].name.IndexOf("_Glow") > 0)
						{
							string match = preGlowMeshRenderers[i].materials[j].name.Substring(0, 
								preGlowMeshRenderers[i].materials[j].name.IndexOf("_Glow"));
							
							if(match == preGlowMeshMaterials[z].name.Replace(" (Instance)", string.Empty).Replace("(Instance)", string.Empty))
							{
								newMaterials[counter++] = preGlowMeshMaterials[z];
								break;
							}
						}
					}
					
					if(counter == preGlowMeshRenderers[i].materials.Length)
					{
						break;
					}
				}
				
				preGlowMeshRenderers[i].materials = newMaterials;
			}
			else
			{
				for(int j = 0; j < preGlowMeshMaterials.Length; j++)
				{
					if(preGlowMeshRenderers[i].material.name.IndexOf("_Glow") > 0)
					{
						string match = preGlowMeshRenderers[i].material.name.Substring(0, 
							preGlowMeshRenderers[i].material.name.IndexOf("_Glow"));
						
						if(preGlowMeshMaterials[j] && match == preGlowMeshMaterials[j].name.Replace(" (Instance)", string.Empty).Replace("(Instance)", string.Empty))
						{
							preGlowMeshRenderers[i].material = preGlowMeshMaterials[j];
							break;
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Attaches the beam in glow material.
	/// </summary>
	public void AttachBeamInGlow()
	{
		// Store the time at which the animation started
		beamInAnimationStartTime = Time.time;
		
		// Set beam in animation flag to true
		beamInAnimation = true;
		
		// Retrieve renderers
		preGlowSkinnedRenderers = gameObject.GetComponentsInChildren<SkinnedMeshRenderer>();
		
		// Save materials and attach animation materials
		// Attach glow materials to skinned mesh renderers
		
		int totalMaterials = 0;
		for(int i = 0; i < preGlowSkinnedRenderers.Length; i++)
		{
			// The originals buffer is sized for every material on every renderer, so it is large
			// enough even if all of them are swapped.
			totalMaterials += preGlowSkinnedRenderers[i].materials.Length;
		}
		preGlowSkinnedMaterials = new Material[totalMaterials];
		int preCounter = 0;
		
		for(int i = 0; i < preGlowSkinnedRenderers.Length; i++)
		{
			// If the mesh renderer has more than one material/skin
			if(preGlowSkinnedRenderers[i].materials.Length > 1)
			{
				bool complete = false;
				

				Material[] replacementMaterials = new Material[preGlowSkinnedRenderers[i].materials.Length];
				int counter = 0;
				
				for(int j = 0; j < preGlowSkinnedRenderers[i].materials.Length && !complete; j++)
				{
					for(int z = 0; z < glowMaterials.Length; z++)
					{
						// Names read through .materials carry Unity's " (Instance)" suffix. The
						// part before it must be a strict prefix of a glow material's name for
						// that glow to be used.
						string match = preGlowSkinnedRenderers[i].materials[j].name.Substring(0, 
							preGlowSkinnedRenderers[i].materials[j].name.IndexOf(" (Instance)"));
						
						if(glowMaterials[z].name.Length > match.Length
							&& match == glowMaterials[z].name.Substring(0, match.Length))
						{
							// The original is saved so DetachBeamInGlow can find it again by name.
							preGlowSkinnedMaterials[preCounter++] = preGlowSkinnedRenderers[i].materials[j];
							replacementMaterials[counter++] = glowMaterials[z];
							break;
						}
					}
					
					if(counter == preGlowSkinnedRenderers[i].materials.Length)
					{
						break;
					}
				}
				
				// Attach the glow material
				preGlowSkinnedRenderers[i].materials = replacementMaterials;
			}
			// Otherwise
			else
			{
				for(int j = 0; j < glowMaterials.Length; j++)
				{
					string match = preGlowSkinnedRenderers[i].material.name.Substring(0, 
						preGlowSkinnedRenderers[i].material.name.IndexOf(" (Instance)"));
					
					if(glowMaterials[j].name.Length > match.Length && match == glowMaterials[j].name.Substring(0, match.Length))
					{
						preGlowSkinnedMaterials[preCounter++] = preGlowSkinnedRenderers[i].material;
						preGlowSkinnedRenderers[i].material = glowMaterials[j];
						
						break;
					}
				}
			}
		}
		
		// Attach glow materials to mesh renderers
		preGlowMeshRenderers = gameObject.GetComponentsInChildren<MeshRenderer>();
		
		totalMaterials = 0;
		for(int i = 0; i < preGlowMeshRenderers.Length; i++)
		{
			totalMaterials += preGlowMeshRenderers[i].materials.Length;
		}
		preGlowMeshMaterials = new Material[totalMaterials];
		preCounter = 0;
		
		for(int i = 0; i < preGlowMeshRenderers.Length; i++)
		{
			// If the mesh renderer has more than one material/skin
			if(preGlowMeshRenderers[i].materials.Length > 1)
			{
				bool complete = false;
				
				Material[] replacementMaterials = new Material[preGlowMeshRenderers[i].materials.Length];
				int counter = 0;
				
				for(int j = 0; j < preGlowMeshRenderers[i].materials.Length && !complete; j++)
				{
					for(int z = 0; z < glowMaterials.Length; z++)
					{
						string match = preGlowMeshRenderers[i].materials[j].name.Substring(0, 
							preGlowMeshRenderers[i].materials[j].name.IndexOf(" (Instance)"));
						
						if(glowMaterials[z].name.Length > match.Length
							&& match == glowMaterials[z].name.Substring(0, match.Length))
						{
							preGlowMeshMaterials[preCounter++] = preGlowMeshRenderers[i].materials[j];
							replacementMaterials[counter++] = glowMaterials[z];
							break;
						}
					}
					
					if(counter == preGlowMeshRenderers[i].materials.Length)
					{
						break;
					}
				}
				
				// Attach the glow material
				preGlowMeshRenderers[i].materials = replacementMaterials;
			}
			// Otherwise
			else
			{
				for(int j = 0; j < glowMaterials.Length; j++)
				{
					string match = preGlowMeshRenderers[i].material.name.Substring(0, 
						preGlowMeshRenderers[i].material.name.IndexOf(" (Instance)"));
					
					if(glowMaterials[j].name.Length > match.Length && match == glowMaterials[j].name.Substring(0, match.Length))
					{
						preGlowMeshMaterials[preCounter++] = preGlowMeshRenderers[i].material;
						preGlowMeshRenderers[i].material = glowMaterials[j];
						
						break;
					}
				}
			}
		}
		
		// If default spawn animation
		if(playSpawn)
		{
			// The default beam-in lasts 0.78 seconds. Alt spawns use the length of their own
			// animation.
			beamInAnimationLength = 0.78f;
		}
		// Otherwise, use the length of the alt spawn animation
		else if(altSpawn != "SPAWN")
		{
			// Alt spawn lengths come from the animator, so altSpawn must name an existing clip.
			print(altSpawn);
			beamInAnimationLength = animations.GetLength(altSpawn);
		}
	}
	
	/// <summary>
	/// Called to initialize enemy from save.
	/// </summary>
	public void InitializeFromSave()
	{
		// hitPoints is not set here, unlike in AdjustToLevel.
		pointsWorth = pointsWorthPerLevel[level-1];
		attackStrength = attackStrengthPerLevel[level-1];
		// Adjust spoils
		spoils.min = minSpoilsPerLevel[level-1];
		spoils.max = maxSpoilsPerLevel[level-1];
	}
	
	/// <summary>
	/// Gets a value indicating whether this unit is stalled by a behemoth.
	/// </summary>
	/// <returns>
	/// <c>true</c> if this instance get stalled by behemoth; otherwise, <c>false</c>.
	/// </returns>
	public bool GetStalledByBehemoth()
	{
		if(enemyInFrontScript != null)
		{
			// The check follows the chain of units in front. A unit is stalled if the behemoth
			// ahead is blocking, or if the non-behemoth ahead is itself stalled.
			if(behindBehemoth && ((Behemoth)enemyInFrontScript).GetPlayingBlock() || 
				!behindBehemoth && enemyInFrontScript.GetStalledByBehemoth())
			{
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Gets a value indicating whether this unit generates spoils.
	/// </summary>
	/// <returns>
	/// <c>true</c> if this instance get generate spoils; otherwise, <c>false</c>.
	/// </returns>
	public bool GetGenerateSpoils()
	{
		return generateSpoils;
	}
	
	/// <summary>
	/// Sets whether this unit generates spoils.
	/// </summary>
	/// <param name='setTo'>
	/// Set to.
	/// </param>
	public void SetGenerateSpoils(bool setTo)
	{
		generateSpoils = setTo;
	}
	
	/// <summary>
	/// Sets the lane that this unit resides in.
	/// </summary>
	/// <param name='setTo'>
	/// Set to.
	/// </param>
	public virtual void SetLane(int setTo)
	{
		// Ensure the lane will not be set out of valid bounds
		if(setTo < 0)
		{
			lane = 0;
		}
		else if(setTo > 6)
		{
			lane = 6;
		}
		else
		{
			lane = setTo;
		}
		
		// Since lane is set here, this means that spawned units can be 
		// instantiated and residing anywhere on the level, so their lane and
		// row position should be registered upon being created
		if(listIndex == -1)
		{
			if(currentRow > 0)
			{
				listIndex = NewGameManager.instance.AddEnemyToList(lane, currentRow, gameObject);
			}
			else
			{
				listIndex = NewGameManager.instance.AddEnemyToList(lane, 0, gameObject);
			}
		}
	}
	
	/// <summary>
	/// Gets the lane that this unit resides in.
	/// </summary>
	/// <returns>
	/// The lane.
	/// </returns>
	public int GetLane()
	{
		return lane;
	}
	
	/// <summary>
	/// Sets the row that this unit resides in.
	/// </summary>
	/// <param name='setTo'>
	/// Set to.
	/// </param>
	public void SetCurrentRow(int setTo)
	{
		// Ensure the row will not be set out of the bounds from 0 to 6 inclusive.
		// This is because this method will likely only be used to spawn and set
		// enemies from the event generator on a position in the game that is not
		// the top most row, hence we will never need set an enemy to row 7
		if(setTo >= 0 && setTo < 7)
		{
			currentRow = setTo;
		}
	}
	
	/// <summary>
	/// Gets the row that this unit resides in.
	/// </summary>
	/// <returns>
	/// The current row.
	/// </returns>
	public int GetCurrentRow()
	{
		return currentRow;
	}
	
	/// <summary>
	/// Gets the row this unit resides in, factoring in any preadvance credit.
	/// </summary>
	/// <returns>
	/// The effective row.
	/// </returns>
	public int GetEffectiveRow()
	{
		// Preadvance credit counts as rows already walked. For example, row 2 with 3 credits
		// counts as row 5 for queuing.
		return currentRow + preadvanceCount;
	}
	
	/// <summary>
	/// Sets whether or not this unit has been preadvanced.
	/// </summary>
	/// <param name='setTo'>
	/// Set to.
	/// </param>
	public void SetPreadvanced(bool setTo)
	{
		// Set the flag
		preadvanceFlag = setTo;
		
		// If the flag is being set to true
		if(setTo)
		{
			// Each preadvance adds one credit. Clearing the flag drops all credit.
			preadvanceCount++;
		}
		// Otherwise if the flag is being set to false
		else
		{
			preadvanceCount = 0;
		}
		
		if(preadvanceCount < 0)
		{
			preadvanceCount = 0;
		}
	}
	
	/// <summary>
	/// Gets a value indicating whether this unit has been preadvanced.
	/// </summary>
	/// <returns>
	/// <c>true</c> if this instance get preadvanced; otherwise, <c>false</c>.
	/// </returns>
	public bool GetPreadvanced()
	{
		return preadvanceFlag;
	}
	
	/// <summary>
	/// Gets a value indicating whether this unit has been spawned on to the field.
	/// </summary>
	/// <returns>
	/// <c>true</c> if this instance is spawned; otherwise, <c>false</c>.
	/// </returns>
	public bool GetSpawned()
	{
		return spawned;
	}
	
	/// <summary>
	/// Sets the level.
	/// </summary>
	/// <param name='setTo'>
	/// A value between 1 and 4 inclusive
	/// 1  Grunt
    /// 2  Dodger
    /// 3  Behemoth
    /// 4	Tank
	/// </param>
	public virtual void SetLevel(int setTo)
	{
		// Only set value if it is within the valid range
		if(setTo > 0 && setTo <= 4)
		{
			level = setTo;
		}
		
		// Call adjust to level method, because level being set to 0 can mean that the level has been
		// set randomly or altered through the event generator, in which case the check below will fail
		// unless we execute the adjust to level method
		if(hitPointsPerLevel.Length == 4)
		{
			AdjustToLevel();
		}
		
		SkinnedMeshRenderer mesh = GetComponentInChildren<SkinnedMeshRenderer>();
		// Remember that the tank has 2 levels for the regular body material, so we need to take that into
		// account when setting the material
		if(level == 4)
		{
			mesh.sharedMaterial = damagedMaterials[level-2].material;
		}
		else
		{
			mesh.sharedMaterial = damagedMaterials[level-1].material;
		}
	}
	
	/// <summary>
	/// Sets a value indicating whether this <see cref="EnemyStatus"/> will play the default spawn animation.
	/// </summary>
	/// <param name='setTo'>
	/// Set to.
	/// </param>
	public void SetSpawning(bool setTo)
	{
		playSpawn = setTo;
	}
	
	/// <summary>
	/// Sets the alt spawn animation to the parameter string, which should coincide with the animation name.
	/// </summary>
	/// <param name='setTo'>
	/// Set to.
	/// </param>
	public void SetAltSpawn(string setTo)
	{
		altSpawn = setTo;
	}
	
	/// <summary>
	/// Sets the will be hit flag.
	/// </summary>
	/// <param name='setTo'>
	/// Set to.
	/// </param>
	public void SetWillBeHit(bool setTo, int gunType)
	{
		willBeHit = setTo;
		
		// Only gun types 0 to 2 are kept. Any other value is stored as -1.
		if(gunType >= 0 && gunType < 3)
		{
			weaponHitBy = gunType;
		}
		else
		{
			weaponHitBy = -1;
		}
	}
	
	/// <summary>
	/// Sets the weapon hit by.
	/// </summary>
	/// <param name='gunType'>
	/// Gun type.
	/// </param>
	public void SetWeaponHitBy(int gunType)
	{
		if(gunType >= 0 && gunType < 3)
		{
			weaponHitBy = gunType;
		}
		else
		{
			weaponHitBy = -1;
		}
	}
	
	/// <summary>
	/// Gets the index that references this unit's position in the NewGameManager's enemy list.
	/// </summary>
	/// <returns>
	/// The list index.
	/// </returns>
	public int GetListIndex()
	{
		return listIndex;
	}
	
	/// <summary>
	/// Sets the index that references this unit's position in the NewGameManager's enemy list.
	/// </summary>
	/// <param name='setTo'>
	/// Set to.
	/// </param>
	public void SetListIndex(int setTo)
	{
		listIndex = setTo;
	}
	
	/// <summary>
	/// Gets the enemy that is in front of this unit
	/// </summary>
	/// <returns>
	/// The enemy in front.
	/// </returns>
	public GameObject GetEnemyInFront()
	{
		return enemyInFront;
	}
	
	/// <summary>
	/// Sets the split end position.
	/// </summary>
	/// <param name='setTo'>
	/// Set to.
	/// </param>
	public void SetSplitEndPos(float setTo)
	{
		// The offset is relative to the current x. For example, from x 1.0 with setTo -0.5, the
		// end position is 0.5.
		splitEndPos = transform.position.x + setTo;
	}
}
