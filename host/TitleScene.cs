// Scene "Title": the objects its scripts look up, with the project's real components. The title screen: the
// start-up scripts, and a click on the title loads the main menu.
using UnityEngine;

namespace Host
{
	public static class TitleScene
	{
		public static void Build()
		{
			Common.StartUp();
			LoadMenu title = Common.Button("Title").AddComponent<LoadMenu>();
			title.menuAtlas = new Material();
			title.fullscreen = true;
		}
	}
}
