// The menu tests' base: a fresh world at the intro (its metrics go to a closed local port, no stats server), and
// helpers to reach the menus and read what they show.
using System;
using System.IO;
using UnityEngine;

namespace Tests
{
	public abstract class MenuWorld : TestWorld
	{
		protected static void ToMenu()
		{
			Run("wait 1");
			Xunit.Assert.Equal("MainMenu", Application.loadedLevelName);
		}

		protected static void ToScene(string button, string scene)
		{
			Run("click " + button);
			Run("wait 1");
			Xunit.Assert.Equal(scene, Application.loadedLevelName);
		}

		protected static EncryptionManager Em { get { return GameObject.Find("Encryption Manager").GetComponent<EncryptionManager>(); } }
		protected static int Item(EncryptionManager.EncryptedItems item) { return Em.GetEncryptedItem(item); }
		protected static void SetItem(EncryptionManager.EncryptedItems item, int value) { Em.SetEncryptedItem(item, value); }

		// The open popup's message, or null.
		protected static string Popup()
		{
			MessagePopup p = MessagePopup.instance;
			return p != null && p.IsPopupOpen() ? p.messageLabel.text : null;
		}

		// Runs frames until the condition holds (network answers come in real time).
		protected static void Until(Func<bool> condition, float seconds = 10f)
		{
			DateTime end = DateTime.Now.AddSeconds(seconds);
			while(!condition() && DateTime.Now < end) { World.Step(); System.Threading.Thread.Sleep(5); }
			Xunit.Assert.True(condition(), "timed out");
		}
	}
}
