// Scene "GameOver": the objects its scripts look up, with the project's real components: the run's orbs, score
// and time, the falling TV, the leaderboard submit and sign-in, and the share-for-orbs buttons.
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
