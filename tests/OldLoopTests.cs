// Job 24, the older game loop: SetupMenu (OnGUI loadout) -> LevelManager loads "Level1" -> GameManager's waves ->
// ResultsMenu -> Setup or MainMenu.
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class OldLoopTests : TestWorld
	{
		// Setup, then "Start Game!" into Level1.
		static void StartLevel()
		{
			Run("load Setup");
			Run("gui Start Game!");
			Assert.Equal("8 Level1\n", Run("scene"));
		}

		// Shoots the two grunts coming down the player's lane and the lane to its right; the third reaches the house.
		static void ShootTwoGrunts()
		{
			Run("wait 1");
			Run("key Space");
			Run("wait 1.1");
			Run("key Space");
			Run("wait 1.1");
			Run("key RightArrow");
			Run("key Space");
			Run("wait 1.1");
			Run("key Space");
		}

		[Fact]
		public void WinningTheLevelRewardsTheShotgunAndEndsTheRunAtTheMainMenu()
		{
			Run("load Setup");
			Run("frames 1");
			Assert.Contains("gui box: Musket", Run("show"));
			Run("gui Start Game!");
			Assert.Equal("8 Level1\n", Run("scene"));
			ShootTwoGrunts();
			Run("wait 10");

			Assert.Equal("9 Results\n", Run("scene"));
			string results = Run("show");
			foreach(string line in new[] { "Pennies Earned: 2", "Enemies Killed: 3", "Damage to House: 5", "Weapon Earned: Shotgun" })
				Assert.Contains(line, results);
			Assert.Equal(new[] { "Musket", "Shotgun" }, ProgressTracker.instance.weapons);
			Assert.Equal(1, LevelManager.instance.CurrentLevel);
			Assert.Equal(4, StatTracker.instance.Guns[0].timesUsed);
			Assert.Empty(World.Errors);

			// That was the last level: the run's managers go and the main menu loads.
			Run("gui Next Level");
			Assert.Equal("2 MainMenu\n", Run("scene"));
			Assert.True(LevelManager.instance == null && ProgressTracker.instance == null && StatTracker.instance == null);
		}

		[Fact]
		public void LosingTheHouseGivesNoRewardAndRetriesTheLevelFromSetup()
		{
			StartLevel();
			Run("wait 8");
			Assert.Contains("House Health 0", Run("show"));
			Run("wait 1.5");
			Assert.Equal("Game Over.", GameObject.Find("slamText").GetComponent<TextMesh>().text);
			Run("wait 3.5");

			Assert.Equal("9 Results\n", Run("scene"));
			Assert.DoesNotContain("Weapon Earned", Run("show"));
			Assert.Equal(0, LevelManager.instance.CurrentLevel);
			Assert.Equal(new[] { "Musket" }, ProgressTracker.instance.weapons);

			Run("gui Next Level");
			Assert.Equal("7 Setup\n", Run("scene"));
			Assert.Single(Object.FindObjectsOfType<LevelManager>());
			Assert.Single(Object.FindObjectsOfType<ProgressTracker>());
			Run("gui Start Game!");
			Assert.Equal("8 Level1\n", Run("scene"));
			Assert.Empty(World.Errors);
		}

		[Fact]
		public void SetupsMainMenuButtonLeavesWithoutTheMenuAndKeepsTheLoadout()
		{
			Run("load Setup");
			Run("gui Main Menu");
			Assert.Equal("2 MainMenu\n", Run("scene"));
			Assert.Empty(Object.FindObjectsOfType<SetupMenu>());
			Run("load Setup");
			Assert.Single(Object.FindObjectsOfType<SetupMenu>());
			Assert.Single(Object.FindObjectsOfType<LevelManager>());
			Assert.Equal(new[] { "Musket" }, ProgressTracker.instance.weapons);
			// The main menu's kept music manager follows Setup's camera.
			Assert.Empty(World.Errors);
		}

		// A saved run with the shotgun, the Infuriate rage ability and the InstaDeathTower trap unlocked.
		static void StartLevelWithUnlocks()
		{
			Run("load Setup");
			ProgressTracker.instance.weapons.Add("Shotgun");
			ProgressTracker.instance.rageAbilities.Add("Infuriate");
			ProgressTracker.instance.trapAbilities.Add("InstaDeathTower");
			Object.Destroy(SetupMenu.instance.gameObject);
			Run("load Setup");
			Run("frames 1");
			string setup = Run("show");
			foreach(string icon in new[] { "Musket", "Shotgun", "Infuriate", "InstaDeathTower" }) Assert.Contains("gui box: " + icon, setup);
			Run("gui Start Game!");
			Assert.Equal("8 Level1\n", Run("scene"));
		}

		static string[] Held() { return GameObject.Find("Player").transform.Cast<Transform>().Select(t => t.name).ToArray(); }

		[Fact]
		public void RageFillsWithKillsAndUnleashesInfuriate()
		{
			StartLevelWithUnlocks();
			Assert.Equal(new[] { "Musket(Clone)", "Infuriate(Clone)", "InstaDeathTower(Clone)" }, Held());
			Run("key R");
			Assert.Null(GameObject.Find("InfuriateEffect(Clone)"));
			ShootTwoGrunts();
			Run("wait 1");
			Ability rage = GameObject.FindWithTag("Rage").GetComponent<Ability>();
			Assert.Equal(10, rage.currentRage);
			Run("key R");
			Assert.NotNull(GameObject.Find("InfuriateEffect(Clone)"));
			Assert.Equal(0, rage.currentRage);
			Assert.Equal(1, StatTracker.instance.Abilities[0].timesUsed);
			// While infuriated, shots set the grunt they hit alight.
			Run("key LeftArrow");
			Run("key LeftArrow");
			Run("key Space");
			Run("wait 0.8");
			Assert.NotNull(GameObject.Find("Grunt 3").GetComponent<burningEnemy>());
			Run("wait 4.2");
			Assert.Null(GameObject.Find("InfuriateEffect(Clone)"));
			Assert.Empty(World.Errors);
		}

		[Fact]
		public void TheTrapWaitsForItsCooldownAndStopsAGruntInItsLane()
		{
			StartLevelWithUnlocks();
			Run("key LeftArrow");
			Run("key T");
			Assert.Null(GameObject.Find("Tower(Clone)"));
			Run("wait 5");
			Run("key T");
			Assert.NotNull(GameObject.Find("Tower(Clone)"));
			Assert.Equal(1, StatTracker.instance.Abilities[1].timesUsed);
			Run("wait 3");
			Assert.Null(GameObject.Find("Grunt 3"));
			Assert.Null(GameObject.Find("Tower(Clone)"));
			Assert.Equal(10, StatTracker.instance.houseDamage);
			Assert.Empty(World.Errors);
		}

		[Fact]
		public void GunKeysSelectAndWrapAmongTheOwnedGunsOnly()
		{
			StartLevelWithUnlocks();
			Run("key Alpha2");
			Assert.Equal(new[] { "Infuriate(Clone)", "InstaDeathTower(Clone)", "Shotgun(Clone)" }, Held());
			Run("key E");
			Assert.Contains("Musket(Clone)", Held());
			Run("key Q");
			Assert.Contains("Shotgun(Clone)", Held());
			// Two guns: the ray gun key does nothing.
			Run("key Alpha3");
			Assert.Contains("Shotgun(Clone)", Held());
			Run("wait 2");
			Run("key Space");
			Assert.Equal(5, GameObject.FindGameObjectsWithTag("bullet").Length);
			Assert.Empty(World.Errors);
		}

		[Fact]
		public void PauseFreezesTheWavesAndItsMenuResumesOrEndsTheRun()
		{
			StartLevel();
			Run("key Escape");
			Assert.Equal(0f, Time.timeScale);
			Assert.Contains("gui box: Game Paused", Run("show"));
			Run("wait 1");
			Run("key Space");
			Assert.Empty(GameObject.FindGameObjectsWithTag("bullet"));
			Run("gui Resume");
			Assert.Equal(1f, Time.timeScale);
			Assert.Empty(World.Errors);
			Run("key P");
			Run("gui Main Menu");
			Assert.Equal("2 MainMenu\n", Run("scene"));
			Assert.Equal(1f, Time.timeScale);
			Assert.True(GameManager.instance == null && LevelManager.instance == null && ProgressTracker.instance == null);
		}

		[Fact]
		public void ABulletTimePickupSlowsTheGameOnceAtATime()
		{
			StartLevel();
			ShootTwoGrunts();
			Run("wait 0.5");
			Gun gun = GameObject.FindWithTag("Gun").GetComponent<Gun>();
			// A mouse click on the pick-up (OnMouseUpAsButton).
			World.MouseClick(GameObject.Find("Bullet Time(Clone)"));
			World.Step();
			Assert.Equal(0.25f, Time.timeScale);
			Assert.Equal(0.25f, gun.reloadTime);
			Assert.NotNull(Camera.main.GetComponent<Vignetting>());
			World.MouseClick(GameObject.Find("Bullet Time(Clone)"));
			World.Step();
			Assert.NotNull(GameObject.Find("Bullet Time(Clone)"));
			Run("wait 4.1");
			Assert.Equal(1f, Time.timeScale);
			Assert.Equal(1f, gun.reloadTime);
			Assert.Null(Camera.main.GetComponent<Vignetting>());
			Assert.False(GameManager.instance.PowerUpActive);
			Assert.Empty(World.Errors);
		}
	}
}
