/*
 * Runs one play session of a lane defense game as a scene singleton. Start restores porch
 * strength, starting level, gold and pending tutorials from PlayerPrefs and the encryption
 * manager. Update then drives a state machine that stages each level, starts formations, watches
 * the house's health and hands off to the repair offer, game over or tutorial screens. Enemy
 * scripts report their cells through the slot table enemyList and the 7×8 grid enemyLocations,
 * which weapon and consumable code then queries and rearranges. newWave advances the formation,
 * then the wave, then the level. A mid-run snapshot is written by SaveGameState and replayed by
 * LoadGameState on the first Update, while lifetime totals are saved in OnDestroy.
 */
using System;
using UnityEngine;

public class NewGameManager : MonoBehaviour
{
	/// <summary>
	/// States read by Update's switch each frame. StartLevel builds the level and
	/// WaitingForNextWave holds until the PauseBetweenWave deadline. inWave watches house HP and
	/// formation completion, and GameOver runs the repair offer. WaitingForNextLevel only counts
	/// down to loading the GameOver scene after a loss, and PlayTutorial hands each frame to
	/// HandleTutorial.
	/// </summary>
	public enum gameState
	{
		PlayTutorial,
		StartLevel,
		WaitingForNextWave,
		WaitingForNextLevel,
		inWave,
		GameOver
	}

	/// <summary>
	/// Declaration order is behaviour: AdvanceTutorialStage and BlindlyAdvanceTutorialStage add one
	/// to the value, so each stage steps to the member declared after it. HandleTutorial treats the
	/// None members as cleanup steps that hide the panel and move on, and AdvanceTutorialStage
	/// relies on None3, LastStand and None4 being adjacent. Reordering or inserting members changes
	/// which screen follows which.
	/// </summary>
	public enum tutorialStage
	{
		Movement,
		Shooting,
		None,
		Score,
		Orbs,
		None2,
		GameOver,
		None3,
		LastStand,
		None4,
		Shotgun,
		ShotgunWave,
		ShotgunWait,
		Raygun,
		RaygunWave,
		RaygunWait
	}

	/// <summary>
	/// Achievement identifiers handed to AndroidAchievements.RegisterAchievementIfNotComplete;
	/// every registration site skips the call in the Windows and macOS editors.
	/// </summary>
	protected const string LEVEL_5 = "YOUR_ACHIEVEMENT_ID_LEVEL_5";

	protected const string LEVEL_10 = "YOUR_ACHIEVEMENT_ID_LEVEL_10";

	protected const string LEVEL_15 = "YOUR_ACHIEVEMENT_ID_LEVEL_15";

	protected const string LEVEL_20 = "YOUR_ACHIEVEMENT_ID_LEVEL_20";

	protected const string DONT_FIRE = "YOUR_ACHIEVEMENT_ID_DONT_FIRE";

	protected const string ORBS_2500 = "YOUR_ACHIEVEMENT_ID_ORBS_2500";

	protected const string ORBS_1000 = "YOUR_ACHIEVEMENT_ID_ORBS_1000";

	protected const string ORBS_100 = "YOUR_ACHIEVEMENT_ID_ORBS_100";

	protected const string MISS_8 = "YOUR_ACHIEVEMENT_ID_MISS_8";

	protected const string CANE_TIME_3 = "YOUR_ACHIEVEMENT_ID_CANE_TIME_3";

	protected const string CANE_TIME_5 = "YOUR_ACHIEVEMENT_ID_CANE_TIME_5";

	protected const string CANE_TIME_7 = "YOUR_ACHIEVEMENT_ID_CANE_TIME_7";

	/// <summary>
	/// Set in Start and cleared in OnDestroy, so it is null before this object's Start has run and
	/// after the scene tears it down.
	/// </summary>
	public static NewGameManager instance;

	public bool UsingStartMessage;

	public PlayerStatus playerScript;

	public GameObject tutorialMenu;

	public UILabel tutorialText;

	public AudioClip houseDeathClip;

	public UILabel houseHealthLabel;

	/// <summary>
	/// Seconds the repair panel stays open; GameOver turns it into the absolute deadline
	/// repairTimeUp.
	/// </summary>
	public float repairTime;

	public GameObject repairPanel;

	/// <summary>
	/// Replaced in Start by an entry of porchLevelHP in every branch, so the inspector value does
	/// not survive into play; the house is lost when it reaches 0 during a wave.
	/// </summary>
	public int houseHP = 10;

	public Level[] levels;

	public Formation[] formations;

	public bool repeatSameFormation;

	public int formationToRepeat;

	public float waitBetweenLevels = 2f;

	public float waitBetweenFormations = 2f;

	/// <summary>
	/// Seconds taken off each wait per level index in newWave. For example, at currentLevel 5 a 2
	/// second wait becomes 2 - 0.2 × 4 = 1.2, while at currentLevel 0 the factor is -1 and the wait
	/// grows to 2.2.
	/// </summary>
	public float waitReduction = 0.2f;

	/// <summary>
	/// Seconds after a hit during which HouseTakeDamage ignores further damage.
	/// </summary>
	public int timeInvincibleAfterDamage = 1;

	public UILabel orbsLabel;

	public UFOStatus ufoScript;

	/// <summary>
	/// Maximum house HP per porch level; also the divisor of the health fraction that picks damage
	/// visuals and music intensity.
	/// </summary>
	public int[] porchLevelHP;

	/// <summary>
	/// Index 0 is restored by PerformRepairs, 1 is used at or below 67% health and 2 at or below
	/// 34%.
	/// </summary>
	public Material[] LawnDamageMaterials;

	public PauseButtonClick pauseButtonScript;

	/// <summary>
	/// Indices 0, 1 and 2 are shown by the Score, Orbs and GameOver tutorial stages, so the array
	/// needs at least three entries.
	/// </summary>
	public GameObject[] tutorialHighlights;

	public GameObject tutorialLaneHighlight;

	public GameObject tutorialCloseButton;

	/// <summary>
	/// Entries 0, 1 and 2 receive the in-wave hints for the soundwave, cane time and infuriate
	/// consumables, and every entry is told about pauses.
	/// </summary>
	public UseConsumableButtonClick[] consumableButtons;

	/// <summary>
	/// Exponent of GetRepairCost; each unit doubles the price of the next repair.
	/// </summary>
	public int sessionRepairs;

	public int[] repairCosts;

	public GameObject protipsPanel;

	public float abductionClipVolume = 1f;

	public AudioClip abductionClip;

	public float lastStandClipVolume = 1f;

	public AudioClip lastStandClip;

	private EnemySpawner spawner;

	private UISlamText SlamText;

	/// <summary>
	/// Index of the wave inside levels[currentLevel]; reset to 0 at each new level.
	/// </summary>
	private int currentWave;

	/// <summary>
	/// Zero-based index into levels; displayed and reported as currentLevel + 1 and held at the
	/// last index once extra levels begin.
	/// </summary>
	private int currentLevel;

	/// <summary>
	/// Index of the formation inside the current wave; startWave hands this formation to the
	/// spawner.
	/// </summary>
	private int currentFormation;

	/// <summary>
	/// Enemies still alive on the field. It is written by SetNumEnemiesOnField and the save loader
	/// and lowered by increaseKillCount and RemoveFirstEnemyInLane. A wave's last formation and the
	/// tutorial waits only end once it reaches 0.
	/// </summary>
	private int numEnemiesOnField;

	private gameState currentState;

	private bool GamePaused;

	private bool powerUpActive;

	private bool caneTimeActive;

	private bool infuriateActive;

	/// <summary>
	/// Absolute Time.time deadline. Before a formation it marks when startWave may run; after
	/// TrueGameOver it marks when the GameOver scene loads.
	/// </summary>
	private float PauseBetweenWave;

	/// <summary>
	/// Lifetime orb balance including this session's pickups; goldTotal - goldTotalThisSession is
	/// the banked gold that can pay for repairs. For example, 3500 in total with 800 earned this
	/// run leaves 2700 for repairs.
	/// </summary>
	private int goldTotal;

	/// <summary>
	/// Orbs earned during this run; shown on the label, saved in the snapshot and compared against
	/// the best-run record.
	/// </summary>
	private int goldTotalThisSession;

	private float consumableButtonOffset;

	private PlayerStatus.consumables powerUpType = PlayerStatus.consumables.None;

	/// <summary>
	/// Kills this run, reported in metrics and passed to the encryption manager on save; it stops
	/// growing once the level is lost.
	/// </summary>
	private int numberOfEnemiesKilled;

	/// <summary>
	/// Set when the house falls; it freezes gold and kill counting and lets WaitingForNextLevel
	/// load the GameOver scene. PerformRepairs clears it.
	/// </summary>
	private bool levelLost;

	/// <summary>
	/// Occupancy grid indexed [lane][row], numLanes × numRows, with null meaning empty. The lane
	/// queries scan higher rows first, so the highest occupied row counts as the front of a lane,
	/// and a splitter fills the cells of two adjacent lanes.
	/// </summary>
	private GameObject[][] enemyLocations;

	/// <summary>
	/// Deadline used by the UFO staging in StartLevel.
	/// </summary>
	private float timeWaitingForLevel;

	/// <summary>
	/// Time.time at the start of the current unpaused stretch; together with storedGameTime it
	/// gives a session length that leaves out pauses.
	/// </summary>
	private float startTime;

	/// <summary>
	/// Absolute deadline for the repair offer; 0 when no offer is open.
	/// </summary>
	private float repairTimeUp;

	/// <summary>
	/// True while the repair offer is showing, so GameOver builds the panel only on its first frame
	/// and afterwards just ticks the slider or times out.
	/// </summary>
	private bool gameOverInitialized;

	private RepairPanelStatus repairScript;

	/// <summary>
	/// Index into porchLevelHP, read from the encrypted DEFENSES item and clamped to the array in
	/// Start.
	/// </summary>
	private int porchLevel;

	private string playerName;

	/// <summary>
	/// Type of the enemy that struck the house once it was at 0 HP, cut at the first space; sent
	/// with metrics.
	/// </summary>
	private string finalEnemy;

	/// <summary>
	/// Upper bound enforced by SetNumEnemiesOnField.
	/// </summary>
	public static int maxEnemiesOnField = 15;

	private static int numLanes = 7;

	private static int numRows = 8;

	/// <summary>
	/// World x of each lane, 0.5 apart from lane 0 at -1.75 to lane 6 at 1.25; read through
	/// GetLanePosition.
	/// </summary>
	private float[] lanePositions = new float[7]
	{
		-1.75f,
		-1.25f,
		-0.75f,
		-0.25f,
		0.25f,
		0.75f,
		1.25f
	};

	/// <summary>
	/// Slot table of numLanes × numRows (56) entries, each {lane, row}, or {-1, -1} when free.
	/// AddEnemyToList returns the slot index, and later calls identify the enemy by it; for a
	/// splitter the stored lane is its left lane. A pushed enemy's row can reach numRows, one past
	/// the grid.
	/// </summary>
	private int[][] enemyList;

	private GameObject currentLaneHighlight;

	/// <summary>
	/// Highlights shown under six lanes during the Movement stage; index 3 is never filled.
	/// </summary>
	private GameObject[] tutorialLaneHighlights;

	/// <summary>
	/// Gate read by the Score and Orbs stages and exposed by GetTutorialWaiting. While it is true,
	/// those stages only wait for the field to empty and then clear it.
	/// </summary>
	private bool tutorialWaiting;

	/// <summary>
	/// Running counts changed by signed deltas; three or more of either kind can trigger a
	/// consumable hint from level index 4 on.
	/// </summary>
	private int dodgersOnScreen;

	private int behemothsOnScreen;

	/// <summary>
	/// Target orb value for the label; Update counts orbsCurrentDisplayed up to it one step per
	/// frame.
	/// </summary>
	private int orbsTotalDisplayed;

	private int orbsCurrentDisplayed;

	/// <summary>
	/// Stays false if the player never fires, which earns the DONT_FIRE achievement at
	/// TrueGameOver.
	/// </summary>
	private bool bulletFired;

	/// <summary>
	/// Consecutive misses. ZeroMisses resets it on any hit, and Update registers MISS_8 on a frame
	/// where it equals exactly 8.
	/// </summary>
	private int numMisses;

	/// <summary>
	/// Kills during one active power-up; SetPowerupActive resets it whenever the power-up ends.
	/// </summary>
	private int bulletTimeKills;

	/// <summary>
	/// Limits the MISS_8 registration to once per session.
	/// </summary>
	private bool missesReported;

	/// <summary>
	/// Time.time until which the house ignores damage.
	/// </summary>
	private float invincibleTime;

	/// <summary>
	/// Frames left in the heart hit animation; set to 15 on damage and counted down by Update.
	/// </summary>
	private int heartDisplayAnimationCount;

	/// <summary>
	/// Set by Start when a saved run is to be resumed; Update consumes it once and calls
	/// LoadGameState.
	/// </summary>
	private bool loadSaveGame;

	/// <summary>
	/// Tells the next StartLevel to rebuild the current wave's remaining formations from saved
	/// keys.
	/// </summary>
	private bool loadWaves;

	private tutorialStage currentTutorialStage = tutorialStage.None;

	/// <summary>
	/// UFO sequence step before a level begins: 1 waits for the running animation to end, 2 waits
	/// for the timer and starts landing, 3 waits for the landing to end and starts spinning, and 0
	/// lets StartLevel build the level. It starts at 2 with timeWaitingForLevel at 0, so the UFO
	/// lands on the first StartLevel frame of the first level.
	/// </summary>
	private int ufoAnimatingWaitStage = 2;

	private EncryptionManager encryptionManager;

	/// <summary>
	/// Session seconds banked by pauseGame before each pause.
	/// </summary>
	private float storedGameTime;

	/// <summary>
	/// Levels completed after the last entry of levels; each one replays the last level and is
	/// labelled 20 + this count.
	/// </summary>
	private int extraLevelCount;

	/// <summary>
	/// True while a resumed level is running. It suppresses the level slam text and is cleared when
	/// newWave begins the next level.
	/// </summary>
	private bool playingSavedGame;

	private void Start()
	{
		// The encryption manager must be found before any encrypted item or SkipLevels lookup
		// below.
		encryptionManager = GameObject.Find("Encryption Manager").GetComponent<EncryptionManager>();
		Resources.UnloadUnusedAssets();
		instance = this;
		startTime = Time.time;
		// Porch level comes from the encrypted DEFENSES value and is clamped to the last index;
		// for example, a stored 6 with four porchLevelHP entries becomes 3. Without the key,
		// porchLevel stays 0.
		if (PlayerPrefs.HasKey("PorchLevel"))
		{
			porchLevel = encryptionManager.GetEncryptedItem(EncryptionManager.EncryptedItems.DEFENSES);
			if (porchLevelHP.Length > porchLevel)
			{
				houseHP = porchLevelHP[porchLevel];
			}
			else
			{
				porchLevel = porchLevelHP.Length - 1;
				houseHP = porchLevelHP[porchLevel];
			}
		}
		else
		{
			houseHP = porchLevelHP[porchLevel];
		}
		// Grid rows must exist before any enemy reports its position.
		enemyLocations = new GameObject[numLanes][];
		for (int i = 0; i < numLanes; i++)
		{
			enemyLocations[i] = new GameObject[numRows];
		}
		// SkipLevels stores one-based levels, so an entry of 5 starts the run at index 4; values
		// of 1 or less leave currentLevel at 0.
		if (PlayerPrefs.HasKey("MaxStartingLevel") && encryptionManager.SkipLevels[encryptionManager.GetEncryptedItem(EncryptionManager.EncryptedItems.MAXSTARTINGLEVEL)].level > 1)
		{
			currentLevel = encryptionManager.SkipLevels[encryptionManager.GetEncryptedItem(EncryptionManager.EncryptedItems.MAXSTARTINGLEVEL)].level - 1;
		}
		// Waves must be created before the StartLevel state calls GenerateWave on them.
		levels[currentLevel].CreateWaves();
		((InGameMusicManager)MusicManager.instance).PlayBackgroundMusic(currentLevel + 1);
		// A missing Tutorial key or a value of 1 starts the full tutorial and stores 2; newWave
		// reads that 2 at the end of the first level, shows the Score stage and then stores 0.
		// Shotgun and raygun flags equal to 1 mean those tutorials are pending; HandleTutorial
		// sets them to 2 when done.
		if (!PlayerPrefs.HasKey("Tutorial") || PlayerPrefs.GetInt("Tutorial") == 1)
		{
			PlayerPrefs.SetInt("Tutorial", 2);
			currentState = gameState.PlayTutorial;
			if (tutorialText)
			{
				tutorialText.gameObject.SetActive(true);
			}
			tutorialMenu.SetActive(true);
			currentTutorialStage = tutorialStage.Movement;
		}
		else if (PlayerPrefs.HasKey("TutorialShotgun") && PlayerPrefs.GetInt("TutorialShotgun") == 1)
		{
			currentState = gameState.PlayTutorial;
			if (tutorialText)
			{
				tutorialText.gameObject.SetActive(true);
			}
			tutorialMenu.SetActive(true);
			currentTutorialStage = tutorialStage.Shotgun;
		}
		else if (PlayerPrefs.HasKey("TutorialRaygun") && PlayerPrefs.GetInt("TutorialRaygun") == 1)
		{
			currentState = gameState.PlayTutorial;
			if (tutorialText)
			{
				tutorialText.gameObject.SetActive(true);
			}
			tutorialMenu.SetActive(true);
			currentTutorialStage = tutorialStage.Raygun;
		}
		else
		{
			currentState = gameState.StartLevel;
			currentTutorialStage = tutorialStage.None;
		}
		// goldTotal must be loaded before the repair check can compare it with this session's
		// gold.
		LoadGame();
		spawner = gameObject.GetComponentInChildren<EnemySpawner>();
		SlamText = GameObject.Find("SlamTextLabel").GetComponent<UISlamText>();
		repairScript = repairPanel.GetComponent<RepairPanelStatus>();
		// Every slot starts free as {-1, -1}.
		enemyList = new int[numLanes * numRows][];
		for (int j = 0; j < enemyList.Length; j++)
		{
			enemyList[j] = new int[2];
			enemyList[j][0] = -1;
			enemyList[j][1] = -1;
		}
		// A resume request defers LoadGameState to the first Update through loadSaveGame. The
		// weapon is restored now, and the game is paused without writing a new snapshot.
		if (PlayerPrefs.HasKey("LoadSavedGame"))
		{
			loadSaveGame = true;
			GunManager.instance.SetCurrentIndex(PlayerPrefs.GetInt("SavedGameCurrentWeapon"));
			playingSavedGame = true;
			pauseButtonScript.PauseWithoutSaving();
		}
		// The counting animation starts already caught up, so no counting is shown at scene start.
		if (orbsLabel)
		{
			orbsLabel.text = goldTotalThisSession.ToString();
			orbsTotalDisplayed = goldTotalThisSession;
			orbsCurrentDisplayed = orbsTotalDisplayed;
		}
		if (houseHealthLabel)
		{
			houseHealthLabel.text = houseHP.ToString();
		}
	}

	/// <summary>
	/// Saves lifetime totals whenever the manager is destroyed, then drops references and the
	/// singleton.
	/// </summary>
	private void OnDestroy()
	{
		SaveGame();
		tutorialLaneHighlight = null;
		SlamText = null;
		spawner = null;
		repairScript = null;
		instance = null;
	}

	private void OnApplicationQuit()
	{
	}

	private void Update()
	{
		// Checked every frame but registered once per session; editor platforms are skipped.
		if (!missesReported && AndroidAchievements.instance && Application.platform != RuntimePlatform.OSXEditor && Application.platform != RuntimePlatform.WindowsEditor && numMisses == 8)
		{
			AndroidAchievements.instance.RegisterAchievementIfNotComplete(MISS_8, 0);
			missesReported = true;
		}
		// Runs the deferred resume before the state machine, so StartLevel below sees the restored
		// level, wave and formation.
		if (loadSaveGame)
		{
			loadSaveGame = false;
			LoadGameState();
		}
		switch (currentState)
		{
		case gameState.StartLevel:
		{
			// Each UFO step breaks out of the switch, so the level is only built once
			// ufoAnimatingWaitStage reaches 0; a missing ufoScript skips straight there.
			if (ufoAnimatingWaitStage == 1)
			{
				if (!ufoScript)
				{
					ufoAnimatingWaitStage = 0;
				}
				else if (!ufoScript.IsPlaying())
				{
					timeWaitingForLevel = Time.time + waitBetweenLevels;
					ufoAnimatingWaitStage = 2;
				}
				break;
			}
			if (ufoAnimatingWaitStage == 2)
			{
				if (!ufoScript)
				{
					ufoAnimatingWaitStage = 0;
				}
				else if (Time.time >= timeWaitingForLevel)
				{
					ufoScript.PlayLandAnim();
					ufoAnimatingWaitStage = 3;
				}
				break;
			}
			if (ufoAnimatingWaitStage == 3)
			{
				if (!ufoScript)
				{
					ufoAnimatingWaitStage = 0;
				}
				else if (!ufoScript.IsPlaying())
				{
					timeWaitingForLevel = Time.time + waitBetweenLevels;
					ufoAnimatingWaitStage = 0;
					ufoScript.PlaySpinAnim();
				}
				break;
			}
			// Fraction of full HP passed to the music; for example, 6 of 10 gives 0.6.
			float amountOfHealth = (float)houseHP / porchLevelHP[porchLevel];
			((InGameMusicManager)MusicManager.instance).SetMusicLevel(currentLevel + 1, amountOfHealth, true);
			// Regenerates every wave of the level each time it starts, including replays past the
			// last level.
			for (int j = 0; j < levels[currentLevel].numberOfWaves; j++)
			{
				levels[currentLevel].GenerateWave(j);
			}
			// Formations from currentFormation up to the saved count are rebuilt: AddFormation
			// pads the wave until slot k exists, then SetSpecificFormation fixes its number and
			// difficulty. Keys are deleted as they are used, so on later levels the count key
			// reads 0 and this loop does not run even though loadWaves stays true.
			if (loadWaves)
			{
				int numberOfFormations = PlayerPrefs.GetInt("SavedGameNumberOfFormations");
				for (int k = currentFormation; k < numberOfFormations; k++)
				{
					int formationNumber = PlayerPrefs.GetInt("SavedGameFormation" + k);
					int specificDifficultiy = PlayerPrefs.GetInt("SavedGameFormation" + k + "Difficulty");
					while (levels[currentLevel].GetWave(currentWave).NumFormations() <= k)
					{
						levels[currentLevel].GetWave(currentWave).AddFormation(formationNumber);
					}
					levels[currentLevel].GetWave(currentWave).SetSpecificFormation(k, formationNumber, specificDifficultiy);
					PlayerPrefs.DeleteKey("SavedGameFormation" + k);
					PlayerPrefs.DeleteKey("SavedGameFormation" + k + "Difficulty");
				}
				PlayerPrefs.DeleteKey("SavedGameNumberOfFormations");
			}
			// The deadline is now, so the first formation starts on the next frame once the UFO's
			// flyIn animation is over.
			currentState = gameState.WaitingForNextWave;
			PauseBetweenWave = Time.time;
			if (!GamePaused && !string.IsNullOrEmpty(levels[currentLevel].beginningSlamText) && !playingSavedGame)
			{
				if (!playingSavedGame)
				{
					SlamText.PlayLevelClip();
				}
				// Level index 0 shows its own slam text; later levels show a one-based "Level N".
				// Extra levels continue from 20, so extraLevelCount 3 shows 23.
				if (currentLevel == 0)
				{
					SlamText.playSlamText(Localization.instance.Get(levels[currentLevel].beginningSlamText), 2, true);
				}
				else if (extraLevelCount == 0)
				{
					SlamText.playSlamText(Localization.instance.Get("UppercaseLevel") + " " + (currentLevel + 1), 2, true);
				}
				else
				{
					SlamText.playSlamText(Localization.instance.Get("UppercaseLevel") + " " + (20 + extraLevelCount), 2, true);
				}
			}
			// Level indices 4, 9, 14 and 19 are the fifth, tenth, fifteenth and twentieth levels.
			if (AndroidAchievements.instance && Application.platform != RuntimePlatform.OSXEditor && Application.platform != RuntimePlatform.WindowsEditor)
			{
				if (currentLevel == 4)
				{
					AndroidAchievements.instance.RegisterAchievementIfNotComplete(LEVEL_5, 0);
				}
				else if (currentLevel == 9)
				{
					AndroidAchievements.instance.RegisterAchievementIfNotComplete(LEVEL_10, 0);
				}
				else if (currentLevel == 14)
				{
					AndroidAchievements.instance.RegisterAchievementIfNotComplete(LEVEL_15, 0);
				}
				else if (currentLevel == 19)
				{
					AndroidAchievements.instance.RegisterAchievementIfNotComplete(LEVEL_20, 0);
				}
			}
			break;
		}
		case gameState.WaitingForNextWave:
			// Looks the UFO up by name every frame and holds the wave while its legacy flyIn
			// animation plays.
			if (Time.time > PauseBetweenWave && !GameObject.Find("UFO").animation.IsPlaying("flyIn"))
			{
				startWave();
			}
			break;
		case gameState.inWave:
			// House loss is checked before formation progress, so a fallen house never advances
			// the wave.
			if (houseHP <= 0)
			{
				if (houseDeathClip)
				{
					float volume = 1f;
					if (PlayerPrefs.HasKey("SoundEffectVolume"))
					{
						volume = PlayerPrefs.GetInt("SoundEffectVolume");
					}
					AudioSource.PlayClipAtPoint(houseDeathClip, transform.position, volume);
				}
				levelLost = true;
				currentState = gameState.GameOver;
			}
			else if (!spawner.isSpawning)
			{
				// Formations before the last start as soon as the spawner finishes the previous
				// one, even with enemies alive. The last formation waits for an empty field before
				// newWave moves on to the next wave or level.
				if (currentFormation < levels[currentLevel].GetWave(currentWave).NumFormations() - 1 || numEnemiesOnField <= 0)
				{
					newWave();
				}
			}
			else if (currentLevel >= 4)
			{
				// Hints unlock in order: soundwave while its tutorial key is missing or positive,
				// cane time only once the soundwave key is 0, and infuriate only once both keys
				// are 0.
				if (numEnemiesOnField >= 6 && (!PlayerPrefs.HasKey("TutorialSoundwave") || PlayerPrefs.GetInt("TutorialSoundwave") > 0))
				{
					consumableButtons[0].ShowHighlight();
				}
				else if (dodgersOnScreen >= 3 && (!PlayerPrefs.HasKey("TutorialCaneTime") || PlayerPrefs.GetInt("TutorialCaneTime") > 0) && PlayerPrefs.HasKey("TutorialSoundwave") && PlayerPrefs.GetInt("TutorialSoundwave") == 0)
				{
					consumableButtons[1].ShowHighlight();
				}
				else if (behemothsOnScreen >= 3 && (!PlayerPrefs.HasKey("TutorialInfuriate") || PlayerPrefs.GetInt("TutorialInfuriate") > 0) && PlayerPrefs.HasKey("TutorialSoundwave") && PlayerPrefs.GetInt("TutorialSoundwave") == 0 && PlayerPrefs.HasKey("TutorialCaneTime") && PlayerPrefs.GetInt("TutorialCaneTime") == 0)
				{
					consumableButtons[2].ShowHighlight();
				}
			}
			break;
		case gameState.GameOver:
			// Called every frame while in this state; GameOver itself tracks whether the repair
			// offer is already open.
			GameOver();
			break;
		case gameState.WaitingForNextLevel:
			// TrueGameOver set PauseBetweenWave to the end of the player's game-over animation
			// minus half a second.
			if (levelLost && Time.time >= PauseBetweenWave)
			{
				Application.LoadLevel("GameOver");
			}
			break;
		case gameState.PlayTutorial:
			// The UFO keeps spinning through every tutorial frame.
			if (ufoScript)
			{
				ufoScript.PlaySpinAnim();
			}
			HandleTutorial();
			break;
		}
		// Counts the label up by one per frame; for example, going from 10 to 14 shows 10, 11, 12,
		// 13, 14 over five frames and then keeps rewriting 14.
		if (orbsCurrentDisplayed <= orbsTotalDisplayed)
		{
			orbsLabel.text = orbsCurrentDisplayed.ToString();
			orbsCurrentDisplayed++;
			if (orbsCurrentDisplayed > orbsTotalDisplayed)
			{
				orbsCurrentDisplayed = orbsTotalDisplayed;
			}
		}
		// When the 15-frame count reaches 0, the heart sprite's animation, first frame and scale
		// are restored.
		if (heartDisplayAnimationCount <= 0)
		{
			return;
		}
		heartDisplayAnimationCount--;
		if (heartDisplayAnimationCount == 0)
		{
			GameObject.Find("HealthDisplaySprite").GetComponent<UISpriteAnimation>().enabled = false;
			GameObject.Find("HealthDisplaySprite").GetComponent<UISprite>().spriteName = "heart_animation_01";
			GameObject.Find("HealthDisplaySprite").transform.localScale = new Vector3(117f, 116f, 1f);
		}
	}

	/// <summary>
	/// Hands the current formation to the spawner and shows a one-based "Wave N". It runs for every
	/// formation, so the same wave number can appear several times.
	/// </summary>
	private void startWave()
	{
		currentState = gameState.inWave;
		spawner.SetCurrentFormation(levels[currentLevel].GetWave(currentWave).GetFormation(currentFormation));
		SlamText.playSlamText(Localization.instance.Get("Wave") + " " + (currentWave + 1), 1, false);
	}

	/// <summary>
	/// Advances in three tiers: the next formation in the wave, else the next wave in the level,
	/// else the next level. Formation waits treat a negative timeBetweenWaves as 0, wave waits
	/// treat 0 or less as 1 second, and both subtract waitReduction × (currentLevel - 1). For
	/// example, at level index 3 with a 2 second wait and 0.2 reduction, the deadline is now + 1.6.
	/// </summary>
	public void newWave()
	{
		if (currentFormation < levels[currentLevel].GetWave(currentWave).NumFormations() - 1)
		{
			float formationWait;
			if (levels[currentLevel].timeBetweenWaves < 0f)
			{
				formationWait = 0f;
			}
			else
			{
				formationWait = levels[currentLevel].timeBetweenWaves;
			}
			currentFormation++;
			currentState = gameState.WaitingForNextWave;
			PauseBetweenWave = Time.time + formationWait - waitReduction * (currentLevel - 1);
			return;
		}
		if (currentWave < levels[currentLevel].NumWaves() - 1)
		{
			float waveWait;
			if (levels[currentLevel].timeBetweenWaves <= 0f)
			{
				waveWait = 1f;
			}
			else
			{
				waveWait = levels[currentLevel].timeBetweenWaves;
			}
			currentWave++;
			currentFormation = 0;
			currentState = gameState.WaitingForNextWave;
			PauseBetweenWave = Time.time + waveWait - waitReduction * (currentLevel - 1);
			return;
		}
		// Past the last level, currentLevel stays put and extraLevelCount grows, so the last level
		// is replayed with regenerated waves.
		if (currentLevel < levels.Length - 1)
		{
			currentLevel++;
			levels[currentLevel].CreateWaves();
		}
		else
		{
			extraLevelCount++;
		}
		// After the first level the Score tutorial takes over. This branch leaves
		// ufoAnimatingWaitStage at 0, so when the tutorial returns to StartLevel the level builds
		// without the UFO run.
		if ((!PlayerPrefs.HasKey("Tutorial") || PlayerPrefs.GetInt("Tutorial") == 2) && currentLevel == 1)
		{
			PlayerPrefs.SetInt("Tutorial", 0);
			currentWave = currentFormation = 0;
			playingSavedGame = false;
			currentState = gameState.PlayTutorial;
			if (tutorialText)
			{
				tutorialText.gameObject.SetActive(true);
			}
			tutorialMenu.SetActive(true);
			currentTutorialStage = tutorialStage.Score;
		}
		else
		{
			// Stage 1 makes StartLevel wait for the running animation to end before landing the
			// UFO again.
			if (ufoScript)
			{
				ufoScript.StopAnims();
				ufoScript.PlayRunAnim();
			}
			currentWave = currentFormation = 0;
			playingSavedGame = false;
			ufoAnimatingWaitStage = 1;
			currentState = gameState.StartLevel;
		}
	}

	/// <summary>
	/// Damage is ignored in the tutorial and during the invincibility window. Otherwise HP drops,
	/// clamped at 0, and the porch and lawn visuals follow the remaining fraction of full HP.
	/// </summary>
	public void HouseTakeDamage(int damageAmount)
	{
		if (currentState == gameState.PlayTutorial)
		{
			return;
		}
		if (Time.time > invincibleTime)
		{
			houseHP -= damageAmount;
			invincibleTime = Time.time + timeInvincibleAfterDamage;
			if (houseHP < 0)
			{
				houseHP = 0;
			}
			if (houseHealthLabel)
			{
				houseHealthLabel.text = houseHP.ToString();
			}
			// With 10 max HP, 6 HP (0.6) shows the middle damage set and 3 HP (0.3) the heaviest;
			// above 0.67 the visuals are left unchanged.
			float amountOfHealth = (float)houseHP / porchLevelHP[porchLevel];
			if (amountOfHealth <= 0.34f)
			{
				GameObject.Find("Porch_Dmg0").GetComponent<MeshRenderer>().enabled = false;
				GameObject.Find("Porch_Dmg1").GetComponent<MeshRenderer>().enabled = false;
				GameObject.Find("Porch_Dmg2").GetComponent<MeshRenderer>().enabled = true;
				GameObject.Find("Lawn_Dmg0").GetComponent<MeshRenderer>().material = LawnDamageMaterials[2];
			}
			else if (amountOfHealth <= 0.67f)
			{
				GameObject.Find("Porch_Dmg0").GetComponent<MeshRenderer>().enabled = false;
				GameObject.Find("Porch_Dmg1").GetComponent<MeshRenderer>().enabled = true;
				GameObject.Find("Porch_Dmg2").GetComponent<MeshRenderer>().enabled = false;
				GameObject.Find("Lawn_Dmg0").GetComponent<MeshRenderer>().material = LawnDamageMaterials[1];
			}
			if (GameObject.Find("HealthDisplaySprite"))
			{
				GameObject.Find("HealthDisplaySprite").GetComponent<UISpriteAnimation>().enabled = true;
				GameObject.Find("HealthDisplaySprite").GetComponent<UISpriteAnimation>().Reset();
				GameObject.Find("HealthDisplaySprite").transform.localScale = new Vector3(75f, 75f, 0f);
				heartDisplayAnimationCount = 15;
			}
			// Music is only retuned while the house still stands; at 0, Update switches to
			// GameOver on its next frame.
			if (houseHP > 0)
			{
				((InGameMusicManager)MusicManager.instance).SetMusicLevel(currentLevel + 1, amountOfHealth, true);
			}
			GameObject.Find("Main Camera").GetComponent<CameraShake>().Shake();
		}
	}

	/// <summary>
	/// Toggles pause. Pausing slows time to almost nothing rather than 0 and banks the unpaused
	/// stretch into storedGameTime. Resuming restores a 0.25 scale if cane time is active, else 1,
	/// and restarts startTime; for example, startTime 10 paused at 70 banks 60 seconds.
	/// </summary>
	public void pauseGame()
	{
		GamePaused = !GamePaused;
		if (GamePaused)
		{
			Time.timeScale = 1E-13f;
			// Pausing passes false to each consumable button, and resuming passes true.
			for (int i = 0; i < consumableButtons.Length; i++)
			{
				consumableButtons[i].DisableForPause(false);
			}
			storedGameTime += Time.time - startTime;
			return;
		}
		for (int j = 0; j < consumableButtons.Length; j++)
		{
			consumableButtons[j].DisableForPause(true);
		}
		if (caneTimeActive)
		{
			Time.timeScale = 0.25f;
		}
		else
		{
			Time.timeScale = 1f;
		}
		startTime = Time.time;
	}

	/// <summary>
	/// Runs every frame in the GameOver state. The first death with TutorialDeath unset shows the
	/// death tutorial instead. Otherwise, on the first frame the repair offer opens only if banked
	/// gold (goldTotal - goldTotalThisSession) covers GetRepairCost, else the run ends at once;
	/// later frames tick the slider until repairTimeUp. For example, 2700 banked against a second
	/// repair costing 2000 opens the offer.
	/// </summary>
	public void GameOver()
	{
		// Every enemy on the grid cheers on every frame of this state.
		for (int i = 0; i < numLanes; i++)
		{
			for (int j = 0; j < numRows; j++)
			{
				if (enemyLocations[i][j])
				{
					enemyLocations[i][j].GetComponent<EnemyStatus>().PlayCheer();
				}
			}
		}
		if (!PlayerPrefs.HasKey("TutorialDeath") || PlayerPrefs.GetInt("TutorialDeath") > 0)
		{
			PlayerPrefs.SetInt("TutorialDeath", 0);
			currentState = gameState.PlayTutorial;
			if (tutorialText)
			{
				tutorialText.gameObject.SetActive(true);
			}
			tutorialMenu.SetActive(true);
			currentTutorialStage = tutorialStage.GameOver;
			((InGameMusicManager)MusicManager.instance).GameOver();
		}
		else if (!gameOverInitialized)
		{
			((InGameMusicManager)MusicManager.instance).GameOver();
			if (goldTotal - goldTotalThisSession >= GetRepairCost())
			{
				// The first affordable repair also shows the LastStand tutorial, which leaves the
				// GameOver state, so the slider is not ticked while that tutorial is up.
				if (!PlayerPrefs.HasKey("TutorialLastStand") || PlayerPrefs.GetInt("TutorialLastStand") > 0)
				{
					PlayerPrefs.SetInt("TutorialLastStand", 0);
					currentState = gameState.PlayTutorial;
					if (tutorialText)
					{
						tutorialText.gameObject.SetActive(true);
					}
					tutorialMenu.SetActive(true);
					currentTutorialStage = tutorialStage.LastStand;
				}
			}
			else
			{
				((InGameMusicManager)MusicManager.instance).GameOver();
				TrueGameOver();
				return;
			}
			gameOverInitialized = true;
			repairScript.UpdateLabel(goldTotal - goldTotalThisSession);
			// During the LastStand tutorial the button shows a cost of 0.
			if (InTutorial() && GetCurrentTutorialStage() == tutorialStage.LastStand)
			{
				repairScript.ChangeButtonLabel(Localization.instance.Get("NoRepair"), 0);
			}
			else
			{
				repairScript.ChangeButtonLabel(Localization.instance.Get("NoRepair"), GetRepairCost());
			}
			repairPanel.SetActiveRecursively(true);
			// The deadline is absolute Time.time; PerformRepairs and TrueGameOver reset it to 0.
			repairTimeUp = Time.time + repairTime;
			repairScript.SetStartAndEndTimes(repairTimeUp);
		}
		else if (Time.time >= repairTimeUp)
		{
			TrueGameOver();
		}
		else
		{
			repairScript.UpdateSlider();
		}
	}

	/// <summary>
	/// Ends the run: restores normal time scale, closes the repair offer, plays the abduction sound
	/// and the player animation, and stops spawning. It then records score info and metrics and
	/// schedules the GameOver scene through PauseBetweenWave and the WaitingForNextLevel state. The
	/// saved-run keys are cleared last.
	/// </summary>
	public void TrueGameOver()
	{
		if (currentTutorialStage == tutorialStage.LastStand)
		{
			tutorialMenu.SetActive(false);
			tutorialText.text = string.Empty;
		}
		Time.timeScale = 1f;
		repairTimeUp = 0f;
		repairPanel.SetActive(false);
		protipsPanel.SetActive(true);
		if (abductionClip)
		{
			MusicManager.instance.PlaySoundClip(abductionClip, abductionClipVolume);
		}
		playerScript.GameOver();
		PauseBetweenWave = Time.time + playerScript.GetGameOverAnimationLength() - 0.5f;
		spawner.stopWave();
		// DONT_FIRE is registered when no bullet was fired during the run.
		if (AndroidAchievements.instance && Application.platform != RuntimePlatform.OSXEditor && Application.platform != RuntimePlatform.WindowsEditor && !bulletFired)
		{
			AndroidAchievements.instance.RegisterAchievementIfNotComplete(DONT_FIRE, 0);
		}
		SlamText.playSlamText("GameOver", 3, false);
		PassScoreData.instance.SetScoreInfo(goldTotalThisSession, GetSessionTime(), ScoreManager.instance.GetCurrentScore());
		ReportMetrics();
		currentState = gameState.WaitingForNextLevel;
		ClearSaveData();
	}

	/// <summary>
	/// Returns parent if it has the name, else the first match from GetComponentsInChildren, which
	/// also returns the parent itself and skips inactive children. Returns null when nothing
	/// matches.
	/// </summary>
	public Transform FindTransform(Transform parent, string name)
	{
		if (parent.name == name)
		{
			return parent;
		}
		foreach (Transform child in parent.GetComponentsInChildren<Transform>())
		{
			if (child.name == name)
			{
				return child;
			}
		}
		return null;
	}

	/// <summary>
	/// Restores full porch HP, the undamaged porch and lawn visuals and the music, returns to
	/// inWave with levelLost cleared, and stops the cheering. An open LastStand tutorial is closed
	/// and moved to None4, where AdvanceTutorialStage no longer advances it.
	/// </summary>
	public void PerformRepairs()
	{
		gameOverInitialized = false;
		repairTimeUp = 0f;
		repairPanel.SetActive(false);
		houseHP = porchLevelHP[porchLevel];
		if (houseHealthLabel)
		{
			houseHealthLabel.text = houseHP.ToString();
		}
		if (lastStandClip)
		{
			MusicManager.instance.PlaySoundClip(lastStandClip, lastStandClipVolume);
		}
		GameObject.Find("Porch_Dmg0").GetComponent<MeshRenderer>().enabled = true;
		GameObject.Find("Porch_Dmg1").GetComponent<MeshRenderer>().enabled = false;
		GameObject.Find("Porch_Dmg2").GetComponent<MeshRenderer>().enabled = false;
		GameObject.Find("Lawn_Dmg0").GetComponent<MeshRenderer>().material = LawnDamageMaterials[0];
		((InGameMusicManager)MusicManager.instance).ResumeFromGameOver();
		((InGameMusicManager)MusicManager.instance).SetMusicLevel(currentLevel + 1, 1f, false);
		levelLost = false;
		currentState = gameState.inWave;
		for (int i = 0; i < numLanes; i++)
		{
			for (int j = 0; j < numRows; j++)
			{
				if (enemyLocations[i][j])
				{
					enemyLocations[i][j].GetComponent<EnemyStatus>().StopCheer(true);
				}
			}
		}
		if (currentTutorialStage == tutorialStage.LastStand)
		{
			tutorialMenu.SetActive(false);
			tutorialText.text = string.Empty;
			currentTutorialStage = tutorialStage.None4;
		}
	}

	public void ReportMetrics()
	{
		// Skips reporting at the start of the first level, during tutorials other than the None3
		// exit, when the wave is missing and when no enemy was killed.
		if (currentLevel == 0 && currentState == gameState.StartLevel || (currentState == gameState.PlayTutorial && currentTutorialStage != tutorialStage.None3) || levels[currentLevel].GetWave(currentWave) == null || numberOfEnemiesKilled == 0)
		{
			return;
		}
		if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor && MetricManager.instance)
		{
			// The report is a "~"-separated list after "t=0&d=". It holds device ID, session
			// seconds, formation name, final enemy, one-based level, session orbs, kills, longest
			// combo, the three consumable counts, the musket, shotgun and raygun values, max
			// starting level, score and a doubler flag.
			string url = MetricManager.instance.GetNextURL(0);
			int deviceInfoMissing = 0;
			url += "t=0";
			// Without a stored ID, the device-ID field is left out, device info is created, and
			// the URL is stored with SetURLData instead of sent.
			if (PlayerPrefs.HasKey("ID"))
			{
				url = url + "&d=" + Uri.EscapeUriString(PlayerPrefs.GetString("ID")) + "~";
			}
			else
			{
				MetricManager.instance.CreateDeviceInfo();
				deviceInfoMissing = 1;
			}
			// Session seconds use the same sum as GetSessionTime. "n2" gives two decimals with
			// group separators, so 1234.5 becomes "1,234.50" in an English culture, and the value
			// is URI-escaped before appending.
			url = url + Uri.EscapeUriString((Time.time - startTime + storedGameTime).ToString("n2")) + "~";
			url = url + Uri.EscapeUriString(levels[currentLevel].GetWave(currentWave).GetFormation(currentFormation).formationName) + "~";
			if (finalEnemy != null)
			{
				url = url + Uri.EscapeUriString(finalEnemy) + "~";
			}
			else
			{
				url = url + Uri.EscapeUriString(string.Empty) + "~";
			}
			url = url + (currentLevel + 1) + "~";
			url = url + goldTotalThisSession + "~";
			url = url + numberOfEnemiesKilled + "~";
			url = url + ScoreManager.instance.GetLongestCombo() + "~";
			url = url + playerScript.GetConsumablesUsed(PlayerStatus.consumables.Soundwave) + "~" + playerScript.GetConsumablesUsed(PlayerStatus.consumables.CaneTime) + "~" + playerScript.GetConsumablesUsed(PlayerStatus.consumables.Infuriate) + "~";
			url = url + Uri.EscapeUriString(encryptionManager.GetEncryptedItem(EncryptionManager.EncryptedItems.MUSKET).ToString("n2")) + "~";
			// Owned-weapon fields fall back to "0", and the starting level field to "1", when
			// their keys are absent.
			if (PlayerPrefs.HasKey("shotgun"))
			{
				url = url + Uri.EscapeUriString(encryptionManager.GetEncryptedItem(EncryptionManager.EncryptedItems.SHOTGUN).ToString("n2")) + "~";
			}
			else
			{
				url = url + Uri.EscapeUriString("0") + "~";
			}
			if (PlayerPrefs.HasKey("alien gun"))
			{
				url = url + Uri.EscapeUriString(encryptionManager.GetEncryptedItem(EncryptionManager.EncryptedItems.RAYGUN).ToString("n2")) + "~";
			}
			else
			{
				url = url + Uri.EscapeUriString("0") + "~";
			}
			if (PlayerPrefs.HasKey("MaxStartingLevel"))
			{
				url = url + Uri.EscapeUriString(encryptionManager.GetEncryptedItem(EncryptionManager.EncryptedItems.MAXSTARTINGLEVEL).ToString()) + "~";
			}
			else
			{
				url = url + Uri.EscapeUriString("1") + "~";
			}
			url = url + Uri.EscapeUriString(ScoreManager.instance.GetCurrentScore().ToString()) + "~";
			if (PlayerPrefs.HasKey("Doubler"))
			{
				url = url + Uri.EscapeUriString("1") + "~";
			}
			else
			{
				url = url + Uri.EscapeUriString("0") + "~";
			}
			if (deviceInfoMissing == 0)
			{
				MetricManager.instance.SendMetrics(url, 0);
			}
			else
			{
				MetricManager.instance.SetURLData(url, 0);
			}
		}
	}

	/// <summary>
	/// Records only hits landing when HP is already 0, and each such hit overwrites the previous
	/// one. The type is cut at the first space, so "A B" becomes "A".
	/// </summary>
	public void RegisterEnemyHitHouse(string enemyType, int enemyLevel)
	{
		if (houseHP <= 0)
		{
			if (enemyType.Contains(" "))
			{
				finalEnemy = enemyType.Substring(0, enemyType.IndexOf(" "));
			}
			else
			{
				finalEnemy = enemyType;
			}
		}
	}

	/// <summary>
	/// Lowers the on-field count by one despite its name; the kill tally is numberOfEnemiesKilled,
	/// raised by IncreaseNumberOfEnemiesKilled.
	/// </summary>
	public void increaseKillCount()
	{
		numEnemiesOnField--;
	}

	/// <summary>
	/// Moves enemy into cell (newLane, newPos) and, when clearOld is set, empties the old cell. An
	/// out-of-range target only clears the old cell, and an out-of-range old cell is ignored, which
	/// is why registration passes -1.
	/// </summary>
	public void UpdateEnemyPosition(GameObject enemy, int newPos, int oldPos, int newLane, int oldLane, Vector3 direction, bool clearOld)
	{
		if (newPos >= 0 && newPos < numRows && newLane >= 0 && newLane < numLanes)
		{
			if (enemyLocations[newLane][newPos] == null)
			{
				enemyLocations[newLane][newPos] = enemy;
			}
			else
			{
				// Re-reporting the same cell returns early and leaves the old cell untouched.
				if (enemyLocations[newLane][newPos] == enemy)
				{
					return;
				}
				EnemyStatus enemyScript = enemyLocations[newLane][newPos].GetComponent<EnemyStatus>();
				// A plain advance (zero direction) pushes the occupant one row up, recursively, so
				// a chain of occupants shifts up like a queue. For example, B entering lane 2 row
				// 3 held by A moves A to row 4 and A's slot to {2, 4}. An occupant at row 7 is
				// pushed to row 8, outside the grid, while its slot still records row 8.
				if (direction == Vector3.zero)
				{
					int listIndex = enemyScript.GetListIndex();
					if (listIndex >= 0 && listIndex < enemyList.Length)
					{
						// A splitter's slot tracks its left lane, so its slot is updated only when
						// the collision is in that lane; a collision in its right lane moves it in
						// the grid without touching the slot.
						if (enemyScript is Splitter)
						{
							((Splitter)enemyScript).SetPreadvanced(true, newLane);
							UpdateEnemyPosition(enemyLocations[newLane][newPos], newPos + 1, newPos, newLane, newLane, direction, true);
							if (enemyScript.GetLane() == newLane)
							{
								enemyList[listIndex][0] = newLane;
								enemyList[listIndex][1] = newPos + 1;
							}
						}
						else
						{
							enemyScript.SetPreadvanced(true);
							UpdateEnemyPosition(enemyLocations[newLane][newPos], newPos + 1, newPos, newLane, newLane, direction, true);
							enemyList[listIndex][0] = newLane;
							enemyList[listIndex][1] = newPos + 1;
						}
					}
				}
				else
				{
					// A mover with a non-zero direction makes the occupant bump back through its
					// own script instead of shifting the grid.
					enemyScript.BumpEnemyBack(direction);
				}
				// This write comes after the recursive push, whose clearOld empties this same
				// cell; writing first would let that clear erase the mover. An occupant without a
				// valid slot index is simply replaced here.
				enemyLocations[newLane][newPos] = enemy;
			}
		}
		if (clearOld && oldPos >= 0 && oldPos < numRows && oldLane >= 0 && oldLane < numLanes)
		{
			enemyLocations[oldLane][oldPos] = null;
		}
	}

	/// <summary>
	/// Hits every spawned, living enemy in the player's lane, and a splitter matches in either of
	/// its two lanes (GetLane and GetLane + 1). Each hit counts for the combo and clears misses. A
	/// shot that hits nothing resets the combo and counts one miss.
	/// </summary>
	public void DamageEnemiesInLane(int damage)
	{
		int currentLane = playerScript.GetCurrentLane();
		bool hitAny = false;
		for (int i = 0; i < numRows; i++)
		{
			if (!enemyLocations[currentLane][i])
			{
				continue;
			}
			EnemyStatus enemyScript = enemyLocations[currentLane][i].GetComponent<EnemyStatus>();
			if (enemyScript.GetSpawned() && enemyScript.hitPoints > 0 && (currentLane == enemyScript.GetLane() || (enemyScript is Splitter && currentLane == enemyScript.GetLane() + 1)))
			{
				// Hits from this path are credited to the raygun weapon type.
				enemyScript.SetWeaponHitBy((int)PlayerStatus.gunTypes.Raygun);
				enemyScript.TakeDamage(damage);
				hitAny = true;
				ScoreManager.instance.incrementHits();
				ZeroMisses();
			}
		}
		if (!hitAny)
		{
			ScoreManager.instance.ResetComboLevels();
			IncrementMisses();
		}
	}

	/// <summary>
	/// Soundwave effect: in each lane, enemies are repacked by row order. The lowest-row enemy goes
	/// to z 2.25 and each next one 0.5 lower (1.75, 1.25, ...), and each is told its position. A
	/// splitter shows up in both its lanes, and its ShouldMove decides in which pass it moves. Grid
	/// cells are not changed here.
	/// </summary>
	public void PushAllEnemiesBack(float stunTime)
	{
		for (int i = 0; i < numLanes; i++)
		{
			int position = 0;
			// An enemy still spawning in the lane is stunned too.
			if (spawner.IsEnemySpawningInLane(i))
			{
				spawner.StunSpawningEnemy(stunTime);
			}
			for (int j = 0; j < numRows; j++)
			{
				if (enemyLocations[i][j] != null)
				{
					EnemyStatus enemyScript = enemyLocations[i][j].GetComponent<EnemyStatus>();
					if (enemyScript is Splitter)
					{
						if (((Splitter)enemyScript).ShouldMove(position))
						{
							enemyLocations[i][j].transform.position = new Vector3(enemyLocations[i][j].transform.position.x, enemyLocations[i][j].transform.position.y, 2.25f - 0.5f * position);
						}
					}
					else
					{
						enemyLocations[i][j].transform.position = new Vector3(enemyLocations[i][j].transform.position.x, enemyLocations[i][j].transform.position.y, 2.25f - 0.5f * position);
					}
					enemyScript.HitWithSoundwave(stunTime, position);
					position++;
				}
			}
		}
	}

	/// <summary>
	/// Moves every enemy from the top row down to lastRow 0.5 lower in z, and the one at lastRow
	/// 0.6 lower. Each is stunned with position row + 1, and grid cells are left as they are.
	/// </summary>
	public void BumpEnemiesForward(int lane, int lastRow, float stunTime)
	{
		for (int row = numRows - 1; row >= lastRow; row--)
		{
			if (enemyLocations[lane][row] != null)
			{
				EnemyStatus enemyScript = enemyLocations[lane][row].GetComponent<EnemyStatus>();
				if (row == lastRow)
				{
					enemyLocations[lane][row].transform.position = new Vector3(enemyLocations[lane][row].transform.position.x, enemyLocations[lane][row].transform.position.y, enemyLocations[lane][row].transform.position.z - 0.6f);
				}
				else
				{
					enemyLocations[lane][row].transform.position = new Vector3(enemyLocations[lane][row].transform.position.x, enemyLocations[lane][row].transform.position.y, enemyLocations[lane][row].transform.position.z - 0.5f);
				}
				enemyScript.HitWithSoundwave(stunTime, row + 1);
			}
		}
	}

	/// <summary>
	/// Claims the first free slot, stores the cell and places the enemy in the grid, where the old
	/// cell of -1 is skipped. Returns the slot index, or -1 with the enemy unplaced when all 56
	/// slots are taken.
	/// </summary>
	public int AddEnemyToList(int lane, int row, GameObject enemyObject)
	{
		for (int i = 0; i < enemyList.Length; i++)
		{
			if (enemyList[i][0] == -1)
			{
				enemyList[i][0] = lane;
				enemyList[i][1] = row;
				UpdateEnemyPosition(enemyObject, row, -1, lane, -1, Vector3.zero, true);
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Like AddEnemyToList, but fills the cells in lane and lane + 1 under one slot; with lane 6
	/// the second cell is outside the grid and is not written.
	/// </summary>
	public int AddSplitterToList(int lane, int row, GameObject enemyObject)
	{
		for (int i = 0; i < enemyList.Length; i++)
		{
			if (enemyList[i][0] == -1)
			{
				enemyList[i][0] = lane;
				enemyList[i][1] = row;
				UpdateEnemyPosition(enemyObject, row, -1, lane, -1, Vector3.zero, true);
				UpdateEnemyPosition(enemyObject, row, -1, lane + 1, -1, Vector3.zero, true);
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Frees a used slot; bad indices and free slots are ignored. The grid cell is emptied only if
	/// the stored row is inside the grid, since pushed enemies can sit at row numRows.
	/// </summary>
	public void RemoveEnemyFromList(int enemyIndex)
	{
		if (enemyIndex > -1 && enemyIndex < enemyList.Length && enemyList[enemyIndex][0] > -1)
		{
			if (enemyList[enemyIndex][0] < numLanes && enemyList[enemyIndex][1] < numRows)
			{
				enemyLocations[enemyList[enemyIndex][0]][enemyList[enemyIndex][1]] = null;
			}
			enemyList[enemyIndex][0] = -1;
			enemyList[enemyIndex][1] = -1;
		}
	}

	/// <summary>
	/// Empties both cells and frees the slot with no range checks, so it needs a used slot whose
	/// lane is at most 5 and whose row is below numRows.
	/// </summary>
	public void RemoveSplitterFromList(int enemyIndex)
	{
		enemyLocations[enemyList[enemyIndex][0]][enemyList[enemyIndex][1]] = null;
		enemyLocations[enemyList[enemyIndex][0] + 1][enemyList[enemyIndex][1]] = null;
		enemyList[enemyIndex][0] = -1;
		enemyList[enemyIndex][1] = -1;
	}

	/// <summary>
	/// Empties the highest occupied row of the lane and lowers the on-field count; the enemy's slot
	/// in enemyList is not freed here.
	/// </summary>
	public void RemoveFirstEnemyInLane(int lane)
	{
		for (int row = enemyLocations[lane].Length - 1; row > -1; row--)
		{
			if (enemyLocations[lane][row] != null)
			{
				enemyLocations[lane][row] = null;
				numEnemiesOnField--;
				break;
			}
		}
	}

	/// <summary>
	/// Uses the slot's stored cell as the old cell, then records the new one; for example, slot {2,
	/// 3} moving to row 4 clears (2, 3) and fills (2, 4).
	/// </summary>
	public void UpdateEnemyListPosition(int enemyIndex, GameObject enemyObject, int lane, int row, Vector3 direction)
	{
		UpdateEnemyPosition(enemyObject, row, enemyList[enemyIndex][1], lane, enemyList[enemyIndex][0], direction, true);
		enemyList[enemyIndex][0] = lane;
		enemyList[enemyIndex][1] = row;
	}

	/// <summary>
	/// With formerRow -1, the old row comes from the slot, and move1 and move2 choose which halves
	/// move. The slot only follows the left half, so with move2 alone it keeps the old cell. With a
	/// given formerRow, both halves move from that row.
	/// </summary>
	public void UpdateSplitterListPosition(int enemyIndex, GameObject enemyObject, int lane, int row, Vector3 direction, int formerRow, bool move1, bool move2)
	{
		if (formerRow == -1)
		{
			if (move1)
			{
				UpdateEnemyPosition(enemyObject, row, enemyList[enemyIndex][1], lane, enemyList[enemyIndex][0], direction, true);
			}
			if (move2)
			{
				UpdateEnemyPosition(enemyObject, row, enemyList[enemyIndex][1], lane + 1, enemyList[enemyIndex][0] + 1, direction, true);
			}
			if (move1)
			{
				enemyList[enemyIndex][0] = lane;
				enemyList[enemyIndex][1] = row;
			}
		}
		else
		{
			UpdateEnemyPosition(enemyObject, row, formerRow, lane, enemyList[enemyIndex][0], direction, true);
			UpdateEnemyPosition(enemyObject, row, formerRow, lane + 1, enemyList[enemyIndex][0] + 1, direction, true);
			enemyList[enemyIndex][0] = lane;
			enemyList[enemyIndex][1] = row;
		}
	}

	/// <summary>
	/// After a loss or in a tutorial the game is paused directly; otherwise the pause button's own
	/// path runs without saving.
	/// </summary>
	public void PauseThroughPauseButton()
	{
		if (GetLost() || InTutorial())
		{
			pauseGame();
		}
		else
		{
			pauseButtonScript.PauseWithoutSaving();
		}
	}

	public bool InTutorial()
	{
		if (currentState == gameState.PlayTutorial)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Advances only when the caller names the current stage, so a late or repeated call from an
	/// earlier stage does nothing; passing Movement while at Shooting is ignored. None3, LastStand
	/// and None4 never advance here.
	/// </summary>
	public void AdvanceTutorialStage(tutorialStage currentStage)
	{
		if ((currentTutorialStage < tutorialStage.None3 || currentTutorialStage > tutorialStage.None4) && currentTutorialStage == currentStage)
		{
			currentTutorialStage++;
		}
	}

	/// <summary>
	/// Steps to the next declared stage with no checks, including out of None3 through None4 and
	/// past RaygunWait.
	/// </summary>
	public void BlindlyAdvanceTutorialStage()
	{
		currentTutorialStage++;
	}

	/// <summary>
	/// Runs every PlayTutorial frame and redraws the current stage's panel. Stage changes come from
	/// the Advance methods, the None steps here and the wave stages' own transitions.
	/// </summary>
	private void HandleTutorial()
	{
		if (currentTutorialStage == tutorialStage.Movement)
		{
			// Six lane highlights are created once, at x -1.7, -1.25, -0.75, 0.25, 0.75 and 1.2,
			// leaving lane 3 without one.
			if (tutorialLaneHighlights == null)
			{
				tutorialLaneHighlights = new GameObject[numLanes];
				Vector3 position = new Vector3(-1.7f, playerScript.gameObject.transform.position.y, playerScript.gameObject.transform.position.z - 0.1f);
				tutorialLaneHighlights[0] = (GameObject)Instantiate(tutorialLaneHighlight, position, Quaternion.identity);
				for (int i = 1; i < 3; i++)
				{
					float x = -1.75f + 0.5f * i;
					position = new Vector3(x, playerScript.gameObject.transform.position.y, playerScript.gameObject.transform.position.z - 0.1f);
					tutorialLaneHighlights[i] = (GameObject)Instantiate(tutorialLaneHighlight, position, Quaternion.identity);
				}
				for (int j = 4; j < 6; j++)
				{
					float x = 0.25f + 0.5f * (j - 4);
					position = new Vector3(x, playerScript.gameObject.transform.position.y, playerScript.gameObject.transform.position.z - 0.1f);
					tutorialLaneHighlights[j] = (GameObject)Instantiate(tutorialLaneHighlight, position, Quaternion.identity);
				}
				position = new Vector3(1.2f, playerScript.gameObject.transform.position.y, playerScript.gameObject.transform.position.z - 0.1f);
				tutorialLaneHighlights[6] = (GameObject)Instantiate(tutorialLaneHighlight, position, Quaternion.identity);
			}
			tutorialMenu.transform.localScale = new Vector3(550f, 120f, 1f);
			string text = Localization.instance.Get("TutorialMove");
			// "*" and "#" in the text become the left and right keys, defaulting to A and D.
			if (PlayerPrefs.HasKey("MoveLeftKey"))
			{
				text = text.Replace("*", PlayerPrefs.GetString("MoveLeftKey"));
			}
			else
			{
				text = text.Replace("*", "A");
			}
			if (PlayerPrefs.HasKey("MoveRightKey"))
			{
				text = text.Replace("#", PlayerPrefs.GetString("MoveRightKey"));
			}
			else
			{
				text = text.Replace("#", "D");
			}
			tutorialText.text = text;
		}
		else if (currentTutorialStage == tutorialStage.Shooting)
		{
			// On entering the stage, the lane highlights are destroyed and one highlight is
			// parented to the player so it follows lane changes.
			if (currentLaneHighlight == null)
			{
				for (int k = 0; k < tutorialLaneHighlights.Length; k++)
				{
					Destroy(tutorialLaneHighlights[k]);
				}
				Vector3 position = new Vector3(playerScript.gameObject.transform.position.x, playerScript.gameObject.transform.position.y, playerScript.gameObject.transform.position.z - 0.1f);
				currentLaneHighlight = (GameObject)Instantiate(tutorialLaneHighlight, position, Quaternion.identity);
				currentLaneHighlight.transform.parent = playerScript.transform;
			}
			string text = Localization.instance.Get("TutorialShoot");
			// "*" becomes the fire key, defaulting to Space.
			if (PlayerPrefs.HasKey("FireKey"))
			{
				text = text.Replace("*", PlayerPrefs.GetString("FireKey"));
			}
			else
			{
				text = text.Replace("*", "Space");
			}
			tutorialText.text = text;
			// Two languages get a wider panel.
			if (Localization.instance.currentLanguage == "Russian" || Localization.instance.currentLanguage == "Turkish")
			{
				tutorialMenu.transform.localScale = new Vector3(550f, 100f, 1f);
			}
			else
			{
				tutorialMenu.transform.localScale = new Vector3(450f, 100f, 1f);
			}
		}
		else if (currentTutorialStage == tutorialStage.None)
		{
			// Cleanup stage that chains straight into a pending shotgun or raygun tutorial, else
			// starts the level.
			if (currentLaneHighlight != null)
			{
				Destroy(currentLaneHighlight);
			}
			tutorialMenu.SetActive(false);
			tutorialText.text = string.Empty;
			if (PlayerPrefs.HasKey("TutorialShotgun") && PlayerPrefs.GetInt("TutorialShotgun") == 1)
			{
				currentTutorialStage = tutorialStage.Shotgun;
			}
			else if (PlayerPrefs.HasKey("TutorialRaygun") && PlayerPrefs.GetInt("TutorialRaygun") == 1)
			{
				currentTutorialStage = tutorialStage.Raygun;
			}
			else
			{
				currentState = gameState.StartLevel;
			}
		}
		else if (currentTutorialStage == tutorialStage.Score)
		{
			// While tutorialWaiting is true nothing is drawn; the gate lifts once the field is
			// empty and the spawner is idle.
			if (tutorialWaiting)
			{
				if (numEnemiesOnField <= 0 && !spawner.isSpawning)
				{
					tutorialWaiting = false;
				}
				return;
			}
			tutorialMenu.SetActive(true);
			tutorialMenu.transform.localPosition = new Vector3(-150f, 100f, 0f);
			tutorialMenu.transform.localScale = new Vector3(520f, 250f, 1f);
			tutorialHighlights[0].SetActive(true);
			tutorialText.transform.localPosition = new Vector3(-150f, 100f, 0f);
			tutorialText.text = Localization.instance.Get("TutorialScore");
			tutorialCloseButton.transform.localPosition = new Vector3(100f, 210f, 0f);
			tutorialCloseButton.SetActive(true);
		}
		else if (currentTutorialStage == tutorialStage.Orbs)
		{
			if (tutorialWaiting)
			{
				if (numEnemiesOnField <= 0 && !spawner.isSpawning)
				{
					tutorialWaiting = false;
				}
				return;
			}
			tutorialHighlights[0].SetActive(false);
			tutorialMenu.SetActive(true);
			tutorialMenu.transform.localPosition = new Vector3(100f, 70f, 0f);
			tutorialMenu.transform.localScale = new Vector3(550f, 275f, 1f);
			tutorialHighlights[1].SetActive(true);
			tutorialText.transform.localPosition = new Vector3(100f, 70f, 0f);
			tutorialText.text = Localization.instance.Get("TutorialOrbs");
			tutorialCloseButton.transform.localPosition = new Vector3(370f, 200f, 0f);
		}
		else if (currentTutorialStage == tutorialStage.None2)
		{
			// Cleanup after the Orbs panel, after which the next level starts.
			tutorialMenu.SetActive(false);
			tutorialHighlights[1].SetActive(false);
			tutorialText.text = string.Empty;
			currentState = gameState.StartLevel;
			tutorialCloseButton.SetActive(false);
		}
		else if (currentTutorialStage == tutorialStage.GameOver)
		{
			tutorialMenu.SetActive(true);
			tutorialMenu.transform.localPosition = new Vector3(0f, 50f, 0f);
			tutorialMenu.transform.localScale = new Vector3(550f, 225f, 1f);
			tutorialHighlights[2].SetActive(true);
			tutorialText.transform.localPosition = new Vector3(0f, 50f, 0f);
			tutorialText.text = Localization.instance.Get("TutorialDeath");
			tutorialCloseButton.transform.localPosition = new Vector3(270f, 145f, 0f);
			tutorialCloseButton.SetActive(true);
		}
		else if (currentTutorialStage == tutorialStage.None3)
		{
			tutorialMenu.SetActive(false);
			tutorialText.text = string.Empty;
			tutorialHighlights[2].SetActive(false);
			tutorialCloseButton.SetActive(false);
			levelLost = true;
			currentState = gameState.GameOver;
			// Closing the death tutorial finishes the run, so a first death never gets the repair
			// offer.
			TrueGameOver();
		}
		else if (currentTutorialStage == tutorialStage.LastStand)
		{
			// Only the panel text is shown here. The repair panel opened by GameOver stays active,
			// and PerformRepairs or TrueGameOver closes this stage.
			tutorialMenu.SetActive(true);
			tutorialMenu.transform.localPosition = new Vector3(0f, 200f, 0f);
			tutorialMenu.transform.localScale = new Vector3(550f, 150f, 1f);
			tutorialText.transform.localPosition = new Vector3(0f, 200f, 0f);
			tutorialText.text = Localization.instance.Get("TutorialLastStand");
		}
		else if (currentTutorialStage == tutorialStage.Shotgun)
		{
			tutorialMenu.transform.localScale = new Vector3(550f, 150f, 1f);
			tutorialMenu.SetActive(true);
			tutorialText.text = Localization.instance.Get("TutorialShotgun");
		}
		else if (currentTutorialStage == tutorialStage.ShotgunWave)
		{
			// The Wave stages spawn a fixed formation and step to their Wait stage on the same
			// frame, so the formation is handed over once.
			tutorialMenu.SetActive(false);
			tutorialText.text = string.Empty;
			spawner.SetCurrentFormation(formations[22]);
			currentTutorialStage = tutorialStage.ShotgunWait;
		}
		else if (currentTutorialStage == tutorialStage.ShotgunWait)
		{
			// When the demo formation is cleared, a pending raygun tutorial follows, else the
			// level starts; TutorialShotgun is set to 2 either way.
			if (numEnemiesOnField <= 0 && !spawner.isSpawning)
			{
				if (PlayerPrefs.HasKey("TutorialRaygun") && PlayerPrefs.GetInt("TutorialRaygun") == 1)
				{
					if (tutorialText)
					{
						tutorialText.gameObject.SetActive(true);
					}
					currentTutorialStage = tutorialStage.Raygun;
				}
				else
				{
					currentState = gameState.StartLevel;
				}
				PlayerPrefs.SetInt("TutorialShotgun", 2);
			}
		}
		else if (currentTutorialStage == tutorialStage.Raygun)
		{
			tutorialMenu.transform.localScale = new Vector3(550f, 150f, 1f);
			tutorialMenu.SetActive(true);
			tutorialText.text = Localization.instance.Get("TutorialRaygun");
		}
		else if (currentTutorialStage == tutorialStage.RaygunWave)
		{
			tutorialMenu.SetActive(false);
			tutorialText.text = string.Empty;
			spawner.SetCurrentFormation(formations[13]);
			currentTutorialStage = tutorialStage.RaygunWait;
		}
		else if (currentTutorialStage == tutorialStage.RaygunWait && numEnemiesOnField <= 0 && !spawner.isSpawning)
		{
			// After the raygun demo the level starts and TutorialRaygun is marked 2.
			currentState = gameState.StartLevel;
			PlayerPrefs.SetInt("TutorialRaygun", 2);
		}
	}

	public tutorialStage GetCurrentTutorialStage()
	{
		return currentTutorialStage;
	}

	public bool GetTutorialWaiting()
	{
		return tutorialWaiting;
	}

	/// <summary>
	/// Persists lifetime values: the orb balance, best single-run orbs when beaten or missing, this
	/// run's kill count through ModifyEncryptedItem, and the highest one-based level reached.
	/// </summary>
	public void SaveGame()
	{
		encryptionManager.SetEncryptedItem(EncryptionManager.EncryptedItems.ORBS, goldTotal);
		if (!PlayerPrefs.HasKey("BestOrbs") || goldTotalThisSession > encryptionManager.GetEncryptedItem(EncryptionManager.EncryptedItems.BESTORBS))
		{
			encryptionManager.SetEncryptedItem(EncryptionManager.EncryptedItems.BESTORBS, goldTotalThisSession);
		}
		encryptionManager.ModifyEncryptedItem(EncryptionManager.EncryptedItems.ENEMIESKILLED, numberOfEnemiesKilled);
		if (!PlayerPrefs.HasKey("Milestone") || currentLevel + 1 > encryptionManager.GetEncryptedItem(EncryptionManager.EncryptedItems.MILESTONE))
		{
			encryptionManager.SetEncryptedItem(EncryptionManager.EncryptedItems.MILESTONE, currentLevel + 1);
		}
	}

	/// <summary>
	/// goldTotal comes from the encrypted ORBS item when the "coins" key exists, else 0.
	/// </summary>
	public void LoadGame()
	{
		if (PlayerPrefs.HasKey("coins"))
		{
			goldTotal = encryptionManager.GetEncryptedItem(EncryptionManager.EncryptedItems.ORBS);
		}
		else
		{
			goldTotal = 0;
		}
	}

	/// <summary>
	/// Writes a resumable snapshot: run counters, then each enemy recorded in enemyList, then, if
	/// any enemy was saved, the remaining formations of the current wave so StartLevel can rebuild
	/// them.
	/// </summary>
	public void SaveGameState()
	{
		PlayerPrefs.SetInt("SavedGame", 1);
		PlayerPrefs.SetInt("SavedGameCurrentWeapon", GunManager.instance.GetCurrentIndex());
		PlayerPrefs.SetInt("SavedGameCurrentScore", ScoreManager.instance.GetCurrentScore());
		PlayerPrefs.SetInt("SavedGameCurrentCombo", ScoreManager.instance.getCurrentMuliplierLevel());
		PlayerPrefs.SetInt("SavedGameCurrentGold", goldTotalThisSession);
		PlayerPrefs.SetInt("SavedGameCurrentHealth", houseHP);
		PlayerPrefs.SetInt("SavedGameCurrentLevel", currentLevel);
		PlayerPrefs.SetInt("SavedGameCurrentWave", currentWave);
		PlayerPrefs.SetInt("SavedGameCurrentFormation", currentFormation);
		PlayerPrefs.SetInt("SavedGameCurrentEnemy", spawner.GetCurrentFormationIndex());
		int savedCount = 0;
		for (int i = 0; i < enemyList.Length; i++)
		{
			// Free slots are skipped, and so are slots left pointing past the last row or at an
			// emptied cell. Enemies are saved under consecutive indices 0..savedCount-1,
			// independent of slot numbers.
			if (enemyList[i][0] < 0 || enemyList[i][1] < 0 || enemyList[i][1] >= numRows || enemyLocations[enemyList[i][0]][enemyList[i][1]] == null)
			{
				continue;
			}
			EnemyStatus enemyScript = enemyLocations[enemyList[i][0]][enemyList[i][1]].GetComponent<EnemyStatus>();
			PlayerPrefs.SetInt("SavedGameEnemy" + savedCount + "Health", enemyScript.hitPoints);
			if (enemyScript is Dodger)
			{
				PlayerPrefs.SetString("SavedGameEnemy" + savedCount + "Type", "Dodger");
			}
			else if (enemyScript is Behemoth)
			{
				PlayerPrefs.SetString("SavedGameEnemy" + savedCount + "Type", "Behemoth");
			}
			else if (enemyScript is Splitter)
			{
				PlayerPrefs.SetString("SavedGameEnemy" + savedCount + "Type", "Splitter");
			}
			else
			{
				PlayerPrefs.SetString("SavedGameEnemy" + savedCount + "Type", "Grunt");
			}
			PlayerPrefs.SetInt("SavedGameEnemy" + savedCount + "Level", enemyScript.level);
			PlayerPrefs.SetFloat("SavedGameEnemy" + savedCount + "PosX", enemyScript.gameObject.transform.localPosition.x);
			PlayerPrefs.SetFloat("SavedGameEnemy" + savedCount + "PosZ", enemyScript.gameObject.transform.localPosition.z);
			PlayerPrefs.SetInt("SavedGameEnemy" + savedCount + "Lane", enemyList[i][0]);
			PlayerPrefs.SetInt("SavedGameEnemy" + savedCount + "Row", enemyList[i][1]);
			savedCount++;
			// Stops once as many enemies are saved as the on-field count claims.
			if (savedCount >= numEnemiesOnField)
			{
				break;
			}
		}
		// Formation keys are written only alongside enemies, matching LoadGameState, which sets
		// loadWaves only when the enemy count is above 0.
		if (savedCount > 0)
		{
			NewWave wave = levels[currentLevel].GetWave(currentWave);
			PlayerPrefs.SetInt("SavedGameNumberOfFormations", wave.NumFormations());
			for (int j = currentFormation; j < wave.NumFormations(); j++)
			{
				Formation formation = wave.GetFormation(j);
				PlayerPrefs.SetInt("SavedGameFormation" + j, formation.GetFormationNumber());
				PlayerPrefs.SetInt("SavedGameFormation" + j + "Difficulty", formation.difficultyValue);
			}
		}
		PlayerPrefs.SetInt("SavedGameNumberOfEnemies", savedCount);
		PlayerPrefs.SetInt("SavedGamePlayerLane", playerScript.GetCurrentLane());
	}

	/// <summary>
	/// Restores the snapshot in the order it was written: score and combo, gold and label, house
	/// HP, then the level with its waves recreated, wave and formation. Each enemy is then taken
	/// from EnemyManager's pools and placed directly in its grid cell. Every key read is deleted
	/// and PlayerPrefs saved, except the formation keys that StartLevel consumes.
	/// </summary>
	public void LoadGameState()
	{
		ScoreManager.instance.SetCurrentMultiplierLevel(PlayerPrefs.GetInt("SavedGameCurrentCombo"));
		ScoreManager.instance.SetScore(PlayerPrefs.GetInt("SavedGameCurrentScore"));
		goldTotalThisSession = PlayerPrefs.GetInt("SavedGameCurrentGold");
		if (orbsLabel)
		{
			orbsLabel.text = goldTotalThisSession.ToString();
			orbsTotalDisplayed = goldTotalThisSession;
			orbsCurrentDisplayed = orbsTotalDisplayed;
		}
		houseHP = PlayerPrefs.GetInt("SavedGameCurrentHealth");
		if (houseHealthLabel)
		{
			houseHealthLabel.text = houseHP.ToString();
		}
		currentLevel = PlayerPrefs.GetInt("SavedGameCurrentLevel");
		levels[currentLevel].CreateWaves();
		currentWave = PlayerPrefs.GetInt("SavedGameCurrentWave");
		currentFormation = PlayerPrefs.GetInt("SavedGameCurrentFormation");
		numEnemiesOnField = PlayerPrefs.GetInt("SavedGameNumberOfEnemies");
		if (numEnemiesOnField > 0)
		{
			spawner.SetCurrentFormationIndex(PlayerPrefs.GetInt("SavedGameCurrentEnemy"));
			loadWaves = true;
		}
		else
		{
			loadWaves = false;
		}
		for (int i = 0; i < numEnemiesOnField; i++)
		{
			string enemyType = PlayerPrefs.GetString("SavedGameEnemy" + i + "Type");
			GameObject enemy;
			// The y coordinate is chosen by enemy type, with grunts using a different value from
			// the other three.
			float y;
			if (enemyType == "Dodger")
			{
				enemy = EnemyManager.instance.GetNextAvaialableDodger();
				y = -1000.375f;
			}
			else if (enemyType == "Behemoth")
			{
				enemy = EnemyManager.instance.GetNextAvaialableBehemoth();
				y = -1000.375f;
			}
			else if (enemyType == "Splitter")
			{
				enemy = EnemyManager.instance.GetNextAvaialableSplitter();
				y = -1000.375f;
			}
			else
			{
				enemy = EnemyManager.instance.GetNextAvaialableGrunt();
				y = -999.375f;
			}
			EnemyStatus enemyScript = enemy.GetComponent<EnemyStatus>();
			// Spawning is switched off before activation, then health, level, position, row and
			// lane are set before InitializeFromSave.
			enemyScript.SetSpawning(false);
			enemy.SetActive(true);
			enemyScript.hitPoints = PlayerPrefs.GetInt("SavedGameEnemy" + i + "Health");
			enemyScript.SetLevel(PlayerPrefs.GetInt("SavedGameEnemy" + i + "Level"));
			enemy.transform.localPosition = new Vector3(PlayerPrefs.GetFloat("SavedGameEnemy" + i + "PosX"), y, PlayerPrefs.GetFloat("SavedGameEnemy" + i + "PosZ"));
			enemyScript.SetCurrentRow(PlayerPrefs.GetInt("SavedGameEnemy" + i + "Row"));
			enemyScript.SetLane(PlayerPrefs.GetInt("SavedGameEnemy" + i + "Lane"));
			// The grid cell is written here rather than through AddEnemyToList, so only one cell
			// is filled, even for a splitter.
			enemyLocations[enemyScript.GetLane()][enemyScript.GetCurrentRow()] = enemy;
			enemyScript.InitializeFromSave();
			PlayerPrefs.DeleteKey("SavedGameEnemy" + i + "Type");
			PlayerPrefs.DeleteKey("SavedGameEnemy" + i + "Health");
			PlayerPrefs.DeleteKey("SavedGameEnemy" + i + "PosX");
			PlayerPrefs.DeleteKey("SavedGameEnemy" + i + "PosZ");
			PlayerPrefs.DeleteKey("SavedGameEnemy" + i + "Lane");
			PlayerPrefs.DeleteKey("SavedGameEnemy" + i + "Row");
			PlayerPrefs.DeleteKey("SavedGameEnemy" + i + "Level");
		}
		playerScript.SetPositionToLane(PlayerPrefs.GetInt("SavedGamePlayerLane"));
		PlayerPrefs.DeleteKey("SavedGame");
		PlayerPrefs.DeleteKey("LoadSavedGame");
		PlayerPrefs.DeleteKey("SavedGameCurrentWeapon");
		PlayerPrefs.DeleteKey("SavedGameCurrentCombo");
		PlayerPrefs.DeleteKey("SavedGameCurrentScore");
		PlayerPrefs.DeleteKey("SavedGameCurrentGold");
		PlayerPrefs.DeleteKey("SavedGameCurrentHealth");
		PlayerPrefs.DeleteKey("SavedGameNumberOfEnemies");
		PlayerPrefs.DeleteKey("SavedGameCurrentLevel");
		PlayerPrefs.DeleteKey("SavedGameCurrentWave");
		PlayerPrefs.DeleteKey("SavedGameCurrentFormation");
		PlayerPrefs.DeleteKey("SavedGameCurrentEnemy");
		PlayerPrefs.DeleteKey("SavedGamePlayerLane");
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Removes the top-level snapshot keys, including the SavedGame marker; enemy and formation
	/// keys are left in place.
	/// </summary>
	public void ClearSaveData()
	{
		PlayerPrefs.DeleteKey("SavedGame");
		PlayerPrefs.DeleteKey("SavedGamePlayerLane");
		PlayerPrefs.DeleteKey("SavedGameCurrentWeapon");
		PlayerPrefs.DeleteKey("SavedGameCurrentLevel");
		PlayerPrefs.DeleteKey("SavedGameCurrentWave");
		PlayerPrefs.DeleteKey("SavedGameCurrentCombo");
		PlayerPrefs.DeleteKey("SavedGameCurrentScore");
		PlayerPrefs.DeleteKey("SavedGameCurrentGold");
		PlayerPrefs.DeleteKey("SavedGameCurrentHealth");
	}

	public gameState GetCurrentState()
	{
		return currentState;
	}

	public int GetCurrentWave()
	{
		return currentWave;
	}

	public int GetNumEnemiesOnField()
	{
		return numEnemiesOnField;
	}

	/// <summary>
	/// Rejects values above maxEnemiesOnField, returning false and leaving the count unchanged.
	/// </summary>
	public bool SetNumEnemiesOnField(int setTo)
	{
		if (setTo <= maxEnemiesOnField)
		{
			numEnemiesOnField = setTo;
			return true;
		}
		return false;
	}

	public void IncreaseNumberOfDodgers(int increaseBy)
	{
		dodgersOnScreen += increaseBy;
	}

	public void IncreaseNumberOfBehemoths(int increaseBy)
	{
		behemothsOnScreen += increaseBy;
	}

	public bool GetGamePaused()
	{
		return GamePaused;
	}

	/// <summary>
	/// Adds to both lifetime and session gold; zero or negative amounts and anything after the loss
	/// are ignored.
	/// </summary>
	public void IncreaseGoldTotal(int addTo)
	{
		if (addTo > 0 && !levelLost)
		{
			goldTotal += addTo;
			goldTotalThisSession += addTo;
		}
	}

	/// <summary>
	/// Writes the target value at once; while the counter is still behind, the next Update writes
	/// orbsCurrentDisplayed back over it.
	/// </summary>
	public void UpdateOrbsLabel()
	{
		if (orbsLabel)
		{
			orbsLabel.text = orbsTotalDisplayed.ToString();
		}
	}

	/// <summary>
	/// Raises the counter's target, and nothing happens without a label. Only the highest orb tier
	/// reached is tried per call, so 1200 session orbs tries ORBS_1000 alone.
	/// </summary>
	public void UpdateOrbsLabelByValue(int increaseBy)
	{
		if (orbsLabel)
		{
			orbsTotalDisplayed += increaseBy;
			if (AndroidAchievements.instance && Application.platform != RuntimePlatform.OSXEditor && Application.platform != RuntimePlatform.WindowsEditor)
			{
				if (goldTotalThisSession >= 2500)
				{
					AndroidAchievements.instance.RegisterAchievementIfNotComplete(ORBS_2500, 0);
				}
				else if (goldTotalThisSession >= 1000)
				{
					AndroidAchievements.instance.RegisterAchievementIfNotComplete(ORBS_1000, 0);
				}
				else if (goldTotalThisSession >= 100)
				{
					AndroidAchievements.instance.RegisterAchievementIfNotComplete(ORBS_100, 0);
				}
			}
		}
	}

	/// <summary>
	/// Lowers the lifetime balance for positive amounts, clamping at 0 and logging when the balance
	/// reaches 0 or below.
	/// </summary>
	public void SpendGold(int spendAmount)
	{
		if (spendAmount > 0)
		{
			goldTotal -= spendAmount;
			if (goldTotal <= 0)
			{
				Debug.Log("NEGATIVE GOLD");
				goldTotal = 0;
			}
		}
	}

	/// <summary>
	/// No clamp here, so the session value can go negative.
	/// </summary>
	public void SpendSessionGold(int spendAmount)
	{
		goldTotalThisSession -= spendAmount;
	}

	/// <summary>
	/// Leaves out paused time; for example, 60 banked seconds plus 15 since the last resume gives
	/// 75.
	/// </summary>
	public float GetSessionTime()
	{
		return Time.time - startTime + storedGameTime;
	}

	public int GetGoldTotalThisSession()
	{
		return goldTotalThisSession;
	}

	/// <summary>
	/// 1000 × 2^sessionRepairs, so 0, 1 and 2 repairs give 1000, 2000 and 4000.
	/// </summary>
	public int GetRepairCost()
	{
		return (int)(1000f * Mathf.Pow(2f, sessionRepairs));
	}

	public int GetGoldTotal()
	{
		return goldTotal;
	}

	/// <summary>
	/// Banked gold only; orbs earned this run cannot pay for repairs.
	/// </summary>
	public int GetGoldAvailableForRepair()
	{
		return goldTotal - goldTotalThisSession;
	}

	/// <summary>
	/// Turning on always works, but turning off only works when neither cane time nor infuriate is
	/// flagged, so SetPowerupType must clear those flags first. Whenever the result is off, the
	/// bullet-time kill count resets.
	/// </summary>
	public void SetPowerupActive(bool setTo)
	{
		if (setTo || (!caneTimeActive && !infuriateActive))
		{
			powerUpActive = setTo;
		}
		if (!powerUpActive)
		{
			bulletTimeKills = 0;
		}
	}

	public bool GetPowerupActive()
	{
		return powerUpActive;
	}

	/// <summary>
	/// The type is remembered only when activating. Deactivation clears the cane time or infuriate
	/// flag but leaves powerUpType, and other types set no flag.
	/// </summary>
	public void SetPowerupType(PlayerStatus.consumables type, bool setTo)
	{
		if (setTo)
		{
			powerUpType = type;
		}
		if (type == PlayerStatus.consumables.CaneTime)
		{
			caneTimeActive = setTo;
		}
		else if (type == PlayerStatus.consumables.Infuriate)
		{
			infuriateActive = setTo;
		}
	}

	public PlayerStatus.consumables GetPowerupType()
	{
		return powerUpType;
	}

	public bool IsCaneTimeActive()
	{
		return caneTimeActive;
	}

	public bool IsInfuriateActive()
	{
		return infuriateActive;
	}

	public void IncreaseNumberOfEnemiesKilled()
	{
		if (!levelLost)
		{
			numberOfEnemiesKilled++;
		}
	}

	public bool GetLost()
	{
		return levelLost;
	}

	public bool GetRepairState()
	{
		return gameOverInitialized;
	}

	public bool IsEnemyAtLocation(int lane, int row)
	{
		if (lane >= 0 && lane < enemyLocations.Length && row >= 0 && row < enemyLocations[lane].Length && enemyLocations[lane][row])
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// True only for an enemy that is neither a behemoth nor a splitter and whose local z is
	/// greater than the blocker's; empty or out-of-range cells give false.
	/// </summary>
	public bool IsBlockableEnemyAtLocation(Behemoth blockerScript, int lane, int row)
	{
		if (lane >= 0 && lane < enemyLocations.Length && row >= 0 && row < enemyLocations[lane].Length && enemyLocations[lane][row])
		{
			EnemyStatus enemyScript = enemyLocations[lane][row].GetComponent<EnemyStatus>();
			if (!(enemyScript is Behemoth) && !(enemyScript is Splitter) && blockerScript.gameObject.transform.localPosition.z < enemyLocations[lane][row].transform.localPosition.z)
			{
				return true;
			}
			return false;
		}
		return false;
	}

	/// <summary>
	/// No bounds check; valid lanes are 0 to 6.
	/// </summary>
	public float GetLanePosition(int lane)
	{
		return lanePositions[lane];
	}

	public int GetCurrentLevel()
	{
		return currentLevel;
	}

	public int GetExtraLevelCount()
	{
		return extraLevelCount;
	}

	/// <summary>
	/// Scans from the top row down. At each row, a behemoth in the lane to the right reaching left,
	/// then one in the lane to the left reaching right, wins over an enemy in the lane itself, and
	/// its reach collider is returned instead. Returns null for an empty lane.
	/// </summary>
	public GameObject GetFirstEnemyInLane(int lane)
	{
		for (int row = enemyLocations[lane].Length - 1; row > -1; row--)
		{
			if (lane < 6 && enemyLocations[lane + 1][row] != null && enemyLocations[lane + 1][row].GetComponent<Behemoth>() != null)
			{
				Behemoth behemoth = enemyLocations[lane + 1][row].GetComponent<Behemoth>();
				if (behemoth.CheckEnemiesBehind(BehemothReachCollider.laneDirection.left))
				{
					return behemoth.leftCollider.gameObject;
				}
			}
			if (lane > 0 && enemyLocations[lane - 1][row] != null && enemyLocations[lane - 1][row].GetComponent<Behemoth>() != null)
			{
				Behemoth behemoth = enemyLocations[lane - 1][row].GetComponent<Behemoth>();
				if (behemoth.CheckEnemiesBehind(BehemothReachCollider.laneDirection.right))
				{
					return behemoth.rightCollider.gameObject;
				}
			}
			if (enemyLocations[lane][row] != null)
			{
				return enemyLocations[lane][row];
			}
		}
		return null;
	}

	/// <summary>
	/// Scans rows 7 down to 4 only. Here the lane's own enemy comes first at each row, and
	/// neighbouring behemoths count only when checkRight or checkLeft allow.
	/// </summary>
	public GameObject GetFirstEnemyInLaneAndShotgunRange(int lane, bool checkRight, bool checkLeft)
	{
		for (int row = enemyLocations[lane].Length - 1; row > 3; row--)
		{
			if (enemyLocations[lane][row] != null)
			{
				return enemyLocations[lane][row];
			}
			if (checkRight && lane < 6 && enemyLocations[lane + 1][row] != null && enemyLocations[lane + 1][row].GetComponent<Behemoth>() != null)
			{
				Behemoth behemoth = enemyLocations[lane + 1][row].GetComponent<Behemoth>();
				if (behemoth.CheckEnemiesBehindInShotgunRange(BehemothReachCollider.laneDirection.left))
				{
					return behemoth.leftCollider.gameObject;
				}
			}
			if (checkLeft && lane > 0 && enemyLocations[lane - 1][row] != null && enemyLocations[lane - 1][row].GetComponent<Behemoth>() != null)
			{
				Behemoth behemoth = enemyLocations[lane - 1][row].GetComponent<Behemoth>();
				if (behemoth.CheckEnemiesBehindInShotgunRange(BehemothReachCollider.laneDirection.right))
				{
					return behemoth.rightCollider.gameObject;
				}
			}
		}
		return null;
	}

	public GameObject GetEnemyAtLocation(int lane, int row)
	{
		if (lane >= 0 && lane < enemyLocations.Length && row >= 0 && row < enemyLocations[lane].Length && enemyLocations[lane][row] != null)
		{
			return enemyLocations[lane][row];
		}
		return null;
	}

	/// <summary>
	/// Checks cells in the order given, pairing lanes[i] with rows[i]. There are no bounds checks,
	/// so rows must be at least as long as lanes and every pair must be inside the grid.
	/// </summary>
	public GameObject GetFirstEnemyInList(int[] lanes, int[] rows)
	{
		for (int i = 0; i < lanes.Length; i++)
		{
			if (enemyLocations[lanes[i]][rows[i]] != null)
			{
				return enemyLocations[lanes[i]][rows[i]];
			}
		}
		return null;
	}

	public void SetBulletFired(bool setTo)
	{
		bulletFired = setTo;
	}

	public void IncrementMisses()
	{
		numMisses++;
	}

	public void ZeroMisses()
	{
		numMisses = 0;
	}

	/// <summary>
	/// Registers achievements at exactly 3, 5 and 7 kills within one power-up period.
	/// </summary>
	public void IncrementBulletTimeKills()
	{
		bulletTimeKills++;
		if (AndroidAchievements.instance && Application.platform != RuntimePlatform.OSXEditor && Application.platform != RuntimePlatform.WindowsEditor)
		{
			if (bulletTimeKills == 3)
			{
				AndroidAchievements.instance.RegisterAchievementIfNotComplete(CANE_TIME_3, 0);
			}
			else if (bulletTimeKills == 5)
			{
				AndroidAchievements.instance.RegisterAchievementIfNotComplete(CANE_TIME_5, 0);
			}
			else if (bulletTimeKills == 7)
			{
				AndroidAchievements.instance.RegisterAchievementIfNotComplete(CANE_TIME_7, 0);
			}
		}
	}
}
