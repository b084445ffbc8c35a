// Scene "Level1": the objects its scripts look up, with the project's real components.
using UnityEngine;

namespace Host
{
	public static class Level1Scene
	{
		public static void Build()
		{
			Common.EncryptionManager();
		}
	}
}
