/*
 * Controls the player character in a seven-lane shooter. Start loads saved consumable counts and
 * key bindings. Each Update then reads the keyboard to step one lane left or right, switch among
 * musket, shotgun and raygun, use consumables and fire; taps arrive through MoveToLane and
 * FixedUpdate walks them one lane per movementRate. Gun changes go through SwitchGun, which
 * reparents the weapon to a hand, tallies time held per gun and passes the new weapon to a running
 * Infuriate or Cane Time, and through ChangeWeaponIcons, which turns the HUD wheel and records
 * currentGun. OnDestroy writes the counts back through EncryptionManager, and GameOver starts an
 * abduction and fade that Update plays while input is ignored.
 */
using UnityEngine;

public class PlayerStatus : MonoBehaviour {
	/// <summary>
	/// The order Musket, Shotgun, Raygun is also the index order of gunIconObjects, because
	/// ChangeWeaponIcons enlarges the icon whose index equals (int)nextGun.
	/// </summary>
	public enum gunTypes{Musket, Shotgun, Raygun};
	/// <summary>
	/// LaneByLane makes a tap walk through every lane in between, one step per FixedUpdate tick
	/// that has reached moveTime; Instant makes MoveToLane set the x position directly.
	/// </summary>
	public enum movementType{LaneByLane, Instant};
	/// <summary>
	/// None is -1, so the four real consumables take the values 0 to 3 and can index
	/// consumableCounts, consumableSoundNames and consumablePrefabs directly.
	/// </summary>
	public enum consumables{None = -1, Soundwave, CaneTime, Infuriate, Repair};
	
    /// <summary>
    /// Starts as Musket, the enum's default value, and only ChangeWeaponIcons changes it, so it
    /// follows the icon wheel rather than being read from gunScript.
    /// </summary>
    private gunTypes currentGun;
    /// <summary>
    /// Three entries are expected, in gunTypes order; ChangeWeaponIcons loops over exactly indices
    /// 0 to 2.
    /// </summary>
    public GameObject[] gunIconObjects;
	
	public movementType movement;
	
	public GameObject leftHand;
	public GameObject rightHand;
	public GameObject gameOverParticle;
	/// <summary>
	/// Seven lane centres 0.5 apart and symmetric around x = 0. MoveLanes and GetCurrentLane test
	/// transform.position.x against these values with exact equality, so the x position must come
	/// from this table (through SetPositionToLane or AdjustPositionToLane) for lane steps to
	/// happen.
	/// </summary>
	private float[] lanePositions = new float[]{-1.75f, -1.25f, -0.75f, -0.25f, 0.25f, 0.75f, 1.25f};
	/// <summary>
	/// Seconds between single-lane steps during a tap move. With 0.075, a tap three lanes away
	/// steps at about 0.075, 0.15 and 0.225 s after the tap, rounded up to the next physics tick.
	/// </summary>
	public float movementRate = 0.075f;
	
	private static string[] weaponNames = new string[]{"musket", "shotgun", "alien gun"};
	/// <summary>
	/// Indexed by (int)consumables in UseConsumable, so the order must stay Soundwave, CaneTime,
	/// Infuriate, Repair.
	/// </summary>
	private static string[] consumableSoundNames = new string[]{"shockwave", "caneTime", "infuriate", "repair"};
	public Material murrayGlowMaterial;
	
	/// <summary>
	/// Indexed by the consumables value too; UseConsumable spawns the entry at the player's
	/// position.
	/// </summary>
	public Transform[] consumablePrefabs;
	public GameObject moveLeftParticle;
	public GameObject moveRightParticle;
	
	public AudioClip[] movementClips;
	/// <summary>
	/// Parallel to movementClips: PlayMovementSound reads the volume at the same index as the
	/// chosen clip, so this array needs at least as many entries.
	/// </summary>
	public float[] movementClipsVolume;
	public AudioClip switchWeaponClip;
	public float switchWeaponClipVolume = 1.0f;
	public AudioClip switchRaygunClip;
	public float switchRaygunClipVolume = 1.0f;
	
	/// <summary>
	/// A second character model. Awake hides it and only GameOver shows it, so it plays the
	/// abduction next to the player.
	/// </summary>
	public GameObject otherMurray;
	private EnemyAnimator otherMurrayAnimations;

    private GameObject[] weapons;
    private GameObject currentWeapon;

    /// <summary>
    /// Vector3.zero means no tap move is pending. FixedUpdate takes lane steps only while this
    /// holds some other value.
    /// </summary>
    private Vector3 destination = Vector3.zero;

    /// <summary>
    /// Snapshot taken in Start so GetConsumablesUsed can report how many were spent since this
    /// object started.
    /// </summary>
    private int[] startingConsumableCounts;
    private int[] consumableCounts;
    /// <summary>
    /// Each name is both the PlayerPrefs key Start checks and the item name passed to
    /// EncryptionManager. OnDestroy writes back under the same strings, so a change here must match
    /// those literals.
    /// </summary>
    private string[] consumableNames = new string[]{ "Soundwave", "Cane Time", "Infuriate", "Repair" };

    private Weapon gunScript;
    /// <summary>
    /// Time.time at or after which FixedUpdate takes the next lane step; set to -1 when a move
    /// ends.
    /// </summary>
    private float moveTime;
    /// <summary>
    /// Direction of the next FixedUpdate step, true meaning left. MoveToLane sets it for the first
    /// step and FixedUpdate sets it for later ones.
    /// </summary>
    private bool destinationLeft;
    private EnemyAnimator animations;
    
    /// <summary>
    /// Seconds each gun has been held in total. SwitchGun adds to these when the player leaves a
    /// gun.
    /// </summary>
    float musketTime;
    float shotgunTime;
    float raygunTime;
    /// <summary>
    /// Time.time when the current gun was loaded or switched to; SwitchGun measures the held time
    /// from here.
    /// </summary>
    float gunStartTime;
    
    
    int currentWeaponIndex;
    GunManager gunManager;
    
    /// <summary>
    /// Set only by MoveToLane when a tap move starts, and cleared when FixedUpdate reaches the
    /// destination. Update ignores the fire key while it is true; keyboard moves never set it.
    /// </summary>
    bool murrayMoving;
    /// <summary>
    /// Set by GameOver. While true, Update skips all input and fades the model instead.
    /// </summary>
    bool gameOverAnimation;
    float gameOverAnimationStartTime;
    
    /// <summary>
    /// Nine bindings, which SetKeyBindings fills in slot order: 0 left, 1 right, 2 musket, 3
    /// shotgun, 4 raygun, 5 soundwave, 6 cane time, 7 infuriate, 8 fire.
    /// </summary>
    KeyCode[] keys;
    /// <summary>
    /// Slot that is bound to a Control key, or -1. For that slot Update also accepts otherCtrl.
    /// Only one slot is held, so if several slots use Control keys, the last one SetKeyBindings
    /// parses wins.
    /// </summary>
    int ctrlIndex = -1;
    KeyCode otherCtrl;
    
    /// <summary>
    /// Same scheme as ctrlIndex, for the Alt keys.
    /// </summary>
    int altIndex = -1;
    KeyCode otherAlt;
    
    /// <summary>
    /// Index of the last movement clip played, so PlayMovementSound can choose a different one; -1
    /// before the first.
    /// </summary>
    int lastSoundClip = -1;
	
	/// <summary>
	/// Cached while the effect runs and reset to null when it ends. The scene lookup then happens
	/// once per activation, and the fill is zeroed once.
	/// </summary>
	private GameObject InfuriateCooldownGameObject;
    private GameObject CaneTimeCooldownGameObject;
    
    EncryptionManager encryptionManager;

    // Use this for initialization
    void Awake () {
        // The manager is looked up by its scene object name; Start and OnDestroy both depend on
        // it.
        encryptionManager = GameObject.Find("Encryption Manager").GetComponent<EncryptionManager>();
        
        gunManager = GunManager.instance;
        
        animations = GetComponentInChildren<EnemyAnimator>();
        
        otherMurrayAnimations = otherMurray.GetComponentInChildren<EnemyAnimator>();
        // The animator is fetched before the object is hidden, because GetComponentInChildren
        // without arguments skips inactive objects.
        otherMurray.SetActive(false);
        
        // gunScript is set by LoadGun in Start, so at this point it has not yet been assigned by
        // this object's own startup; LoadGun starts the raygun idle itself.
        if (gunScript is Raygun)
            animations.PlayAnim("RAYGUNIDLE");
        else
            animations.PlayAnim("IDLE");
	}
	
	/// <summary>
	/// Runs after every Awake, so encryptionManager is already set. Counts load first, then the
	/// bindings, then the gun; Update reads keys, which exist only once this has run.
	/// </summary>
	void Start ()
    {
        // Initialize consumable counts
        consumableCounts = new int[4];
        startingConsumableCounts = new int[4];
        // Four slots in consumables enum order; consumableNames gives each slot its storage name.
        for (int i = 0; i < consumableCounts.Length; i++)
        {
            // from player prefs or from menu in play
            if (PlayerPrefs.HasKey(consumableNames[i]))
                consumableCounts[i] = encryptionManager.GetEncryptedItem(encryptionManager.StringToItem(consumableNames[i]));
            else
                consumableCounts[i] = 0;
            // Copied after loading so that GetConsumablesUsed starts at 0 for every type.
            startingConsumableCounts[i] = consumableCounts[i];
        }
        SetKeyBindings();
        
        LoadGun();
    }
    
    /// <summary>
    /// Writes the remaining counts back, so consumables spent here stay spent the next time Start
    /// loads them.
    /// </summary>
    void OnDestroy()
    {
        gameOverParticle = null;
        // The counts are saved under the same names Start reads them from.
        encryptionManager.SetEncryptedItem(encryptionManager.StringToItem("Soundwave"), consumableCounts[0]);
        encryptionManager.SetEncryptedItem(encryptionManager.StringToItem("Cane Time"), consumableCounts[1]);
        encryptionManager.SetEncryptedItem(encryptionManager.StringToItem("Infuriate"), consumableCounts[2]);
        encryptionManager.SetEncryptedItem(encryptionManager.StringToItem("Repair"), consumableCounts[3]);
        for (int i = 0; i < movementClips.Length; i++)
            movementClips[i] = null;
    }
	
	// Update is called once per frame
	void Update () {
        if(!gameOverAnimation){
            // A keyboard left move calls MoveLanes at once, one lane per press. The left arrow
            // works as well as the bound key. The particle and the sound play even at the leftmost
            // lane, where MoveLanes changes nothing.
            if(!NewGameManager.instance.GetGamePaused() && (Input.GetKeyDown(keys[0]) || Input.GetKeyDown(KeyCode.LeftArrow) || (ctrlIndex == 0 && Input.GetKeyDown(otherCtrl)) || altIndex == 0 && Input.GetKeyDown(otherAlt))){ //Moves left
                Instantiate (moveLeftParticle, transform.localPosition, Quaternion.identity);
                PlayMovementSound();
                MoveLanes(true);
                // Stops the current clip before the move clip starts; a raygun has its own move
                // animations.
                animations.StopAnims();
                if (gunScript is Raygun)
                    animations.PlayAnim("RAYGUNMOVE_LEFT");
                else
                    animations.PlayAnim("GUNMOVE_LEFT");
            }
            else if(!NewGameManager.instance.GetGamePaused() && (Input.GetKeyDown(keys[1]) || Input.GetKeyDown(KeyCode.RightArrow) || (ctrlIndex == 1 && Input.GetKeyDown(otherCtrl)) || altIndex == 1 && Input.GetKeyDown(otherAlt))){ //Moves right
                Instantiate (moveRightParticle, transform.localPosition, Quaternion.identity);
                PlayMovementSound();
                MoveLanes(false);
                animations.StopAnims();
                if (gunScript is Raygun)
                    animations.PlayAnim("RAYGUNMOVE_RIGHT");
                else
                    animations.PlayAnim("GUNMOVE_RIGHT");
            }

            // The currentGun test makes the key of the gun already held do nothing. GetGun
            // returning nothing means that gun is not available, and then nothing changes.
            if(!NewGameManager.instance.GetGamePaused() && (Input.GetKeyDown(keys[2]) || (ctrlIndex == 2 && Input.GetKeyDown(otherCtrl)) || altIndex == 2 && Input.GetKeyDown(otherAlt)) && currentGun != gunTypes.Musket){ //switches to muzzle gun
                if(GunManager.instance.GetGun("musket"))
                {
                    SwitchGun("musket");
                    // currentGun still holds the old gun here, because ChangeWeaponIcons updates
                    // it only at its end; the wheel turns from the old gun to the new one.
                    ChangeWeaponIcons(currentGun, gunTypes.Musket);
                }
                else
                    print("No Musket");
            }
            else if(!NewGameManager.instance.GetGamePaused() && (Input.GetKeyDown(keys[3]) || (ctrlIndex == 3 && Input.GetKeyDown(otherCtrl)) || altIndex == 3 && Input.GetKeyDown(otherAlt)) && currentGun != gunTypes.Shotgun){ //switches to the shotgun
                if(GunManager.instance.GetGun("shotgun")) {
                    // During the tutorial, picking up the shotgun advances the Shotgun stage
                    // before the switch happens.
                    if(NewGameManager.instance.InTutorial())
                        NewGameManager.instance.AdvanceTutorialStage(NewGameManager.tutorialStage.Shotgun);
                    SwitchGun("shotgun");
                    ChangeWeaponIcons(currentGun, gunTypes.Shotgun);
                }
            }
            else if(!NewGameManager.instance.GetGamePaused() && (Input.GetKeyDown(keys[4]) || (ctrlIndex == 4 && Input.GetKeyDown(otherCtrl)) || altIndex == 4 && Input.GetKeyDown(otherAlt))){ //switches to alien gun
                // Unlike the other two switch branches, this one tests currentGun inside, so
                // pressing the raygun key while holding it still ends the else-if chain.
                if(currentGun != gunTypes.Raygun)
                {
                    if(GunManager.instance.GetGun("alien gun")) {
                        if(NewGameManager.instance.InTutorial())
                            NewGameManager.instance.AdvanceTutorialStage(NewGameManager.tutorialStage.Raygun);
                        SwitchGun("alien gun");
                        ChangeWeaponIcons(currentGun, gunTypes.Raygun);
                    }
                }
            }

            //Paused inside bc should not be able to use Consumables in tutorial
            if(!NewGameManager.instance.GetGamePaused() && !NewGameManager.instance.InTutorial()){
                // Only Soundwave, Cane Time and Infuriate have keys here; Repair has no binding in
                // this method.
                if(Input.GetKeyDown(keys[5]) || (ctrlIndex == 5 && Input.GetKeyDown(otherCtrl)) || altIndex == 5 && Input.GetKeyDown(otherAlt)){ //uses consumable of corresponding spot in row, soundwave
                    UseConsumable(consumables.Soundwave);
                    // The button label is found by scene object name and refreshed after the count
                    // changes.
                    GameObject.Find("0_Soundwave Button").GetComponent<UseConsumableButtonClick>().UpdateLabel();
                }
                else if(Input.GetKeyDown(keys[6]) || (ctrlIndex == 6 && Input.GetKeyDown(otherCtrl)) || altIndex == 6 && Input.GetKeyDown(otherAlt)){ //Cane time
                    UseConsumable(consumables.CaneTime);
                    GameObject.Find("1_Cane Time Button").GetComponent<UseConsumableButtonClick>().UpdateLabel();
                    // Checked after UseConsumable has run, so when the last one is used the count
                    // is 0 and the cooldown sprite is not turned on.
                    if(GetConsumableCount(consumables.CaneTime) > 0)
                        GameObject.Find("CaneTimeCooldown").GetComponent<UISprite>().enabled = true;
                }
                else if(Input.GetKeyDown(keys[7]) || (ctrlIndex == 7 && Input.GetKeyDown(otherCtrl)) || altIndex == 7 && Input.GetKeyDown(otherAlt)) {
                    UseConsumable(consumables.Infuriate);
                    GameObject.Find("2_Infuriate Button").GetComponent<UseConsumableButtonClick>().UpdateLabel();
                    if(GetConsumableCount(consumables.Infuriate) > 0)
                        GameObject.Find("InfuriateCooldown").GetComponent<UISprite>().enabled = true;
                }            
            }

            //Paused inside bc should not be able to shoot when its paused
            if(!NewGameManager.instance.GetGamePaused() && !NewGameManager.instance.GetLost())
                if(Input.GetKeyDown(keys[8]) || (ctrlIndex == 8 && Input.GetKeyDown(otherCtrl)) || altIndex == 8 && Input.GetKeyDown(otherAlt)){ //fires weapon
                    // Firing is blocked while a tap move is walking between lanes.
                    if(!murrayMoving)
                        FireWeapon();
                }
        }
        
        // Runs every frame once GameOver has set the flag, and stops by itself after the abduction
        // clip's length.
        if(gameOverAnimation){
            float currentTime = Time.time;
            Color currentColor = GetComponentInChildren<SkinnedMeshRenderer>().material.GetColor("_TintColor");
            // The alpha reaches 0 half a second before the flag clears. Example: with a 2.5 s
            // clip, after 1.0 s t = 1.0 / 2.0 and alpha is 0.5. At 2.0 s alpha is 0, and
            // Mathf.Lerp clamps it there until 2.5 s.
            currentColor.a = Mathf.Lerp(1.0f, 0.0f, (currentTime - gameOverAnimationStartTime) / (GetGameOverAnimationLength() - 0.5f));
            GetComponentInChildren<SkinnedMeshRenderer>().material.SetColor("_TintColor", currentColor);
            if(currentTime - gameOverAnimationStartTime > GetGameOverAnimationLength()) {
                gameOverAnimation = false;
            }
        }
		
		// Drives the radial cooldown dials for the two timed consumables while a powerup is
		// active.
		if(NewGameManager.instance.GetPowerupActive())
		{
			if(NewGameManager.instance.IsInfuriateActive())
			{
				if(InfuriateCooldownGameObject == null)
					InfuriateCooldownGameObject = GameObject.Find("InfuriateCooldown");
                
                NewInfuriate infuriate = GameObject.Find("Consumable Infuriate(Clone)").GetComponent<NewInfuriate>();
                // The fill is the fraction of the effect still to run. Example: length 10, endTime
                // 30, currentTime 26 gives 0.4. The clone is found by name every frame.
                InfuriateCooldownGameObject.GetComponent<UISprite>().fillAmount = (infuriate.endTime - infuriate.currentTime) / infuriate.length;
			}
			else if(InfuriateCooldownGameObject)
			{
				InfuriateCooldownGameObject.GetComponent<UISprite>().fillAmount = 0;
				InfuriateCooldownGameObject = null;
			}
			 if(NewGameManager.instance.IsCaneTimeActive())
            {
                if(CaneTimeCooldownGameObject == null)
                    CaneTimeCooldownGameObject = GameObject.Find("CaneTimeCooldown");
                
                CaneTime caneTime = GameObject.Find("Consumable Cane Time(Clone)").GetComponent<CaneTime>();
                CaneTimeCooldownGameObject.GetComponent<UISprite>().fillAmount = (caneTime.endTime - caneTime.currentTime) / caneTime.length;
            }
            else if(CaneTimeCooldownGameObject)
            {
                CaneTimeCooldownGameObject.GetComponent<UISprite>().fillAmount = 0;
                CaneTimeCooldownGameObject = null;
            }
		}
	}
    

	
	/// <summary>
	/// Turns the icon wheel 45 degrees for each step along Musket, Shotgun, Raygun: Musket to
	/// Raygun is +90, Raygun to Shotgun is -45, and the same gun gives 0, so only the scaling and
	/// depths are refreshed. The chosen icon grows to 0.5 and the others shrink to 0.35. currentGun
	/// is set only at the end, so callers pass its old value as thisGun.
	/// </summary>
	public void ChangeWeaponIcons(gunTypes thisGun, gunTypes nextGun)
	{
		float rotationNum = 0;
		if(thisGun == gunTypes.Musket)
		{
			if(nextGun == gunTypes.Shotgun)
				rotationNum = 45;
			else if(nextGun == gunTypes.Raygun)
				rotationNum = 90f;
		}
		else if(thisGun == gunTypes.Shotgun)
		{
			if(nextGun == gunTypes.Musket)
				rotationNum = -45;
			else if(nextGun == gunTypes.Raygun)
				rotationNum = 45f;
		}
		else if(thisGun == gunTypes.Raygun)
		{
			if(nextGun == gunTypes.Musket)
				rotationNum = -90;
			else if(nextGun == gunTypes.Shotgun)
				rotationNum = -45;
		}
		for(int i = 0; i < 3; i++)
		{
			// Every icon gets the same rotation, so the wheel turns as one piece over 0.2 s.
			gunIconObjects[i].GetComponent<WeaponButtonAwakeScript>().CircularTween(rotationNum, 0.20f); //rotates the wheel in a direction to get to the right depth
            if(i == (int)nextGun)
            {
                TweenScale.Begin(gunIconObjects[i], 0.2f, new Vector3(0.5f,0.5f,0.5f));
				// The chosen icon draws label 20, icon 19 and pane 18, and the others 17, 16 and
				// 15. The selected set always sits above the rest, with each pane behind its own
				// icon.
				gunIconObjects[i].GetComponentInChildren<UILabel>().depth = 20;
                UISprite[] iconSprites = gunIconObjects[i].GetComponentsInChildren<UISprite>();
                for(int j = 0; j < iconSprites.Length; j++)
                {
                    if(iconSprites[j].gameObject.name == "Icon")
                        iconSprites[j].depth = 19;
                    else if(iconSprites[j].gameObject.name == "Pane")
                        iconSprites[j].depth = 18;
                }

			}
			else
			{
                TweenScale.Begin(gunIconObjects[i], 0.2f, new Vector3(0.35f,0.35f,0.35f));
                gunIconObjects[i].GetComponentInChildren<UILabel>().depth = 17;
                UISprite[] iconSprites = gunIconObjects[i].GetComponentsInChildren<UISprite>();
                for(int j = 0; j < iconSprites.Length; j++)
                {
                    if(iconSprites[j].gameObject.name == "Icon")
                        iconSprites[j].depth = 16;
                    else if(iconSprites[j].gameObject.name == "Pane")
                        iconSprites[j].depth = 15;
                }
			}
        }
        // The raygun has its own switch sound. An unset clip is skipped rather than played.
        if(nextGun == gunTypes.Raygun && switchRaygunClip)
            MusicManager.instance.PlaySoundClip(switchRaygunClip, switchRaygunClipVolume);
        else if(nextGun != gunTypes.Raygun && switchWeaponClip)
            MusicManager.instance.PlaySoundClip(switchWeaponClip, switchWeaponClipVolume);
		currentGun = nextGun;
	}

    /// <summary>
    /// Walks a pending tap move. Example: the player is at lane 1 (-1.25) and taps lane 4 (0.25).
    /// Each due tick steps right to -0.75, -0.25 and then 0.25. x then equals destination.x, so the
    /// move ends. It ends only on exact equality, so destination.x has to be a lane centre.
    /// </summary>
    void FixedUpdate ()
    {
        if (destination != Vector3.zero && Time.time >= moveTime)
        {
            // The step is taken first, using the direction recorded on the previous pass or by
            // MoveToLane; the direction for the next step is worked out afterwards.
            MoveLanes(destinationLeft);
            
            if (destination.x < transform.position.x)
            {
                destinationLeft = true;
                moveTime = Time.time + movementRate;
            }
            else if (destination.x > transform.position.x)
            {
                destinationLeft = false;
                moveTime = Time.time + movementRate;
            }
            else
            {
                // Clearing destination stops further steps, and clearing murrayMoving lets the
                // fire key work again.
                destination = Vector3.zero;
                moveTime = -1;
                murrayMoving = false;
                if(NewGameManager.instance.InTutorial())
                    NewGameManager.instance.AdvanceTutorialStage(NewGameManager.tutorialStage.Movement);
            }
        }
    }
    
    /// <summary>
    /// For each of the nine slots: a missing PlayerPrefs key gives the default (A, D, Alpha1,
    /// Alpha2, Alpha3, Q, W, E, Space). An empty string gives KeyCode.None. Any other string is
    /// parsed with Enum.Parse, which throws if it is not a KeyCode name. Example: FireKey
    /// "RightControl" sets ctrlIndex 8, otherCtrl RightControl and keys[8] RightControl.
    /// </summary>
    void SetKeyBindings ()
    {
        keys = new KeyCode[9];
        
        if (PlayerPrefs.HasKey("MoveLeftKey"))
        {
            if (PlayerPrefs.GetString("MoveLeftKey") != string.Empty)
            {
                // The Control and Alt names are noted in ctrlIndex or altIndex before the general
                // parse below, which also stores the same key in the slot.
                if (PlayerPrefs.GetString("MoveLeftKey") == "LeftControl")
                {
                    ctrlIndex = 0;
                    otherCtrl = KeyCode.LeftControl;
                }
                else if (PlayerPrefs.GetString("MoveLeftKey") == "RightControl")
                {
                    ctrlIndex = 0;
                    otherCtrl = KeyCode.RightControl;
                }
                else if (PlayerPrefs.GetString("MoveLeftKey") == "LeftAlt")
                {
                    altIndex = 0;
                    otherAlt = KeyCode.LeftAlt;
                }
                else if (PlayerPrefs.GetString("MoveLeftKey") == "RightAlt")
                {
                    altIndex = 0;
                    otherAlt = KeyCode.RightAlt;
                }
                keys[0] = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("MoveLeftKey"));
            }
            else
                keys[0] = KeyCode.None;
        }
        else
            keys[0] = (KeyCode)System.Enum.Parse(typeof(KeyCode), "A");
        
        if (PlayerPrefs.HasKey("MoveRightKey"))
        {
            if (PlayerPrefs.GetString("MoveRightKey") != string.Empty)
            {
                if (PlayerPrefs.GetString("MoveRightKey") == "LeftControl")
                {
                    ctrlIndex = 1;
                    otherCtrl = KeyCode.LeftControl;
                }
                else if (PlayerPrefs.GetString("MoveRightKey") == "RightControl")
                {
                    ctrlIndex = 1;
                    otherCtrl = KeyCode.RightControl;
                }
                else if (PlayerPrefs.GetString("MoveRightKey") == "LeftAlt")
                {
                    altIndex = 1;
                    otherAlt = KeyCode.LeftAlt;
                }
                else if (PlayerPrefs.GetString("MoveRightKey") == "RightAlt")
                {
                    altIndex = 1;
                    otherAlt = KeyCode.RightAlt;
                }            
                keys[1] = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("MoveRightKey"));
            }
            else
                keys[1] = KeyCode.None;
        }
        else
            keys[1] = (KeyCode)System.Enum.Parse(typeof(KeyCode), "D");
        
        if (PlayerPrefs.HasKey("MusketKey"))
        {
            if (PlayerPrefs.GetString("MusketKey") != string.Empty)
            {
                if (PlayerPrefs.GetString("MusketKey") == "LeftControl")
                {
                    ctrlIndex = 2;
                    otherCtrl = KeyCode.LeftControl;
                }
                else if (PlayerPrefs.GetString("MusketKey") == "RightControl")
                {
                    ctrlIndex = 2;
                    otherCtrl = KeyCode.RightControl;
                }
                else if (PlayerPrefs.GetString("MusketKey") == "LeftAlt")
                {
                    altIndex = 2;
                    otherAlt = KeyCode.LeftAlt;
                }
                else if (PlayerPrefs.GetString("MusketKey") == "RightAlt")
                {
                    altIndex = 2;
                    otherAlt = KeyCode.RightAlt;
                }
                keys[2] = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("MusketKey"));
            }
            else
                keys[2] = KeyCode.None;
        }
        else
            keys[2] = (KeyCode)System.Enum.Parse(typeof(KeyCode), "Alpha1");
        
        if (PlayerPrefs.HasKey("ShotgunKey"))
        {
            if (PlayerPrefs.GetString("ShotgunKey") != string.Empty)
            {
                if (PlayerPrefs.GetString("ShotgunKey") == "LeftControl")
                {
                    ctrlIndex = 3;
                    otherCtrl = KeyCode.LeftControl;
                }
                else if (PlayerPrefs.GetString("ShotgunKey") == "RightControl")
                {
                    ctrlIndex = 3;
                    otherCtrl = KeyCode.RightControl;
                }
                else if (PlayerPrefs.GetString("ShotgunKey") == "LeftAlt")
                {
                    altIndex = 3;
                    otherAlt = KeyCode.LeftAlt;
                }
                else if (PlayerPrefs.GetString("ShotgunKey") == "RightAlt")
                {
                    altIndex = 3;
                    otherAlt = KeyCode.RightAlt;
                }
                keys[3] = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("ShotgunKey"));
            }
            else
                keys[3] = KeyCode.None;
        }
        else
            keys[3] = (KeyCode)System.Enum.Parse(typeof(KeyCode), "Alpha2");
        
        if (PlayerPrefs.HasKey("RaygunKey"))
        {
            if (PlayerPrefs.GetString("RaygunKey") != string.Empty)
            {
                if (PlayerPrefs.GetString("RaygunKey") == "LeftControl")
                {
                    ctrlIndex = 4;
                    otherCtrl = KeyCode.LeftControl;
                }
                else if (PlayerPrefs.GetString("RaygunKey") == "RightControl")
                {
                    ctrlIndex = 4;
                    otherCtrl = KeyCode.RightControl;
                }
                else if (PlayerPrefs.GetString("RaygunKey") == "LeftAlt")
                {
                    altIndex = 4;
                    otherAlt = KeyCode.LeftAlt;
                }
                else if (PlayerPrefs.GetString("RaygunKey") == "RightAlt")
                {
                    altIndex = 4;
                    otherAlt = KeyCode.RightAlt;
                }
                keys[4] = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("RaygunKey"));
            }
            else
                keys[4] = KeyCode.None;
        }
        else
            keys[4] = (KeyCode)System.Enum.Parse(typeof(KeyCode), "Alpha3");
        
        if (PlayerPrefs.HasKey("SoundwaveKey"))
        {
            if (PlayerPrefs.GetString("SoundwaveKey") != string.Empty)
            {
                if (PlayerPrefs.GetString("SoundwaveKey") == "LeftControl")
                {
                    ctrlIndex = 5;
                    otherCtrl = KeyCode.LeftControl;
                }
                else if (PlayerPrefs.GetString("SoundwaveKey") == "RightControl")
                {
                    ctrlIndex = 5;
                    otherCtrl = KeyCode.RightControl;
                }
                else if (PlayerPrefs.GetString("SoundwaveKey") == "LeftAlt")
                {
                    altIndex = 5;
                    otherAlt = KeyCode.LeftAlt;
                }
                else if (PlayerPrefs.GetString("SoundwaveKey") == "RightAlt")
                {
                    altIndex = 5;
                    otherAlt = KeyCode.RightAlt;
                }
                keys[5] = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("SoundwaveKey"));
            }
            else
                keys[5] = KeyCode.None;
        }
        else
            keys[5] = (KeyCode)System.Enum.Parse(typeof(KeyCode), "Q");
        
        if (PlayerPrefs.HasKey("CaneTimeKey"))
        {
            if (PlayerPrefs.GetString("CaneTimeKey") != string.Empty)
            {
                if (PlayerPrefs.GetString("CaneTimeKey") == "LeftControl")
                {
                    ctrlIndex = 6;
                    otherCtrl = KeyCode.LeftControl;
                }
                else if (PlayerPrefs.GetString("CaneTimeKey") == "RightControl")
                {
                    ctrlIndex = 6;
                    otherCtrl = KeyCode.RightControl;
                }
                else if (PlayerPrefs.GetString("CaneTimeKey") == "LeftAlt")
                {
                    altIndex = 6;
                    otherAlt = KeyCode.LeftAlt;
                }
                else if (PlayerPrefs.GetString("CaneTimeKey") == "RightAlt")
                {
                    altIndex = 6;
                    otherAlt = KeyCode.RightAlt;
                }
                keys[6] = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("CaneTimeKey"));
            }
            else
                keys[6] = KeyCode.None;
        }
        else
            keys[6] = (KeyCode)System.Enum.Parse(typeof(KeyCode), "W");
        
        if (PlayerPrefs.HasKey("InfuriateKey"))
        {
            if (PlayerPrefs.GetString("InfuriateKey") != string.Empty)
            {
                if (PlayerPrefs.GetString("InfuriateKey") == "LeftControl")
                {
                    ctrlIndex = 7;
                    otherCtrl = KeyCode.LeftControl;
                }
                else if (PlayerPrefs.GetString("InfuriateKey") == "RightControl")
                {
                    ctrlIndex = 7;
                    otherCtrl = KeyCode.RightControl;
                }
                else if (PlayerPrefs.GetString("InfuriateKey") == "LeftAlt")
                {
                    altIndex = 7;
                    otherAlt = KeyCode.LeftAlt;
                }
                else if (PlayerPrefs.GetString("InfuriateKey") == "RightAlt")
                {
                    altIndex = 7;
                    otherAlt = KeyCode.RightAlt;
                }
                keys[7] = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("InfuriateKey"));
            }
            else
                keys[7] = KeyCode.None;
        }
        else
            keys[7] = (KeyCode)System.Enum.Parse(typeof(KeyCode), "E");
        
        // The fire slot; its default is Space.
        if (PlayerPrefs.HasKey("FireKey"))
        {
            if (PlayerPrefs.GetString("FireKey") != string.Empty)
            {
                if (PlayerPrefs.GetString("FireKey") == "LeftControl")
                {
                    ctrlIndex = 8;
                    otherCtrl = KeyCode.LeftControl;
                }
                else if (PlayerPrefs.GetString("FireKey") == "RightControl")
                {
                    ctrlIndex = 8;
                    otherCtrl = KeyCode.RightControl;
                }
                else if (PlayerPrefs.GetString("FireKey") == "LeftAlt")
                {
                    altIndex = 8;
                    otherAlt = KeyCode.LeftAlt;
                }
                else if (PlayerPrefs.GetString("FireKey") == "RightAlt")
                {
                    altIndex = 8;
                    otherAlt = KeyCode.RightAlt;
                }
                keys[8] = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("FireKey"));
            }
            else
                keys[8] = KeyCode.None;
        }
        else
            keys[8] = (KeyCode)System.Enum.Parse(typeof(KeyCode), "Space");
    }

    // Makes sure the player is centered the the closest lane
    public void AdjustPositionToLane()
    {
        // 0.25 is half the lane spacing, so each limit lanePositions[i] + 0.25 is the midpoint to
        // the next lane. Example: x = -0.6 lies in (-1.0, -0.5], so it snaps to lane 2 at -0.75.
        float offset = 0.25f;

        // Anything at or left of -1.5 snaps to lane 0. An x above 1.5 matches no branch and is
        // left unchanged.
        if (transform.position.x <= lanePositions[0] + offset)
            transform.position = new Vector3(lanePositions[0], transform.position.y, transform.position.z);
        else if (transform.position.x > lanePositions[0] + offset && transform.position.x <= lanePositions[1] + offset)
            transform.position = new Vector3(lanePositions[1], transform.position.y, transform.position.z);
        else if (transform.position.x > lanePositions[1] + offset && transform.position.x <= lanePositions[2] + offset)
            transform.position = new Vector3(lanePositions[2], transform.position.y, transform.position.z);
        else if (transform.position.x > lanePositions[2] + offset && transform.position.x <= lanePositions[3] + offset)
            transform.position = new Vector3(lanePositions[3], transform.position.y, transform.position.z);
        else if (transform.position.x > lanePositions[3] + offset && transform.position.x <= lanePositions[4] + offset)
            transform.position = new Vector3(lanePositions[4], transform.position.y, transform.position.z);
        else if (transform.position.x > lanePositions[4] + offset && transform.position.x <= lanePositions[5] + offset)
            transform.position = new Vector3(lanePositions[5], transform.position.y, transform.position.z);
        else if (transform.position.x > lanePositions[5] + offset && transform.position.x <= lanePositions[6] + offset)
            transform.position = new Vector3(lanePositions[6], transform.position.y, transform.position.z);
    }
	
	// Moves player 1 lane at a time
	public void MoveLanes(bool moveLeft)
    {
        // Paused or lost makes the whole call a no-op, including the raygun reset, the Infuriate
        // repositioning and the tutorial step below.
        if (NewGameManager.instance.GetGamePaused() || NewGameManager.instance.GetLost())
            return;

        // The exact comparisons need x to be a lane centre. If x is not one, no branch matches and
        // the position stays.
        float currentPosition = transform.position.x;
		
		if (moveLeft) {
			// There is no branch for lane 0 when moving left, or for lane 6 when moving right, so
			// the edge lanes act as walls.
			if (currentPosition == lanePositions[1])			
				transform.position = new Vector3(lanePositions[0], transform.position.y, transform.position.z);
			else if(currentPosition == lanePositions[2])
				transform.position = new Vector3(lanePositions[1], transform.position.y, transform.position.z);
			else if(currentPosition == lanePositions[3])
				transform.position = new Vector3(lanePositions[2], transform.position.y, transform.position.z);
			else if(currentPosition == lanePositions[4])
				transform.position = new Vector3(lanePositions[3], transform.position.y, transform.position.z);
			else if(currentPosition == lanePositions[5])
				transform.position = new Vector3(lanePositions[4], transform.position.y, transform.position.z);
			else if(currentPosition == lanePositions[6])
				transform.position = new Vector3(lanePositions[5], transform.position.y, transform.position.z);
		}
		else
		{
			if (currentPosition == lanePositions[0])			
				transform.position = new Vector3(lanePositions[1], transform.position.y, transform.position.z);
			else if(currentPosition == lanePositions[1])
				transform.position = new Vector3(lanePositions[2], transform.position.y, transform.position.z);
			else if(currentPosition == lanePositions[2])
				transform.position = new Vector3(lanePositions[3], transform.position.y, transform.position.z);
			else if(currentPosition == lanePositions[3])
				transform.position = new Vector3(lanePositions[4], transform.position.y, transform.position.z);
			else if(currentPosition == lanePositions[4])
				transform.position = new Vector3(lanePositions[5], transform.position.y, transform.position.z);
			else if(currentPosition == lanePositions[5])
				transform.position = new Vector3(lanePositions[6], transform.position.y, transform.position.z);
		}
        // Any call that gets this far cancels a raygun charge, even one at an edge lane where the
        // position did not change.
        if (gunScript is Raygun && IsGunCharging())
            (gunScript as Raygun).ResetCharging();

        // Consumable-tagged objects that carry NewInfuriate are moved to the player's new
        // position, so they stay with the player across lanes.
        if (NewGameManager.instance.IsInfuriateActive())
        {
            GameObject[] consumableObjects = GameObject.FindGameObjectsWithTag("Consumable");
            for (int i = 0; i < consumableObjects.Length; i++)
            {
                NewInfuriate infuriateComponent = consumableObjects[i].GetComponent<NewInfuriate>();
                if (infuriateComponent != null)
                {
                    consumableObjects[i].transform.position = transform.position;
                }
            }
        }
        
        // Any call that gets past the pause check advances the tutorial's Movement stage.
        if(NewGameManager.instance.InTutorial())
            NewGameManager.instance.AdvanceTutorialStage(NewGameManager.tutorialStage.Movement);
	}
	
	// Moves player to wherever the user taps on lane-based phone
	public void MoveToLane(Vector3 fingerPos, HighlightLane lane)
    {        
        // Stores the tap as the destination and decides the first step's direction now;
        // FixedUpdate takes every step, starting movementRate seconds from now.
        if (movement == movementType.LaneByLane)
        {
            destination = new Vector3(fingerPos.x, transform.position.y, transform.position.z);
            moveTime = Time.time + movementRate;
            if(fingerPos.x < transform.position.x)
            {
                destinationLeft = true;
                Instantiate (moveLeftParticle, transform.localPosition, Quaternion.identity);

                if (gunScript is Raygun && (gunScript as Raygun).IsCharging())
                    (gunScript as Raygun).ResetCharging();

                if(gunScript is Raygun)
                {
                    animations.PlayAnim("RAYGUNMOVE_LEFT");
                }
                else
                {
                    animations.PlayAnim("GUNMOVE_LEFT");   
                }
                // Marks the tap move as running, so Update blocks the fire key until FixedUpdate
                // arrives.
                murrayMoving = true;
            }
            else if(destination.x > transform.position.x)
            {
                destinationLeft = false;
                Instantiate (moveRightParticle, transform.localPosition, Quaternion.identity);
                if (gunScript is Raygun && (gunScript as Raygun).IsCharging())
                    (gunScript as Raygun).ResetCharging();

                if(gunScript is Raygun)
                {
                    animations.PlayAnim("RAYGUNMOVE_RIGHT");
                }
                else
                {
                    animations.PlayAnim("GUNMOVE_RIGHT");   
                }
                murrayMoving = true;
            }
            else
            {
                // A tap on the player's own x cancels any pending move and fires instead.
                destination = Vector3.zero;
                moveTime = -1;
                FireWeapon();
            }
        }
        else
        {
            // Instant mode jumps straight to the finger's x, with no lane snapping, animation or
            // sound.
            transform.position = new Vector3(fingerPos.x, transform.position.y, transform.position.z);
        }
	}
    
    /// <summary>
    /// Chooses a random movement clip and rerolls while it equals the last one, but only when there
    /// is more than one clip; a single clip is simply repeated. A null entry is not played but
    /// still counts as the last clip.
    /// </summary>
    public void PlayMovementSound()
    {
        int randomClipIndex = Random.Range(0, movementClips.Length);
        while(randomClipIndex == lastSoundClip && movementClips.Length > 1)
            randomClipIndex = Random.Range(0, movementClips.Length);
        lastSoundClip = randomClipIndex;
        if(movementClips[randomClipIndex])
        {
            MusicManager.instance.PlaySoundClip(movementClips[randomClipIndex], movementClipsVolume[randomClipIndex]);
        }
    }

    public void SetPositionToLane(int lane)
    {
        // lane must be from 0 to 6, the indices of lanePositions.
        transform.position = new Vector3(lanePositions[lane], transform.position.y, transform.position.z);
    }
    
    /// <summary>
    /// The abduction plays on both models. The glow material is applied, and gameOverAnimation with
    /// its start time starts the fade that Update runs for GetGameOverAnimationLength seconds.
    /// </summary>
    public void GameOver()
    {
        animations.PlayAnimNoBlending("ABDUCTION");
        GetComponentInChildren<SkinnedMeshRenderer>().renderer.material = murrayGlowMaterial;
        
        otherMurray.SetActive(true);
        otherMurrayAnimations.PlayAnimNoBlending("ABDUCTION");
        
        gameOverAnimation = true;
        gameOverAnimationStartTime = Time.time;
        // The held gun is searched for under the player by the current gun's object name.
        Transform heldGun = NewGameManager.instance.FindTransform(transform, GunManager.instance.GetCurrentGun().name);
        if(heldGun)
        {
            // The gun is lifted 0.25 above the player, given a Rigidbody and unparented, so it
            // falls under physics on its own.
            heldGun.position = transform.position + Vector3.up * .25f;
            heldGun.rotation = new Quaternion(transform.localRotation.x + 0.3f, transform.localRotation.y, transform.localRotation.z, transform.localRotation.w);
            heldGun.gameObject.AddComponent<Rigidbody>();
            heldGun.parent = null;
        }
        GunManager.instance.GetCurrentGun().SetActive(false);
        if(gameOverParticle != null)
            Instantiate(gameOverParticle, transform.position, Quaternion.identity);
    }
	
	public void UseConsumable(consumables consumableType)
	{
		// It runs only with stock left, while not paused, not lost, not charging the raygun and
		// not in the tutorial; otherwise nothing is spent.
		if (GetConsumableCount(consumableType) > 0 && !NewGameManager.instance.GetGamePaused() && !NewGameManager.instance.GetLost() && !IsGunCharging() && !NewGameManager.instance.InTutorial())
        {
            // Stop the program from continuing if the consumable to be used matches the on in the game already
            if(consumableType == consumables.CaneTime && NewGameManager.instance.IsCaneTimeActive())
                return;
            if(consumableType == consumables.Infuriate && NewGameManager.instance.IsInfuriateActive())
                return;
        
            if(consumableType == consumables.CaneTime)
            {
                // Writing 0 marks Cane Time as used. The achievement also needs the other two
                // marked 0, so whichever of the three types is used last registers it, outside the
                // editor platforms.
                PlayerPrefs.SetInt("TutorialCaneTime", 0);
                if (AndroidAchievements.instance && Application.platform != RuntimePlatform.OSXEditor && Application.platform != RuntimePlatform.WindowsEditor)
                {
                    if(PlayerPrefs.HasKey("TutorialSoundwave") && PlayerPrefs.GetInt("TutorialSoundwave") == 0 &&
                       PlayerPrefs.HasKey("TutorialInfuriate") && PlayerPrefs.GetInt("TutorialInfuriate") == 0)
                    {
                        AndroidAchievements.instance.RegisterAchievementIfNotComplete("ACHIEVEMENT_ID_PLACEHOLDER", 0);
                    }
                }
            }
            else if(consumableType == consumables.Soundwave)
            {
                // Same scheme for Soundwave, checked against Cane Time and Infuriate.
                PlayerPrefs.SetInt("TutorialSoundwave", 0);
                if (AndroidAchievements.instance && Application.platform != RuntimePlatform.OSXEditor && Application.platform != RuntimePlatform.WindowsEditor)
                {
                    if(PlayerPrefs.HasKey("TutorialCaneTime") && PlayerPrefs.GetInt("TutorialCaneTime") == 0 &&
                       PlayerPrefs.HasKey("TutorialInfuriate") && PlayerPrefs.GetInt("TutorialInfuriate") == 0)
                    {
                        AndroidAchievements.instance.RegisterAchievementIfNotComplete("ACHIEVEMENT_ID_PLACEHOLDER", 0);
                    }
                }
            }
            else if(consumableType == consumables.Infuriate)
            {
                // Same scheme for Infuriate, checked against Cane Time and Soundwave.
                PlayerPrefs.SetInt("TutorialInfuriate", 0);
                if (AndroidAchievements.instance && Application.platform != RuntimePlatform.OSXEditor && Application.platform != RuntimePlatform.WindowsEditor)
                {
                    if(PlayerPrefs.HasKey("TutorialCaneTime") && PlayerPrefs.GetInt("TutorialCaneTime") == 0 &&
                       PlayerPrefs.HasKey("TutorialSoundwave") && PlayerPrefs.GetInt("TutorialSoundwave") == 0)
                    {
                        AndroidAchievements.instance.RegisterAchievementIfNotComplete("ACHIEVEMENT_ID_PLACEHOLDER", 0);
                    }
                }
            }
            
            // Sound and prefab arrays are indexed by the enum value, so they must follow the enum
            // order Soundwave, CaneTime, Infuriate, Repair.
            MusicManager.instance.PlaySound(consumableSoundNames[(int)consumableType]);
			Instantiate(consumablePrefabs[(int)consumableType], transform.position, Quaternion.identity);
			// The count drops only after the effect has been spawned; the guards above make sure
			// it is above 0 here.
			DecreaseConsumableCount(consumableType);
		}
	}
	
	// Spawns the current gun at the players hand
	public bool LoadGun()
    {
        // With no current gun it returns false and changes nothing, so gunScript stays unset.
        GameObject weapon = GunManager.instance.GetCurrentGun();

        if (weapon == null)
            return false;

        // The gun object gets the "Gun" tag.
        weapon.tag = "Gun";
        weapon.SetActiveRecursively(true);
        currentWeapon = weapon;
        
        gunScript = currentWeapon.GetComponent<Weapon>();
        
        if(gunScript is Raygun)
        {
            animations.PlayAnim("RAYGUNIDLE");
            weapon.transform.parent = leftHand.transform;
            
            weapon.transform.localPosition = new Vector3(1.7f, .185f, 1.666f);
            weapon.transform.localEulerAngles = new Vector3(0f, 90f, 90f);
            // The raygun is held in the left hand. The wheel is turned as if from Musket, since
            // currentGun starts as Musket; a musket start needs no turn.
            ChangeWeaponIcons(gunTypes.Musket, gunTypes.Raygun);
        }
        else
        {
        
            weapon.transform.parent = rightHand.transform;
            if(gunScript is Shotgun){
                // Shotgun and musket both go in the right hand, with different offsets but the
                // same rotation.
                weapon.transform.localPosition = new Vector3(-4.7f, -1.3f, -4f);
                ChangeWeaponIcons(gunTypes.Musket, gunTypes.Shotgun);
            }
            else{
                weapon.transform.localPosition = new Vector3(-1.23f, -.319f, -.358f);
            }
            weapon.transform.localEulerAngles = new Vector3(0f, 225f, 90f);
            
        }
        
        // Starts timing the loaded gun for the per-gun totals.
        gunStartTime = Time.time;
        return true;
    }
    
    // If there is no new gun to load, return false
    public bool SwitchGun(string switchTo)
    {
        // The time for the gun being left is added before the new gun is looked up. Example: a
        // musket held from 10 s to 25 s adds 15 to musketTime.
        if (gunScript is Raygun)
            raygunTime += (Time.time - gunStartTime);
        else if(gunScript is Shotgun)
            shotgunTime += (Time.time - gunStartTime);
        else
            musketTime += (Time.time - gunStartTime);
        
        GameObject weapon = GunManager.instance.GetGun(switchTo);

        if (weapon == null)
            return false;
        // All guns are deactivated first, so only the chosen one is active afterwards.
        GunManager.instance.DeactiveGuns();

        weapon.SetActiveRecursively(true);
        currentWeapon = weapon;
        
        gunScript = currentWeapon.GetComponent<Weapon>();
        
        // Stops the current clip so the idle for the new hand layout starts cleanly.
        animations.StopAnims();
        
        if(gunScript is Raygun)
        {
            animations.PlayAnim("RAYGUNIDLE");
            weapon.transform.parent = leftHand.transform;
            
            weapon.transform.localPosition = new Vector3(1.7f, .185f, 1.666f);
            weapon.transform.localEulerAngles = new Vector3(0f, 90f, 90f);
        }
        else
        {
            
            animations.PlayAnim("IDLE");
            
            weapon.transform.parent = rightHand.transform;
            if(gunScript is Shotgun){
                weapon.transform.localPosition = new Vector3(-4.7f, -1.3f, -4f);
            }
            else {
                weapon.transform.localPosition = new Vector3(-1.23f, -.319f, -.358f);
            }
            weapon.transform.localEulerAngles = new Vector3(0f, 225f, 90f);
        }
        
        // Running Infuriate or Cane Time effects are handed the new weapon. If several objects
        // carry the same component, the last one found is used.
        if(NewGameManager.instance.GetPowerupActive()){
            
            GameObject[] consumableObjects = GameObject.FindGameObjectsWithTag("Consumable");
            if(NewGameManager.instance.IsInfuriateActive())
            {
                NewInfuriate infuriateComponent = null;
                for(int i = 0; i < consumableObjects.Length; i++)
                    if(consumableObjects[i].GetComponent<NewInfuriate>() != null)
                        infuriateComponent = consumableObjects[i].GetComponent<NewInfuriate>();
                if(infuriateComponent != null)
                    infuriateComponent.switchWeapons(weapon);
            }  
            if(NewGameManager.instance.IsCaneTimeActive())
            {
                CaneTime caneTimeComponent = null;
                for(int i = 0; i < consumableObjects.Length; i++)
                    if(consumableObjects[i].GetComponent<CaneTime>() != null)
                        caneTimeComponent = consumableObjects[i].GetComponent<CaneTime>();
                if(caneTimeComponent != null)
                    caneTimeComponent.switchWeapons(weapon);
            } 
        }
        // Restarts the held-time clock for the new gun.
        gunStartTime = Time.time;
        return true;
    }

    /// <summary>
    /// Advances the tutorial's Shooting stage, then fires. gunScript has to be set, which means
    /// LoadGun or SwitchGun must have succeeded.
    /// </summary>
    public void FireWeapon(){
        if(NewGameManager.instance.InTutorial())
            NewGameManager.instance.AdvanceTutorialStage(NewGameManager.tutorialStage.Shooting);

        gunScript.Fire();
    }
    
    /// <summary>
    /// Only a raygun can charge; any other gun reports false.
    /// </summary>
    public bool IsGunCharging()
    {
        if(gunScript is Raygun)
            return (gunScript as Raygun).IsCharging();
        return false;
    }
    
    public void PlayFire()
    {
        // Plays the shot animation only for non-raygun guns; PlayFireRaygun below covers the
        // raygun, so each one is a no-op for the other kind.
        if( ! (gunScript is Raygun))
            animations.PlayAnim("SHOOT");
    }
    
    public void PlayFireRaygun()
    {
        if(gunScript is Raygun)
            animations.PlayAnim("RAYGUNSHOOT");
    }

    /// <summary>
    /// Any gunScript that is neither Raygun nor Shotgun, including an unset one, is reported as
    /// "Musket".
    /// </summary>
    public string GetCurrentWeaponType()
    {
        if (gunScript is Raygun)
            return "Raygun";
        else if (gunScript is Shotgun)
            return "Shotgun";

        return "Musket";
    }

    public int GetConsumableCount(consumables consumableType)
    {
        // consumables.None cannot be passed, because -1 is outside the array.
        return consumableCounts[(int)consumableType];
    }
    
    public int GetConsumablesUsed(consumables consumableType){
        // Example: started with 3 and holds 1 now, so 2 were used.
        return (startingConsumableCounts[(int)consumableType] - consumableCounts[(int)consumableType]);
    }
    
    public int[] GetAllConsumableCounts()
    {
        // Returns the live array, not a copy, so writes through it change the counts OnDestroy
        // saves.
        return consumableCounts;
    }
	
	public void DecreaseConsumableCount(consumables consumableType)
	{ 
		// The count never goes below 0; a call at 0 leaves it at 0.
		consumableCounts[(int)consumableType]--;
		if(consumableCounts[(int)consumableType] < 0)
			consumableCounts[(int)consumableType] = 0;
		
        string consumableName = string.Empty;
		// Maps each type to the same name used for storage in Start and OnDestroy.
		switch(consumableType)
		{
			case consumables.Soundwave:
                consumableName = "Soundwave";
				break;
			case consumables.Infuriate:
                consumableName = "Infuriate";
				break;
			case consumables.CaneTime:
                consumableName = "Cane Time";
				break;
			case consumables.Repair:
                consumableName = "Repair";
				break;
			default:
				Debug.Log("bad consumable name\n");
				break;
		}
	}

    public float GetCurrentLanePosition()
    {
        return transform.position.x;
    }

    public int GetCurrentLane()
    {
        float pos = transform.position.x;
		
		// Returns the index of the lane whose centre equals x exactly, or -1 when x is between
		// lanes.
		for(int i = 0; i < lanePositions.Length; i++)
		{
			if(pos == lanePositions[i])
				return i;
		}
        return -1;
    }
    
    public float GetGameOverAnimationLength(){
        // Length of the ABDUCTION clip; Update's fade reaches zero 0.5 s before this.
        return animations.GetLength("ABDUCTION");
    }


    public float GetMusketTime(){
        return musketTime;
    }
    public float GetShotgunTime(){
        return shotgunTime;
    }
    public float GetRaygunTime(){
        return raygunTime;
    }
    
    /// <summary>
    /// Handles bit pos, where bit is 2^pos. If that bit is set in n it takes table entry 2*pos,
    /// otherwise 2*pos+1. It clears bit pos from that mask and XORs the mask into n. Bit pos itself
    /// never changes, so a second call with the same pos selects the same entry and undoes the XOR;
    /// each step is its own inverse.
    /// </summary>
    private int magic(int n, int pos)
    {
        int bit = (int)Mathf.Pow(2, pos);
        int[] xors_1 = new int[64];
        
        if ((n & bit) > 0)
        {
            n = n ^ (xors_1[2 * pos] & ~bit);
        }
        else
        {
            n = n ^ (xors_1[2 * pos + 1] & ~bit);
        }
        
        return n;
    }
    
    /// <summary>
    /// Left-pads num with '0' up to len characters; longer strings come back unchanged. Example:
    /// ("7", 2) gives "07".
    /// </summary>
    private string padZero(string num, int len)
    {
        while (num.Length < len)
            num = '0' + num;
        return num;
    }
    
    /// <summary>
    /// Applies magic for bits 0 to 19, writes the result as ten decimal digits and cuts them into
    /// five pairs. Each pair is hex-encoded and XORed with a checksum byte, and that byte is
    /// appended. Example: a mixed value of 1234 gives pairs 00,00,00,12,34 and a check of 46
    /// (0x2E), which yields "2E2E-2E22-0C2E".
    /// </summary>
    public string encrypt(int num)
    {
        string hex = string.Empty;
        int check = 0;
    
        for (int i = 0; i < 20; i++)
        {
            num = magic(num, i);
        }
        
        // Ten digits hold any non-negative int, since the largest is 2147483647.
        string snum = padZero(num.ToString(), 10);
        for (int i = 0; i < snum.Length; i += 2)
        {
            int anum = System.Convert.ToInt32(snum.Substring(i, 2));
            check += anum;
            
            // Each pair is at most 99 (0x63), so it always takes two hex digits and hex ends up
            // exactly ten characters long.
            hex += padZero(anum.ToString("X"), 2);
        }
        
        // The sum of five pairs is at most 495; reducing it mod 256 keeps the check in one byte.
        check %= 256;
        
        string h2 = string.Empty;
        for (int i = 0; i < hex.Length; i+= 2)
        {
            // Every byte is XORed with the same check value, which decryptuic reads back and XORs
            // again to recover the pairs.
            int i2 = int.Parse(hex.Substring(i, 2), System.Globalization.NumberStyles.HexNumber) ^ check;
            h2 += padZero(i2.ToString("X"), 2);
        }
        
        // Five bytes plus the check byte give twelve hex characters, split below into three groups
        // of four.
        hex = (h2 + padZero(check.ToString("X"), 2)).ToUpper();
        
        return hex.Substring(0, 4) + '-' + hex.Substring(4, 4) + '-' + hex.Substring(8, 4);
        
    }
    
    /// <summary>
    /// Reverses encrypt. Example: "2E2E-2E22-0C2E" gives check 0x2E = 46. The pairs XOR back to 0,
    /// 0, 0, 12, 34, whose sum 46 matches, so "0000001234" goes on to the reversed magic steps. A
    /// checksum mismatch returns 0.
    /// </summary>
    public int decryptuic(string uic)
    {
        // Strips the dashes and drops the trailing check byte, leaving the ten hex characters of
        // the five data bytes.
        string pure = uic.Replace("-", string.Empty).Substring(0, uic.Replace("-", string.Empty).Length - 2);
        
        // The last two characters are the same with or without dashes, because no dash comes at
        // the end.
        int check = int.Parse(uic.Substring(uic.Length - 2, 2), System.Globalization.NumberStyles.HexNumber);
        
        string snum = string.Empty;
        int checkot = 0;
        
        for (int j = 0; j < 10; j += 2)
        {
            int xor = int.Parse(pure.Substring(j, 2), System.Globalization.NumberStyles.HexNumber) ^ check;
            
            snum += padZero(xor.ToString(), 2);
            checkot += xor;
        }
        
        // The decoded pairs must sum, mod 256, to the stored check byte before the number is
        // rebuilt.
        if (check == checkot % 256)
        {
            int num = System.Convert.ToInt32(snum);
            
            // magic is applied from bit 19 down to 0, the reverse of encrypt's order, so each step
            // undoes the matching one there.
            for (int i = 19; i >= 0; --i)
            {
                num = magic(num, i);
            }
            
            return num;
        }
        return 0;
    }
    
    public gunTypes GetCurrentGun(){
        // Returns the gun recorded by ChangeWeaponIcons, which can differ from gunScript if a
        // switch failed after the icons turned.
        return currentGun;
    }
}
