// The game-over scene's leaderboard and sharing (jobs 13, 14), after a run started from the main menu.
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;
using static Tests.GameTests;

namespace Tests
{
	public class GameOverTests : TestWorld
	{
		// Plays a little, then leaves the run for the game-over screen by the pause menu's exit button.
		static int PlayThenExit()
		{
			NewGameManager gm = StartGame();
			Play(gm, 20f);
			// A run left between two levels sends no metrics; this one is left in a wave.
			WaitFor(() => gm.GetCurrentState() == NewGameManager.gameState.inWave, 20f);
			int score = ScoreManager.instance.GetCurrentScore();
			Assert.True(score > 0);
			Run("click Pause Button");
			Run("click Exit Button");
			World.Step(3);
			Assert.Equal("GameOver", Application.loadedLevelName);
			return score;
		}

		[Fact]
		public void Job13_TheScoreGoesToTheLeaderboardAndTheButtonSignsOutAndIn()
		{
			int score = PlayThenExit();
			Assert.True(AndroidAchievements.instance.IsPluginConnected());
			Assert.Contains(AndroidAchievements.instance.GetScoreValues(), s => s != null && s.scoreValue == score);
			Assert.Equal(score.ToString(), Text("Score Label"));
			Assert.Equal(score.ToString(), Text("Best Score Label"));
			// Once slid in, the panel lists the board the submit loaded: one row, the run's, with its name and score.
			Run("wait 1");
			string[] rows = Run("show").Split('\n').Where(l => l.Contains("Leaderboard Row(Clone)/")).ToArray();
			Assert.Equal(new[] { "UI Root/Leaderboard Panel/Leaderboard Row(Clone)/Name \"Player\"", "UI Root/Leaderboard Panel/Leaderboard Row(Clone)/Score \"" + score + "\"" }, rows);
			Assert.False(Active("Loading Scores"));
			Run("click Google Play Button");
			World.Step();
			Assert.False(Ugs.Client.IsConnected);
			Run("click Google Play Button");
			World.Step();
			Assert.True(AndroidAchievements.instance.IsPluginConnected());
			Assert.Empty(World.Errors);
		}

		[Fact]
		public void Job13_AHigherLocalBestIsKeptOverALowerLeaderboardScore()
		{
			// The board holds an earlier, lower score of the player's; this device's best is higher.
			Ugs.Game.SubmitScore("YOUR_LEADERBOARD_ID", 100);
			Em().SetEncryptedItem(EncryptionManager.EncryptedItems.BESTSCORE, 500);
			Run("load MainMenu");
			WaitFor(() => AndroidAchievements.instance.GetPlayerScore() == 100, 5f);
			Run("load MainMenu");
			Assert.Equal("500", Text("Best Score"));
			Assert.Equal(500, Em().GetEncryptedItem(EncryptionManager.EncryptedItems.BESTSCORE));
			// In a run, passing the board's 100 is no new high score while the best is 500.
			StartGame();
			ScoreManager.instance.AddScore(200);
			Assert.NotEqual(Localization.instance.Get("NewHighScore"), Text("SlamTextLabel"));
			Assert.Empty(World.Errors);
		}

		[Fact]
		public void Job14_SharingAfterARunGivesFiftyOrbsOncePerNetwork()
		{
			Host.Program.Start(DataFolder, true);
			// The menu registers the device with the stats server first (its answer is the id metrics carry).
			Run("load MainMenu");
			for(int i = 0; i < 1000 && !PlayerPrefs.HasKey("ID"); i++) { Thread.Sleep(10); World.Step(); }
			PlayThenExit();
			// The run's metrics go to the stats server, whose answer (its time) offers the share buttons.
			for(int i = 0; i < 1000 && !Active("Social Panel"); i++) { Thread.Sleep(10); World.Step(); }
			Assert.True(Active("Social Panel"));
			// A user at GameOver clicks once the leaderboard rows are in.
			WaitFor(() => Active("Leaderboard Row(Clone)"), 5f);
			int orbs = Em().GetEncryptedItem(EncryptionManager.EncryptedItems.ORBS);
			Run("click Facebook Button");
			World.Step(5);
			Assert.Equal(orbs + 50, Em().GetEncryptedItem(EncryptionManager.EncryptedItems.ORBS));
			Assert.Equal((orbs + 50).ToString(), Text("Total Orbs Label"));
			Assert.False(GameObject.Find("Twitter Button").GetComponent<UIButton>().enabled);
			Run("click Facebook Button");
			World.Step(5);
			Assert.Equal(orbs + 50, Em().GetEncryptedItem(EncryptionManager.EncryptedItems.ORBS));
			// Quitting saves the share time, so a new start does not offer the share again at once.
			int posted = SocialNetworkManager.instance.GetLastPostTime();
			EncryptionManager em = Em();
			Run("quit");
			Assert.True(posted > 0);
			Assert.Equal(posted, em.GetEncryptedItem(EncryptionManager.EncryptedItems.FACEBOOKTIME));
			// On a new start the menu's later copies of the manager drop themselves and leave the saved time alone.
			Host.Program.Start(DataFolder, false);
			Run("load MainMenu");
			Run("load MainMenu");
			Assert.Equal(posted, Em().GetEncryptedItem(EncryptionManager.EncryptedItems.FACEBOOKTIME));
			Assert.Empty(World.Errors);
		}
	}
}
