/*
 * On start, sets this object's x and y scale from the entry whose language name matches the
 * current language, keeping z.
 */
using UnityEngine;

public class AdjustSizeForLocalization : MonoBehaviour {
	
	public LocalizeSize[] languages;
	
	void Start () {
		
		string lang = Localization.instance.currentLanguage;
	
		// Every entry is checked, so with duplicate names the last match wins; no match leaves the
		// scale as it was.
		for(int i = 0; i < languages.Length; i++){
			if(languages[i].languageName == lang){
				transform.localScale = new Vector3(languages[i].xSize, languages[i].ySize, transform.localScale.z);
			}
		}
	}
}

[System.Serializable]
public class LocalizeSize{
	
	public string languageName;
	public float xSize;
	public float ySize;
}
