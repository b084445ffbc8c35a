// Scene "MainMenu": the objects its scripts look up, with the project's real components. The persistent managers
// are created here (their scripts keep the first copy), then the menu: new game with the start-level boost,
// continue, store, options, quit and more games, the animated panel, the Play Games sign-in and the popup.
using UnityEngine;

namespace Host
{
	public static class MainMenuScene
	{
		public static void Build()
		{
			Common.EncryptionManager();
			Common.MainCamera();
			Common.MusicManager();
			Common.PersistentManagers();

			Transform root = Common.Add<UIRoot>("UI Root").transform;

			// The logo UFO and the menu's character.
			MainMenuLogoUFOAnimation ufo = Common.Sprite("Logo UFO", root, "LogoUFO").gameObject.AddComponent<MainMenuLogoUFOAnimation>();
			ufo.startClip = Common.Clip("UFOStart");
			ufo.hoverClip = Common.Clip("UFOHover");
			GameObject murray = Common.Obj("Murray", root);
			Common.Clips(murray, 1f, "MenuIdle", "PACE", "PACEIDLE1");
			murray.AddComponent<MurrayMenu>().fullAnim = true;

			// The button panel slides in; each button waves up and settles.
			GameObject panel = Common.Obj("Menu Panel", root);
			MainMenuPanelAnimate panelAnim = panel.AddComponent<MainMenuPanelAnimate>();
			panelAnim.finalPosition = Vector3.zero;
			panelAnim.animationDuration = 0.5f;
			panelAnim.bounceSound = Common.Clip("Bounce");
			panelAnim.shiftForLocalization = true;
			panelAnim.languageAdjustments = new[] { new LocalizePosition { languageName = "French", adjustPos = new Vector3(-20f, 0f, 0f) } };

			GameObject newGame = Common.UIButton("New Game Button", panel.transform, "New Game");
			NewGameButton newGameButton = newGame.AddComponent<NewGameButton>();
			newGameButton.sceneName = "Game";
			newGameButton.showLoading = true;
			newGameButton.loadingLabel = Common.Label("Loading Label", panel.transform, "Loading").gameObject;
			newGameButton.loadingLabel.SetActive(false);
			newGameButton.loadProgressSlider = Common.Add<UISlider>("Loading Bar", panel.transform);
			newGameButton.loadProgressSlider.sliderValue = 0f;
			newGameButton.loadProgressSlider.gameObject.SetActive(false);

			GameObject cont = Common.UIButton("Continue Button", panel.transform, "Continue");
			cont.AddComponent<LoadGameButton>();

			GameObject boost = Common.UIButton("Boost Button", panel.transform);
			BoostLevelButton boostButton = boost.AddComponent<BoostLevelButton>();
			boostButton.SkipLevels = Common.SkipLevels();
			boostButton.levelLabel = Common.Label("Level", boost.transform, "1");
			boostButton.costLabel = Common.Label("Cost", boost.transform, "");
			boostButton.orbIcon = Common.Sprite("Orb Icon", boost.transform, "Orb");
			boostButton.clickClip = Common.Clip("Click");

			// The starting-level arrows (a pair: each shows the other).
			UILabel levelLabel = Common.Label("Starting Level", panel.transform, "1");
			GameObject up = Common.UIButton("Level Up Button", panel.transform, "+");
			GameObject down = Common.UIButton("Level Down Button", panel.transform, "-");
			SetLevelLabel upScript = up.AddComponent<SetLevelLabel>();
			SetLevelLabel downScript = down.AddComponent<SetLevelLabel>();
			upScript.label = downScript.label = levelLabel;
			upScript.otherButton = down;
			downScript.otherButton = up;
			downScript.increase = false;

			LoadSceneButton store = Common.SceneButton("Store Button", panel.transform, "Store");
			GameObject shedHighlight = Common.Sprite("Store Highlight", store.transform, "Highlight").gameObject;
			shedHighlight.SetActive(false);
			LoadSceneButton options = Common.SceneButton("Options Button", panel.transform, "Options");
			GameObject quit = Common.UIButton("Quit Button", panel.transform, "Quit");
			quit.AddComponent<QuitGameButton>();
			GameObject more = Common.UIButton("More Games Button", panel.transform, "More Games");
			more.AddComponent<ShowMoreGamesButton>().siteName = "127.0.0.1/more-games";

			float delay = 0f;
			foreach(GameObject b in new[] { newGame, cont, boost, store.gameObject, options.gameObject, quit, more })
			{
				ButtonWaveAnimation wave = b.AddComponent<ButtonWaveAnimation>();
				wave.finalPosition = b.transform.localPosition;
				wave.waveUpPosition = b.transform.localPosition + new Vector3(0f, 20f, 0f);
				wave.delayAmount = delay += 0.1f;
				wave.animationFinishedClip = Common.Clip("Wave", 0.2f);
			}
			// While a popup is open, the menu's buttons are off.
			newGameButton.disableForPopup = new[] { newGame, boost, store.gameObject, options.gameObject, quit, more };

			// The orbs (caption and count centred together) and the best score.
			GameObject orbsLine = Common.Obj("Orbs Line", root);
			CenterMultipleUILabels center = orbsLine.AddComponent<CenterMultipleUILabels>();
			center.Start = Common.Obj("Frame Start", root).transform;
			center.End = Common.Obj("Frame End", root).transform;
			center.End.localPosition = new Vector3(300f, 0f, 0f);
			LanguageSpecificLocalization caption = Common.Label("Orbs Caption", orbsLine.transform, "").gameObject.AddComponent<LanguageSpecificLocalization>();
			caption.key = "Orbs";
			caption.alternateKeys = new[] { new LanguageKey { languageName = "Japanese", key = "OrbsLowercase" } };
			UILabel orbs = Common.Label("Orbs", orbsLine.transform, "0");
			orbs.gameObject.AddComponent<SetLabelValue>().key = "coins";
			UILabel bestCaption = Common.Label("Best Score Caption", root, "Best score");
			bestCaption.gameObject.AddComponent<ForceCapitalization>();
			bestCaption.gameObject.AddComponent<RepositionForLocalization>().languages = new[] { new LocalizationPosition { languageName = "French", newPos = new Vector3(-40f, 200f, 0f) } };
			Common.Label("Best Score", root, "0").gameObject.AddComponent<SetLabelValue>().key = "BestScore";

			// The logo: its own atlas and size per language.
			UISprite logo = Common.Sprite("Logo", root, "GOML_Logo");
			logo.gameObject.AddComponent<LocalizeLogo>();
			logo.gameObject.AddComponent<AdjustSizeForLocalization>().languages = new[] { new LocalizeSize { languageName = "French", xSize = 1.2f, ySize = 1f } };
			GameObject atlases = Common.Obj("Logo Atlases");
			atlases.SetActive(false);
			foreach(string language in new[] { "French", "Spanish", "Italian", "German", "Danish", "Finnish", "Japanese", "Korean", "Norwegian", "Polish", "Russian", "Turkish", "Chinese_Simplified", "Chinese_Traditional" })
				Resources.Register("Atlas/Logo_" + language, Common.Add<UIAtlas>("Logo_" + language, atlases.transform).gameObject);

			DataFromMenu data = Common.Add<DataFromMenu>("Data From Menu");
			data.startButton = newGameButton;
			data.shedHighlight = shedHighlight;
			data.fontAtlases = new[] { new Material() };
			data.orbsLabel = orbs;

			// The Play Games sign-in (the leaderboard panel is in the GameOver scene, where the run's score loads it).
			Common.UIButton("Google Play Button", root, "Sign In").AddComponent<GooglePlayButton>().type = GooglePlayButton.gcButtonType.Leaderboard;
			GameObject gameCenter = Common.UIButton("Game Center Button", root);
			GameCenterButton gameCenterButton = gameCenter.AddComponent<GameCenterButton>();
			gameCenterButton.background = Common.Sprite<UISlicedSprite>("Background", gameCenter.transform);
			gameCenterButton.icon = Common.Sprite("Icon", gameCenter.transform).gameObject;

			// The panel starts off screen (children are placed first: a new child keeps its world position).
			panel.transform.localPosition = new Vector3(0f, -400f, 0f);
			Common.MessagePopup(root, newGameButton);
		}

	}
}
