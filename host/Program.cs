// The start: plays Unity's part for the game's scripts. Registers the scenes in build order, loads scene 0 and
// reads typed commands from standard input (`help` lists them).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Host
{
	public static class Program
	{
		const string Help = @"commands, one a line:
  help                          this list
  scene                         the current scene
  show                          active objects with their label texts; GUI texts
  click <object name>           click an object as NGUI's camera does (also a finger's tap beside the field)
  gui <button text>             press an OnGUI button
  key <KeyCode>                 key down this frame, up the next
  hold <KeyCode> / release <KeyCode>
  tap <object name>             a finger tap on the object's screen point
  select <object name> <value>  choose a popup list value
  slide <object name> <value>   set a slider
  wait <seconds> / frames <n>   run the game
  load <scene>                  load a scene by name or index
  set platform|language|reachability <value>
  prefs                         dump PlayerPrefs
  bonus <orbs> [<levels>] [<message>]
                                with --stats: the stats server grants a bonus, which the game's next check
                                (when the main menu first comes up) receives: orbs, then up to seven levels
                                to add (musket, shotgun, raygun, defenses, soundwave, cane time, infuriate)
  quit                          end the game (as does the end of input)";

		public static int Main(string[] args)
		{
			string data = "data";
			bool stats = false;
			for(int i = 0; i < args.Length; i++)
			{
				if(args[i] == "--data" && i + 1 < args.Length) data = args[++i];
				else if(args[i] == "--stats") stats = true;
			}
			Start(Path.GetFullPath(data), stats);
			string line;
			while(!World.QuitRequested && (line = Console.ReadLine()) != null)
			{
				line = line.Trim();
				if(line.Length == 0 || line.StartsWith("#")) continue;
				Console.WriteLine("> " + line);
				try { Console.Write(Run(line)); }
				catch(Exception e) { Console.WriteLine("error: " + e.Message); }
			}
			// The end of input closes the game as the quit command does.
			World.Quit();
			return 0;
		}

		// A fresh world with every scene registered and scene 0 loaded. The game's stats go to this machine: to the
		// stats server when asked, else to a closed local port (the game's own "no server" path).
		public static void Start(string dataFolder, bool stats)
		{
			World.Reset(dataFolder);
			string address = stats ? StatsServer.Start() : "http://127.0.0.1:1/?";
			foreach(string key in new[] { "serverAddressMain", "serverAddressStore", "serverAddressDevice" })
				PlayerPrefs.SetString(key, address);
			if(stats) Console.WriteLine("[stats] server at " + address);
			Scenes.Register();
			shownTexts.Clear();
			World.FrameEnded += PrintNewTexts;
			if(World.SceneCount > 0) World.LoadScene(0);
		}

		// Popup and slam texts as they happen: each frame, the text of an open MessagePopup and of every
		// playing UISlamText is printed when it is new or changed.
		static Dictionary<Component, string> shownTexts = new Dictionary<Component, string>();

		static void PrintNewTexts()
		{
			foreach(GameObject go in World.AllObjects)
			{
				if(!go.activeInHierarchy) continue;
				MessagePopup popup = go.GetComponent<MessagePopup>();
				if(popup != null)
				{
					string text = popup.IsPopupOpen() && popup.messageLabel != null ? popup.messageLabel.text : null;
					Show(popup, "[popup] ", text);
				}
				UISlamText slam = go.GetComponent<UISlamText>();
				UILabel label = slam != null ? go.GetComponent<UILabel>() : null;
				if(label != null) Show(slam, "[slam] ", label.text);
			}
		}

		static void Show(Component c, string prefix, string text)
		{
			string old;
			shownTexts.TryGetValue(c, out old);
			if(text == old) return;
			shownTexts[c] = text;
			if(!string.IsNullOrEmpty(text)) Console.WriteLine(prefix + text.Replace("\n", " / "));
		}

		// Runs one command; returns what it prints.
		public static string Run(string line)
		{
			string[] words = line.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
			string cmd = words[0], arg = words.Length > 1 ? words[1].Trim() : "";
			switch(cmd)
			{
			case "help": return Help + "\n";
			case "scene": return Application.loadedLevel + " " + Application.loadedLevelName + "\n";
			case "show": return Show();
			case "click":
			{
				GameObject go = Find(arg);
				// A click on an object with an enabled collider reaches both NGUI's handlers and Unity's OnMouse ones.
				if(InClosedPopup(go) || !UICamera.Click(go)) return arg + " can't be clicked (inactive, in a closed popup or no enabled collider)\n";
				World.MouseClick(go);
				// The touch is also a finger's press and release that FingerGestures sees in this frame, at a corner of
				// the screen: the HUD's buttons lie beside the field, where the ray meets no lane, house or player.
				Vector3 corner = new Vector3(0f, Screen.height - 1, 0f);
				World.SetMouse(corner, true);
				World.SetMouse(corner, false);
				World.Step();
				return "";
			}
			case "gui": World.PressGui(arg); World.Step(2); return "";
			case "key": World.TapKey(Key(arg)); World.Step(2); return "";
			case "hold": World.SetKey(Key(arg), true); World.Step(); return "";
			case "release": World.SetKey(Key(arg), false); World.Step(); return "";
			case "tap":
			{
				GameObject go = Find(arg);
				Vector3 p = Camera.main.WorldToScreenPoint(go.transform.position);
				World.SetMouse(p, true);
				World.Step();
				World.SetMouse(p, false);
				World.Step();
				return "";
			}
			case "select":
			{
				string[] p = Split(arg);
				Find(p[0]).GetComponent<UIPopupList>().selection = p[1];
				World.Step();
				return "";
			}
			case "slide":
			{
				string[] p = Split(arg);
				Find(p[0]).GetComponent<UISlider>().sliderValue = float.Parse(p[1], CultureInfo.InvariantCulture);
				World.Step();
				return "";
			}
			case "wait": World.Wait(float.Parse(arg, CultureInfo.InvariantCulture)); return "";
			case "frames": World.Step(int.Parse(arg)); return "";
			case "load":
			{
				int index;
				// At once, ahead of any load the old scene's scripts have asked for; then a frame runs its Start.
				if(int.TryParse(arg, out index)) World.LoadScene(index); else World.LoadScene(arg);
				World.Step();
				return "";
			}
			case "set":
			{
				string[] p = Split(arg);
				if(p[0] == "platform") Application.platform = Enum<RuntimePlatform>(p[1]);
				else if(p[0] == "language") Application.systemLanguage = Enum<SystemLanguage>(p[1]);
				else if(p[0] == "reachability") Application.internetReachability = Enum<NetworkReachability>(p[1]);
				else return "set platform|language|reachability <value>\n";
				return "";
			}
			case "prefs":
				return string.Concat(PlayerPrefs.All().OrderBy(kv => kv.Key).Select(kv => kv.Key + " = " + Convert.ToString(kv.Value, CultureInfo.InvariantCulture) + " (" + (kv.Value is int ? "int" : kv.Value is float ? "float" : "string") + ")\n"));
			case "bonus":
			{
				if(!StatsServer.Running) return "bonus needs the stats server (start with --stats)\n";
				// Up to eight numbers (orbs, then the upgrades); the rest of the line is the message.
				string[] w = arg.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				int[] n = new int[8];
				int count = 0;
				while(count < 8 && count < w.Length && int.TryParse(w[count], out n[count])) count++;
				string message = count < w.Length ? string.Join(" ", w, count, w.Length - count) : null;
				StatsServer.QueueBonus(message, n[0], n[1], n[2], n[3], n[4], n[5], n[6], n[7]);
				return "";
			}
			case "quit": World.Quit(); return "";
			default: return "unknown command: " + cmd + " (help lists them)\n";
			}
		}

		// A popup that is not open is off the screen in the game (its disappear animation takes it away).
		static bool InClosedPopup(GameObject go)
		{
			for(Transform t = go.transform; t != null; t = t.parent)
				if(t.GetComponent<MessagePopup>() != null) return !t.GetComponent<MessagePopup>().IsPopupOpen();
			return false;
		}

		static string[] Split(string arg)
		{
			// The name may hold spaces: the value is the last word, or the last words ("Simplified Chinese") when the
			// name before them is an active object's.
			int i = arg.LastIndexOf(' ');
			if(i < 0) throw new ArgumentException("expected <object name> <value>");
			for(int j = i; j > 0; j = arg.LastIndexOf(' ', j - 1))
				if(GameObject.Find(arg.Substring(0, j)) != null) { i = j; break; }
			return new[] { arg.Substring(0, i), arg.Substring(i + 1) };
		}

		static KeyCode Key(string name) { return Enum<KeyCode>(name); }
		static T Enum<T>(string name) where T : struct { return (T)System.Enum.Parse(typeof(T), name, true); }

		// An active object by name or path.
		public static GameObject Find(string name)
		{
			GameObject go = GameObject.Find(name);
			if(go == null) throw new ArgumentException("no active object named " + name);
			return go;
		}

		public static string Show()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			foreach(GameObject go in World.AllObjects.Where(g => g.activeInHierarchy))
			{
				UILabel label = go.GetComponent<UILabel>();
				bool clickable = go.GetComponent<Collider>() != null && go.GetComponent<Collider>().enabled && !InClosedPopup(go);
				sb.Append(PathOf(go)).Append(clickable ? " [click]" : "");
				if(label != null && label.enabled) sb.Append(" \"").Append(label.text).Append('"');
				// The older loop's slam text is a TextMesh.
				TextMesh mesh = go.GetComponent<TextMesh>();
				if(mesh != null && mesh.text.Length > 0) sb.Append(" \"").Append(mesh.text).Append('"');
				sb.Append('\n');
			}
			foreach(string g in GUI.Drawn) sb.Append("gui ").Append(g).Append('\n');
			return sb.ToString();
		}

		static string PathOf(GameObject go)
		{
			string p = go.name;
			for(Transform t = go.transform.parent; t != null; t = t.parent) p = t.name + "/" + p;
			return p;
		}
	}
}
