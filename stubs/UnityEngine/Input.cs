// Stand-in for Unity's engine (UnityEngine is not on this machine): Input, fed by the host (keys, mouse).
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Replays host key and mouse input as per-frame state: SetKey, TapKey and SetMouse queue
	/// changes, BeginFrame publishes them to the key and mouse queries, and EndFrame queues the
	/// release of tapped keys for the next frame.
	/// </summary>
	public static class Input
	{
		static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static HashSet<KeyCode> nextDown = new HashSet<KeyCode>(), nextUp = new HashSet<KeyCode>(), releaseNext = new HashSet<KeyCode>();
		static bool mouseHeld, mouseDown, mouseUp, nextMouseDown, nextMouseUp;
		static Vector3 mouse;
		internal static KeyCode guiKey = KeyCode.None;

		// Button names from the input settings, each with the keys that press it.
		static Dictionary<string, KeyCode[]> buttons = new Dictionary<string, KeyCode[]>
		{
			{ "Fire Gun", new[] { KeyCode.Space } },
			{ "Fire1", new[] { KeyCode.LeftControl, KeyCode.Mouse0 } },
			{ "Pause", new[] { KeyCode.Escape, KeyCode.P } },
			{ "Left", new[] { KeyCode.LeftArrow, KeyCode.A } },
			{ "Right", new[] { KeyCode.RightArrow, KeyCode.D } },
			{ "Musket", new[] { KeyCode.Alpha1 } },
			{ "Shotgun", new[] { KeyCode.Alpha2 } },
			{ "Ray Gun", new[] { KeyCode.Alpha3 } },
			{ "Next Gun", new[] { KeyCode.E } },
			{ "Previous Gun", new[] { KeyCode.Q } },
			{ "Use Rage", new[] { KeyCode.R } },
			{ "Use Trap", new[] { KeyCode.T } },
		};

		internal static void ResetState()
		{
			held.Clear(); down.Clear(); up.Clear(); nextDown.Clear(); nextUp.Clear(); releaseNext.Clear();
			mouseHeld = mouseDown = mouseUp = nextMouseDown = nextMouseUp = false;
			mouse = Vector3.zero;
			guiKey = KeyCode.None;
		}

		internal static void SetKey(KeyCode key, bool isDown)
		{
			if(isDown && !held.Contains(key)) nextDown.Add(key);
			if(!isDown && held.Contains(key)) nextUp.Add(key);
		}
		internal static void TapKey(KeyCode key) { SetKey(key, true); releaseNext.Add(key); }
		internal static void SetMouse(Vector3 position, bool buttonDown)
		{
			mouse = position;
			if(buttonDown && !mouseHeld) nextMouseDown = true;
			// A press and release before the next frame are both seen in it (GetMouseButtonDown and Up).
			if(!buttonDown && (mouseHeld || nextMouseDown)) nextMouseUp = true;
		}

		internal static void BeginFrame()
		{
			down = nextDown; up = nextUp;
			nextDown = new HashSet<KeyCode>(); nextUp = new HashSet<KeyCode>();
			foreach(KeyCode k in down) held.Add(k);
			foreach(KeyCode k in up) held.Remove(k);
			guiKey = KeyCode.None;
			foreach(KeyCode k in down) guiKey = k;
			mouseDown = nextMouseDown; mouseUp = nextMouseUp;
			nextMouseDown = nextMouseUp = false;
			if(mouseDown) mouseHeld = true;
			if(mouseUp) mouseHeld = false;
		}
		internal static void EndFrame()
		{
			foreach(KeyCode k in releaseNext) if(held.Contains(k)) nextUp.Add(k);
			releaseNext.Clear();
		}

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		/// <summary>
		/// A key name that does not parse gives KeyCode.None here, so these calls return false;
		/// Unity throws an ArgumentException instead.
		/// </summary>
		public static bool GetKey(string name) { return GetKey(KeyFromName(name)); }
		public static bool GetKeyDown(string name) { return GetKeyDown(KeyFromName(name)); }
		static KeyCode KeyFromName(string name)
		{
			KeyCode k;
			return System.Enum.TryParse(name.Replace(" ", ""), true, out k) ? k : KeyCode.None;
		}

		static KeyCode[] Keys(string button)
		{
			KeyCode[] k;
			if(!buttons.TryGetValue(button, out k)) throw new System.ArgumentException("Input Button " + button + " is not setup.");
			return k;
		}
		public static bool GetButton(string name) { foreach(KeyCode k in Keys(name)) if(GetKey(k)) return true; return false; }
		public static bool GetButtonDown(string name) { foreach(KeyCode k in Keys(name)) if(GetKeyDown(k)) return true; return false; }

		public static Vector3 mousePosition { get { return mouse; } }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
	}
}
