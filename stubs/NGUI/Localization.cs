// Stand-in for NGUI's Localization (NGUI is not on this machine): one table of "key = value"
// lines per language, read from the TextAsset named after the language (src/Resources/<language>.txt).
// Get returns the key itself when the table lacks it, so an unknown language shows the keys.
using System.Collections.Generic;
using UnityEngine;

public class Localization : MonoBehaviour
{
	static Localization mInstance;

	string mLanguage;
	Dictionary<string, string> mTable = new Dictionary<string, string>();

	/// <summary>
	/// The one Localization; made on demand on a kept GameObject named "Localization".
	/// </summary>
	static public Localization instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = Object.FindObjectOfType(typeof(Localization)) as Localization;
				if (mInstance == null)
				{
					GameObject go = new GameObject("Localization");
					Object.DontDestroyOnLoad(go);
					mInstance = go.AddComponent<Localization>();
				}
			}
			return mInstance;
		}
	}

	/// <summary>
	/// The language in use ("English" until set); setting it loads that language's table.
	/// </summary>
	public string currentLanguage
	{
		get
		{
			if (mLanguage == null) Load("English");
			return mLanguage;
		}
		set
		{
			if (value != mLanguage) Load(value);
		}
	}

	public string Get(string key)
	{
		if (mLanguage == null) Load("English");

		string val;
		if (key != null && mTable.TryGetValue(key, out val)) return val;
		return key;
	}

	void Awake()
	{
		if (mInstance == null) mInstance = this;
	}

	void OnDestroy()
	{
		if (mInstance == this) mInstance = null;
	}

	void Load(string language)
	{
		mLanguage = language ?? "";
		mTable = new Dictionary<string, string>();

		TextAsset asset = string.IsNullOrEmpty(mLanguage) ? null : Resources.Load(mLanguage, typeof(TextAsset)) as TextAsset;
		if (asset == null) return;

		foreach (string raw in asset.text.Split('\n'))
		{
			string line = raw.Trim();
			int eq = line.IndexOf('=');
			if (line.Length == 0 || line.StartsWith("//") || eq <= 0) continue;

			string key = line.Substring(0, eq).Trim();
			mTable[key] = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
		}
	}
}
