/*
 * Runs a level as a wave state machine driven from Update: playFanfare sets a delay and shows the
 * wave banner, WaitingForNextWave waits out that delay, and inWave watches the house and spawner
 * until the wave ends. Ending a wave picks the next one, or after the last wave (or when the house
 * falls) waits three seconds and loads the Results scene. Loadout data comes from SetupMenu once,
 * either in Awake or when the start message is closed. OnGUI draws the pause and start popups, the
 * health and pennies box and optional debug values. Wave, WaveBehavior and SpawnLocationRange are
 * inspector data for each wave.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

    #region instantiation
    /// <summary>
    /// Assigned in Awake; the object survives scene loads, so the Main Menu button destroys it
    /// explicitly.
    /// </summary>
    public static GameManager instance;
    #endregion

    #region enumerations
    public enum gameStyle { PC_Vita, iOS };
    public enum gameState { StartMessage, playFanfare, WaitingForNextWave, WaitingForNextLevel, inWave };
    #endregion

    #region Variables set in inspector
    public gameStyle currentStyle;
    public string[] StartMessage= new string[] { "This is an example startup prompt" };
    public bool endlessMode;
    public bool ShowDebug;
    public bool UsingStartMessage;
    public string EndMessage = "Level Complete";
    public Wave[] wave;
    public GameObject RewardItem;
    public GUISkin PopupSkin;
    #endregion
    #region Variables set at runtime
    private Status House;
    private EnemySpawner spawner;
    private slamText SlamText;
    private PlayerWeapons playerWeapons;
    private PlayerAbilities playerAbilites;
    private GUIStyle PopupWindowStyle;
    [System.NonSerialized]
    public int currentWave = 0;
    [System.NonSerialized]
    public int numEnemiesOnField;
    [System.NonSerialized]
    public gameState currentState;
    [System.NonSerialized]
    public bool GamePaused = false;
    private float PauseBetweenWave;
    [System.NonSerialized]
    public bool WonLevel = false;
    private int numWaves = 0;
    [System.NonSerialized]
    public bool PowerUpActive;
    #endregion
    #region main code
    void Awake()
    {
        //dont do frame rate checks yay
        Application.targetFrameRate = 60;
        instance = this;
        DontDestroyOnLoad(this);
        GamePaused = false;

        //are we using the start message? using GS GUI atm so....
        if (!UsingStartMessage)
        {
            //this is browserstuff - its done on the start message atm though because it looks better
            LoadGameData();
        }

        // In StartMessage, Update does nothing until the popup's Close Window button loads the
        // data and switches to playFanfare.
        if (UsingStartMessage)
        {
            currentState = gameState.StartMessage;
        }
        else
        {
            currentState = gameState.playFanfare;
        }
        //get the findings after load - numwaves has to be *AFTER* the last wave is updated else it won't actually work 
        numWaves = wave.Length;  // not a runtime object 
        // The scene needs objects named Spawner and slamText carrying those components, and a
        // Status somewhere under this object.
        House = gameObject.GetComponentInChildren<Status>();
        spawner = GameObject.Find("Spawner").GetComponent<EnemySpawner>();
        SlamText = GameObject.Find("slamText").GetComponent<slamText>();
        PopupWindowStyle = PopupSkin.box;
        // Makes the final wave end only when the spawner has stopped and no enemies remain,
        // whatever the inspector set.
        wave[numWaves - 1].waveBehavior.WaveType = WaveBehavior.waveType.WaitforAllDead; // convenience if nothing is set last wave
    }
    void Update()
    {
        // StartMessage has no case here, so the game stays idle until the popup moves it on.
        switch (currentState)
        {
            case gameState.playFanfare:
                PlayFanfare();
                break;
            case gameState.WaitingForNextWave:
                // Time.time is scaled, so while pauseGame holds timeScale at 0 this wait does not
                // advance.
                if (Time.time > PauseBetweenWave)
                {
                    startWave();
                }
                break;
            case gameState.WaitingForNextLevel:
                if (Time.time > PauseBetweenWave)
                {
                    Application.LoadLevel("Results");
                }
                break;
            case gameState.inWave:
                inWaveChecks();
                break;
        }
        // Checked in every state, including during the start message.
        if (Input.GetButtonDown("Pause"))
        {
            pauseGame();
        }
    }
    /// <summary>
    ///  Plays the banner at the beginning of the wave,
    ///  sets the wave mode
    /// </summary>
    private void PlayFanfare()
    {
        //Bool for whether to play a SlamText or not

        PauseBetweenWave = Time.time + wave[currentWave].waveBehavior.SecondsBetweenWaves;
        // For example, at Time.time 10 with SecondsBetweenWaves 3, startWave runs on the first
        // frame after 13.
        currentState = gameState.WaitingForNextWave;

        if (wave[currentWave].waveBehavior.playSlamText)
        {
            SlamText.playSlamText(wave[currentWave].waveBehavior.SlamText);
        }
        else
        {
            SlamText.playSlamText(string.Empty);
        }
    }
    /// <summary>
    /// Checks in wave for relevant data
    /// </summary>
    private void inWaveChecks()
    {
        // Checked before the spawner, so a house at zero hit points ends the game even on the
        // frame the wave would finish.
        if (House.HitPoints <= 0)
        {
            gameOver();
            return;
        }
        //only run these checks if the spawner has stopped spawning
        if (!spawner.isSpawning)
        {
            // WaitforDoneSpawn moves on as soon as spawning stops, even with enemies still alive;
            // otherwise numEnemiesOnField must reach zero.
            if (wave[currentWave].waveBehavior.WaveType == WaveBehavior.waveType.WaitforDoneSpawn)
            {
                newWave();
                return;
            }
            else
                if (numEnemiesOnField <= 0)
                {
                    newWave();
                    return;
                }
        }
    }
#endregion
        #region load game data from GameData class
    /// <summary>
    /// Copies the weapon list, equips slot 0, and adds each ability only when its list is
    /// non-empty, using the selected index. The SetupMenu object is destroyed at the end, so this
    /// runs only once.
    /// </summary>
    private void LoadGameData()
    {
        playerWeapons = GameObject.Find("Player").GetComponent<PlayerWeapons>();
        playerWeapons.Weapons = new GameObject[SetupMenu.instance.Weapons.List.Count];
        for (int i = 0; i <= playerWeapons.Weapons.Length - 1; i++)
        {
            playerWeapons.Weapons[i] = SetupMenu.instance.Weapons.List[i];
        }
        playerWeapons.LoadGun(0);

        playerAbilites = GameObject.Find("Player").GetComponent<PlayerAbilities>();


        if (SetupMenu.instance.Actives.List.Count > 0)
        {
            playerAbilites.Rage = SetupMenu.instance.Actives.List[SetupMenu.instance.SelectedActive];
            playerAbilites.InstantiateAbility(playerAbilites.Rage);
        }
        if (SetupMenu.instance.Traps.List.Count > 0)
        {
            playerAbilites.Trap = SetupMenu.instance.Traps.List[SetupMenu.instance.SelectedTrap];
            playerAbilites.InstantiateAbility(playerAbilites.Trap);

        }
        if (SetupMenu.instance.Passive.List.Count > 0)
        {
            playerAbilites.Passive = SetupMenu.instance.Passive.List[SetupMenu.instance.SelectedPassive];
            playerAbilites.InstantiateAbility(playerAbilites.Passive);

        }
        Destroy(SetupMenu.instance.gameObject);
    }
        #endregion
        #region Game function calls
    public void increaseKillCount()
    {
        StatTracker.instance.NumberOfKills++;
        // Pairs with the numEnemiesOnField check in inWaveChecks for WaitforAllDead waves.
        numEnemiesOnField--;
    }
    public void newWave()
    {
        if (endlessMode)
        {
            // Endless mode never reaches nextLevel here, so it ends only through gameOver or the
            // pause menu.
            currentWave = Random.Range(0, numWaves - 1);
        }
        else
        {
            currentWave++;
            // Stepping past the last wave ends the level instead of playing a banner.
            if (currentWave >= numWaves)
            {
                nextLevel();
                return;
            }
        }
        currentState = gameState.playFanfare;
    }
    private void startWave()
    {
        currentState = gameState.inWave;
    }

    private void nextLevel()
    {
        // Restores normal time so the three-second countdown to Results advances.
        Time.timeScale = 1f;
        PauseBetweenWave = Time.time + 3.0f;
        currentState = gameState.WaitingForNextLevel;
        WonLevel = true;
        SlamText.playSlamText(EndMessage);
    }
    private void gameOver()
    {
        PauseBetweenWave = Time.time + 3.0f;
        currentState = gameState.WaitingForNextLevel;
        WonLevel = false;
        // Stops spawning so no new enemies appear during the Game Over countdown.
        spawner.stopWave();
        SlamText.playSlamText("Game Over.");
    }
    private void pauseGame()
    {
        GamePaused = !GamePaused;
        if (GamePaused)
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
    }
        #endregion
        #region GUI stuff
    void OnGUI()
    {
        // Centred with a quarter of the screen width: at 1920 wide, x is 960 - 240 = 720 and the
        // window spans 720 to 1200. A height of 0 lets the layout window grow to fit.
        if (GamePaused) GUILayout.Window(0, new Rect(Screen.width / 2 - Screen.width / 8, Screen.height / 2 - Screen.height / 4, Screen.width / 4, 0), PausePopup, string.Empty);
        // Both popups use window id 0; the start message is hidden while paused, so only one draws
        // at a time.
        if (currentState == gameState.StartMessage && !GamePaused)
        {
            GUILayout.Window(0, new Rect(Screen.width / 2 - Screen.width / 4, Screen.height / 2 - Screen.height / 4, Screen.width / 2, 0), MessagePopup, string.Empty, GUILayout.MaxWidth(Screen.width / 2));
        }
        GUI.Box(new Rect(5, 10, 160, 140), string.Empty);
        GUI.Label(new Rect(10, 20, 250, 200), "House Health " + House.HitPoints);
        GUI.Label(new Rect(10, 40, 250, 200), "Pennies: " + StatTracker.instance.goldCollected);
        if (ShowDebug)
        {
            GUILayout.BeginArea(new Rect(10, 200, 250, Screen.height));
            GUILayout.Label("Game State: " + currentState);
            GUILayout.Label("Current Wave: " + currentWave);
            GUILayout.Label("Waves in pool: " + wave.Length);
            // Enemies still to spawn in the current wave.
            GUILayout.Label("Left to spawn: " + (spawner.AmountToSpawn - spawner.amountSpawned));
            GUILayout.EndArea();
        }
        
    }
        #endregion
        #region Messages
    void MessagePopup(int windowID)
    {
        for (int i = 0; i < StartMessage.Length; i++)
        {
            GUILayout.Box(StartMessage[i], PopupWindowStyle);
        }
        // Closing the start message is the point where the loadout is loaded when
        // UsingStartMessage is set.
        if (GUILayout.Button("Close Window", PopupSkin.button))
        {
            LoadGameData();
            currentState = gameState.playFanfare;
        }
    }
    void PausePopup(int windowID)
    {
        GUILayout.Box("Game Paused", PopupWindowStyle);
        if (GUILayout.Button("Resume", PopupSkin.button))
        {
            pauseGame();
        }
        if (GUILayout.Button("Main Menu", PopupSkin.button))
        {
            // Unpauses first so timeScale is back to 1 in the next scene, then destroys this
            // object and the other manager singletons before loading MainMenu.
            pauseGame();
            Destroy(gameObject);
            Destroy(LevelManager.instance.gameObject);
            Destroy(StatTracker.instance.gameObject);
            Destroy(ProgressTracker.instance.gameObject);
            Application.LoadLevel("MainMenu");
        }

    }
    #endregion
    #region Check for Game Setup
    /// <summary>
    /// checks teh given game setup
    /// </summary>
    private void CheckForGameSetup()
    {     
        //if inspector, then load mainMenu
        if (!GameObject.Find("_LevelManager"))
        {
            Application.LoadLevel("MainMenu");
        }
    }
    #endregion
}

[System.Serializable]
public class WaveBehavior 
{
    public bool playSlamText;
    /// <summary>
    /// WaitforDoneSpawn ends the wave once spawning stops; WaitforAllDead also waits for
    /// numEnemiesOnField to reach zero.
    /// </summary>
    public enum waveType { WaitforDoneSpawn, WaitforAllDead }
    public waveType WaveType = waveType.WaitforAllDead;
    public float SecondsBetweenWaves = 3;
    public string SlamText = "New Wave!";
}
[System.Serializable]
public class SpawnLocationRange
{
    public int min = 0;
    public int max = 9;
}
[System.Serializable]
public class Wave
{
    public WaveBehavior waveBehavior;
    public GameObject Enemy;
    public int AmountToSpawn = 1;
    public float spawnRate;
    public SpawnLocationRange spawnLocationRange;
}
