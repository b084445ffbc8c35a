// Scene "Results": the objects its scripts look up, with the project's real components.
using UnityEngine;

namespace Host
{
	public static class ResultsScene
	{
		public static void Build()
		{
			Common.EncryptionManager();
		}
	}
}
