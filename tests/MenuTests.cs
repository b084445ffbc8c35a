// The menu jobs (1, 2, 4) through the host: start-up, new game, quit and links.
using UnityEngine;
using Xunit;
using E = EncryptionManager.EncryptedItems;

namespace Tests
{
	/// <summary>
	/// Tests the main menu through host commands, each test starting from a fresh world at the
	/// intro, run one at a time. ToMenu and ToScene wait one second and then check the loaded
	/// scene. Item and SetItem read and write the saved values through the Encryption Manager.
	/// Popup returns the open message, or null. Run, Text and Active act on the screen by object
	/// path, so a renamed button or label breaks these tests.
	/// </summary>
	public class MenuTests : MenuWorld
	{
		[Fact]
		public void StartUpSetsTheLanguageAndScreenAndReachesTheMainMenu()
		{
			Screen.fullScreen = false;
			Run("set language French");
			// One frame lets start-up apply the set language and full screen, which is why full
			// screen was switched off first.
			Run("frames 1");
			Application.systemLanguage = SystemLanguage.English; // the main menu then takes the device's language
			Assert.Equal("French", Localization.instance.currentLanguage);
			Assert.True(Screen.fullScreen);
			ToMenu();
			Assert.NotNull(MusicManager.instance);
			Assert.True(GameObject.Find("Music Manager Instance").GetComponent<AudioSource>().isPlaying);
			// The title screen: a click goes to the main menu.
			Run("load Title");
			ToScene("Title", "MainMenu");
			Assert.Empty(World.Errors);
		}

		[Fact]
		public void NewGameGivesTheStarterPackOnceAndLoadsTheGame()
		{
			ToMenu();
			// A fresh data folder reaches the menu with the starter pack of two soundwaves and one
			// musket, and with no Continue button.
			Assert.Equal(2, Item(E.SOUNDWAVE));
			Assert.Equal(1, Item(E.MUSKET));
			Assert.False(Active("Continue Button"));
			// A start level above the milestone is locked: the popup says so and the menu waits.
			Run("click Boost Button");
			Assert.Equal("5", Text("Boost Button/Level"));
			Assert.Equal("Locked", Text("Boost Button/Cost"));
			Run("click New Game Button");
			Assert.StartsWith("Locked", Popup());
			// While the popup is open the Store button is hidden; OK closes the popup and the
			// button comes back.
			Assert.False(Active("Store Button"));
			Run("click OK Button");
			Assert.Null(Popup());
			Assert.True(Active("Store Button"));
			Run("click Boost Button");
			Run("click Boost Button");
			Assert.Equal("1", Text("Boost Button/Level"));
			Run("click New Game Button");
			Assert.True(Active("Loading Label"));
			Assert.Empty(World.Errors);
			// One second lets the Game scene finish loading; the menu's music manager is not
			// carried into it.
			Run("wait 1");
			Assert.Equal("Game", Application.loadedLevelName);
			Assert.Null(GameObject.Find("Music Manager Instance"));
		}

		[Fact]
		public void ABoostWithinTheMilestoneIsOpenAndKeptForTheNextVisit()
		{
			ToMenu();
			// The menu reads the new milestone only after it is rebuilt, hence the trip to Store
			// and back.
			SetItem(E.MILESTONE, 5);
			ToScene("Store Button", "Store");
			ToScene("Back Button", "MainMenu");
			Assert.Equal(2, Item(E.SOUNDWAVE)); // the starter pack is given once
			Run("click Boost Button");
			Assert.Equal("", Text("Boost Button/Cost"));
			Run("click Boost Button");
			Assert.Equal("Locked", Text("Boost Button/Cost"));
			Run("click Boost Button");
			Run("click Boost Button");
			ToScene("Options Button", "Options");
			Assert.Equal(1, Item(E.MAXSTARTINGLEVEL));
			ToScene("Back Button", "MainMenu");
			Assert.Equal("5", Text("Boost Button/Level"));
			// The level arrows go up to the saved start level.
			Assert.False(Active("Level Down Button"));
			Run("click Level Up Button");
			Assert.Equal("2", Text("Starting Level"));
			Assert.False(Active("Level Up Button"));
			Run("click Level Down Button");
			Assert.Equal("1", Text("Starting Level"));
			Assert.True(Active("Level Up Button"));
			// The level the arrows leave is the one DataFromMenu reports.
			Assert.Equal(1, DataFromMenu.instance.GetStartingLevel());
			Assert.Empty(World.Errors);
		}

		/// <summary>
		/// A zero local position means the panel has finished sliding in.
		/// </summary>
		static Vector3 Panel() { return GameObject.Find("Menu Panel").transform.localPosition; }

		[Fact]
		public void TheMenuAnimatesAfterTheIntroAndTheGameOverButNotBackFromTheStore()
		{
			// Polling frame by frame from the intro catches the panel while it is still moving.
			Until(() => Application.loadedLevelName == "MainMenu");
			Run("frames 3");
			Assert.NotEqual(Vector3.zero, Panel());
			Assert.True(GameObject.Find("Murray").GetComponent<Animation>().IsPlaying("PACE"));
			Run("wait 1.5");
			Assert.Equal(Vector3.zero, Panel());
			Assert.Equal(Vector3.zero, GameObject.Find("New Game Button").transform.localPosition);
			ToScene("Store Button", "Store");
			Run("click Back Button");
			Until(() => Application.loadedLevelName == "MainMenu");
			Run("frames 3");
			Assert.Equal(Vector3.zero, Panel());
			// Passing through GameOver makes the next MainMenu animate again, unlike the return
			// from Store.
			Run("load GameOver");
			Run("load MainMenu");
			Run("frames 2");
			Assert.NotEqual(Vector3.zero, Panel());
			Assert.Empty(World.Errors);
		}

		[Fact]
		public void QuitAsksFirstAndMoreGamesOpensTheSite()
		{
			ToMenu();
			Run("click More Games Button");
			Assert.Contains("http://127.0.0.1/more-games", Application.OpenedUrls);
			Run("click Quit Button");
			Assert.Equal("Are you sure you want to quit?", Popup());
			Run("click No Button");
			Assert.Null(Popup());
			// A closed popup is off the screen: its yes button takes no click.
			Assert.Contains("can't be clicked", Run("click Confirm Button"));
			Assert.False(World.QuitRequested);
			// Escape opens the same quit question as the Quit button.
			Run("key Escape");
			Assert.Equal("Are you sure you want to quit?", Popup());
			Run("click Confirm Button");
			Assert.True(World.QuitRequested);
			Assert.Empty(World.Errors);
		}
	}
}
