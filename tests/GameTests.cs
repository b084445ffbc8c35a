// The game and game-over scenes (jobs 3, 5-14) through the scene builders and the real scripts, as a player
// drives them: keys, clicks and taps, then the game time running.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Test class for the game and game-over scenes; its helpers are internal static so other test
	/// classes in the assembly can call StartGame, Play, WaitFor and the rest.
	/// </summary>
	public class GameTests : TestWorld
	{
		/// <summary>
		/// Found by name on each call instead of being cached, so after a scene load it returns the
		/// manager then present under that name.
		/// </summary>
		internal static EncryptionManager Em() { return GameObject.Find("Encryption Manager").GetComponent<EncryptionManager>(); }

		// A new game from the main menu (which hands on the starter pack: a musket, two of each consumable).
		internal static NewGameManager StartGame(bool tutorial = false, bool allGuns = false, int orbs = 0, int repairs = 0, int boost = 0)
		{
			// The start level the boost button offers (an index into the skip levels), once reached.
			Em().SetEncryptedItem(EncryptionManager.EncryptedItems.MAXSTARTINGLEVEL, boost);
			// These two items are written before the main menu is loaded; the guns, orbs and
			// repairs below are written only after the menu has loaded and run two more steps.
			Em().SetEncryptedItem(EncryptionManager.EncryptedItems.MILESTONE, 20);
			Run("load MainMenu");
			// Steps until the scene name changes, giving up after 50 steps without asserting; a
			// menu that never loads shows up later as the failed "Game" assertion.
			for(int i = 0; i < 50 && Application.loadedLevelName != "MainMenu"; i++) World.Step();
			World.Step(2);
			// Fetched again after the load, so the items below go to the manager that is in the
			// main menu.
			EncryptionManager em = Em();
			// Unlocks only the shotgun and raygun by setting each to 1; the musket is left as the
			// starter pack gives it.
			if(allGuns)
			{
				em.SetEncryptedItem(EncryptionManager.EncryptedItems.SHOTGUN, 1);
				em.SetEncryptedItem(EncryptionManager.EncryptedItems.RAYGUN, 1);
			}
			// Orbs and repairs are always written, so the default 0 overwrites whatever an earlier
			// run left and each game starts from the counts passed in.
			em.SetEncryptedItem(EncryptionManager.EncryptedItems.ORBS, orbs);
			em.SetEncryptedItem(EncryptionManager.EncryptedItems.REPAIR, repairs);
			// With tutorial true the pref is left as it stands, which the first Job11 test relies
			// on to begin at the Movement stage.
			if(!tutorial) PlayerPrefs.SetInt("Tutorial", 0);
			Run("click New Game Button");
			// Up to 200 steps for the New Game click to switch scenes, then one more step before
			// the scene name is checked.
			for(int i = 0; i < 200 && Application.loadedLevelName != "Game"; i++) World.Step();
			World.Step();
			Assert.Equal("Game", Application.loadedLevelName);
			// The static instance belongs to the scene just loaded; callers must not keep one from
			// an earlier game.
			return NewGameManager.instance;
		}

		// Every wave plays this one formation (the game's own trial mode).
		internal static void Repeat(NewGameManager gm, int formationNumber)
		{
			// Both fields are set together on a running game; formationNumber is passed through as
			// given, for example 3 to 6 in Job5 and 14 in Job7.
			gm.repeatSameFormation = true;
			gm.formationToRepeat = formationNumber;
		}

		internal static EnemyStatus[] Enemies()
		{
			// Inactive objects are dropped first, then any without an EnemyStatus (Dodger,
			// Behemoth and Splitter count, being EnemyStatus). The result is an array snapshot, so
			// callers can loop over it while enemies spawn or die.
			return World.AllObjects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<EnemyStatus>()).Where(e => e != null).ToArray();
		}

		// Plays with the keys: walks to the lane of the nearest enemy and fires.
		internal static void Play(NewGameManager gm, float seconds)
		{
			// Each pass runs 5 steps and counts as 0.1 s, matching WaitFor's 50 steps per second:
			// Play(gm, 25f) makes about 250 passes. The loop also stops once gm is destroyed, as
			// Unity's bool test on a destroyed object is false, for example when the game scene is
			// left.
			for(float t = 0; t < seconds && gm; t += 0.1f)
			{
				int target = -1;
				float nearest = float.MaxValue;
				// Checks lanes 0 to 6, the same seven lanes that Job6 taps at both ends.
				for(int lane = 0; lane < 7; lane++)
				{
					GameObject e = gm.GetFirstEnemyInLane(lane);
					// The smallest z counts as nearest. Because the comparison is strict, a tie
					// keeps the lower lane.
					if(e != null && e.activeInHierarchy && e.transform.position.z < nearest) { target = lane; nearest = e.transform.position.z; }
				}
				int at = gm.playerScript.GetCurrentLane();
				// One key per pass: A or D steps toward the target and Space fires once aligned;
				// with no enemy in any lane nothing is pressed. Starting in lane 3 with a target
				// in lane 5, the passes go D, D, then Space.
				if(target >= 0) World.TapKey(target < at ? KeyCode.A : target > at ? KeyCode.D : KeyCode.Space);
				World.Step(5);
			}
		}

		internal static void WaitFor(System.Func<bool> done, float seconds)
		{
			// done is polled once per step for up to seconds × 50 steps (5 s is 250 steps). The
			// final assert makes a timeout fail the test instead of returning quietly.
			for(int i = 0; i < seconds * 50 && !done(); i++) World.Step();
			Assert.True(done());
		}

		[Fact]
		public void Job5_ALevelPlaysItsWavesAndTheEnemiesHitTheHouse()
		{
			NewGameManager gm = StartGame();
			// Either the hover animation or the StartLevel state is accepted for the opening
			// moment.
			Assert.True(GameObject.Find("UFO").GetComponent<Animation>().IsPlaying("Hover1") || gm.GetCurrentState() == NewGameManager.gameState.StartLevel);
			WaitFor(() => GameObject.Find("UFO").GetComponent<Animation>().IsPlaying("flyIn"), 5f);
			WaitFor(() => Enemies().Length > 0, 10f);
			Assert.Equal(NewGameManager.gameState.inWave, gm.GetCurrentState());
			// GetCurrentLevel is zero-based: 1 here is the level the label shows as "LEVEL 2".
			WaitFor(() => gm.GetCurrentLevel() == 1, 90f);
			World.Step();
			// A new house has 10 HP, so 1 to 9 means enemies got through but did not end the run.
			Assert.InRange(gm.houseHP, 1, 9);
			Assert.Equal(gm.houseHP.ToString(), Text("House Health Label"));
			Assert.Equal("LEVEL 2", Text("Level Label"));
			Assert.Empty(World.Errors);
		}

		[Fact]
		public void Job5_AfterTheTwentiethLevelTheBannerAndTheHudSayLevel21()
		{
			// A run saved in the last wave of level 20, the field clear.
			PlayerPrefs.SetInt("SavedGame", 1);
			PlayerPrefs.SetInt("SavedGameCurrentHealth", 10);
			// Level index 19 is shown as "LEVEL 20", as asserted below.
			PlayerPrefs.SetInt("SavedGameCurrentLevel", 19);
			PlayerPrefs.SetInt("SavedGameCurrentWave", 4);
			PlayerPrefs.SetInt("Tutorial", 0);
			Run("load MainMenu");
			WaitFor(() => Application.loadedLevelName == "MainMenu", 1f);
			World.Wait(2f);
			Run("click Continue Button");
			WaitFor(() => Application.loadedLevelName == "Game" && NewGameManager.instance, 5f);
			NewGameManager gm = NewGameManager.instance;
			// A single repeated formation keeps the waves of levels 20 and 21 predictable for
			// Play.
			Repeat(gm, 1);
			World.Step(2);
			// A continued run starts paused (Job3 asserts this), so this click resumes it.
			Run("click Pause Button");
			Assert.Equal("LEVEL 20", Text("Level Label"));
			// Plays in one-second slices, at most 60, until the extra-level count leaves 0, which
			// is what should follow level 20.
			for(int i = 0; i < 60 && gm.GetExtraLevelCount() == 0; i++) Play(gm, 1f);
			WaitFor(() => Text("SlamTextLabel") == "LEVEL 21", 10f);
			Assert.Equal("LEVEL 21", Text("Level Label"));
			Assert.Empty(World.Errors);
		}

		[Fact]
		public void Job5_EveryEnemyTypeSpawnsWalksAndIsKilled()
		{
			// Formations 3 (dodgers), 4 (a behemoth with grunts behind it) and 5 (a splitter): the formation's own enemy
			// spawns, moves as its type does (a dodger jumps lanes, a behemoth shields the grunts beside it, a splitter
			// walks on two lanes) and is shot dead. Formation 6 (random enemies, no grunts) scores.
			foreach(int formation in new[] { 3, 4, 5, 6 })
			{
				NewGameManager gm = StartGame();
				Repeat(gm, formation);
				bool spawned = false, moved = false, killed = false;
				// lanes holds the previous pass's lane for each living enemy. now is rebuilt every
				// pass and swapped in by the loop's increment, so a dodger's lane change is caught
				// between two consecutive passes 0.1 s apart.
				Dictionary<EnemyStatus, int> lanes = new Dictionary<EnemyStatus, int>(), now;
				for(int i = 0; i < 400 && gm; i++, lanes = now)
				{
					// The player holds fire until the enemy has shown its move.
					if(moved || formation == 6) Play(gm, 0.1f); else World.Step(5);
					now = new Dictionary<EnemyStatus, int>();
					// Only the formation's own type is kept: grunts map to 0 and never match, and
					// formation 6 matches no type, so its flags stay false.
					foreach(EnemyStatus e in Enemies().Where(e => e.GetSpawned() && formation == (e is Dodger ? 3 : e is Behemoth ? 4 : e is Splitter ? 5 : 0)))
					{
						int lane = e.GetLane(), row = e.GetCurrentRow(), before;
						spawned = true;
						// A dodger counts as moved only while alive and already recorded in the
						// last pass with a different lane.
						moved |= e is Dodger && e.hitPoints > 0 && lanes.TryGetValue(e, out before) && before != lane;
						moved |= e is Behemoth && ((Behemoth)e).GetPlayingBlock();
						// A splitter has moved once, past row 0, the grid holds its object in both
						// its own lane and the next one at that row.
						moved |= e is Splitter && row > 0 && gm.GetEnemyAtLocation(lane, row) == e.gameObject && gm.GetEnemyAtLocation(lane + 1, row) == e.gameObject;
						// A kill counts only with both hitPoints at or below 0 and spoils
						// generated.
						killed |= e.hitPoints <= 0 && e.GetGenerateSpoils();
						// Dead enemies are not recorded, so a corpse cannot later count as a
						// dodger's lane change.
						if(e.hitPoints > 0) now[e] = lane;
					}
					// A splitter shot dead breaks open into two grunts.
					killed |= formation == 5 && Enemies().Any(g => g.GetComponentInChildren<Animation>().IsPlaying("SPLITLEFT"));
				}
				Assert.True(formation == 6 || spawned && moved && killed, "formation " + formation + ": spawned " + spawned + ", moved " + moved + ", killed " + killed);
				// The score is checked for every formation, including 6, whose flags are excused
				// above.
				Assert.True(ScoreManager.instance.GetCurrentScore() > 0, "formation " + formation);
				Assert.Empty(World.Errors);
			}
		}

		[Fact]
		public void Job6_KeysArrowsAndTapsMoveThePlayer()
		{
			NewGameManager gm = StartGame();
			PlayerStatus player = gm.playerScript;
			// A new game puts the player in lane 3, the middle of lanes 0 to 6.
			Assert.Equal(3, player.GetCurrentLane());
			Run("key D");
			Assert.Equal(4, player.GetCurrentLane());
			// The LeftArrow key and the Left Arrow button each move one lane: 4 to 3 to 2.
			Run("key LeftArrow");
			Run("click Left Arrow");
			Assert.Equal(2, player.GetCurrentLane());
			// A tap can cross several lanes, so one second is allowed before the lane is read.
			Run("tap Lane 6");
			World.Wait(1f);
			Assert.Equal(6, player.GetCurrentLane());
			// Lane 6 is the last one, so the Right Arrow button leaves the player there.
			Run("click Right Arrow");
			Assert.Equal(6, player.GetCurrentLane());
			// The consumable button swallows the finger's tap on itself, not the next one.
			Run("click 2_Infuriate Button");
			Run("tap Lane 0");
			World.Wait(1f);
			Assert.Equal(0, player.GetCurrentLane());
			Assert.Empty(World.Errors);
		}

		[Fact]
		public void Job7_EachGunKillsAndScoresAndTheOrbsFlyHome()
		{
			NewGameManager gm = StartGame(allGuns: true);
			// Formation 14 repeats every wave while each gun gets its own 25 s.
			Repeat(gm, 14);
			int score = 0;
			// Alpha1 to Alpha3 pick the three guns in turn (Job8 shows Alpha2 gives the shotgun);
			// each must raise the score above the last gun's total.
			foreach(KeyCode gun in new[] { KeyCode.Alpha1, KeyCode.Alpha2, KeyCode.Alpha3 })
			{
				Run("key " + gun);
				Play(gm, 25f);
				Assert.True(ScoreManager.instance.GetCurrentScore() > score, gun.ToString());
				score = ScoreManager.instance.GetCurrentScore();
			}
			// An orb is counted home only once it has flown up to the player, or down to him once he stands lower than it.
			foreach(float down in new[] { 0f, 2f })
			{
				OrbStatus orb = null;
				// Plays in 0.1 s passes, at most 100, until an active orb exists.
				for(int i = 0; i < 100 && orb == null; i++)
				{
					Play(gm, 0.1f);
					orb = World.AllObjects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<OrbStatus>()).FirstOrDefault(o => o != null);
				}
				// The second round drops the player 2 units so the orb has to fly down to him.
				gm.playerScript.transform.position -= new Vector3(0, down, 0);
				Vector3 last = orb.transform.position;
				// Records the orb's position every step until Unity reports it destroyed, so last
				// is where it was when it was counted home.
				for(; orb; World.Step()) last = orb.transform.position;
				Assert.InRange(Vector3.Distance(last, gm.playerScript.transform.position), 0f, 0.2f);
			}
			World.Wait(3f);
			Assert.True(gm.GetGoldTotalThisSession() > 0);
			// The label shows the session's gold total once the orbs have landed.
			Assert.Equal(gm.GetGoldTotalThisSession().ToString(), Text("Orbs Label"));
			Assert.Empty(World.Errors);
		}

		[Fact]
		public void Job8_KeysTheWheelTheCycleButtonAndTheWeaponButtonsSwitchGuns()
		{
			NewGameManager gm = StartGame(allGuns: true);
			PlayerStatus player = gm.playerScript;
			Run("key Alpha2");
			Assert.Equal("Shotgun", player.GetCurrentWeaponType());
			Run("key E");
			// The shotgun's bulletDamage is read through the gun manager's current gun after E is
			// pressed.
			Assert.Equal(4, GunManager.instance.GetCurrentGun().GetComponent<Shotgun>().bulletDamage);
			Run("click Raygun Icon");
			Assert.Equal(12, GunManager.instance.GetCurrentGun().GetComponent<Raygun>().bulletDamage);
			Assert.Equal("Raygun", player.GetCurrentWeaponType());
			Assert.Equal(PlayerStatus.gunTypes.Raygun, player.GetCurrentGun());
			// Cycling from the raygun gives the shotgun.
			Run("click Cycle Weapon Button");
			Assert.Equal("Shotgun", player.GetCurrentWeaponType());
			Run("click Musket Button");
			Assert.Equal("Musket", player.GetCurrentWeaponType());
			// The musket sits at gun index 0.
			Assert.Equal(0, GunManager.instance.GetCurrentIndex());
			Assert.True(Active("GunManager") && GunManager.instance.GetCurrentGun().activeInHierarchy);
			// Each gun's time in hand is counted up when it is put away.
			Assert.True(player.GetMusketTime() > 0 && player.GetShotgunTime() > 0 && player.GetRaygunTime() > 0);
			Assert.Empty(World.Errors);
		}

		[Fact]
		public void Job8_ALockedGunCannotBeTaken()
		{
			NewGameManager gm = StartGame();
			// Without allGuns the shotgun and raygun stay locked, so neither the key nor the icon
			// changes the weapon.
			Run("key Alpha2");
			Run("click Raygun Icon");
			Assert.Equal("Musket", gm.playerScript.GetCurrentWeaponType());
			Assert.Empty(World.Errors);
		}

		[Fact]
		public void Job9_SoundwaveCaneTimeInfuriateAndRepair()
		{
			NewGameManager gm = StartGame(repairs: 1);
			PlayerStatus player = gm.playerScript;
			// Waits up to 30 s for a spawned enemy closer than z 1.5, so the soundwave has
			// something to push back.
			WaitFor(() => Enemies().Count(e => e.GetSpawned() && e.transform.position.z < 1.5f) > 0, 30f);
			Run("key Q");
			World.Wait(1f);
			// The starter pack's two soundwaves minus the one just used.
			Assert.Equal(1, player.GetConsumableCount(PlayerStatus.consumables.Soundwave));
			// Every spawned enemy must now be at z 1.7 or further.
			Assert.All(Enemies().Where(e => e.GetSpawned()), e => Assert.True(e.transform.position.z >= 1.7f));

			Run("key W");
			Assert.Equal(0.25f, Time.timeScale);
			Assert.True(gm.IsCaneTimeActive());
			// 5.5 × 4 = 22 s: the same 5.5 s the Infuriate check waits below, times four for the
			// 0.25 time scale.
			World.Wait(5.5f * 4);
			Assert.Equal(1f, Time.timeScale);

			Weapon musket = GunManager.instance.GetCurrentGun().GetComponent<Weapon>();
			Run("click 2_Infuriate Button");
			// Infuriate doubles the musket's damage from 2 to 4 and uses one of the starter pack's
			// two.
			Assert.Equal(4, musket.bulletDamage);
			Assert.Equal("1", Text("2_Infuriate Button/Count"));
			World.Wait(5.5f);
			Assert.Equal(2, musket.bulletDamage);

			// A hit leaves the house unhurtable (and unrepairable) for a second.
			WaitFor(() => gm.houseHP < 10, 60f);
			int hp;
			// Waits in 1.05 s slices until the HP stays the same across one slice. Each slice is
			// longer than the second the house is shielded after a hit, so the repair below is not
			// refused.
			do { hp = gm.houseHP; World.Wait(1.05f); } while(gm.houseHP != hp);
			Run("click 3_Repair Button");
			// One repair adds 5 HP to the settled value.
			Assert.Equal(hp + 5, gm.houseHP);
			Run("load MainMenu");
			// Back in the menu, the stored counts show what the run used: soundwave 2 to 1, repair
			// 1 to 0.
			Assert.Equal(1, Em().GetEncryptedItem(EncryptionManager.EncryptedItems.SOUNDWAVE));
			Assert.Equal(0, Em().GetEncryptedItem(EncryptionManager.EncryptedItems.REPAIR));
			Assert.Empty(World.Errors);
		}

		[Fact]
		public void Job10_PauseOptionsSaveAndExit()
		{
			NewGameManager gm = StartGame();
			// The music quickens at 6 of 10 HP: the crossfade ends with the new track at its own volume.
			InGameMusicManager music = (InGameMusicManager)MusicManager.instance;
			// Gives the eight tracks the volumes 0.1 to 0.8, so the playing source's volume shows
			// which track it is.
			for(int i = 0; i < 8; i++) music.inGameBackgroundMusicVolume[i] = 0.1f * (i + 1);
			WaitFor(() => gm.houseHP <= 6, 60f);
			World.Wait(1f);
			// 0.2 is 0.1 × (1 + 1), the volume given to the track at index 1.
			Assert.Equal(0.2f, music.mainAudioSource.Single(s => s.isPlaying).volume);
			World.Wait(4f);
			AudioSource pauseMusic = ((InGameMusicManager)MusicManager.instance).pauseAudioSource;
			Assert.False(pauseMusic.isPlaying);
			Run("click Pause Button");
			// Pausing stops game time (time scale near 0) and starts the pause music.
			Assert.True(gm.GetGamePaused() && Time.timeScale < 1e-6f && Active("Pause Menu") && pauseMusic.isPlaying);
			Run("click Options Button");
			Assert.True(Active("Options Panel") && !Active("Pause Menu"));
			Run("click Music Box");
			Run("click Back Button");
			Assert.True(Active("Pause Menu") && !Active("Options Panel"));
			Run("click Save Button");
			Assert.Equal("Game Saved", Text("Message Popup/Message"));
			Assert.Equal(1, PlayerPrefs.GetInt("SavedGame"));
			Run("click OK Button");
			World.Step();
			Assert.Equal("MainMenu", Application.loadedLevelName);
			// Leaving through the saved-game popup puts the time scale back to 1.
			Assert.Equal(1f, Time.timeScale);

			// Saving over a save asks first; the exit button ends the run and drops the save.
			gm = StartGame();
			World.Wait(4f);
			Run("click Pause Button");
			Run("click Save Button");
			Assert.True(Active("Message Popup/Yes Button"));
			Run("click Exit Button");
			World.Step();
			Assert.Equal("GameOver", Application.loadedLevelName);
			Assert.False(PlayerPrefs.HasKey("SavedGame"));
			// Shows the seconds played, 4 after the wait above.
			Assert.Equal("4", Text("Time Label"));
			Assert.Empty(World.Errors);
		}

		// Saves the run from the pause menu, back to the main menu, and continues it.
		static NewGameManager SaveAndContinue()
		{
			// Pauses and saves, then OK leads to the main menu, where Continue loads the save. The
			// continued run starts paused, so callers click Pause to resume.
			Run("click Pause Button");
			Run("click Save Button");
			Run("click OK Button");
			World.Wait(2f);
			Run("click Continue Button");
			WaitFor(() => Application.loadedLevelName == "Game" && NewGameManager.instance, 5f);
			World.Step(2);
			return NewGameManager.instance;
		}

		[Fact]
		public void Job3_ContinueRestoresTheSavedRun()
		{
			NewGameManager gm = StartGame();
			// Waits for a damaged house and at least two spawned enemies, so the restored state
			// has something to compare.
			WaitFor(() => gm.houseHP < 10 && Enemies().Count(e => e.GetSpawned()) >= 2, 60f);
			// A moves from the starting lane 3 to lane 2, which is checked after the continue.
			Run("key A");
			int score = ScoreManager.instance.GetCurrentScore(), hp = gm.houseHP, level = gm.GetCurrentLevel();
			// Positions are compared as sorted "lane/row" strings, so the order in which objects
			// are found does not matter.
			var saved = Enemies().Where(e => e.GetSpawned()).Select(e => e.GetLane() + "/" + e.GetCurrentRow()).OrderBy(s => s).ToArray();
			gm = SaveAndContinue();
			Assert.True(gm.GetGamePaused());
			Assert.Equal(2, gm.playerScript.GetCurrentLane());
			Assert.Equal(level, gm.GetCurrentLevel());
			Assert.Equal(hp, gm.houseHP);
			Assert.Equal(hp.ToString(), Text("House Health Label"));
			Assert.Equal(score, ScoreManager.instance.GetCurrentScore());
			Assert.Equal(saved, Enemies().Select(e => e.GetLane() + "/" + e.GetCurrentRow()).OrderBy(s => s).ToArray());
			// Each restored enemy must also sit in the manager's grid at its own lane and row.
			Assert.All(Enemies(), e => Assert.Equal(e.gameObject, gm.GetEnemyAtLocation(e.GetLane(), e.GetCurrentRow())));
			// Continuing uses up the save.
			Assert.False(PlayerPrefs.HasKey("SavedGame"));
			Run("click Pause Button");
			Play(gm, 20f);
			Assert.True(ScoreManager.instance.GetCurrentScore() > score);
			Assert.Empty(World.Errors);
		}

		[Fact]
		public void Job11_TutorialMoveShootThenTheScoreAndOrbsPages()
		{
			NewGameManager gm = StartGame(tutorial: true);
			Assert.Equal(NewGameManager.tutorialStage.Movement, gm.GetCurrentTutorialStage());
			// The movement page names the move-left key, A by default.
			Assert.Contains("A", Text("Tutorial Text"));
			Run("key D");
			Assert.Equal(NewGameManager.tutorialStage.Shooting, gm.GetCurrentTutorialStage());
			Run("key Space");
			Assert.False(gm.InTutorial());
			Assert.False(Active("Tutorial Menu"));
			// Saved in level 1 and continued, the run still shows the tutorial pages and level 2's banner.
			gm = SaveAndContinue();
			Run("click Pause Button");
			Play(gm, 60f);
			WaitFor(() => gm.GetCurrentTutorialStage() == NewGameManager.tutorialStage.Score && Active("Tutorial Close Button"), 30f);
			Assert.True(Active("Score Highlight"));
			Run("click Tutorial Close Button");
			Assert.Equal(NewGameManager.tutorialStage.Orbs, gm.GetCurrentTutorialStage());
			Run("click Tutorial Close Button");
			World.Step();
			Assert.False(gm.InTutorial() || Active("Tutorial Menu"));
			// Closing the last page stores Tutorial as 0, the value StartGame writes to skip it.
			Assert.Equal(0, PlayerPrefs.GetInt("Tutorial"));
			WaitFor(() => Text("SlamTextLabel") == "LEVEL 2", 10f);
			WaitFor(() => gm.GetCurrentState() == NewGameManager.gameState.inWave, 10f);
			// Zero-based: level 1 and wave 0 are the first wave of "LEVEL 2".
			Assert.Equal(1, gm.GetCurrentLevel());
			Assert.Equal(0, gm.GetCurrentWave());
			Assert.Empty(World.Errors);
		}

		[Fact]
		public void Job11_TheShotgunAndRaygunTutorialsPlayTheirFormations()
		{
			// Value 1 asks for each gun's tutorial; finishing it stores 2, as asserted below.
			PlayerPrefs.SetInt("TutorialShotgun", 1);
			PlayerPrefs.SetInt("TutorialRaygun", 1);
			NewGameManager gm = StartGame(allGuns: true);
			Assert.Equal(NewGameManager.tutorialStage.Shotgun, gm.GetCurrentTutorialStage());
			Run("key Alpha2");
			WaitFor(() => gm.GetCurrentTutorialStage() == NewGameManager.tutorialStage.ShotgunWait, 1f);
			for(int i = 0; i < 60 && gm.GetCurrentTutorialStage() != NewGameManager.tutorialStage.Raygun; i++) Play(gm, 1f);
			Assert.Equal(2, PlayerPrefs.GetInt("TutorialShotgun"));
			Run("key Alpha3");
			for(int i = 0; i < 60 && gm.InTutorial(); i++) Play(gm, 1f);
			// With both tutorials finished, the game returns to starting a level.
			Assert.Equal(NewGameManager.gameState.StartLevel, gm.GetCurrentState());
			Assert.Equal(2, PlayerPrefs.GetInt("TutorialRaygun"));
			Assert.Empty(World.Errors);
		}

		[Fact]
		public void Job12_RepairForOrbsThenGiveUpAndSeeTheScore()
		{
			// These two prefs are cleared so that no tutorial page comes between the player and
			// the repair panel.
			PlayerPrefs.SetInt("TutorialDeath", 0);
			PlayerPrefs.SetInt("TutorialLastStand", 0);
			NewGameManager gm = StartGame(orbs: 3500);
			// Up to 200 s of play without the player for the house to fall and the repair panel to
			// open.
			WaitFor(() => Active("Repair Panel"), 200f);
			Assert.Equal("-1000 Orbs", Text("Repair Panel/Cost"));
			Run("click Repair Button");
			Assert.Equal(10, gm.houseHP);
			// 3500 − 1000 = 2500 orbs left, and the next repair costs 2000, twice the first.
			Assert.Equal(2500, gm.GetGoldAvailableForRepair());
			Assert.Equal(2000, gm.GetRepairCost());
			WaitFor(() => Active("Repair Panel"), 200f);
			Run("click Give Up Button");
			Assert.True(Active("Protips Panel"));
			WaitFor(() => Application.loadedLevelName == "GameOver", 5f);
			World.Wait(4f);
			Assert.Equal(ScoreManager_LastScore().ToString(), Text("Score Label"));
			// The orbs left after the repair are what is stored after the run.
			Assert.Equal(2500, Em().GetEncryptedItem(EncryptionManager.EncryptedItems.ORBS));
			Assert.Equal(0f, GameObject.Find("TV").transform.localPosition.y);
			Assert.True(GameObject.Find("GrassAnimationLeft").GetComponent<UISprite>().enabled);
			Assert.Empty(World.Errors);
		}

		/// <summary>
		/// Reads the stored best score, which the score label on the game-over scene must show.
		/// </summary>
		static int ScoreManager_LastScore() { return Em().GetEncryptedItem(EncryptionManager.EncryptedItems.BESTSCORE); }
	}
}
