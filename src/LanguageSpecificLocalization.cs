/*
 * At start, fills a UILabel with localized text. It uses the key of the first alternate whose
 * language matches the current one and falls back to the default key.
 */
using UnityEngine;

public class LanguageSpecificLocalization : MonoBehaviour {
	public string key;
	public LanguageKey[] alternateKeys;
	
	UILabel label;
	// Use this for initialization
	void Start () {
		label = GetComponent<UILabel>();
		string language = Localization.instance.currentLanguage;
		
		bool found = false;
		// With an empty alternates array the loop is skipped and the default key is used.
		for (int i=0; i<alternateKeys.Length ; ++i)
		{
			if (alternateKeys[i].languageName == language)
			{
				label.text = Localization.instance.Get(alternateKeys[i].key);
				found = true;
				break;
			}
		}
		
		if (!found)
			label.text = Localization.instance.Get(key);
	}
}

[System.Serializable]
public class LanguageKey
{
	public string languageName;
	public string key;
}
