// Scene "Results": the objects its scripts look up, with the project's real components.
// The older loop's results: ResultsMenu reads the kept GameManager, LevelManager, StatTracker and ProgressTracker.
using UnityEngine;

namespace Host
{
	public static class ResultsScene
	{
		public static void Build()
		{
			Common.EncryptionManager();
			// The camera the OnGUI screen draws on; the kept Music Manager follows it.
			Common.MainCamera();
			Common.Add<ResultsMenu>("ResultsMenu");
		}
	}
}
