// Stand-in for Unity's engine (UnityEngine is not on this machine): PlayerPrefs, typed as in Unity (a key stored
// as a string reads as the default through GetInt/GetFloat) and kept in a file under persistentDataPath.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object>();
		const string FileName = "PlayerPrefs.txt";

		static string FilePath { get { return Path.Combine(Application.persistentDataPath ?? ".", FileName); } }

		internal static void Load()
		{
			values.Clear();
			if(!File.Exists(FilePath)) return;
			foreach(string line in File.ReadAllLines(FilePath))
			{
				string[] p = line.Split('\t');
				if(p.Length != 3) continue;
				string key = Unescape(p[1]), v = Unescape(p[2]);
				if(p[0] == "i") values[key] = int.Parse(v, CultureInfo.InvariantCulture);
				else if(p[0] == "f") values[key] = float.Parse(v, CultureInfo.InvariantCulture);
				else values[key] = v;
			}
		}

		public static void Save()
		{
			StringBuilder sb = new StringBuilder();
			foreach(KeyValuePair<string, object> kv in values)
			{
				string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string v = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(v)).Append('\n');
			}
			File.WriteAllText(FilePath, sb.ToString());
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for(int i = 0; i < s.Length; i++)
			{
				if(s[i] == '\\' && i + 1 < s.Length)
				{
					char c = s[++i];
					sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
				}
				else sb.Append(s[i]);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Each set, delete and DeleteAll rewrites the whole file at once, whereas Unity keeps
		/// changes in memory until Save or quit.
		/// </summary>
		static void Set(string key, object value) { values[key] = value; Save(); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); Save(); }
		public static void DeleteAll() { values.Clear(); Save(); }

		// For the host's `prefs` command: every key with its type and value.
		public static IEnumerable<KeyValuePair<string, object>> All() { return new Dictionary<string, object>(values); }
	}
}
