// Scene "GameOver": the objects its scripts look up, with the project's real components: the run's orbs, score
// and time, the falling TV, the leaderboard submit and sign-in, the leaderboard panel the submit fills, and the
// share-for-orbs buttons.
using UnityEngine;

namespace Host
{
	public static class GameOverScene
	{
		public static void Build()
		{
			Common.EncryptionManager();
			Common.MainCamera().gameObject.AddComponent<CameraShake>();
			Common.MusicManager();
			// Kept from the menu when the game started there; these scripts drop their own later copies.
			Common.Add<AndroidAchievements>("Android Achievements");
			Common.Add<SocialNetworkManager>("Social Network Manager");

			GameObject root = Common.Obj("UI Root");
			Common.MessagePopup(root.transform);

			Common.Label("Orbs Label", root.transform, "").gameObject.AddComponent<DisplayScoreData>().type = DisplayScoreData.ScoreDisplayType.Orbs;
			Common.Label("Score Label", root.transform, "").gameObject.AddComponent<DisplayScoreData>().type = DisplayScoreData.ScoreDisplayType.Score;
			Common.Label("Time Label", root.transform, "").gameObject.AddComponent<DisplayScoreData>().type = DisplayScoreData.ScoreDisplayType.Time;
			Common.Label("Best Score Label", root.transform, "").gameObject.AddComponent<SetLabelValue>().key = "BestScore";
			UILabel orbsTotal = Common.Label("Total Orbs Label", root.transform, "");
			orbsTotal.gameObject.AddComponent<SetLabelValue>().key = "coins";

			GameObject tv = Common.Obj("TV", root.transform);
			tv.transform.localPosition = new Vector3(0f, 400f, 0f);
			GameOverTVAnimation tvAnim = tv.AddComponent<GameOverTVAnimation>();
			tvAnim.delayAmount = 0.5f;
			tvAnim.finalPosition = Vector3.zero;
			tvAnim.animationMethod = UITweener.Method.EaseIn;
			tvAnim.animationDuration = 1f;
			tvAnim.fallOverCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
			tvAnim.dropClip = Common.Clip("TV drop", 1f);
			foreach(string grass in new[] { "GrassAnimationLeft", "GrassAnimationRight" })
			{
				UISprite sprite = Common.Sprite(grass, root.transform, "grass_01");
				sprite.enabled = false;
				sprite.gameObject.AddComponent<UISpriteAnimation>().enabled = false;
			}

			Common.SceneButton("Main Menu Button", root.transform, "MainMenu", true);
			LoadSceneButton store = Common.SceneButton("Store Button", root.transform, "Store");
			GameObject shedHighlight = Common.Sprite("Shed Highlight", store.transform, "highlight").gameObject;
			shedHighlight.SetActive(false);
			Common.UIButton("Google Play Button", root.transform, "Sign in").AddComponent<GooglePlayButton>().type = GooglePlayButton.gcButtonType.Leaderboard;
			Common.UIButton("Game Center Button", root.transform, "Game Center").AddComponent<GameCenterButton>();

			// The leaderboard panel slides in, then lists the scores the run's submit loads: a row per score, made
			// from the bar asset.
			GameObject board = Common.Obj("Leaderboard Panel", root.transform);
			MainMenuPanelAnimate boardAnim = board.AddComponent<MainMenuPanelAnimate>();
			boardAnim.finalPosition = new Vector3(300f, 0f, 0f);
			boardAnim.animationDuration = 0.5f;
			boardAnim.delayAmount = 0.3f;
			LeaderboardManager leaderboard = board.AddComponent<LeaderboardManager>();
			leaderboard.leaderboardPanel = boardAnim;
			leaderboard.loadLabel = Common.Label("Loading Scores", board.transform, "Loading");
			GameObject first = Common.Obj("First Row", board.transform);
			first.transform.localPosition = new Vector3(0f, 100f, 0f);
			leaderboard.firstExample = first;
			GameObject firstBar = Common.Obj("Row Bar", first.transform);
			firstBar.transform.localScale = new Vector3(300f, 40f, 1f);
			leaderboard.firstExampleBar = firstBar;
			// The bar is an asset, not a scene object: the rows made from it are active.
			GameObject bar = GameScene.Prefab("Leaderboard Row");
			Common.Label("Name", bar.transform, "");
			Common.Label("Score", bar.transform, "");
			leaderboard.leaderboardBar = bar;
			board.transform.localPosition = new Vector3(600f, 0f, 0f);

			// Sharing: the panel shows once the stats server says the last post is long enough ago.
			GameObject social = Common.Obj("Social Panel", root.transform);
			GameObject fb = Common.UIButton("Facebook Button", social.transform, "Share");
			GameObject tw = Common.UIButton("Twitter Button", social.transform, "Tweet");
			FacebookInitialize facebook = fb.AddComponent<FacebookInitialize>();
			TwitterInitialize twitter = tw.AddComponent<TwitterInitialize>();
			facebook.background = Common.Sprite<UISlicedSprite>("Background", fb.transform);
			facebook.otherScript = twitter;
			facebook.orbsLabel = orbsTotal;
			twitter.background = Common.Sprite<UISlicedSprite>("Background", tw.transform);
			twitter.otherScript = facebook;
			twitter.orbsLabel = orbsTotal;
			twitter.consumerKey = "consumer-key";
			twitter.consumerSecret = "consumer-secret";
			social.SetActive(false);

			GameOverMenu menu = Common.Add<GameOverMenu>("Game Over Menu Manager");
			menu.shedButtonHighlight = shedHighlight;
			menu.fontAtlas = GameScene.Mat("Font Atlas");
			menu.socialNetworkingPanel = social;
		}
	}
}
