// Job 24, the older game loop: SetupMenu (OnGUI loadout) -> LevelManager loads "Level1", "Level2", ... -> GameManager's
// waves -> ResultsMenu -> Setup or, after the last level, MainMenu.
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class OldLoopTests : TestWorld
	{
		// What the first three levels reward, as Results names it; the fourth and last level rewards nothing.
		static readonly string[] Rewards = { "Weapon Earned: Shotgun", "Ability Earned: Infuriate", "Ability Earned: InstaDeathTower" };

		// From Setup, wins the first levels as the loop hands them on (Results names each reward, Setup then offers it),
		// then "Start Game!" into the next level with all that was earned.
		static void StartLevel(int won = 0)
		{
			Run("load Setup");
			for(int i = 0; i < won; i++)
			{
				Run("gui Start Game!");
				ShootTwoGrunts();
				Run("wait 10");
				Assert.Contains(Rewards[i], Run("show"));
				Run("gui Next Level");
				Run("frames 1");
				Assert.Contains("gui box: " + Rewards[i].Split(' ')[2], Run("show"));
			}
			Run("gui Start Game!");
			Assert.EndsWith(" Level" + (won + 1) + "\n", Run("scene"));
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
		public void TheLastLevelIsWonWithTheTrapEarnedBeforeItAndEndsTheRunAtTheMainMenu()
		{
			StartLevel(3);
			Assert.Equal(new[] { "Musket(Clone)", "Infuriate(Clone)", "InstaDeathTower(Clone)" }, Held());
			// The trap waits for its cooldown, then stands in the player's lane and stops the grunt coming down it.
			Run("key T");
			Assert.Null(GameObject.Find("Tower(Clone)"));
			ShootTwoGrunts();
			Run("key LeftArrow");
			Run("wait 0.2");
			Run("key LeftArrow");
			Run("wait 1");
			Run("key T");
			Assert.NotNull(GameObject.Find("Tower(Clone)"));
			Assert.Equal(1, StatTracker.instance.Abilities[1].timesUsed);
			Run("wait 3");
			Assert.Null(GameObject.Find("Grunt 3"));
			Assert.Null(GameObject.Find("Tower(Clone)"));
			Run("wait 10");

			// The run's totals over the four levels; the last one rewards nothing.
			Assert.Equal("9 Results\n", Run("scene"));
			string results = Run("show");
			foreach(string line in new[] { "Pennies Earned: 8", "Enemies Killed: 11", "Damage to House: 15" })
				Assert.Contains(line, results);
			Assert.DoesNotContain("Ability Earned", results);
			Assert.Equal(4, LevelManager.instance.CurrentLevel);
			Assert.Equal(16, StatTracker.instance.Guns[0].timesUsed);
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

		static string[] Held() { return GameObject.Find("Player").transform.Cast<Transform>().Select(t => t.name).ToArray(); }

		[Fact]
		public void RageFillsWithKillsAndUnleashesInfuriate()
		{
			StartLevel(2);
			Assert.Equal(new[] { "Musket(Clone)", "Infuriate(Clone)" }, Held());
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
			Run("wait 0.2");
			Run("key LeftArrow");
			Run("key Space");
			Run("wait 0.8");
			Assert.NotNull(GameObject.Find("Grunt 3").GetComponent<burningEnemy>());
			Run("wait 4.2");
			Assert.Null(GameObject.Find("InfuriateEffect(Clone)"));
			Assert.Empty(World.Errors);
		}

		[Fact]
		public void GunKeysSelectAndWrapAmongTheOwnedGunsOnly()
		{
			StartLevel(1);
			Run("key Alpha2");
			Assert.Equal(new[] { "Shotgun(Clone)" }, Held());
			Run("key E");
			Assert.Equal(new[] { "Musket(Clone)" }, Held());
			Run("key Q");
			Assert.Equal(new[] { "Shotgun(Clone)" }, Held());
			// Two guns: the ray gun key does nothing.
			Run("key Alpha3");
			Assert.Equal(new[] { "Shotgun(Clone)" }, Held());
			Run("wait 2");
			Run("key Space");
			// One shot, five bullets fanned out.
			GameObject[] bullets = GameObject.FindGameObjectsWithTag("bullet");
			Assert.Equal(5, bullets.Select(b => b.transform.eulerAngles.y).Distinct().Count());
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
