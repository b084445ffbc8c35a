// Scene "Options": the objects its scripts look up, with the project's real components. The options page (music,
// sound, fullscreen and tutorial switches, resolution, language and difficulty lists, a slider and a checkbox),
// the credits page, the key-binding page with its restore-defaults button, the page buttons, the scroll bar with
// its arrows, the back button and the popup.
using UnityEngine;

namespace Host
{
	/// <summary>
	/// Build creates the scene in a fixed order: the managers and camera, the scroll view, the
	/// three pages, then the page toggles. Last comes the back button, which is also handed to the
	/// key-binding manager as its exit button.
	/// </summary>
	public static class OptionsScene
	{
		/// <summary>
		/// KeyPrefs and KeyCommands are parallel arrays: index i pairs a preference key with its
		/// shown command name, for example 5 pairs "RaygunKey" with "Ray Gun". The binding loop
		/// indexes KeyCommands by KeyPrefs.Length, so both must keep the same length and order.
		/// </summary>
		public static readonly string[] KeyPrefs = { "MoveLeftKey", "MoveRightKey", "FireKey", "MusketKey", "ShotgunKey", "RaygunKey", "SoundwaveKey", "CaneTimeKey", "InfuriateKey" };
		static readonly string[] KeyCommands = { "Move Left", "Move Right", "Fire", "Musket", "Shotgun", "Ray Gun", "Soundwave", "Cane Time", "Infuriate" };

		public static void Build()
		{
			Common.EncryptionManager();
			Common.MainCamera();
			Common.MusicManager();

			UIRoot uiRoot = Common.Add<UIRoot>("UI Root");
			// The ResolutionManager sits on the UI Root so that the resolution list built below
			// can be handed this instance directly.
			ResolutionManager resolution = uiRoot.gameObject.AddComponent<ResolutionManager>();
			Transform root = uiRoot.transform;
			GameObject full = Common.Obj("Fullscreen Key", root);
			full.AddComponent<ToggleFullscreen>();

			// The camera over the pages, moved by the scroll bar and its arrows.
			OptionsScrollbar scrollbar = Common.ScrollView(root, new Vector3(-220f, 1060f, 0f), "Scroll Up", "Scroll Down");
			// Every key button's drag script and both page toggles are given the same
			// UIDraggableCamera from this object, so they all move one shared view.
			GameObject view = scrollbar.camera;
			UIDraggableCamera viewCamera = view.GetComponent<UIDraggableCamera>();

			// The options page, under its title (one image per language).
			GameObject options = Common.Obj("Options Page", root);
			LocalizeTitle title = Common.Sprite("Options Title", options.transform, "OptionsTitle").gameObject.AddComponent<LocalizeTitle>();
			title.secondAtlas = Common.Add<UIAtlas>("Asian Atlas", title.transform);
			title.titles = new[]
			{
				new TitleLocalization { languageName = "French", imageName = "OptionsTitle_FR", xSize = 300f, ySize = 60f },
				new TitleLocalization { languageName = "Japanese", imageName = "OptionsTitle_JP" },
			};
			// For each switch, the second argument becomes the switch's key and the third is the
			// button text.
			Switch(options.transform, "Music Button", "MusicVolume", "Music");
			Switch(options.transform, "Sound Button", "SoundEffectVolume", "Sound");
			Switch(options.transform, "Fullscreen Button", "Fullscreen", "Fullscreen");
			Switch(options.transform, "Tutorial Button", "Tutorial", "Tutorial");
			UIPopupList resolutions = List(options.transform, "Resolution List", "1280x720", "1024x768", "1920x1080");
			resolutions.gameObject.AddComponent<ResolutionPopup>().resolutionManager = resolution;
			// Every language the game selects (AndroidAchievements), by its table's name.
			List(options.transform, "Language List", "English", "French", "Italian", "German", "Spanish", "Portuguese_BR", "Danish", "Dutch", "Finnish",
				"Japanese", "Korean", "Norwegian", "Polish", "Portuguese", "Russian", "Simplified Chinese", "Swedish", "Traditional Chinese", "Turkish")
				.gameObject.AddComponent<LanguageSelectionList>();
			List(options.transform, "Difficulty List", "Casual", "Normal", "Hard").gameObject.AddComponent<PopupListLoad>().key = "Difficulty";
			GameObject slider = Common.Obj("Sensitivity Slider", options.transform);
			slider.AddComponent<UISlider>();
			SliderLoad sliderLoad = slider.AddComponent<SliderLoad>();
			sliderLoad.key = "Sensitivity";
			// This only finds an active object named "Main Camera" that already exists at this
			// point; if none matches, the field is left null.
			sliderLoad.MainCamera = GameObject.Find("Main Camera");
			GameObject check = Common.UIButton("Vibrate Checkbox", options.transform, "Vibrate");
			check.AddComponent<UICheckbox>();
			check.AddComponent<CheckboxLoad>().key = "Vibrate";

			// The credits page.
			GameObject credits = Common.Obj("Credits Page", root);
			Common.Label("Credits Text", credits.transform, "Credits");
			// The page is hidden only after its children are built, so its contents exist but it
			// starts off. The options page stays the one that is shown.
			credits.SetActive(false);

			// The key-binding page: a button per command, the restore-defaults button.
			GameObject keys = Common.Obj("Key Bindings Page", root);
			GameObject keyText = Common.Label("Key Bindings Help", keys.transform, "Click a command, then press its key.").gameObject;
			KeyBindingsManager manager = keys.AddComponent<KeyBindingsManager>();
			// The array is sized from KeyPrefs, so adding a command means extending both arrays
			// above.
			manager.keyButtons = new ButtonInfo[KeyPrefs.Length];
			for(int i = 0; i < KeyPrefs.Length; i++)
			{
				Common.Label(KeyCommands[i] + " Command", keys.transform, KeyCommands[i]);
				// The binding button gets empty text here.
				GameObject b = Common.UIButton(KeyCommands[i] + " Key", keys.transform, "");
				SetKeyBinding set = b.AddComponent<SetKeyBinding>();
				set.playerPrefsKeyName = KeyPrefs[i];
				// Each binding button also gets a UIDragCamera on the shared camera, so a drag
				// that starts over a button still scrolls the page.
				set.cameraScript = b.AddComponent<UIDragCamera>();
				set.cameraScript.draggableCamera = viewCamera;
				manager.keyButtons[i] = new ButtonInfo { playerPrefsKey = KeyPrefs[i], button = b, commandName = KeyCommands[i] };
			}
			manager.text = new[] { keyText };
			manager.viewCamera = view;
			Common.UIButton("Restore Defaults Button", keys.transform, "Restore Defaults").AddComponent<RestoreDefaultsButton>();
			// The page starts hidden; only the options page is active when the scene opens.
			keys.SetActive(false);

			// The page buttons: options/credits, and the key bindings over either.
			GameObject creditsButton = Common.UIButton("Credits Button", root);
			// The two label sets, Options and Credits, each name the page objects that go with
			// that label.
			toggleGameObjects pages = creditsButton.AddComponent<toggleGameObjects>();
			pages.objects = new[]
			{
				new ObjectLabelSet { name = "Options", gameObjectSet = new[] { options } },
				new ObjectLabelSet { name = "Credits", gameObjectSet = new[] { credits } },
			};
			pages.icon = Common.Sprite<UISlicedSprite>("Icon", creditsButton.transform, "Options");
			pages.viewCamera = viewCamera;
			pages.scrollbar = scrollbar;
			pages.root = uiRoot;
			pages.clickClip = Common.Clip("Click");
			// Localization.instance must already exist when this runs. The caption is read once,
			// at build time.
			GameObject keyButton = Common.UIButton("Key Button", root, Localization.instance.Get("KeyBindings"));
			toggleKeyBindings keyPages = keyButton.AddComponent<toggleKeyBindings>();
			// The "KeyBindings" set holds no objects, while the "Back" set holds the key page.
			keyPages.objects = new[]
			{
				new ObjectLabelSet { name = "KeyBindings", gameObjectSet = new GameObject[0] },
				new ObjectLabelSet { name = "Back", gameObjectSet = new[] { keys } },
			};
			keyPages.otherToggleButton = pages;
			// These sets point at the same credits and options pages as pages.objects, but they
			// are listed in the reverse order.
			keyPages.toggleBasedOnOtherButton = new[]
			{
				new ObjectLabelSet { name = "Credits", gameObjectSet = new[] { credits } },
				new ObjectLabelSet { name = "Options", gameObjectSet = new[] { options } },
			};
			keyPages.viewCamera = viewCamera;
			keyPages.scrollbar = scrollbar;
			keyPages.icon = Common.Sprite<UISlicedSprite>("Icon", keyButton.transform, "KeyBindings");
			keyPages.clickClip = Common.Clip("Click");

			// The back button goes to "MainMenu" and is also stored as the key manager's exit
			// button.
			manager.exitButton = Common.SceneButton("Back Button", root, "MainMenu", true);
			Common.MessagePopup(root);
		}

		// An on/off switch: its image shows the state, the label greys when off.
		static void Switch(Transform page, string name, string key, string text)
		{
			// The button text becomes the switch's label: GetComponentInChildren below returns the
			// first UILabel on the button or under it. The "Image" sprite is not a label, so it
			// cannot be picked instead.
			GameObject go = Common.UIButton(name, page, text);
			// The image starts as "On", the same name the switch uses for its active image.
			Common.Sprite<UISlicedSprite>("Image", go.transform, "On");
			SwitchImageButtonClick s = go.AddComponent<SwitchImageButtonClick>();
			s.key = key;
			s.ActiveImage = "On";
			s.InactiveImage = "Off";
			s.switchClip = Common.Clip("Switch", 0.2f);
			s.label = go.GetComponentInChildren<UILabel>();
		}

		static UIPopupList List(Transform page, string name, params string[] items)
		{
			// The given items are appended, in order, to the list's existing items.
			UIPopupList list = Common.Add<UIPopupList>(name, page);
			list.items.AddRange(items);
			return list;
		}
	}
}
