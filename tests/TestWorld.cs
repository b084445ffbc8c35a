// Each test starts from a fresh world and a fresh data folder; the engine is one static world, so tests run one
// at a time.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	public abstract class TestWorld : IDisposable
	{
		protected readonly string DataFolder;

		protected TestWorld()
		{
			DataFolder = Path.Combine(Path.GetTempPath(), "lane-tests-" + Guid.NewGuid().ToString("N"));
			// The game's random choices (spawns, drops) repeat from test to test.
			UnityEngine.Random.InitState(1);
			// As the host without --stats: the game's stats go to a closed local port.
			Host.Program.Start(DataFolder, false);
		}

		// Runs a host command, as a user typing it.
		protected static string Run(string command) { return Host.Program.Run(command); }

		// What the screen shows: an active object's label text, and whether an object is active.
		protected static string Text(string path) { return GameObject.Find(path).GetComponent<UILabel>().text; }
		protected static bool Active(string path) { return GameObject.Find(path) != null; }

		public void Dispose()
		{
			World.Reset(DataFolder);
			try { Directory.Delete(DataFolder, true); } catch(IOException) { }
			// The Encryption Manager writes its mirror files as "<data folder>\<name>", beside the folder here.
			foreach(string f in Directory.GetFiles(Path.GetDirectoryName(DataFolder), Path.GetFileName(DataFolder) + "*"))
				if(f.StartsWith(DataFolder + "\\")) File.Delete(f);
			// The screen and the host settings outlive the world: back to their defaults for the next tests.
			Screen.SetResolution(1280, 720, false);
			Application.systemLanguage = SystemLanguage.English;
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		}
	}
}
