// Scene "Intro": the objects its scripts look up, with the project's real components. The start-up scripts set the
// language and screen mode; the splash logo fades while its video manager plays the intro movie and loads the
// main menu.
using UnityEngine;

namespace Host
{
	public static class IntroScene
	{
		public static void Build()
		{
			Common.StartUp();
			UISprite logo = Common.Sprite("Logo", null, "Logo");
			logo.alpha = 0f;
			IntroVideoManager video = logo.gameObject.AddComponent<IntroVideoManager>();
			video.videoFile = "Intro.mp4";
			logo.gameObject.AddComponent<FadeLogo>().videoPlayer = video;
		}
	}
}
