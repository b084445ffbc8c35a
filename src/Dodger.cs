/*
 * Drives a pooled lane enemy that walks back through eight rows and hops sideways, either at
 * random when it enters a new row or in reaction to a hit it survives. Start builds the row table
 * and parks the object inactive. Each later activation starts a repeating MoveEnemy tick that
 * handles spawning, stun, side jumps and the backward walk. TakeDamage lowers hit points, swaps
 * damage materials and detaches armour. Update waits for the death animation to end, then gives
 * score and calls KillEnemy, which drops spoils and resets state so the object can be reused.
 * Target lanes and rows are reported to NewGameManager.
 */
using UnityEngine;

public class Dodger : EnemyStatus {

	/// <summary>
	/// Lanes crossed per jump; with the default 2 and lanes 0 to 6, a dodger in lane 4 can land in
	/// lane 2 or lane 6.
	/// </summary>
	public int moveSide = 2;
	/// <summary>
	/// Jump targets must stay within minLane (0 by default) and maxLane; a target beyond either
	/// counts as a blocked side.
	/// </summary>
	private int maxLane = 6;
	private int minLane;

	/// <summary>
	/// Set by SetNextDirection: 0 jumps right, 1 jumps left, 2 keeps walking straight.
	/// </summary>
	private int nextDirection;
	public float sideSpeed = .5f;
	/// <summary>
	/// 0 while moving right (+x), 1 while moving left, -1 when not jumping.
	/// </summary>
	private int jumpDirection = -1;
	private bool isJumping;
	private bool jumpFromHit;
	/// <summary>
	/// World x of the destination lane; a jump ends once the dodger passes it and is snapped onto
	/// it.
	/// </summary>
	private float endPos;

	/// <summary>
	/// Time before which row-change dodges are suppressed; each landed jump sets it from
	/// coolDownPerLevel, and -1 means no cooldown.
	/// </summary>
	private float canJumpTime = -1;
	/// <summary>
	/// Indexed by level - 1, so it needs one entry per level the dodger can be set to.
	/// </summary>
	public float[] coolDownPerLevel;

	public AudioClip dodgeClip;
	public float dodgeClipVolume = 1;

	public GameObject[] particles;

	/// <summary>
	/// Working copy of the renderer's material array; slot 1 is the one swapped for damage and
	/// level materials.
	/// </summary>
	private Material[] sharedMat;

	void Start(){
		//getting the EnemyTile component, setting the tile starting location if the anchor tile exists
		Instance = gameObject.GetComponent <EnemyStatus> ();

		encryptionManager = GameObject.Find ("Encryption Manager").GetComponent<EncryptionManager>();
		hitEffectSpawn.Set(0, 0.2293029f, -0.08300399f);

		startingHP = hitPoints;
		originalSpeed = speed;

		// Slot 1 of the skinned mesh's shared materials is remembered so KillEnemy can restore it
		// after damage swaps.
		if(damagedMaterials.Length > 0){
			sharedMat = GetComponentInChildren<SkinnedMeshRenderer>().sharedMaterials;
			orignalMaterial = sharedMat[1];
		}

		//setting all the row locations
		rowPositions = new float[8];
		// Row boundaries along z, stepping back 0.5 from 2.25: 2.25, 1.75, 1.25, 0.75, 0.25,
		// -0.25, -0.75, -1.25. A row is entered when z drops to its value.
		rowPositions[0] = 2.25f;
		for(int i = 1; i < 8; i++){
			rowPositions[i] = rowPositions[i-1] - 0.5f;
		}

		animations = GetComponentInChildren<EnemyAnimator>();

		colliderBox = GetComponent<BoxCollider>();
		// The last entry is the first threshold below which armour breaks.
		currentHPLevel = hitPointsPerLevel [hitPointsPerLevel.Length - 1];

		// Marks setup as done so that later OnEnable calls run the spawn sequence; the object then
		// stays inactive until something activates it.
		started = true;

		gameObject.SetActive(false);
		mesh.enabled = false;

		for(int i = 0; i < particles.Length; i++){
			particles[i].SetActive(false);
		}
	}

	/// <summary>
	/// Drops this component's references to clips, materials, effects, particles and spoils
	/// prefabs.
	/// </summary>
	void OnDestroy(){
		spawningClip = null;
		attackingClip = null;
		noArmorDamageClip = null;
		for(int i = 0; i < armorDamageClips.Length; i++){
			armorDamageClips[i] = null;
		}
		armorDetachClip = null;
		for(int i = 0; i < deathClip.Length; i++){
			deathClip[i] = null;
		}
		spawnOrbsClip = null;
		for(int i = 0; i < damagedMaterials.Length; i++){
			damagedMaterials[i] = null;
		}
		spawnEffect = null;
		killEffect = null;
		for(int i = 0; i < attackEffect.Length; i++){
			attackEffect[i] = null;
		}
		for(int i = 0; i < spoils.spoilsPrefab.Length; i++){
			spoils.spoilsPrefab[i] = null;
		}
		for(int i = 0; i < particles.Length; i++){
			particles[i] = null;
		}
		dodgeClip = null;
	}

	void OnEnable(){
		//if this script has been updated at least once
		if(started){
			currentRow = 0;

			mesh.enabled = true;

			if(spawningClip){
				MusicManager.instance.PlaySoundClip(spawningClip, spawningClipVolume);
			}

			for(int i = 0; i < particles.Length; i++){
				particles[i].SetActive(true);
			}

			if(spawnEffect != null){
				spawnEffectInstance = Instantiate(spawnEffect, transform.position, Quaternion.identity) as GameObject;
			}

			if(animations){
				animations.PlayAnimNoBlending("SPAWN");
			}

			// Lies outside 0 to 2; SetNextDirection overwrites it before it is read at the first
			// row change.
			nextDirection = 3;

			// The first tick comes after moveInterval seconds and then repeats every moveInterval.
			// Each tick moves a fixed distance and does not scale by frame time.
			InvokeRepeating("MoveEnemy", moveInterval, moveInterval);
		}
	}

	void Update(){
		// Removal waits until neither death animation is playing, so the clip chosen in TakeDamage
		// finishes first. Score is given only when the house did not make the kill and spoils are
		// enabled.
		if(hitPoints <= 0 && !animations.IsPlaying("DEATH") && !animations.IsPlaying("DEATH2")){
			if(!killedByHouse && generateSpoils){
				NewGameManager.instance.IncreaseNumberOfEnemiesKilled();
				ScoreManager.instance.AddScore(pointsWorth);
			}

			if(deathClip[0]){
				MusicManager.instance.PlaySoundClip(deathClip[0], deathClipVolume[0]);
			}
			KillEnemy();
		}
		else if(enemyInFront){
			// A blocker is dropped when it is inactive or has left this lane. A Behemoth still
			// blocks from this lane or either neighbour; for example, a Behemoth in lane 3 holds
			// dodgers in lanes 2, 3 and 4.
			int otherLane = enemyInFrontScript.GetLane();
			if(!enemyInFront.activeInHierarchy || (behindBehemoth == false && otherLane != lane) ||
				(behindBehemoth == true && otherLane -1 != lane && otherLane != lane && otherLane + 1 != lane)){
				// An active Splitter one lane to the left keeps blocking even after leaving this
				// lane.
				if(enemyInFrontScript is Splitter && otherLane == lane -1 && enemyInFront.activeInHierarchy){
					return;
				}
				enemyInFront = null;
				enemyInFrontScript = null;
				behindBehemoth = false;

				// Restores the walking speed once nothing blocks.
				speed = originalSpeed;
			}
		}
	}



	public override void MoveEnemy(){
		//the enemy not dead
		if(hitPoints > 0 && !victory){
			//if the enemy has spawned
			if(spawned){
				// While stunned, the tick only checks whether endStunTime has passed.
				if(stunned){
					if(Time.time >= endStunTime){
						endStunTime = 0;
						stunned = false;
					}
				}
				//else if the enemy has been flinched and is jumping
				else if(isJumping){
					float sideStep;
					// Side distance per tick; for example, sideSpeed 0.5 with a moveInterval of
					// 0.1 moves 0.05 per tick until x reaches endPos.
					sideStep = sideSpeed*moveInterval;
					if(jumpDirection == 0){
						transform.Translate(Vector3.right*sideStep);
						if(transform.position.x >= endPos){
							// Snapping removes overshoot. The lane field changes only when a jump
							// lands, here or in the left-hand case below, and the cooldown for the
							// current level starts then.
							transform.position = new Vector3(endPos, transform.position.y, transform.position.z);
							lane += moveSide;
							isJumping = false;
							jumpFromHit = false;
							jumpDirection = -1;
							canJumpTime = Time.time + coolDownPerLevel[level -1];
						}
					}
					else if(jumpDirection == 1){
						transform.Translate(Vector3.left*sideStep);
						if(transform.position.x <= endPos){
							transform.position = new Vector3(endPos, transform.position.y, transform.position.z);
							lane -= moveSide;
							isJumping = false;
							jumpFromHit = false;
							jumpDirection = -1;
							canJumpTime = Time.time + coolDownPerLevel[level -1];
						}
					}
				}
				else{
					//dodger is moving backwords
					if(enemyInFrontScript == null || (behindBehemoth && enemyInFrontScript is Behemoth &&
						!((Behemoth)enemyInFrontScript).GetPlayingBlock()) ||
						(!behindBehemoth && !enemyInFrontScript.GetStalledByBehemoth())){
						// Walks back (-z) only when unblocked: no enemy in front, a Behemoth in
						// front that is not blocking, or another enemy in front that is not itself
						// stalled by a Behemoth.
						float distance = speed* moveInterval;
						transform.Translate(Vector3.back*distance);
					}

					if(animations){
						animations.PlayAnim(walkAnimName);
					}
					// Rows do not advance and no dodges start while the Soundwave powerup is
					// active.
					if(!NewGameManager.instance.GetPowerupActive() || NewGameManager.instance.GetPowerupType() != PlayerStatus.consumables.Soundwave){
						if(currentRow < 7){
							//if the dodger has moved to the next row
							if(transform.position.z <= rowPositions[currentRow + 1]){
								currentRow++;
								// Choosing a direction here also reports the target lane to the
								// manager when a jump is chosen.
								SetNextDirection();
								// While preadvancing, each row entered counts down preadvanceCount
								// and no dodge starts, because SetNextDirection has already forced
								// a straight walk.
								if(preadvanceFlag){
									preadvanceCount--;
									if(preadvanceCount <= 0){
										preadvanceCount = 0;
										preadvanceFlag = false;
										isJumping = false;
									}
								}
								//jump two lanes to the right
								else if(nextDirection == 0){
									isJumping = true;
									jumpDirection = 0;
									if(animations){
										animations.PlayAnim("DODGERIGHT");
									}

									// SetNextDirection has already checked and reported this
									// target; lane itself updates only when the jump lands.
									endPos = NewGameManager.instance.GetLanePosition(lane + moveSide);
									if(dodgeClip){
										MusicManager.instance.PlaySoundClip(dodgeClip, dodgeClipVolume);
									}
								}
								//jump two lanes to the left
								else if(nextDirection == 1){
									isJumping = true;
									jumpDirection = 1;
									if(animations){
										animations.PlayAnim("DODGELEFT");
									}

									endPos = NewGameManager.instance.GetLanePosition(lane - moveSide);
									if(dodgeClip){
										MusicManager.instance.PlaySoundClip(dodgeClip, dodgeClipVolume);
									}
								}
								else if(nextDirection == 2){
									isJumping = false;
									// A straight walk still reports the new row so the manager's
									// grid follows the dodger.
									NewGameManager.instance.UpdateEnemyListPosition(listIndex, gameObject, lane, currentRow, Vector3.zero);
								}
							}
						}
					}
				}
			}
			// else if the enemy has not spawned
			else{
				// Stays unspawned until the SPAWN animation ends. It then joins the enemy list at
				// row 0, once, and only after that can it be hit or move.
				if(animations == null || !animations.IsPlaying("SPAWN")){
					if(listIndex == -1){
						// A listIndex of -1 means the dodger is not registered yet.
						listIndex = NewGameManager.instance.AddEnemyToList(lane, 0, gameObject);
					}

					spawned = true;
					willBeHit = false;

					if(beamInAnimation){
						DetachBeamInGlow();
						beamInAnimation = false;
						if(spawnEffectInstance){
							Destroy (spawnEffectInstance);
						}
					}
				}

			}
		}
	}

	public override void KillEnemy(){
		// Stops the repeating MoveEnemy tick before the object returns to the pool.
		CancelInvoke();

		NewGameManager.instance.increaseKillCount();
		NewGameManager.instance.IncreaseNumberOfDodgers(-1);

		if(spawnOrbsClip){
			MusicManager.instance.PlaySoundClip(spawnOrbsClip, spawnOrbsClipVolume);
		}
		if(killedByHouse){
			// X positions for lanes 0 to 6, spaced 0.4 apart, where the house attack effect is
			// placed; for example, lane 3 plays at -0.25.
			float[] xValues = new float[7];
			xValues[0] = -1.45f;
			xValues[1] = -1.05f;
			xValues[2] = -0.65f;
			xValues[3] = -0.25f;
			xValues[4] = 0.15f;
			xValues[5] = 0.55f;
			xValues[6] = 0.95f;

			int randIndex = Random.Range(0, attackEffect.Length);
			if(attackEffect[randIndex] != null){
				Instantiate(attackEffect[randIndex], new Vector3(xValues[lane], transform.position.y+0.5f, transform.position.z-0.25f), Quaternion.identity);
			}
		}
		else if(killEffect != null){
			Instantiate(killEffect, transform.position, Quaternion.identity);
		}

		if(generateSpoils){
			GenerateSpoils();

			// Achievements are skipped when running in the Unity editor on macOS or Windows.
			if(AndroidAchievements.instance && Application.platform != RuntimePlatform.OSXEditor && Application.platform != RuntimePlatform.WindowsEditor){
				AndroidAchievements.instance.RegisterAchievementIfNotComplete(FIRST_KILL, 0);
				PlayerStatus playerScript = NewGameManager.instance.playerScript;
				string weapon = playerScript.GetCurrentWeaponType();

				//musket
				if(weaponHitBy == (int)PlayerStatus.gunTypes.Musket){
					AndroidAchievements.instance.RegisterAchievementIfNotComplete(DODGER_MUSKET_1, 1);
					AndroidAchievements.instance.RegisterAchievementIfNotComplete(DODGER_MUSKET_2, 1);
					AndroidAchievements.instance.RegisterAchievementIfNotComplete(DODGER_MUSKET_3, 1);
				}
				//shotgun
				else if(weaponHitBy == (int)PlayerStatus.gunTypes.Shotgun){
					AndroidAchievements.instance.RegisterAchievementIfNotComplete(DODGER_SHOTGUN_1, 1);
					AndroidAchievements.instance.RegisterAchievementIfNotComplete(DODGER_SHOTGUN_2, 1);
					AndroidAchievements.instance.RegisterAchievementIfNotComplete(DODGER_SHOTGUN_3, 1);
				}
				//raygun
				else if(weaponHitBy == (int)PlayerStatus.gunTypes.Raygun){
					AndroidAchievements.instance.RegisterAchievementIfNotComplete(DODGER_RAYGUN_1, 1);
					AndroidAchievements.instance.RegisterAchievementIfNotComplete(DODGER_RAYGUN_2, 1);
					AndroidAchievements.instance.RegisterAchievementIfNotComplete(DODGER_RAYGUN_3, 1);
				}

				// Counts as a last-square kill in row 7, or in row 6 within 0.25 of row 7; with
				// rowPositions[7] at -1.25, that means any z up to -1.0.
				if(currentRow == 7 || (currentRow == 6 && transform.position.z <= rowPositions[7]+0.25)){
					AndroidAchievements.instance.RegisterAchievementIfNotComplete(LAST_SQUARE_10, 1);
					AndroidAchievements.instance.RegisterAchievementIfNotComplete(LAST_SQUARE_100, 1);
					AndroidAchievements.instance.RegisterAchievementIfNotComplete(LAST_SQUARE_1000, 1);
				}
			}
		}
		// From here the dodger returns to its unspawned pooled state: moved far off-screen, at
		// full health, flagged available by index, with blocker and jump state cleared and the
		// original material restored, and then deactivated.
		transform.position = new Vector3(999, 999, -9999);
		hitPoints = startingHP;
		EnemyManager.instance.SetDodgersAvaialable(index, true);
		generateSpoils = true;
		killedByHouse = false;

		enemyInFront = null;
		enemyInFrontScript = null;
		speed = originalSpeed;

		preadvanceFlag = false;
		preadvanceCount = 0;

		spawned = false;
		currentHPLevel = hitPointsPerLevel [hitPointsPerLevel.Length - 1];

		if(damagedMaterials.Length > 0){
			sharedMat[1] = orignalMaterial;
			GetComponentInChildren<SkinnedMeshRenderer>().sharedMaterials = sharedMat;
		}

		behindBehemoth = false;
		colliderBox.enabled = true;

		isJumping = false;
		jumpFromHit = false;
		jumpDirection = -1;
		willBeHit = false;
		canJumpTime = -1;

		listIndex = -1;
		weaponHitBy = -1;

		gameObject.SetActive(false);
		for(int i = 0; i < particles.Length; i++){
			particles[i].SetActive(false);
			particles[i].GetComponent<ParticleSystem>().Clear();
		}
	}

	public override void GenerateSpoils ()
	{
		// A value of -1 means nothing drops. One orb carries the whole value, and its prefab is
		// picked by size: 10 or more uses prefab 0, 5 to 9 uses prefab 1, and smaller values use
		// prefab 2. For example, 7 spawns prefab 1 worth 7.
		int spoilsValue = spoils.numberOfSpoils();
		if(spoilsValue == -1){
			return;
		}
		else{
			if(spoilsValue >= 10){
				GameObject dodgerCoin = Instantiate(spoils.spoilsPrefab[0], new Vector3(transform.position.x, transform.position.y + 0.05f , transform.position.z),
				                                    Quaternion.identity) as GameObject;
				OrbStatus dodgerCoinOrbStatus = dodgerCoin.GetComponent<OrbStatus>();
				dodgerCoinOrbStatus.SetWaitLength(1.0f);

				dodgerCoinOrbStatus.SetSpoilsValue(spoilsValue);
			}
			else if(spoilsValue >= 5){
				GameObject dodgerCoin = Instantiate(spoils.spoilsPrefab[1], new Vector3(transform.position.x, transform.position.y + 0.05f , transform.position.z),
				                                    Quaternion.identity) as GameObject;
				OrbStatus dodgerCoinOrbStatus = dodgerCoin.GetComponent<OrbStatus>();
				dodgerCoinOrbStatus.SetWaitLength(1.0f);

				dodgerCoinOrbStatus.SetSpoilsValue(spoilsValue);
			}
			else{
				GameObject dodgerCoin = Instantiate(spoils.spoilsPrefab[2], new Vector3(transform.position.x, transform.position.y + 0.05f , transform.position.z),
				                                    Quaternion.identity) as GameObject;
				OrbStatus dodgerCoinOrbStatus = dodgerCoin.GetComponent<OrbStatus>();
				dodgerCoinOrbStatus.SetWaitLength(1.0f);

				dodgerCoinOrbStatus.SetSpoilsValue(spoilsValue);
			}
		}
	}

	public override void TakeDamage (int damage)
	{
		// Hits before spawning or after death only clear willBeHit.
		if(spawned && hitPoints > 0){
			//the tile was hit while me was moving so update those scores
			willBeHit = false;

			int hpBefore = hitPoints;
			hitPoints -= damage;

			if(animations){
				//if the dodger is dead
				if(hitPoints <= 0){
					animations.StopAnims();
					// Range(1, 3) yields 1 or 2, so each death animation is equally likely; Update
					// calls KillEnemy only once neither is playing.
					int anim = Random.Range(1, 3);
					if(anim == 1){
						animations.PlayAnimNoBlending("DEATH");
					}
					else{
						animations.PlayAnimNoBlending("DEATH2");
					}
					
					// The corpse stops taking collider hits and leaves the manager's list right
					// away, even though KillEnemy runs later.
					colliderBox.enabled = false;
					NewGameManager.instance.RemoveEnemyFromList(listIndex);
					if(generateSpoils && NewGameManager.instance.GetPowerupActive() && NewGameManager.instance.IsCaneTimeActive()){
						NewGameManager.instance.IncrementBulletTimeKills();
					}
				}
				//if only some of the dodgers hp was lost
				else{
					//the dodger still has armor so it will play an armored hit sound
					if(hpBefore > hitPointsPerLevel[0]){
						// hpBefore above the lowest threshold means armour was still on, so a
						// random armour clip plays.
						int randIndex = Random.Range(0, armorDamageClips.Length);
						if(armorDamageClips[randIndex]){
							MusicManager.instance.PlaySoundClip(armorDamageClips[randIndex], armorDamageClipsVolume[randIndex]);
						}
					}
					else{
						if(noArmorDamageClip){
							MusicManager.instance.PlaySoundClip(noArmorDamageClip, noArmorDamageClipVolume);
						}
					}
					animations.PlayAnim("HIT");
				}
			}

			//spawning a hitEffect for the shotty, bullet and laser if they have one
			for(int i = 0; i < damagedMaterials.Length; i++){
				if(damagedMaterials[i].hitEffect != null){
					Instantiate(damagedMaterials[i].hitEffect, transform.position + hitEffectSpawn, Quaternion.identity);
				}
			}

			bool armorBroke = false;

			//if the change the enemies health causes it to fall below the hitpoint threshold of the next materials,
			//detach the armor pieces and set a new material for the enemy
			if(hitPoints < currentHPLevel){
				// Walks the thresholds downward from the second-highest. Each threshold crossed
				// sets its material, detaches its pieces and lowers currentHPLevel by one
				// threshold, so the lowest one crossed decides the result. For example, with
				// thresholds {2, 4, 6, 8}, a drop from 8 to 3 applies i=2 and then i=1, leaving
				// material 1 and currentHPLevel 2.
				for(int i = hitPointsPerLevel.Length - 2; i >= 0; i--){
					if(hitPoints <= hitPointsPerLevel[i]){
						sharedMat[1] = damagedMaterials[i].material;
						GetComponentInChildren<SkinnedMeshRenderer>().sharedMaterials = sharedMat;

						for (int j = 0; j < damagedMaterials[i].armourPieces.Length; j++) {
							// armorBroke is set only if a piece was still active, so the detach
							// clip does not play for pieces already gone.
							if(damagedMaterials[i].armourPieces[j].gameObject.active){
								armorBroke = true;
							}
							damagedMaterials[i].armourPieces[j].Detach();
						}

						//set where the next hitPointsPerLevel break point will be
						if(i == 0){
							currentHPLevel = 0;
						}
						else{
							currentHPLevel = hitPointsPerLevel[i-1];
						}
					}
				}
				//the sound of the armor detaching playing
				if(armorBroke && armorDetachClip){
					MusicManager.instance.PlaySoundClip(armorDetachClip, armorDetachClipVolume);
				}
			}

			// A hit the dodger survives triggers a dodge unless it is stunned.
			if(hitPoints > 0 && !stunned){
				JumpToSide ();
			}
		}
		//dont care about hits to corpes or to enemies not in the game
		else{
			willBeHit = false;
		}
	}
		

	public override void SetLevel (int setTo)
	{
		// Values outside 1 to 4 leave level unchanged, but the stats and material are still
		// reapplied.
		if(setTo > 0 && setTo <= 4){
			level = setTo;
		}

		// Per-level stats are applied only when there are four thresholds, one per level.
		if(hitPointsPerLevel.Length == 4){
			AdjustToLevel();
		}

		//set the appropriate materials based on the level
		if(level == 4){
			sharedMat[1] = damagedMaterials[level-2].material;
		}
		else{
			sharedMat[1] = damagedMaterials[level-1].material;
		}

		GetComponentInChildren<SkinnedMeshRenderer>().sharedMaterials = sharedMat;
	}

	protected override void AdjustToLevel(){
		hitPoints = hitPointsPerLevel [level - 1];
		pointsWorth = pointsWorthPerLevel [ level - 1];

		attackStrength = attackStrengthPerLevel [level - 1];
		spoils.min = minSpoilsPerLevel [level - 1];
		spoils.max = maxSpoilsPerLevel [level - 1];
		// Below the top threshold, each armour set i whose next threshold exceeds hp is reset
		// (hidden and reattached), and currentHPLevel ends at the value from the last such i. For
		// example, with thresholds {2, 4, 6, 8} at level 2 (hp 4), sets 1 and 2 reset and
		// currentHPLevel becomes 4.
		if (hitPoints < hitPointsPerLevel [hitPointsPerLevel.Length - 1])
		{
			for (int i = 0; i < hitPointsPerLevel.Length - 1; i++)
			{
				if (hitPoints < hitPointsPerLevel [i + 1])
				{
					for (int j = 0; j < damagedMaterials[i].armourPieces.Length; j++)
					{
						damagedMaterials[i].armourPieces [j].Reset ();
					}
					if (i == 0)
					{
						currentHPLevel = 0;
					}
					else
					{
						currentHPLevel = hitPointsPerLevel [i - 1];
					}
				}
			}
		}

		// Armour sets 0 to level - 2 are then shown: level 2 shows set 0, level 3 shows sets 0 and
		// 1, and level 4 shows sets 0 to 2.
		if (level >= 2)
		{
			for (int i = 0; i < damagedMaterials[0].armourPieces.Length; i++)
			{
				damagedMaterials[0].armourPieces [i].gameObject.SetActive (true);
			}
			if (level >= 3)
			{
				for (int i = 0; i < damagedMaterials[1].armourPieces.Length; i++)
				{
					damagedMaterials[1].armourPieces [i].gameObject.SetActive (true);
				}
				if (level == 4)
				{
					for (int i = 0; i < damagedMaterials[2].armourPieces.Length; i++)
					{
						damagedMaterials[2].armourPieces [i].gameObject.SetActive (true);
					}
				}
			}
		}
	}

	private void JumpToSide(){
		// Picks right (0) or left (1) at random. A side that is out of range or occupied in the
		// current row forces the other side, and both blocked gives 2, which starts no jump. For
		// example, from lane 5 with moveSide 2, lane 7 exceeds maxLane, so the dodger jumps left
		// to lane 3 if that cell is free.
		int randomNum = Random.Range(0, 2);
		bool leftFull = false;
		if(lane - moveSide < minLane || NewGameManager.instance.IsEnemyAtLocation(lane - moveSide, currentRow)){
			randomNum = 0;
			leftFull = true;
		}
		if(lane + moveSide > maxLane || NewGameManager.instance.IsEnemyAtLocation(lane + moveSide, currentRow)){
			if(leftFull){
				randomNum = 2;
			}
			else{
				randomNum = 1;
			}
		}

		if(Time.time < canJumpTime){
			nextDirection = 2;
		}

		//jump right
		if(randomNum == 0){
			jumpDirection = 0;
			isJumping = true;
			jumpFromHit = true;
			if(animations){
				animations.PlayAnim("DODGERIGHT");
			}
			endPos = NewGameManager.instance.GetLanePosition(lane + moveSide);
			// The target lane is reported at once; while preadvancing, the reported row is offset
			// by preadvanceCount.
			if(preadvanceFlag){
				NewGameManager.instance.UpdateEnemyListPosition(listIndex, gameObject, lane + moveSide, currentRow + preadvanceCount, Vector3.zero);
			}
			else{
				NewGameManager.instance.UpdateEnemyListPosition(listIndex, gameObject, lane + moveSide, currentRow, Vector3.zero);
			}

			if(dodgeClip){
				MusicManager.instance.PlaySoundClip(dodgeClip, dodgeClipVolume);
			}
		}
		//jump left
		if(randomNum == 1){
			jumpDirection = 1;
			isJumping = true;
			jumpFromHit = true;
			if(animations){
				animations.PlayAnim("DODGELEFT");
			}
			endPos = NewGameManager.instance.GetLanePosition(lane - moveSide);
			if(preadvanceFlag){
				NewGameManager.instance.UpdateEnemyListPosition(listIndex, gameObject, lane - moveSide, currentRow + preadvanceCount, Vector3.zero);
			}
			else{
				NewGameManager.instance.UpdateEnemyListPosition(listIndex, gameObject, lane - moveSide, currentRow, Vector3.zero);
			}

			if(dodgeClip){
				MusicManager.instance.PlaySoundClip(dodgeClip, dodgeClipVolume);
			}
		}
	}

	private void SetNextDirection(){
		//if the enemy has been hit, dont change lanes, just go straight backwards
		if(preadvanceFlag || willBeHit){
			nextDirection = 2;
		}
		else{
			// Range(0, 3) gives 0, 1 or 2 with equal chance. A side is blocked if its target is
			// out of range or occupied in the previous, current or next row. For example, from
			// lane 1, lane -1 is below minLane, so a draw of 1 becomes 0.
			nextDirection = Random.Range(0, 3);
			bool leftFull = false;
			//0 is go right
			//1 is go left
			//2 is go backwards
			if(lane - moveSide < minLane || NewGameManager.instance.IsEnemyAtLocation(lane-moveSide, currentRow-1) ||
				NewGameManager.instance.IsEnemyAtLocation(lane-moveSide, currentRow)|| NewGameManager.instance.IsEnemyAtLocation(lane-moveSide, currentRow+1)){
				//if the random number was to jump to the left, and not allowed is left, change nextDir to right
				if(nextDirection == 1){
					nextDirection = 0;
				}
				//set leftFull
				leftFull = true;
			}
			if(lane + moveSide > maxLane || NewGameManager.instance.IsEnemyAtLocation(lane+moveSide, currentRow-1) ||
				NewGameManager.instance.IsEnemyAtLocation(lane+moveSide, currentRow)|| NewGameManager.instance.IsEnemyAtLocation(lane+moveSide, currentRow+1)){
				//if lane and dir are both bad
				if(leftFull){
					nextDirection = 2;
				}
				//if the random number was to jump to the right, and not allowed, change nextDir to be left
				else if(nextDirection == 0){
					nextDirection = 1;
				}
			}

			// During the post-jump cooldown no jump is chosen, whatever was drawn.
			if(Time.time < canJumpTime){
				nextDirection = 2;
			}

			//if going right, then update the appropriate lanes
			if(nextDirection == 0){
				NewGameManager.instance.UpdateEnemyListPosition(listIndex, gameObject, lane + moveSide, currentRow, Vector3.zero);
			}
			//if heading left, update that lane
			else if(nextDirection == 1){
				NewGameManager.instance.UpdateEnemyListPosition(listIndex, gameObject, lane - moveSide, currentRow, Vector3.zero);
			}
			//if none are zero, its going backwards, so nothing needs updating
		}
	}
}
