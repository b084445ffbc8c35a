/*
 * Keeps a checkbox in step with an integer player pref. The value is loaded on Awake, with a
 * missing key stored as 0, and 1 or 0 is written on every toggle.
 */
using UnityEngine;

public class CheckboxLoad : MonoBehaviour {
	
	public string key;
	private UICheckbox box;
	
	void Awake(){
		box = GetComponent<UICheckbox>();
		if(PlayerPrefs.HasKey(key)){
			int val = PlayerPrefs.GetInt(key);
			// Any stored value of 1 or more counts as checked.
			if(val >= 1){
				box.isChecked = true;
			}else{
				box.isChecked = false;
			}
		}else{
			box.isChecked = false;
			PlayerPrefs.SetInt(key, 0);
			// The Tutorial key also sets the three per-enemy tutorial flags, so they are reset and
			// toggled along with it.
			if(key == "Tutorial"){
				PlayerPrefs.SetInt("TutorialDodger", 0);
				PlayerPrefs.SetInt("TutorialBehemoth", 0);
				PlayerPrefs.SetInt("TutorialSplitter", 0);		
			}
		}
	}
	
	void OnActivate(bool state){
		if(state){
			PlayerPrefs.SetInt(key, 1);
			if(key == "Tutorial"){
				PlayerPrefs.SetInt("TutorialDodger", 1);
				PlayerPrefs.SetInt("TutorialBehemoth", 1);
				PlayerPrefs.SetInt("TutorialSplitter", 1);		
			}
		}else{
			PlayerPrefs.SetInt(key, 0);
			if(key == "Tutorial"){
				PlayerPrefs.SetInt("TutorialDodger", 0);
				PlayerPrefs.SetInt("TutorialBehemoth", 0);
				PlayerPrefs.SetInt("TutorialSplitter", 0);		
			}
		}
	}
}
