// Scene "Game": the objects its scripts look up, with the project's real components. The level and formation
// data are in GameLevels.cs, the enemy pools in GameEnemies.cs.
using UnityEngine;

namespace Host
{
	/// <summary>
	/// Build creates the scene objects in dependency order and wires their references, then hands
	/// the HUD to GamePanels. Prefab keeps the templates out of play.
	/// </summary>
	public static class GameScene
	{
		// The lane x positions the scripts use (NewGameManager, PlayerStatus); rows run from z 2.25 (row 0) to -1.25.
		public static readonly float[] Lanes = { -1.75f, -1.25f, -0.75f, -0.25f, 0.25f, 0.75f, 1.25f };

		/// <summary>
		/// The holder that every Prefab call parents to; GameEnemies and GamePanels make their
		/// templates through it as well.
		/// </summary>
		static Transform prefabs;

		// A prefab: an object kept under an inactive holder, so it runs nothing itself while its clones do.
		public static GameObject Prefab(string name, string tag = null)
		{
			// Makes the holder on first use, or again once the held one has been destroyed.
			// Unity's overloaded null comparison and bool conversion both treat a destroyed object
			// as missing.
			if(prefabs == null || !prefabs)
			{
				prefabs = Common.Obj("Prefabs").transform;
				// Deactivated before any template is added, so no template is ever active in the
				// hierarchy.
				prefabs.gameObject.SetActive(false);
			}
			return Common.Obj(name, prefabs, tag);
		}

		/// <summary>
		/// A material identified only by its name. Each call makes a new object, so two calls with
		/// the same name give two different materials.
		/// </summary>
		public static Material Mat(string name) { Material m = new Material(); m.name = name; return m; }

		public static void Build()
		{
			// Drops any holder from an earlier build, so this scene's templates get a fresh one.
			prefabs = null;
			EncryptionManager em = Common.EncryptionManager();

			GameObject cam = Common.MainCamera().gameObject;
			cam.AddComponent<CameraShake>();
			cam.AddComponent<AudioListener>();

			InGameMusicManager music = Common.Add<InGameMusicManager>("Music Manager");
			music.gameObject.AddComponent<AudioSource>();
			// The Music Manager ends up with four AudioSources. The first one added is held by no
			// field set here, two form mainAudioSource, and one is the pause source, which is set
			// not to play on awake.
			music.mainAudioSource = new[] { music.gameObject.AddComponent<AudioSource>(), music.gameObject.AddComponent<AudioSource>() };
			music.pauseAudioSource = music.gameObject.AddComponent<AudioSource>();
			music.pauseAudioSource.playOnAwake = false;
			music.pauseBackgroundMusic = Common.Clip("pause music", 30f);
			music.gameOverBackgroundMusic = Common.Clip("game over music", 30f);
			// The eight level tracks and their volumes are parallel arrays of the same length,
			// filled together by index i.
			music.inGameBackgroundMusic = new AudioClip[8];
			music.inGameBackgroundMusicVolume = new float[8];
			for(int i = 0; i < 8; i++) { music.inGameBackgroundMusic[i] = Common.Clip("level music " + i, 60f); music.inGameBackgroundMusicVolume[i] = 1f; }
			music.buttonClips = new[] { Common.Clip("click", 0.2f) };
			music.buttonClipsVolume = new[] { 1f };
			music.shockwaveClip = Common.Clip("shockwave", 1f);
			music.caneTimeClip = Common.Clip("cane time", 1f);
			music.infuriateClip = Common.Clip("infuriate", 1f);

			// The menu keeps one; a game started without the menu gets its own.
			if(!PassScoreData.instance) Common.Add<PassScoreData>("Pass Score Data");

			// The yard: the house the enemies walk into, its porch and lawn damage, the lanes a tap moves to.
			GameObject house = Common.Obj("House", null, "House");
			house.transform.position = new Vector3(-0.25f, 0f, -1.8f);
			BoxCollider houseBox = house.AddComponent<BoxCollider>();
			houseBox.isTrigger = true;
			houseBox.size = new Vector3(4f, 2.4f, 0.4f);
			// The box centre is offset down by 1.8, so in world space the trigger sits at (-0.25,
			// -1.8, -1.8).
			houseBox.center = new Vector3(0f, -1.8f, 0f);
			HouseStatus houseStatus = house.AddComponent<HouseStatus>();
			houseStatus.takeDamageClip = Common.Clip("house hit", 0.5f);
			string[] porch = { "Porch_Dmg0", "Porch_Dmg1", "Porch_Dmg2" };
			// Three porch stages as separate root objects; only Porch_Dmg0 starts enabled.
			for(int i = 0; i < porch.Length; i++) Common.Add<MeshRenderer>(porch[i]).enabled = i == 0;
			// This is a different object from the "Lawn0" in the manager's lawn list further down,
			// although both carry the same name.
			Common.Add<MeshRenderer>("Lawn_Dmg0").material = Mat("Lawn0");
			// One tap target per lane, tagged "Movement", at the lane's x and at z -3, with its
			// highlight mesh off.
			for(int i = 0; i < 7; i++)
			{
				GameObject lane = Common.Obj("Lane " + i, null, "Movement");
				lane.transform.position = new Vector3(Lanes[i], -1f, -3f);
				lane.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.2f, 0.5f);
				HighlightLane hl = lane.AddComponent<HighlightLane>();
				hl.mesh = lane.AddComponent<MeshRenderer>();
				hl.mesh.enabled = false;
			}

			EnvironmentManager env = Common.Add<EnvironmentManager>("Environment Manager");
			GameObject car = Prefab("Car");
			car.AddComponent<MeshRenderer>();
			env.carPrefabs = new[] { car };
			// Cars start from either side: x -10 at z 6 on the left, x 10 at z 7 on the right.
			GameObject carLeft = Common.Obj("Car Start Left"), carRight = Common.Obj("Car Start Right");
			carLeft.transform.position = new Vector3(-10f, 0f, 6f);
			carRight.transform.position = new Vector3(10f, 0f, 7f);
			env.carStartingTransforms = new[] { carLeft.transform, carRight.transform };
			env.carFrequency = 2000f;
			env.minCarSpeed = 2f;
			env.maxCarSpeed = 4f;
			env.timeBetweenCars = 5f;
			env.carSounds = new[] { Common.Clip("car", 2f) };
			env.carSoundsVolume = new[] { 1f };

			GameObject ufo = Common.Obj("UFO");
			ufo.transform.position = new Vector3(-0.25f, 2f, 3f);
			Common.Clips(ufo, 1.5f, "flyIn", "flyOut");
			Common.Clips(ufo, 2f, "Hover1");
			UFOStatus ufoStatus = ufo.AddComponent<UFOStatus>();
			ufoStatus.flyInClip = Common.Clip("ufo in", 1.5f);
			ufoStatus.flyOutClip = Common.Clip("ufo out", 1.5f);

			// The HUD.
			GameObject hud = Common.Obj("UI Root");
			// The slam label holds its two clips and UISlamText on one object. The score manager,
			// the consumable buttons and the weapon buttons all share this instance.
			UILabel slamLabel = Common.Label("SlamTextLabel", hud.transform, "");
			Common.Clips(slamLabel.gameObject, 1f, "slamAnim_Lower", "slamAnim_Level");
			UISlamText slam = slamLabel.gameObject.AddComponent<UISlamText>();
			slam.SlamTextLevelParticle = Prefab("Slam Text Particle");
			slam.waveClip = Common.Clip("wave", 1f);
			slam.levelClip = Common.Clip("level", 1f);
			GameObject heart = Common.Sprite("HealthDisplaySprite", hud.transform, "heart_animation_01").gameObject;
			// The heart's sprite animation starts disabled, and so do the two cooldown sprites
			// below.
			heart.AddComponent<UISpriteAnimation>().enabled = false;
			UILabel healthLabel = Common.Label("House Health Label", hud.transform, "");
			UILabel orbsLabel = Common.Label("Orbs Label", hud.transform, "0");
			Common.Label("Level Label", hud.transform, "").gameObject.AddComponent<LevelLabel>();
			UILabel scoreLabel = Common.Label("Score Label", hud.transform, "0");
			UILabel comboLabel = Common.Label("Combo Label", hud.transform, "X1");
			GameObject comboMeterObj = Common.Sprite<UIFilledSprite>("ComboMeter", hud.transform, "combo").gameObject;
			ComboMeter comboMeter = comboMeterObj.AddComponent<ComboMeter>();
			Common.Sprite("CaneTimeCooldown", hud.transform, "cooldown").enabled = false;
			Common.Sprite("InfuriateCooldown", hud.transform, "cooldown").enabled = false;

			ScoreManager score = Common.Add<ScoreManager>("Score Manager");
			score.comboMeter = comboMeter;
			score.scoreLabel = scoreLabel;
			score.comboLabel = comboLabel;
			score.slamTextLabel = slam;
			score.comboLevelUpClips = new[] { Common.Clip("combo up", 0.5f) };
			score.comboLevelUpClipsVolume = new[] { 1f };
			score.comboLostClip = Common.Clip("combo lost", 0.5f);
			score.maxComboClip = Common.Clip("max combo", 0.5f);
			// Parallel tables: level i is named "X" + multipliers[i] and needs hitsNeeded[i] hits.
			// For example, level 1 is "X2" with 10, and the last, "X10", has 0. The combo label
			// starts as "X1", the first level's name.
			int[] multipliers = { 1, 2, 3, 5, 10 };
			int[] hitsNeeded = { 5, 10, 15, 20, 0 };
			score.comboLevels = new ComboLevel[multipliers.Length];
			for(int i = 0; i < multipliers.Length; i++)
				score.comboLevels[i] = new ComboLevel { LevelName = "X" + multipliers[i], multiplier = multipliers[i], requiredHitsForNextLevel = hitsNeeded[i] };

			// The player, the guns and the bullets. He stands higher than the spoils drop (just over an enemy), so an orb
			// flies up to him before OrbStatus counts it home.
			GameObject player = Common.Obj("Player", null, "Player");
			// Lanes[3] is -0.25, the fourth of the seven lanes and the same x as the house and the
			// UFO.
			player.transform.position = new Vector3(Lanes[3], 1f, -1.75f);
			player.AddComponent<BoxCollider>().size = new Vector3(0.4f, 1f, 0.4f);
			// Murray reuses EnemyAnimator on an Animation holding idle, shoot, gun-move and
			// abduction clips.
			GameObject murray = Common.Obj("Murray", player.transform);
			Common.Clips(murray, 2f, "IDLE", "RAYGUNIDLE");
			Common.Clips(murray, 0.3f, "SHOOT", "RAYGUNSHOOT", "GUNMOVE_LEFT", "GUNMOVE_RIGHT", "RAYGUNMOVE_LEFT", "RAYGUNMOVE_RIGHT");
			Common.Clips(murray, 3f, "ABDUCTION");
			murray.AddComponent<EnemyAnimator>();
			murray.AddComponent<SkinnedMeshRenderer>().material = Mat("Murray");
			GameObject rightHand = Common.Obj("Right Hand", murray.transform), leftHand = Common.Obj("Left Hand", murray.transform);
			// The abducted copy is a separate root object placed at the player's start position.
			// Its model has no renderer and no hands.
			GameObject otherMurray = Common.Obj("Abducted Murray");
			otherMurray.transform.position = player.transform.position;
			GameObject otherModel = Common.Obj("Murray", otherMurray.transform);
			Common.Clips(otherModel, 2f, "IDLE", "RAYGUNIDLE", "SHOOT");
			Common.Clips(otherModel, 3f, "ABDUCTION");
			otherModel.AddComponent<EnemyAnimator>();
			PlayerStatus ps = player.AddComponent<PlayerStatus>();
			ps.leftHand = leftHand;
			ps.rightHand = rightHand;
			ps.otherMurray = otherMurray;
			ps.murrayGlowMaterial = Mat("Murray_Glow");
			ps.moveLeftParticle = Prefab("Move Left Particle");
			ps.moveRightParticle = Prefab("Move Right Particle");
			ps.movementClips = new[] { Common.Clip("step 1", 0.3f), Common.Clip("step 2", 0.3f) };
			ps.movementClipsVolume = new[] { 1f, 1f };
			ps.switchWeaponClip = Common.Clip("switch weapon", 0.3f);
			ps.switchRaygunClip = Common.Clip("switch raygun", 0.3f);
			// The order is soundwave, cane time, infuriate, repair, which is the order of the
			// consumable buttons' 0_ to 3_ names and enum casts below.
			ps.consumablePrefabs = ConsumablePrefabs();

			GunManager gunManager = Common.Add<GunManager>("GunManager");
			// Damage by gun level, for every level the store sells.
			Weapon musket = Gun<Weapon>("Musket", gunManager.transform, "musket", player, 0.5f, new[] { 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 });
			Shotgun shotgun = Gun<Shotgun>("Shotgun", gunManager.transform, "shotgun", player, 1f, new[] { 2, 3, 4, 5, 6, 7, 8, 9, 10 });
			shotgun.tracker = Prefab("Shotgun Tracker");
			shotgun.tracker.AddComponent<ShotgunBulletTracker>();
			// Four distance multipliers, falling from 1 to 0.25.
			shotgun.distanceMultiplier = new[] { 1f, 0.75f, 0.5f, 0.25f };
			Raygun raygun = Gun<Raygun>("Raygun", gunManager.transform, "alien gun", player, 1.5f, new[] { 6, 8, 10, 12, 14, 16 });
			raygun.chargeSound = Common.Clip("raygun charge", 1.5f);
			raygun.chargingParticle = Prefab("Raygun Charge");
			// The laser sight is a child of the raygun, which Gun creates inactive, so the sight
			// stays inactive until the raygun is activated.
			GameObject laser = Common.Obj("Laser Sight", raygun.transform);
			laser.AddComponent<LineRenderer>();
			raygun.laserScript = laser.AddComponent<rayGunLaser>();
			// The gun order musket, shotgun, raygun matches gunKeys, gunIcons and switchNames
			// below.
			gunManager.gunList = new[] { musket.gameObject, shotgun.gameObject, raygun.gameObject };

			BulletManager bullets = Common.Add<BulletManager>("BulletManager");
			// Ten musket bullets and 24 shotgun bullets, all created inactive.
			bullets.musketBulletList = BulletPool<NewBullet>("Musket Bullet", bullets.transform, 10);
			bullets.shotgunBulletList = BulletPool<NewShotgunBullet>("Shotgun Bullet", bullets.transform, 24);

			// The manager, its spawner and the enemy pools.
			GameObject managerObj = Common.Obj("NewGameManager");
			NewGameManager gm = managerObj.AddComponent<NewGameManager>();
			EnemySpawner spawner = Common.Add<EnemySpawner>("EnemySpawner", managerObj.transform);
			// Both arrays hold seven points at z 2.25, which is row 0. A wide point sits 0.25
			// right of its lane, halfway to the next one: lane 2 at -0.75 gives -0.5, and the last
			// wide point, at 1.5, lies past the rightmost lane.
			spawner.SpawnArray = new EnemyInstantiator[7];
			spawner.behemothSpawnArray = new EnemyInstantiator[7];
			for(int i = 0; i < 7; i++)
			{
				spawner.SpawnArray[i] = Common.Add<EnemyInstantiator>("Spawn " + i, spawner.transform);
				spawner.SpawnArray[i].transform.position = new Vector3(Lanes[i], 0f, 2.25f);
				spawner.behemothSpawnArray[i] = Common.Add<EnemyInstantiator>("Wide Spawn " + i, spawner.transform);
				spawner.behemothSpawnArray[i].transform.position = new Vector3(Lanes[i] + 0.25f, 0f, 2.25f);
			}
			// The enemy pools get their own EnemyManager object; the returned manager is not kept
			// here.
			GameEnemies.Pools();

			gm.playerScript = ps;
			gm.houseDeathClip = Common.Clip("house death", 1f);
			gm.houseHealthLabel = healthLabel;
			gm.orbsLabel = orbsLabel;
			gm.repairTime = 10f;
			// A house level per porch upgrade the store sells (0 to 4).
			gm.porchLevelHP = new[] { 10, 12, 14, 17, 20 };
			gm.LawnDamageMaterials = new[] { Mat("Lawn0"), Mat("Lawn1"), Mat("Lawn2") };
			gm.ufoScript = ufoStatus;
			gm.repairCosts = new[] { 1000, 2000, 4000 };
			gm.abductionClip = Common.Clip("abduction", 2f);
			gm.lastStandClip = Common.Clip("last stand", 2f);
			gm.levels = GameLevels.Levels();
			gm.formations = GameLevels.Formations();

			// Consumable buttons, one for each consumable the store sells.
			GameObject fingers = Common.Obj("FingerGestures");
			// FingerGestures and the input manager share this object, which the pause, repair and
			// cycle buttons receive as FingerGestureControler.
			fingers.AddComponent<FingerGestures>();
			TBPlayerInputManager input = fingers.AddComponent<TBPlayerInputManager>();
			input.playerObject = player;
			string[] consumableButtons = { "0_Soundwave Button", "1_Cane Time Button", "2_Infuriate Button", "3_Repair Button" };
			gm.consumableButtons = new UseConsumableButtonClick[consumableButtons.Length];
			for(int i = 0; i < consumableButtons.Length; i++)
			{
				GameObject b = Common.Button(consumableButtons[i], hud.transform);
				UseConsumableButtonClick use = b.AddComponent<UseConsumableButtonClick>();
				// Button i casts i to the consumable enum, so the name prefix, the enum value and
				// the prefab index line up; "2_Infuriate Button" is value 2.
				use.consumableType = (PlayerStatus.consumables)i;
				use.playerObject = player;
				use.spritePane = Common.Sprite("Pane", b.transform, "ConsumablePane");
				// Icons are "ConsumableIcon" + i, and the unavailable state appends "_Disable",
				// for example "ConsumableIcon3_Disable".
				use.spriteIcon = Common.Sprite("Icon", b.transform, "ConsumableIcon" + i);
				Common.Label("Count", b.transform, "0");
				use.slamTextLabel = slam;
				use.availablePane = "ConsumablePane";
				use.unavailablePane = "ConsumablePane_Disable";
				use.availableIcon = "ConsumableIcon" + i;
				use.unavailableIcon = "ConsumableIcon" + i + "_Disable";
				use.clickClip = Common.Clip("click", 0.2f);
				use.highlight = Common.Sprite("Highlight", b.transform, "highlight").gameObject;
				use.highlight.SetActive(false);
				use.inputManager = input;
				gm.consumableButtons[i] = use;
			}

			// Moving by the on-screen arrows and switching weapons: the weapon wheel and the cycle button.
			foreach(ArrowButtonClick.arrowDirection d in new[] { ArrowButtonClick.arrowDirection.Left, ArrowButtonClick.arrowDirection.Right })
			{
				// The enum value's name gives the objects "Left Arrow" and "Right Arrow".
				ArrowButtonClick arrow = Common.Button(d + " Arrow", hud.transform).AddComponent<ArrowButtonClick>();
				arrow.playerObject = player;
				arrow.moveDirection = d;
			}
			string[] gunKeys = { "musket", "shotgun", "alien gun" };
			string[] gunIcons = { "Musket Icon", "Shotgun Icon", "Raygun Icon" };
			GameObject wheel = Common.Obj("Weapon Wheel", hud.transform);
			ps.gunIconObjects = new GameObject[3];
			for(int i = 0; i < 3; i++)
			{
				GameObject icon = Common.Button(gunIcons[i], wheel.transform);
				WeaponButtonAwakeScript w = icon.AddComponent<WeaponButtonAwakeScript>();
				// Icon i starts at wheel position i with scale 0.35, keyed by the same string as
				// the matching gun.
				w.startingPosition = i;
				w.startingScale = new Vector3(0.35f, 0.35f, 0.35f);
				w.key = gunKeys[i];
				w.background = Common.Sprite("Pane", icon.transform, "GunPane");
				w.icon = Common.Sprite("Icon", icon.transform, gunKeys[i]);
				w.disabledIconName = gunKeys[i] + "_Disable";
				w.playerScript = ps;
				Common.Label("Level", icon.transform, "0");
				ps.gunIconObjects[i] = icon;
			}
			CycleWeaponButton cycle = Common.Button("Cycle Weapon Button", hud.transform).AddComponent<CycleWeaponButton>();
			cycle.playerScript = ps;
			cycle.FingerGestureControler = fingers;
			SwitchWeaponsButtonClick[] switches = new SwitchWeaponsButtonClick[3];
			string[] switchNames = { "Musket Button", "Shotgun Button", "Raygun Button" };
			for(int i = 0; i < 3; i++)
			{
				GameObject b = Common.UIButton(switchNames[i], hud.transform);
				b.AddComponent<UIButtonScale>();
				b.AddComponent<UIButtonOffset>();
				SwitchWeaponsButtonClick s = b.AddComponent<SwitchWeaponsButtonClick>();
				s.playerObject = player;
				s.spriteScript = Common.Sprite("Background", b.transform, "WeaponSelected");
				s.spriteIcon = Common.Sprite("Icon", b.transform, gunKeys[i]);
				s.gunLevelDisplay = Common.Label("Level", b.transform, "0");
				s.switchClip = Common.Clip("switch", 0.3f);
				s.slamTextLabel = slam;
				s.key = gunKeys[i];
				s.selectedImage = "WeaponSelected";
				s.unselectedImage = "WeaponUnselected";
				s.unavailableImage = "WeaponUnavailable";
				s.unavailableIcon = gunKeys[i] + "_Disable";
				s.highlight = Common.Sprite("Highlight", b.transform, "highlight").gameObject;
				s.highlight.SetActive(false);
				switches[i] = s;
			}
			// Each switch button gets the other two: button 0 gets 1 and 2, button 1 gets 2 and 0,
			// and button 2 gets 0 and 1.
			for(int i = 0; i < 3; i++) switches[i].otherScripts = new[] { switches[(i + 1) % 3], switches[(i + 2) % 3] };

			// This runs last because the panels need the manager, the HUD, the gesture object and
			// the input manager made above.
			GamePanels.Build(gm, hud.transform, fingers, input, slam);
		}

		/// <summary>
		/// Four consumable templates, each tagged "Consumable", with their visuals as separate
		/// templates. Repair has a length of 0.1 and a repair value of 5.
		/// </summary>
		static Transform[] ConsumablePrefabs()
		{
			GameObject sw = Prefab("Consumable Soundwave", "Consumable");
			Soundwave soundwave = sw.AddComponent<Soundwave>();
			soundwave.length = 0.5f;
			soundwave.stunDuration = 2f;
			soundwave.visual = Prefab("Soundwave Visual");

			GameObject ct = Prefab("Consumable Cane Time", "Consumable");
			CaneTime cane = ct.AddComponent<CaneTime>();
			cane.length = 5f;
			cane.visual = Prefab("Cane Time Visual");
			cane.visual.AddComponent<ParticleSystem>();

			GameObject inf = Prefab("Consumable Infuriate", "Consumable");
			NewInfuriate infuriate = inf.AddComponent<NewInfuriate>();
			infuriate.length = 5f;
			infuriate.visual = Prefab("Infuriate Visual");
			infuriate.muzzleFlare = Prefab("Infuriate Flare");
			infuriate.shotgunFlare = Prefab("Infuriate Shotgun Flare");
			infuriate.shotgunBulletLife = 1f;

			GameObject rp = Prefab("Consumable Repair", "Consumable");
			Repair repair = rp.AddComponent<Repair>();
			repair.length = 0.1f;
			repair.repairValue = 5;
			return new[] { sw.transform, ct.transform, inf.transform, rp.transform };
		}

		static T Gun<T>(string name, Transform parent, string key, GameObject player, float reloadTime, int[] damage) where T : Weapon
		{
			GameObject go = Common.Obj(name, parent, "Gun");
			// The object is deactivated before the weapon component is added, so Unity holds back
			// that component's Awake until the gun is activated.
			go.SetActive(false);
			T gun = go.AddComponent<T>();
			gun.key = key;
			gun.playerScript = player;
			gun.reloadTime = reloadTime;
			gun.damageAtLevel = damage;
			// The gun starts with its first level's damage.
			gun.bulletDamage = damage[0];
			gun.muzzleFlash = new GameObject[1];
			gun.fireSound = Common.Clip(name + " fire", 0.5f);
			return gun;
		}

		static GameObject[] BulletPool<T>(string name, Transform parent, int count) where T : NewBullet
		{
			GameObject[] list = new GameObject[count];
			for(int i = 0; i < count; i++)
			{
				GameObject b = Common.Obj(name + " " + i, parent);
				// Bullets are spaced 0.5 apart starting at x 5, so musket bullet 9 sits at 9.5 and
				// shotgun bullet 23 at 16.5, all to the right of the lanes, which end at 1.25.
				b.transform.position = new Vector3(5f + i * 0.5f, 0f, 0f);
				b.AddComponent<MeshRenderer>().material = Mat("Bullet");
				// The index matches the bullet's slot in the returned list.
				b.AddComponent<T>().index = i;
				b.SetActive(false);
				list[i] = b;
			}
			return list;
		}
	}
}
