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
			Host.Program.Start(DataFolder, false);
		}

		// Runs a host command, as a user typing it.
		protected static string Run(string command) { return Host.Program.Run(command); }

		public void Dispose()
		{
			World.Reset(DataFolder);
			try { Directory.Delete(DataFolder, true); } catch(IOException) { }
		}
	}
}
