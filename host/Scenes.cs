// The scenes in build order (scripts depend on indices 1, 2 and 4, see MainMenuAnimate). Each builder, in its own
// file, creates the objects its scripts look up, with the project's real components.
using UnityEngine;

namespace Host
{
	public static class Scenes
	{
		public static void Register()
		{
			World.RegisterScene("Intro", IntroScene.Build);
			World.RegisterScene("Title", TitleScene.Build);
			World.RegisterScene("MainMenu", MainMenuScene.Build);
			World.RegisterScene("Game", GameScene.Build);
			World.RegisterScene("GameOver", GameOverScene.Build);
			World.RegisterScene("Store", StoreScene.Build);
			World.RegisterScene("Options", OptionsScene.Build);
			World.RegisterScene("Setup", SetupScene.Build);
			World.RegisterScene("Level1", Level1Scene.Build);
			World.RegisterScene("Results", ResultsScene.Build);
		}
	}
}
