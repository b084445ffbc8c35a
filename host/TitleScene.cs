// Scene "Title": the objects its scripts look up, with the project's real components.
using UnityEngine;

namespace Host
{
	public static class TitleScene
	{
		public static void Build()
		{
			Common.EncryptionManager();
		}
	}
}
