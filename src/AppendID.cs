/*
 * Adds the ID saved in player prefs to the label's text, if one is stored.
 */
using UnityEngine;

public class AppendID : MonoBehaviour {

	private UILabel label;
	
	void Awake(){
	if(PlayerPrefs.HasKey("ID")){
			label = GetComponent<UILabel>();
			label.text += "\n\nID:\n" + PlayerPrefs.GetString("ID");	
		}
	}
}
