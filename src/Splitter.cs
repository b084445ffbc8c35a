/*
 * Defines a splitter enemy that covers two lanes, carries two grunts and turns into them when
 * killed, along with its inspector types for damage stages and loot. Start caches state and then
 * hides the object until a pool enables it. OnEnable schedules a repeating MoveEnemy that walks it
 * toward lower z, and Update advances its row, reports row changes to the game manager and
 * releases a blocker ahead. TakeDamage swaps materials at hit-point thresholds and, at zero, calls
 * PreKillEnemy. The next Update calls KillEnemy, which spawns two pooled grunts, resets every
 * field and deactivates the object.
 */
using UnityEngine;
/// <summary>
/// Holds one damage stage: the material placed in renderer slot 3, the armour pieces detached or
/// reset at that stage, and an effect spawned on every hit.
/// </summary>
[System.Serializable]
public class ColourChange
{
    public Material material;
    public EnemyArmourPiece [] armourPieces;
    public GameObject hitEffect;
}
/// <summary>
/// Holds loot settings: droppable prefabs, an inclusive count range and a percentage chance.
/// Splitter's per-level tables overwrite min and max.
/// </summary>
[System.Serializable]
public class Spoils
{
    public GameObject[] spoilsPrefab;
    public int min = 1;
    public int max = 1;
    public double chanceToDrop = 100.0;

    /// <summary>
    /// Clamps chanceToDrop into 0..100 in place, then rolls an integer 0..99; e.g. a chance of 30
    /// passes on rolls 0 to 29.
    /// </summary>
    public bool canDrop()
    {
        if (chanceToDrop < 0.0)
            chanceToDrop = 0.0;
        else if (chanceToDrop > 100.0)
            chanceToDrop = 100.0;
        int roll = Random.Range(0, 100);
        if (roll < chanceToDrop)
            return true;
        return false;
    }
    /// <summary>
    /// Gives a count from min to max inclusive, because the integer Random.Range excludes its upper
    /// bound (min 1, max 3 yields 1, 2 or 3). It returns -1 when the drop roll fails.
    /// </summary>
    public int numberOfSpoils()
    {
        if (canDrop())
            return Random.Range(min, max + 1);
        return -1;
    }
}
public class Splitter : EnemyStatus
{
    /// <summary>
    /// The grunts riding inside. Code below indexes 0 and 1 directly, so the array needs at least
    /// two entries.
    /// </summary>
    public GameObject [] enemiesInTank;

    SkinnedMeshRenderer splitterMesh;
    /// <summary>
    /// These arrays line up with enemiesInTank by index and are filled in Awake.
    /// </summary>
    private EnemyAnimator[] gruntAnimations;
    private SkinnedMeshRenderer[] gruntMeshes;
    /// <summary>
    /// Local positions captured in Awake, so that KillEnemy can put the grunts back before the
    /// object is reused.
    /// </summary>
    private Vector3[] originalGruntPos;
    public float sideSpeed = 2.0f;
    private float laneSize = 0.5f;
    private float endPos0 = 9.0f;
    private float endPos1 = 9.0f;
    /// <summary>
    /// A copy of the renderer's material array. Slot 3 is swapped for damage materials and the
    /// whole array is written back, since editing the copy alone leaves the renderer unchanged.
    /// </summary>
    private Material[] sharedMat;
    /// <summary>
    /// The row held before a soundwave moved the splitter, or -1 when none is pending.
    /// </summary>
    private int formerRow = -1;
    /// <summary>
    /// movedFromSoundwave is set by a first soundwave hit and cleared by the next hit or by any
    /// step MoveEnemy takes. preadvanceFlagRight is the preadvance flag for the splitter's second
    /// lane.
    /// </summary>
    private bool movedFromSoundwave, preadvanceFlagRight;
    /// <summary>
    /// The number of row crossings left before preadvanceFlagRight clears.
    /// </summary>
    private int preadvanceCountRight;
    /// <summary>
    /// A random sideways offset that TakeDamage picks once per hit.
    /// </summary>
    private Vector3 randomVector;

	// Use this for initialization
    void Awake() 
    {
        // Awake runs before Start, so the grunt components and starting positions are cached
        // before Start hides the meshes.
        splitterMesh = GetComponentInChildren<SkinnedMeshRenderer>();
        gruntAnimations = new EnemyAnimator[enemiesInTank.Length];
        originalGruntPos = new Vector3[enemiesInTank.Length];
        gruntMeshes = new SkinnedMeshRenderer[enemiesInTank.Length];
        for (int i = 0; i < enemiesInTank.Length; i++)
        {
            gruntAnimations[i] = enemiesInTank[i].GetComponent<EnemyAnimator>();
            originalGruntPos[i] = new Vector3(enemiesInTank[i].transform.localPosition.x, enemiesInTank[i].transform.localPosition.y,
                                              enemiesInTank[i].transform.localPosition.z);
            gruntMeshes[i] = enemiesInTank[i].GetComponentInChildren<SkinnedMeshRenderer>();
        }
	}
	
	// Update is called once per frame
    void Update() 
    {
        // Ends the beam-in a quarter second before its set length, detaching the glow and
        // destroying the spawn effect instance.
        if (beamInAnimation)
        {
            float currentTime = Time.time;
            if ((currentTime - beamInAnimationStartTime) > (beamInAnimationLength - 0.25f))
            {
                DetachBeamInGlow();
                beamInAnimation = false;
                if (spawnEffectInstance)
                    Destroy(spawnEffectInstance);
            }
        }
        // Reads as: unless a CaneTime powerup is active. While one is, rows stop advancing.
        if (!NewGameManager.instance.GetPowerupActive() || (NewGameManager.instance.GetPowerupActive() && 
                                                            NewGameManager.instance.GetPowerupType()
                                                            != PlayerStatus.consumables.CaneTime))
        {
            // Rows run from 0 to 7, so row 7 has no further threshold to cross.
            if (currentRow < 7)
            {
                // Rows are crossed as z falls, for example entering row 1 at z 1.75 and row 7 at
                // -1.25.
                if (transform.position.z <= rowPositions[currentRow + 1])
                {
                    currentRow++;
                    // This is reported before the preadvance counts below are decremented, so the
                    // manager sees the flags in effect while crossing.
                    NewGameManager.instance.UpdateSplitterListPosition(listIndex, gameObject, lane, currentRow, Vector3.zero, 
                                                                       -1, !preadvanceFlag, !preadvanceFlagRight);
                    // Each row crossed uses up one preadvance on that lane, and the flag clears at
                    // zero.
                    if (preadvanceFlag == true)
                    {
                        preadvanceCount--;
                        if (preadvanceCount <= 0)
                        {
                            preadvanceCount = 0;
                            preadvanceFlag = false;
                        }
                    }
                    if (preadvanceFlagRight == true)
                    {
                        preadvanceCountRight--;
                        if (preadvanceCountRight <= 0)
                        {
                            preadvanceCountRight = 0;
                            preadvanceFlagRight = false;
                        }
                    }
                }
            }
        }

        // Finishes a death one frame after TakeDamage reached zero. Score and the kill count rise
        // only with spoils on and when the house did not cause the death.
        if (hitPoints <= 0)
        {
            if (killedByHouse == false && generateSpoils)
            {
                NewGameManager.instance.IncreaseNumberOfEnemiesKilled();
                ScoreManager.instance.AddScore(pointsWorth);
            }
            KillEnemy();
        }
        else if (enemyInFront)
        {
            // Checks whether the blocker still overlaps this splitter. A normal enemy blocks only
            // in the same lane, while a Behemoth blocks its own lane and one on each side; for
            // example, a Behemoth in lane 3 still blocks lanes 2 to 4.
            int enemyInFrontLane = enemyInFrontScript.GetLane();
            if (enemyInFront.activeInHierarchy == false 
                || ((behindBehemoth == false) && (enemyInFrontLane != lane)) 
                || ((behindBehemoth == true) && (enemyInFrontLane - 1 != lane) 
                    && (enemyInFrontLane != lane) && (enemyInFrontLane + 1 != lane)))
            {
                // A splitter in front also covers its lane + 1, so one in lane - 1 keeps blocking
                // while it is active. Every other failed case releases the blocker and restores
                // the original speed.
                if (enemyInFrontScript is Splitter)
                {
                    if (enemyInFrontLane != lane - 1)
                    {
                        enemyInFront = null;
                        enemyInFrontScript = null;
                        behindBehemoth = false;
                        speed = originalSpeed;
                    }
                    else
                    {
                        if (enemyInFront.activeInHierarchy == false)
                        {
                            enemyInFront = null;
                            enemyInFrontScript = null;
                            behindBehemoth = false;
                            speed = originalSpeed;
                        }
                    }
                }
                else
                {
                    enemyInFront = null;
                    enemyInFrontScript = null;
                    behindBehemoth = false;
                    speed = originalSpeed;
                }
            }
        }
    }
    /// <summary>
    /// InvokeRepeating calls this every moveInterval seconds, so a step of speed × moveInterval
    /// gives speed units per second toward lower z: speed 2 with interval 0.05 moves 0.1 per call.
    /// </summary>
    public override void MoveEnemy()
    {
        if (hitPoints > 0 && victory == false)
        {
            if (spawned)
            {
                if (!stunned)
                {
                    // Moves when nothing blocks, when a Behemoth ahead is not playing its block,
                    // or when a non-Behemoth blocker is not itself stalled by a Behemoth.
                    if (!enemyInFrontScript || (behindBehemoth == true && enemyInFrontScript is Behemoth && 
                                                ((Behemoth)enemyInFrontScript).GetPlayingBlock() == false) ||
                        (behindBehemoth == false && enemyInFrontScript.GetStalledByBehemoth() == false))
                    {
                        float adjustedSpeed = speed * moveInterval * -1.0f;
                        transform.position += new Vector3(0, 0, adjustedSpeed);
                        // Any real step ends the soundwave displacement, so the next soundwave hit
                        // is treated as a first one.
                        movedFromSoundwave = false;
                        formerRow = -1;
                    }
                }
                else
                {
                    // A stun ends on the first call at or after endStunTime, and the splitter does
                    // not move during that call.
                    if (Time.time >= endStunTime)
                    {
                        endStunTime = 0.0f;
                        stunned = false;
                    }
                }
            }
            else
            {
                // Before spawning, waits for the SPAWN clip and the beam-in to finish, then joins
                // the splitter list unless SetLane already did.
                if (!animations || !animations.IsPlaying("SPAWN"))
                {
                    if (!beamInAnimation)
                    {
                        if (listIndex == -1)
                        {
                            listIndex = NewGameManager.instance.AddSplitterToList(lane, 0, gameObject);
                        }
                        spawned = true;
                        animations.PlayAnim(walkAnimName);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Runs once on first activation, finishing setup and then deactivating the object so it waits
    /// to be enabled again.
    /// </summary>
    void Start() 
    {
        Instance = gameObject.GetComponent<EnemyStatus>();
        encryptionManager = GameObject.Find("Encryption Manager").GetComponent<EncryptionManager>();
        hitEffectSpawn = new Vector3(0.0f, 0.3717321f, -0.6221101f);
        startingHP = hitPoints;
        originalSpeed = speed;
        if (damagedMaterials.Length > 0)
        {
            // Slot 3 is the material that damage stages replace, and its starting value is kept
            // for KillEnemy to restore.
            sharedMat = GetComponentInChildren<SkinnedMeshRenderer>().sharedMaterials;
            orignalMaterial = sharedMat[3];
        }
        // Row thresholds fall by 0.5 from 2.25: 2.25, 1.75, 1.25, 0.75, 0.25, -0.25, -0.75, -1.25.
        rowPositions = new float[8];
        rowPositions[0] = 2.25f;
        for (int i = 1; i < 8; i++)
        {
            rowPositions[i] = rowPositions[i - 1] - 0.5f;
        }
        animations = GetComponentInChildren<EnemyAnimator>();
        colliderBox = GetComponent<BoxCollider>();

        // Starts from the last table entry, which the first threshold test in TakeDamage compares
        // against.
        currentHPLevel = hitPointsPerLevel[hitPointsPerLevel.Length - 1];

        // On the first activation OnEnable runs before Start, so started stays false then and
        // OnEnable does nothing until a later enable.
        started = true;
        //set to false for inital spawn
        splitterMesh.enabled = false;
        gruntMeshes[0].enabled = false;
        gruntMeshes[1].enabled = false;
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Each enable after setup restarts the splitter at row 0, shows the meshes and schedules
    /// MoveEnemy. CancelInvoke in PreKillEnemy or KillEnemy stops that schedule.
    /// </summary>
    void OnEnable() 
    {
        if (started)
        {
            currentRow = 0;
            if (spawningClip)
                MusicManager.instance.PlaySoundClip(spawningClip, spawningClipVolume);
            splitterMesh.enabled = true;
            gruntMeshes[0].enabled = true;
            gruntMeshes[1].enabled = true;
            if (spawnEffect != null)
                Instantiate(spawnEffect, transform.position, Quaternion.identity);
            InvokeRepeating("MoveEnemy", moveInterval, moveInterval);
            for (int i = 0; i < enemiesInTank.Length; i++)
            {
                gruntAnimations[i].PlayAnim("SIT");
            }
        }
    }
    /// <summary>
    /// A hit in the splitter's own lane updates the base preadvance flag and count, and any other
    /// lane updates the right-hand pair. True adds one pending row and false clears the count;
    /// Update then spends one per row crossed.
    /// </summary>
    public void SetPreadvanced(bool setTo, int hitLane)
    {
        if (hitLane == lane)
        {
            preadvanceFlag = setTo;
            if (setTo == true)
                preadvanceCount++;
            else
                preadvanceCount = 0;
            if (preadvanceCount < 0)
                preadvanceCount = 0;
        }
        else
        {
            preadvanceFlagRight = setTo;
            if (setTo == true)
                preadvanceCountRight++;
            else
                preadvanceCountRight = 0;
            if (preadvanceCountRight < 0)
                preadvanceCountRight = 0;
        }
    }
    /// <summary>
    /// Reads every table at index level - 1, so level must lie between 1 and the table length.
    /// </summary>
    protected override void AdjustToLevel()
    {
        hitPoints = hitPointsPerLevel[level - 1];
        pointsWorth = pointsWorthPerLevel[level - 1];
        attackStrength = attackStrengthPerLevel[level - 1];
        spoils.min = minSpoilsPerLevel[level - 1];
        spoils.max = maxSpoilsPerLevel[level - 1];
        //for damaged material setting
        if (hitPoints < hitPointsPerLevel[hitPointsPerLevel.Length - 1])
        {
                // The loop has no break, so the last stage whose next threshold exceeds hitPoints
                // wins. With thresholds 2, 4, 6, 8 and 4 hit points, stages 1 and 2 both match,
                // stage 2 is applied and currentHPLevel ends at 4. Here armour is reset, not
                // detached.
                for (int i = 0; i < hitPointsPerLevel.Length - 1; i++)
                {
				    if (hitPoints < hitPointsPerLevel[i + 1])
				    {
					    sharedMat[3] = damagedMaterials[i].material;
					    GetComponentInChildren<SkinnedMeshRenderer>().sharedMaterials = sharedMat;
					    for (int j = 0; j < damagedMaterials[i].armourPieces.Length; j++)
					    {
						    damagedMaterials[i].armourPieces[j].Reset();
					    }
					    if (i == 0)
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
    }
    
    public override void SetLevel(int setTo)
    {//alter material based on level
	    // Values outside 1 to 4 keep the previous level. Tables are loaded only when there are
	    // exactly four hit-point entries.
	    if(setTo > 0 && setTo <= 4)
	    {
		    level = setTo;
	    }
	    if(hitPointsPerLevel.Length == 4)
	    {
		    AdjustToLevel();
	    }
		
	    // Below level 4, this replaces whatever material AdjustToLevel picked from hit points;
	    // level 4 keeps that choice.
	    if(level < 4)
	    {
		    //change to appropriate material This is to cover levels that it was not hit enough to get appropriate highliting for current new level
		    sharedMat[3] = damagedMaterials[level-1].material;
	    }
	    GetComponentInChildren<SkinnedMeshRenderer>().sharedMaterials = sharedMat;
    }
    public override void TakeDamage(int damage)
    {
        // Ignored before spawning and after death.
        if (spawned && hitPoints > 0)
        {
            willBeHit = false;
            hitPoints -= damage;
            if (animations)
            {
                // At zero, and only when an animator is present, the collider is disabled so no
                // further hits land, and PreKillEnemy stops movement. KillEnemy itself runs in the
                // next Update.
                if (hitPoints <= 0)
                {
                    animations.StopAnims();
                    PreKillEnemy();
                    colliderBox.enabled = false;
                }
                else
                {
                    int randIndex = Random.Range(0, armorDamageClips.Length);
                    if (armorDamageClips[randIndex])
                        MusicManager.instance.PlaySoundClip(armorDamageClips[randIndex], armorDamageClipsVolume[randIndex]);
                }
            }
            // One random offset of up to 0.287 either way is shared by every stage's hit effect on
            // this hit.
            randomVector = new Vector3(Random.Range(-0.287f, 0.287f), 0, 0);
            for (int i = 0; i < damagedMaterials.Length; i++)
            {
                if (damagedMaterials[i].hitEffect != null)
                    Instantiate(damagedMaterials[i].hitEffect, transform.position + hitEffectSpawn + randomVector, Quaternion.identity);
            }
            // Dropping below the current threshold picks the first stage whose threshold is at
            // least hitPoints and detaches its armour. currentHPLevel becomes the previous entry,
            // or 0 at stage 0. With thresholds 2, 4, 6, 8 and currentHPLevel 8, falling to 5
            // selects stage 2 and sets currentHPLevel to 4, so the next swap waits until hit
            // points fall below 4.
            if (hitPoints < currentHPLevel)
            {
                for (int i = 0; i < hitPointsPerLevel.Length - 1; i++)
                {
                    if (hitPoints <= hitPointsPerLevel[i])
                    {

                        sharedMat[3] = damagedMaterials[i].material;
                        GetComponentInChildren<SkinnedMeshRenderer>().sharedMaterials = sharedMat;
                        for (int j = 0; j < damagedMaterials[i].armourPieces.Length; j++)
                        {
                            damagedMaterials[i].armourPieces[j].Detach();
                        }
                        if (i == 0)
                        {
                            currentHPLevel = 0;
                        }
                        else
                        {
                            currentHPLevel = hitPointsPerLevel[i - 1];
                        }
                        break;
                    }
                }
            }
        }
    }
    /// <summary>
    /// With spoils on, drops loot, registers achievements outside the editor and replaces the
    /// splitter with two level-1 grunts. Otherwise it counts two kills and, if the house was the
    /// cause, plays an attack effect. Every field is then reset and the splitter is marked
    /// available again in EnemyManager.
    /// </summary>
    public override void KillEnemy()
    {
        CancelInvoke();
        if (generateSpoils)
        {
            GenerateSpoils();
            if (AndroidAchievements.instance != null &&
                Application.platform != RuntimePlatform.OSXEditor &&
                Application.platform != RuntimePlatform.WindowsEditor)
            {
                AndroidAchievements.instance.RegisterAchievementIfNotComplete(FIRST_KILL, 0);
                PlayerStatus playerScript = NewGameManager.instance.playerScript;
                string currentWeaponType = playerScript.GetCurrentWeaponType();
                if (weaponHitBy == (int)PlayerStatus.gunTypes.Musket)
                {
                    AndroidAchievements.instance.RegisterAchievementIfNotComplete(TANK_MUSKET_1, 1);
                    AndroidAchievements.instance.RegisterAchievementIfNotComplete(TANK_MUSKET_2, 1);
                    AndroidAchievements.instance.RegisterAchievementIfNotComplete(TANK_MUSKET_3, 1);
                }
                else if (weaponHitBy == (int)PlayerStatus.gunTypes.Shotgun)
                {
                    AndroidAchievements.instance.RegisterAchievementIfNotComplete(TANK_SHOTGUN_1, 1);
                    AndroidAchievements.instance.RegisterAchievementIfNotComplete(TANK_SHOTGUN_2, 1);
                    AndroidAchievements.instance.RegisterAchievementIfNotComplete(TANK_SHOTGUN_3, 1);
                }
                else if (weaponHitBy == (int)PlayerStatus.gunTypes.Raygun)
                {
                    AndroidAchievements.instance.RegisterAchievementIfNotComplete(TANK_RAYGUN_1, 1);
                    AndroidAchievements.instance.RegisterAchievementIfNotComplete(TANK_RAYGUN_2, 1);
                    AndroidAchievements.instance.RegisterAchievementIfNotComplete(TANK_RAYGUN_3, 1);
                }
                // Counts as a last-square kill in row 7, or in row 6 at z -1.0 or below, which is
                // within 0.25 of row 7's threshold.
                if (currentRow == 7 || (currentRow == 6 && transform.position.z <= rowPositions[7] + 0.25))
                {
                    AndroidAchievements.instance.RegisterAchievementIfNotComplete(LAST_SQUARE_10, 1);
                    AndroidAchievements.instance.RegisterAchievementIfNotComplete(LAST_SQUARE_100, 1);
                    AndroidAchievements.instance.RegisterAchievementIfNotComplete(LAST_SQUARE_1000, 1);
                }
            }
            if (killEffect != null)
                Instantiate(killEffect, new Vector3(transform.position.x,
                                                    transform.position.y,
                                                    transform.position.z - 0.25f), Quaternion.identity);
            // Places each grunt half a lane, 0.25, to one side of the splitter.
            Vector3 position = new Vector3(transform.position.x + (laneSize * 0.5f), 
                                           transform.position.y,
                                           transform.position.z);
            GameObject newSplitEnemy = EnemyManager.instance.GetNextAvaialableGrunt();
            newSplitEnemy.transform.position = position;
            EnemyStatus newSplitEnemyStatusScript = newSplitEnemy.GetComponent<EnemyStatus>();
            newSplitEnemyStatusScript.SetSpawning(false);
            newSplitEnemyStatusScript.SetAltSpawn("SPLITLEFT");
            newSplitEnemy.SetActive(true);
            newSplitEnemyStatusScript.SetCurrentRow(currentRow);
            // The splitter covers lane and lane + 1. The grunt at +x takes lane + 2, or lane + 1
            // with SetSplitEndPos(0) when lane + 2 in this row is taken. The other grunt below
            // likewise takes lane - 1 or falls back to lane.
            if (NewGameManager.instance.IsEnemyAtLocation(lane + 2, currentRow))
            {
                newSplitEnemyStatusScript.SetSplitEndPos(0);
                newSplitEnemyStatusScript.SetLane(lane + 1);
            }
            else
                newSplitEnemyStatusScript.SetLane(lane + 2);
            newSplitEnemyStatusScript.SetLevel(1);
            position = new Vector3(transform.position.x - (laneSize * 0.5f), transform.position.y,
                                   transform.position.z);
            GameObject newSplitEnemy2 = EnemyManager.instance.GetNextAvaialableGrunt();
            newSplitEnemy2.transform.position = position;
            newSplitEnemyStatusScript = newSplitEnemy2.GetComponent<EnemyStatus>();
            newSplitEnemyStatusScript.SetSpawning(false);
            newSplitEnemyStatusScript.SetAltSpawn("SPLITRIGHT");
            newSplitEnemy2.SetActive(true);
            newSplitEnemyStatusScript.SetCurrentRow(currentRow);
            if (NewGameManager.instance.IsEnemyAtLocation(lane - 1, currentRow))
            {
                newSplitEnemyStatusScript.SetSplitEndPos(0);
                newSplitEnemyStatusScript.SetLane(lane);
            }
            else
                newSplitEnemyStatusScript.SetLane(lane - 1);
            newSplitEnemyStatusScript.SetLevel(1);
            

        }
        else
        {
            NewGameManager.instance.increaseKillCount();
            NewGameManager.instance.increaseKillCount();
            if (killedByHouse)
            {
                // The effect's x comes from this per-lane table rather than from the splitter's
                // own position.
                float[] spawnPos = { -1.45f, -1.05f, -0.65f, -0.25f, 0.15f, 0.55f, 0.95f };
                int randIndex = UnityEngine.Random.Range(0, attackEffect.Length);
                if (attackEffect[randIndex] != null)
                    Instantiate(attackEffect[randIndex], new Vector3(spawnPos[lane],
                                                                     transform.position.y + 0.5f,
                                                                     transform.position.z - 0.25f), Quaternion.identity);
            }
        }
        // Moves the object far from the play area before it is deactivated.
        transform.position = new Vector3(999, 999, -9999);

        // From here on, every field goes back to its spawn value so that OnEnable can reuse the
        // object.
        hitPoints = startingHP;
        lane = -1;
        currentRow = 0;
        endPos0 = 9;
        endPos1 = 9;
        EnemyManager.instance.SetSplittersAvaialable(index, true);
        generateSpoils = true;
        killedByHouse = false;
        enemyInFront = null;
        enemyInFrontScript = null;
        speed = originalSpeed;
        preadvanceFlag = false;
        preadvanceCount = 0;
        preadvanceFlagRight = false;
        preadvanceCountRight = 0;
        spawned = false;
        gruntAnimations[0].StopAnims();
        gruntAnimations[1].StopAnims();
        // Restores the top threshold and the original slot 3 material, so the damage stages begin
        // again.
        currentHPLevel = hitPointsPerLevel[hitPointsPerLevel.Length - 1];
        if (damagedMaterials.Length > 0)
        {
            sharedMat[3] = orignalMaterial;
            GetComponentInChildren<SkinnedMeshRenderer>().sharedMaterials = sharedMat;
        }
        behindBehemoth = false;
        willBeHit = false;
        
        // Setting -1 makes the next SetLane or spawn register with the splitter list again.
        listIndex = -1;
        colliderBox.enabled = true;
        for (int i = 0; i < enemiesInTank.Length; i++)
        {
            enemiesInTank[i].transform.localPosition = originalGruntPos[i];
        }
        gruntMeshes[0].enabled = false;
        gruntMeshes[1].enabled = false;
        weaponHitBy = -1;
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Shifts the splitter one cell, updating the manager for both covered lanes before changing
    /// lane or row and moving 0.5 units. Vector3.left raises the lane and moves toward +x, while
    /// Vector3.right lowers it. A left bump at lane 5 or above, or a right bump at lane 0 or below,
    /// becomes a forward bump instead.
    /// </summary>
    public override void BumpEnemyBack(Vector3 direction)
    {
        if (direction == Vector3.left)
        {
            if (lane >= 5)
                BumpEnemyBack(Vector3.forward);
            else
            {
                NewGameManager.instance.UpdateEnemyPosition(gameObject, currentRow, currentRow, lane + 2, lane + 1, direction, 
                                                            true);
                NewGameManager.instance.UpdateEnemyPosition(gameObject, currentRow, currentRow, lane + 1, lane, direction, 
                                                            true);
                lane++;
                transform.Translate(Vector3.right * 0.5f);
            }
        }
        else if (direction == Vector3.right)
        {
            if (lane <= 0)
                BumpEnemyBack(Vector3.forward);
            else
            {
                NewGameManager.instance.UpdateEnemyPosition(gameObject, currentRow, currentRow, lane - 1, lane, direction, 
                                                            true);
                NewGameManager.instance.UpdateEnemyPosition(gameObject, currentRow, currentRow, lane, lane + 1, direction, 
                                                            true);
                lane--;
                transform.Translate(Vector3.left * 0.5f);
            }
        }
        else if (direction == Vector3.back)
        {
            // Rows grow toward -z, so a back bump adds one to currentRow and a forward bump
            // subtracts one.
            NewGameManager.instance.UpdateEnemyPosition(gameObject, currentRow + 1, currentRow, lane, lane, direction, 
                                                        true);
            NewGameManager.instance.UpdateEnemyPosition(gameObject, currentRow + 1, currentRow, lane + 1, lane + 1,
                                                        direction, true);
            currentRow++;
            transform.Translate(direction * 0.5f);
        }
        else if (direction == Vector3.forward)
        {
            NewGameManager.instance.UpdateEnemyPosition(gameObject, currentRow - 1, currentRow, lane, lane, direction, 
                                                        true);
            NewGameManager.instance.UpdateEnemyPosition(gameObject, currentRow - 1, currentRow, lane + 1, lane + 1,
                                                        direction, true);
            currentRow--;
            transform.Translate(direction * 0.5f);
        }
    }
    public override void PlayCheer()
    {
        victory = true;
    }
    /// <summary>
    /// Clamps the lane to 0..7, so -1 becomes 0, and on the first assignment registers the splitter
    /// at row 0.
    /// </summary>
    public override void SetLane(int setTo)
    {
        if (setTo < 0)
            lane = 0;
        else if (setTo > 7)
            lane = 7;
        else
            lane = setTo;
        if (listIndex == -1)
        {
            listIndex = NewGameManager.instance.AddSplitterToList(lane, 0, gameObject);
        }
    }
    /// <summary>
    /// Soundwave hits alternate: the first moves currentRow to destinationRow and remembers
    /// formerRow, and the next re-registers the list entry using formerRow. Every path ends in a
    /// stun.
    /// </summary>
    public override void HitWithSoundwave(float stunTime, int destinationRow)
    {
        // Already stunned and not displaced, the splitter is only stunned again.
        if (stunned && movedFromSoundwave == false)
        {
            StunEnemy(stunTime);
        }
        else
        {
            // When a displaced splitter is sent toward a lower row, it keeps its current row and
            // movedFromSoundwave stays set.
            if (movedFromSoundwave == true && destinationRow < currentRow)
            {
                SetPreadvanced(false);
                NewGameManager.instance.UpdateSplitterListPosition(listIndex, gameObject, lane, currentRow, Vector3.zero, 
                                                                   formerRow, true, true);
                formerRow = -1;
                StunEnemy(stunTime);
            }
            else if (movedFromSoundwave == true && destinationRow > currentRow)
            {
                // When sent further down, it jumps to destinationRow and the manager pushes the
                // enemies in that lane forward.
                SetPreadvanced(false);
                currentRow = destinationRow;
                NewGameManager.instance.BumpEnemiesForward(lane, currentRow, stunTime);
                NewGameManager.instance.UpdateEnemyListPosition(listIndex, gameObject, lane, currentRow, Vector3.zero);
                NewGameManager.instance.UpdateSplitterListPosition(listIndex, gameObject, lane, currentRow, Vector3.zero, 
                                                                   formerRow, true, true);
                StunEnemy(stunTime);
            }
            else
            {
                SetPreadvanced(false);
                if (movedFromSoundwave == true)
                {
                    NewGameManager.instance.UpdateSplitterListPosition(listIndex, gameObject, lane, currentRow, Vector3.zero, 
                                                                       formerRow, true, true);
                    formerRow = -1;
                }
                else
                {
                    formerRow = currentRow;
                    currentRow = destinationRow;
                    NewGameManager.instance.UpdateEnemyListPosition(listIndex, gameObject, lane, currentRow, Vector3.zero);
                }
                // Flipping here makes the two inner branches take turns on successive hits.
                movedFromSoundwave = !movedFromSoundwave;
                StunEnemy(stunTime);
            }
        }
    }
    /// <summary>
    /// Runs as hit points reach zero: it stops MoveEnemy, leaves the splitter list and hides the
    /// mesh, while KillEnemy waits for Update.
    /// </summary>
    void PreKillEnemy()
    {
        CancelInvoke();
        NewGameManager.instance.RemoveSplitterFromList(listIndex);
        splitterMesh.enabled = false;
        if (deathClip[0])
            MusicManager.instance.PlaySoundClip(deathClip[0], deathClipVolume[0]);
        // A kill that earns spoils during CaneTime also counts as a bullet-time kill.
        if (generateSpoils && NewGameManager.instance.GetPowerupActive()
            && NewGameManager.instance.IsCaneTimeActive())
        {
            NewGameManager.instance.IncrementBulletTimeKills();
        }
    }
    private bool GruntsFinishedAnimating()
    {
        int finishedCount = 0;
        for (int i = 0; i < enemiesInTank.Length; i++)
        {
            if (gruntAnimations[i].IsPlaying("SPLITLEFT") || gruntAnimations[i].IsPlaying("SPLITRIGHT"))
            {
                    return false;
            }
            finishedCount++;
        }
        if (finishedCount == enemiesInTank.Length)
            return true;
        return false;
    }
    private void MoveGrunts()
    {
        if (endPos1 == 9.0f)
        {
            endPos1 = transform.position.x + 0.75f;
        }

        float xDistanceCovered = sideSpeed * Time.deltaTime;
        if (enemiesInTank[1].transform.position.x >= endPos1)
        {
            enemiesInTank[1].transform.position = new Vector3(endPos1, transform.position.y,
                                                        transform.position.z);
        }
        else
            enemiesInTank[1].transform.Translate(Vector3.left * xDistanceCovered);
        if (endPos0 == 9.0f)
        {
            endPos0 = transform.position.x - 0.75f;
        }
        if (enemiesInTank[0].transform.position.x <= endPos0)
        {
            enemiesInTank[0].transform.position = new Vector3(endPos0, transform.position.y,
                                                        transform.position.z);
        }
        else
            enemiesInTank[0].transform.Translate(Vector3.right * xDistanceCovered);
    }

    /// <summary>
    /// Returns false only while displaced by a soundwave and asked about a lower row, such as
    /// currentRow 5 with newIndex 3.
    /// </summary>
    public bool ShouldMove(int newIndex)
    {
        if (movedFromSoundwave == true && newIndex < currentRow)
        {
            return false;
        }
        else
            return true;
    }
}
