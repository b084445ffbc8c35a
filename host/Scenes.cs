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
			World.RegisterScene("Level1", () => LevelScene.Build("Guns/Shotgun"));
			World.RegisterScene("Results", ResultsScene.Build);
			// The older loop's later levels: each reward is used on the levels after the one that gives it.
			World.RegisterScene("Level2", () => LevelScene.Build("Rage/Infuriate"));
			World.RegisterScene("Level3", () => LevelScene.Build("Traps/InstaDeathTower"));
			World.RegisterScene("Level4", () => LevelScene.Build(null));
		}
	}
}
