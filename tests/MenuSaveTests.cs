// Save data (job 20) and metrics (job 21): the Encryption Manager's copies and their vote, the stats server.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using E = EncryptionManager.EncryptedItems;

namespace Tests
{
	public class MenuSaveTests : MenuWorld
	{
		[Fact]
		public void SavedItemsSurviveARestartAndTheFilesOutvoteATamperedPref()
		{
			ToMenu();
			SetItem(E.ORBS, 1234);
			Assert.NotEqual("1234", PlayerPrefs.GetString("coins"));
			Assert.Equal(1234, Em.decryptuic(PlayerPrefs.GetString("coins")));
			PlayerPrefs.SetString("coins", Em.encrypt(99999));
			Host.Program.Start(DataFolder, false);
			Assert.Equal(1234, Item(E.ORBS));
			Assert.Equal(1, Item(E.MUSKET));
			// A damaged copy (bad checksum) counts as 0; with a mirror file lost as well, the other three
			// files still carry the vote.
			string[] files = Directory.GetFiles(Path.GetDirectoryName(DataFolder), Path.GetFileName(DataFolder) + "*").Where(f => f.StartsWith(DataFolder + "\\")).ToArray();
			Assert.Equal(4, files.Length);
			PlayerPrefs.SetString("coins", "0000-0000-0001");
			File.WriteAllText(DataFolder + "\\GOML.dat", "");
			Host.Program.Start(DataFolder, false);
			Assert.Equal(1234, Item(E.ORBS));
			// Without agreeing copies an item falls back to 0.
			foreach(string f in files)
				File.WriteAllText(f, "");
			Host.Program.Start(DataFolder, false);
			Assert.Equal(0, Item(E.ORBS));
			ToMenu();
			Assert.Equal(2, Item(E.SOUNDWAVE));
			Assert.Empty(World.Errors);
		}

		[Fact]
		public void MetricsGetAnIdAndBonusesAndSendHeldDataOnce()
		{
			TextWriter console = Console.Out;
			StringWriter log = new StringWriter();
			try
			{
				Host.Program.Start(DataFolder, true);
				Console.SetOut(TextWriter.Synchronized(log));
				ToMenu();
				Until(() => log.ToString().Contains("t=3"));
				string id = PlayerPrefs.GetString("ID");
				// The operator's bonus, queued by the first command of a new start, is what its check receives.
				Host.Program.Start(DataFolder, true);
				Run("bonus 300 2 0 0 0 1 Welcome back!");
				ToMenu();
				Until(() => Popup() == "Welcome back!");
				Assert.Equal(300, Item(E.ORBS));
				Assert.Equal(3, Item(E.MUSKET));
				Assert.Equal(3, Item(E.SOUNDWAVE));
				Assert.Equal("300", Text("Orbs"));
				// Data held for later goes out with the next answer, as it is, and only once.
				string address = PlayerPrefs.GetString("serverAddressMain");
				MetricManager.instance.SetURLData(address + "t=0&d=" + id + "~held", 0);
				MetricManager.instance.SendMetrics(address + "t=4", 2);
				Until(() => log.ToString().Contains("~held"));
				MetricManager.instance.SendMetrics(address + "t=4", 2);
				Until(() => log.ToString().Split('\n').Count(l => l.Contains("t=4")) == 2);
				Run("frames 20");
				string[] held = log.ToString().Split('\n').Where(l => l.Contains("~held")).ToArray();
				Assert.True(held.Length == 1, string.Join("\n", held));
				Assert.StartsWith("stats server: /stats.com/?t=0&d=" + id + "~held&", held[0]);
				// A bonus check answered while another request is out reads its own answer.
				Run("bonus 50");
				MetricManager.instance.SendMetrics(address + "t=3&d=" + id, 3);
				MetricManager.instance.SendMetrics(address + "t=4", 2);
				Until(() => Item(E.ORBS) == 350);
				Assert.Empty(World.Errors);
			}
			finally { Console.SetOut(console); }
		}
	}
}
