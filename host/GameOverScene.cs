// Scene "GameOver": the objects its scripts look up, with the project's real components.
using UnityEngine;

namespace Host
{
	public static class GameOverScene
	{
		public static void Build()
		{
			Common.EncryptionManager();
		}
	}
}
