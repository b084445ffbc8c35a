/*
 * On Start, moves the object to the local position listed for the current localization language;
 * with no match it stays put, and if several entries match, the last one wins.
 */
using UnityEngine;
using System;

public class RepositionForLocalization : MonoBehaviour 
{
	public LocalizationPosition [] languages;
	void Start()
	{
		string language = Localization.instance.currentLanguage;
		for(int i = 0; i < languages.Length; i++)
		{
			if(languages[i].languageName == language)
			{
				transform.localPosition = languages[i].newPos;
			}
		}
	}
}

/// <summary>
/// Pairs a language name with a local position so it can be set per language in the Inspector.
/// </summary>
[Serializable]
public class LocalizationPosition
{
	public string languageName;
	public Vector3 newPos;
}
