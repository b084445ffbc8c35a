// The options jobs (17, 18, 22, 23) through the host: switches, lists, key bindings, music and sound, language.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Options tests, run through the host from the main menu.
	/// </summary>
	public class MenuOptionsTests : MenuWorld
	{
		/// <summary>
		/// Counts objects named TempAudio by name alone, so a change in the count shows whether a
		/// click made a sound.
		/// </summary>
		static int Sounds() { return World.AllObjects.Count(g => g.name == "TempAudio"); }

		// A table's "key = value" lines (a key twice throws).
		static Dictionary<string, string> Table(string file)
		{
			// Only lines holding '=' count. Each is split at its first '=' and both sides are
			// trimmed, so a value may itself contain '='. A repeated key makes ToDictionary throw.
			return File.ReadLines(file).Where(l => l.Contains('=')).ToDictionary(l => l.Substring(0, l.IndexOf('=')).Trim(), l => l.Substring(l.IndexOf('=') + 1).Trim());
		}

		[Fact]
		public void SwitchesAndListsStoreTheirSettingsTypedAsTheScriptsReadThem()
		{
			ToMenu();
			ToScene("Options Button", "Options");
			// A fresh profile stores 0 for Fullscreen.
			Assert.Equal(0, PlayerPrefs.GetInt("Fullscreen"));
			Run("click Fullscreen Button");
			Assert.Equal(1, PlayerPrefs.GetInt("Fullscreen"));
			Assert.True(Screen.fullScreen);
			// The resolution keeps the fullscreen setting; the next start restores both.
			Run("select Resolution List 1024x768");
			// Picking a list entry stores width and height as separate ints.
			Assert.Equal(new[] { 1024, 768 }, new[] { PlayerPrefs.GetInt("ScreenWidth"), PlayerPrefs.GetInt("ScreenHeight") });
			Assert.True(Screen.fullScreen);
			Assert.Equal(814, GameObject.Find("UI Root").GetComponent<UIRoot>().manualHeight);
			Run("click Fullscreen Button");
			Assert.False(Screen.fullScreen);
			Run("click Fullscreen Button");
			// The screen is set back to windowed 1280×720 before the host restarts, so fullscreen
			// and 1024 can only come from the stored prefs.
			Screen.fullScreen = false;
			Screen.SetResolution(1280, 720, false);
			Host.Program.Start(DataFolder, false);
			Run("frames 1");
			Assert.True(Screen.fullScreen);
			Assert.Equal(1024, Screen.width);
			Run("key F");
			Run("load Options");
			Run("key F");
			Assert.False(Screen.fullScreen);
			// The list also shows the stored resolution when the Options scene loads.
			Assert.Equal("1024x768", GameObject.Find("Resolution List").GetComponent<UIPopupList>().selection);

			Run("click Tutorial Button");
			Assert.Equal(0, PlayerPrefs.GetInt("TutorialDeath"));
			Run("select Difficulty List Hard");
			Assert.Equal("Hard", PlayerPrefs.GetString("Difficulty"));
			Run("click Vibrate Checkbox");
			Assert.Equal(1, PlayerPrefs.GetInt("Vibrate"));
			// Sensitivity reads 1 although the test never set it.
			Assert.Equal(1f, PlayerPrefs.GetFloat("Sensitivity"));
			Run("click Credits Button");
			Assert.True(Active("Credits Text"));
			Assert.False(Active("Music Button"));
			Run("click Credits Button");
			Assert.True(Active("Music Button"));
			Assert.Empty(World.Errors);
		}

		[Fact]
		public void MusicAndSoundSwitchesMuteTheMenuAndLanguageSwitchesTheTexts()
		{
			ToMenu();
			AudioSource music = MusicManager.instance.GetComponent<AudioSource>();
			Assert.Equal("MenuMusic", music.clip.name);
			ToScene("Options Button", "Options");
			// The menu's music source carries over into the Options scene unchanged.
			Assert.Same(music, MusicManager.instance.GetComponent<AudioSource>());
			Run("click Music Button");
			Assert.True(music.mute);
			Assert.Equal(0, PlayerPrefs.GetInt("MusicVolume"));
			// Sound off: the switch's own click still sounds, the next clicks are silent.
			int before = Sounds();
			Run("click Sound Button");
			Assert.Equal(0, PlayerPrefs.GetInt("SoundEffectVolume"));
			Run("click Key Button");
			Run("click Key Button");
			Assert.Equal(before + 1, Sounds());
			Run("click Sound Button");
			Run("click Key Button");
			Assert.Equal(before + 2, Sounds());
			Run("click Key Button");

			Assert.Equal("OptionsTitle", GameObject.Find("Options Title").GetComponent<UISprite>().spriteName);
			Run("select Language List French");
			Assert.Equal("French", Localization.instance.currentLanguage);
			ToScene("Back Button", "MainMenu");
			Assert.True(MusicManager.instance.GetComponent<AudioSource>().mute);
			// The menu in French: the logo's atlas and size, the texts and their places.
			UISprite logo = GameObject.Find("Logo").GetComponent<UISprite>();
			Assert.Equal("GOML_Logo_FR", logo.spriteName);
			Assert.Equal("Logo_French", logo.atlas.name);
			Assert.Equal(1.2f, logo.transform.localScale.x);
			Assert.Equal("Orbes", Text("Orbs Caption"));
			Assert.Equal("BEST SCORE", Text("Best Score Caption"));
			Assert.Equal(new Vector3(-40f, 200f, 0f), GameObject.Find("Best Score Caption").transform.localPosition);
			Assert.Equal(new Vector3(-20f, 0f, 0f), GameObject.Find("Menu Panel").transform.localPosition);
			ToScene("Options Button", "Options");
			Assert.Equal("OptionsTitle_FR", GameObject.Find("Options Title").GetComponent<UISprite>().spriteName);
			ToScene("Back Button", "MainMenu");
			Run("click Quit Button");
			Assert.Equal(Localization.instance.Get("AreYouSureQuit"), Popup());
			// The quit question comes from the localization table, not the English text.
			Assert.NotEqual("Are you sure you want to quit?", Popup());
			Run("click No Button");
			// The game's own music takes over, muted as set.
			ToScene("New Game Button", "Game");
			InGameMusicManager inGame = Assert.IsType<InGameMusicManager>(MusicManager.instance);
			// The in-game music manager replaces the menu's and is already muted by the stored
			// MusicVolume of 0.
			Assert.True(inGame.mainAudioSource[0].mute);
			Assert.Empty(World.Errors);
		}

		[Fact]
		public void KeysAreBoundOnceEachAndTheDefaultsCanBeRestored()
		{
			ToMenu();
			ToScene("Options Button", "Options");
			Run("click Key Button");
			Assert.Equal("A", Text("Move Left Key/Label"));
			Assert.Equal("1", Text("Musket Key/Label"));
			Run("click Move Left Key");
			Run("key LeftShift");
			Assert.Equal("LeftShift", PlayerPrefs.GetString("MoveLeftKey"));
			Assert.Equal("LeftShift", Text("Move Left Key/Label"));
			// A key already bound moves: the other command is unbound and told so.
			Run("click Fire Key");
			Run("key D");
			Assert.Equal("Move Right is now unbound!", Popup());
			Assert.Equal("", PlayerPrefs.GetString("MoveRightKey"));
			Assert.Equal("D", PlayerPrefs.GetString("FireKey"));
			Run("click OK Button");
			// So does a default number key, before and after the defaults are restored.
			Run("click Ray Gun Key");
			// Alpha2 is the shotgun's default, so it moves to the ray gun the same way.
			Run("key Alpha2");
			Assert.Equal("Shotgun is now unbound!", Popup());
			Run("click OK Button");
			// Escape while binding clears the key.
			Run("click Musket Key");
			Run("key Escape");
			Assert.Equal("", PlayerPrefs.GetString("MusketKey"));
			Run("click Restore Defaults Button");
			// Restoring asks first; the popup shows no Yes or Confirm button, and Restore Button
			// answers it.
			Assert.Equal("Restore all key bindings?", Popup());
			// Opening it leaves the cleared key's label as it is.
			Assert.Equal("", Text("Musket Key/Label"));
			Assert.False(Active("Message Popup/Yes Button") || Active("Message Popup/Confirm Button"));
			Run("click Restore Button");
			Assert.Null(Popup());
			// Restoring sets these four keys back to their defaults.
			Assert.Equal(new[] { "A", "D", "Space", "Alpha1" }, new[] { "MoveLeftKey", "MoveRightKey", "FireKey", "MusketKey" }.Select(PlayerPrefs.GetString).ToArray());
			Assert.Equal("1", Text("Musket Key/Label"));
			Run("click Shotgun Key");
			// After the restore Alpha1 belongs to the musket again, so the shotgun taking it
			// unbinds the musket.
			Run("key Alpha1");
			Assert.Equal("Musket is now unbound!", Popup());
			Run("click OK Button");
			// Escape when not binding leaves the options.
			Run("key Escape");
			Run("wait 1");
			Assert.Equal("MainMenu", Application.loadedLevelName);
			Assert.Empty(World.Errors);
		}

		[Fact]
		public void EveryLanguageTableHoldsEveryEnglishKeyAndTheOptionsOfferIt()
		{
			ToMenu();
			ToScene("Options Button", "Options");
			UIPopupList list = GameObject.Find("Language List").GetComponent<UIPopupList>();
			// The language tables are read from a Resources folder beside the test binaries;
			// English.txt sets the keys, and it is checked too.
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
			string[] keys = Table(Path.Combine(folder, "English.txt")).Keys.ToArray();
			foreach(string file in Directory.GetFiles(folder, "*.txt"))
			{
				string language = Path.GetFileNameWithoutExtension(file);
				Dictionary<string, string> table = Table(file);
				// An empty value counts as missing, just as an absent key does.
				string[] missing = keys.Where(k => !table.ContainsKey(k) || table[k].Length == 0).ToArray();
				Assert.True(missing.Length == 0, language + " lacks " + string.Join(", ", missing));
				// The options offer it, and choosing it loads its table.
				Assert.Contains(language, list.items);
				// The selection is set directly instead of through Run, and the loaded table is
				// then checked through one key.
				list.selection = language;
				Assert.Equal(table["AreYouSureQuit"], Localization.instance.Get("AreYouSureQuit"));
			}
			Assert.Empty(World.Errors);
		}
	}
}
