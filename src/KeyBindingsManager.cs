/*
 * Shows and edits key bindings stored in PlayerPrefs, one entry per ButtonInfo. Awake loads each
 * saved KeyCode name, or a built-in default, and writes its display form to the button's UILabel.
 * StartInputCheck begins capturing one binding. Update then flickers its label while OnGUI waits
 * for the next key-down. OnGUI saves the raw KeyCode name to PlayerPrefs, keeps the display form
 * in keyStrings and unbinds any other entry showing the same key. Escape clears the binding during
 * a capture and otherwise triggers the exit button.
 */
using UnityEngine;

public class KeyBindingsManager : MonoBehaviour {
	
	public static KeyBindingsManager instance;
	public ButtonInfo[] keyButtons;
	public GameObject[] text;
	public float waitTimeForFlickering = 0.5f;
	public GameObject viewCamera;
	public LoadSceneButton exitButton;
	
	private string[] keyStrings;
	private bool checkForKeyInput;
	private string keyCheck;
	private UILabel currentLabel;
	private string currentLabelText;
	private float flickerTime;
	private bool flickerOn;
	
	void Awake () {
		instance = this;
		// keyStrings[i] always holds the display form for keyButtons[i].
		keyStrings = new string[keyButtons.Length];
		for (int i = 0; i < keyButtons.Length; i++) {
			if (PlayerPrefs.HasKey (keyButtons [i].playerPrefsKey)) {
				keyStrings[i] = ConvertKeyCodeToDisplayString (PlayerPrefs.GetString (keyButtons [i].playerPrefsKey));
			} else {
				// A key with no default becomes an empty string, which gives an empty label.
				keyStrings[i] = ConvertKeyCodeToDisplayString(loadDefaultKey(keyButtons[i].playerPrefsKey) ?? string.Empty);
			}
			
			if (keyStrings [i] != null) {
				// "Alpha1" has the prefix at index 0, so Remove(0, 5) leaves "1". "Keypad5"
				// likewise leaves "5".
				int alphaIndex = keyStrings [i].IndexOf ("Alpha");
				int keypadIndex = keyStrings[i].IndexOf("Keypad");
				if (alphaIndex >= 0) {
					string newString = keyStrings[i].Remove(alphaIndex, alphaIndex + 5);
					keyButtons [i].button.GetComponentInChildren<UILabel> ().text = newString;
				} else if(keypadIndex >= 0){
					string newString = keyStrings[i].Remove(keypadIndex, keypadIndex + 6);
					keyButtons [i].button.GetComponentInChildren<UILabel> ().text = newString;
				}
				else {
					keyButtons [i].button.GetComponentInChildren<UILabel> ().text = keyStrings [i];
				}
			} else {
				keyButtons [i].button.GetComponentInChildren<UILabel> ().text = string.Empty;
			}
		}
	}
	
	void Update () {
		// Every waitTimeForFlickering seconds, the label alternates between blank and its previous
		// text, or "_" when that text was empty.
		if (checkForKeyInput && Time.time >= flickerTime) {
			if (flickerOn) {
				if (currentLabelText != string.Empty) {
					currentLabel.text = currentLabelText;
				} else {
					currentLabel.text = "_";
				}
			} else {
				currentLabel.text = string.Empty;
			}
			flickerOn = !flickerOn;
			flickerTime = Time.time + waitTimeForFlickering;
		}
	}
	
	void OnGUI(){
		Event e = Event.current;
		if (checkForKeyInput) {
			if (e.type == EventType.KeyDown) {
				string key = e.keyCode.ToString();
				string keyCodeName = key;
				//Filter Key Strings - F1 and beyond types not included
				if (key == "None" || key == "LeftApple" || key == "RightApple" || key == "F1" || key == "F2" || key == "F3" || 
					key == "F4" || key == "F5" || key == "F6" || key == "F7" || key == "F8" || key == "F9" || key == "F10" || key == "F11" || 
					key == "F12" || key == "F13" || key == "F14" || key == "F15" || key == "LeftArrow" || key=="RightArrow") {
					// Ignored keys leave the capture running, so the player can press another key.
					return;
				}
	
				//Remove any numeric text
				key = ConvertKeyCodeToDisplayString (key);
				checkForKeyInput = false;
				for (int i = 0; i < text.Length; i++) {
					text [i].SetActive (true);
				}

				if (key == "Escape") {
					//Reset key
					for (int i = 0; i < keyButtons.Length; i++) {
						if (keyButtons [i].playerPrefsKey == keyCheck) {
							keyButtons [i].button.GetComponentInChildren<UILabel> ().text = string.Empty;
							keyStrings [i] = string.Empty;
							PlayerPrefs.SetString (keyButtons [i].playerPrefsKey, string.Empty);
						}
					}
				} else {
					for (int i = 0; i < keyButtons.Length; i++) {
						if (keyButtons [i].playerPrefsKey == keyCheck) {
							keyButtons [i].button.GetComponentInChildren<UILabel> ().text = key;
							keyStrings [i] = key;
							PlayerPrefs.SetString (keyButtons [i].playerPrefsKey, keyCodeName);
			
						} else if (keyStrings [i] != null && keyStrings [i] == key) {
							keyButtons [i].button.GetComponentInChildren<UILabel> ().text = string.Empty;
							keyStrings [i] = string.Empty;
							PlayerPrefs.SetString (keyButtons [i].playerPrefsKey, string.Empty);
				
							for (int j = 0; j < text.Length; j++) {
								text [j].SetActive (false);
							}
							MessagePopup.instance.OpenMessage (keyButtons [i].commandName + " is now unbound!", 0.5f);
							SetText (false);
							ToggleCamera (false);
						}
					}
				}

				flickerTime = 0.0f;
				flickerOn = false;
				// The capture is done: DisableInputCheck has no label left to put back.
				currentLabel = null;
			}
		} else if (!checkForKeyInput && e.type == EventType.KeyDown && e.keyCode == KeyCode.Escape) {
			exitButton.EscapePressed();
		}
	}

	void OnEnable(){
		instance = this;
	}

	void OnDisable(){
		instance = null;
	}
	
	/// <summary>
	/// If a capture is already running, its label gets its saved text back first so the flicker
	/// does not leave it blank.
	/// </summary>
	public void StartInputCheck(string keyToCheck, UILabel label){		
		if (checkForKeyInput) {
			currentLabel.text = currentLabelText;
			flickerOn = false;
			flickerTime = 0.0f;
		}
		
		keyCheck = keyToCheck;
		checkForKeyInput = true;
		
		string subject = string.Empty;
		for (int i = 0; i < text.Length; i++) {
			text[i].SetActive(false);
		}
		for (int i = 0; i < keyButtons.Length; i++) {
			if (keyToCheck == keyButtons[i].playerPrefsKey) {
				subject = keyButtons[i].commandName;
				break;
			}
		}
		
		currentLabel = label;
		// This is the text that the flicker and DisableInputCheck put back.
		currentLabelText = currentLabel.text;
	}

	/// <summary>
	/// Ends a capture from outside. The label is restored only while one is still held.
	/// </summary>
	public void DisableInputCheck() {
		checkForKeyInput = false;
		if (currentLabel) {
			currentLabel.text = currentLabelText;
		}
		flickerTime = 0.0f;
		flickerOn = false;
	}
	
	public void SetText(bool setActive){
		for(int i = 0; i < text.Length; i++){
			text[i].SetActive(setActive);
		}
	}
	
	public void ToggleCamera(bool setActive){
		viewCamera.SetActive(setActive);
	}
	
	/// <summary>
	/// Returns KeyCode names, not display strings, because callers pass the result through
	/// ConvertKeyCodeToDisplayString or store it in PlayerPrefs.
	/// </summary>
	private string loadDefaultKey(string keyName){
		switch(keyName){
			case "MoveLeftKey":
				return "A";
			case "MoveRightKey":
				return "D";
			case "MusketKey":
				return "Alpha1";
			case "ShotgunKey":
				return "Alpha2";
			case "RaygunKey":
				return "Alpha3";
			case "SoundwaveKey":
				return "Q";
			case "CaneTimeKey":
				return "W";
			case "InfuriateKey":
				return "E";		
			case "FireKey":
				return "Space";
			default:
				return null;
		}
	}
	
	public void RestoreDefaults(){
        for (int i = 0; i < text.Length; i++) {
			text[i].SetActive(true);
		}
		for (int i = 0; i < keyButtons.Length; i++) {
			string defaultKeyString = loadDefaultKey(keyButtons[i].playerPrefsKey);
			if (defaultKeyString != null) {
				int alphaIndex = defaultKeyString.IndexOf("Alpha");
				if (alphaIndex >= 0) {
					string newString = defaultKeyString.Remove (alphaIndex, alphaIndex + 5);
					keyButtons [i].button.GetComponentInChildren<UILabel> ().text = newString;
				} else {
					keyButtons [i].button.GetComponentInChildren<UILabel> ().text = defaultKeyString;
				}
			} else {
				keyButtons [i].button.GetComponentInChildren<UILabel> ().text = string.Empty;
			}
			keyStrings [i] = ConvertKeyCodeToDisplayString (defaultKeyString ?? string.Empty);
			// The raw default name is what gets stored, matching what OnGUI saves.
			PlayerPrefs.SetString (keyButtons [i].playerPrefsKey, defaultKeyString);
		}
	}
	
	/// <summary>
	/// Strips the Alpha and Keypad prefixes, maps some punctuation names to symbols ("Quote" →
	/// "'"), merges left and right Ctrl and Alt, and returns any other name unchanged.
	/// </summary>
	private string ConvertKeyCodeToDisplayString(string key){
		//Remove any numeric text
		string newKey = string.Empty;
		int alphaIndex = key.IndexOf("Alpha");
		int keypadIndex = key.IndexOf("Keypad");
		
		if(alphaIndex >= 0){
			
			newKey = key.Remove(alphaIndex, alphaIndex+5);
		}
		//Keypad Check
		else if(keypadIndex >= 0){
			newKey = key.Remove (keypadIndex, keypadIndex+6);
		}
		
		//Symbol Check for some
		else if(key == "LeftBracket"){
			newKey = "[";
		} else if(key == "RightBracket"){
			newKey = "]";
		} else if(key == "Quote"){
			newKey = "'";
		} else if(key == "Backslash"){
			newKey = "\\";
		} else if(key == "Slash"){
			newKey = "/";
		} else if(key == "Equals"){
			newKey = "=";
		} else if(key == "Minus"){
			newKey = "-";
		} else if(key == "Period"){
			newKey = ".";
		} else if(key == "Comma"){
			newKey = ",";
		} else if(key == "BackQuote"){
			newKey = "`";
		} else if(key == "LeftControl" || key == "RightControl"){
			newKey = "Ctrl";
		} else if(key == "LeftAlt" || key == "RightAlt"){
			newKey = "Alt";
		} else if (key == "Semicolon") {
			newKey = ";";
		} else {
			newKey = key;
		}
		return newKey;
	}
	
	public bool IsCheckingForInput(){
		return checkForKeyInput;
	}
}


[System.Serializable]
public class ButtonInfo {
	/// <summary>
	/// Serves both as the PlayerPrefs key and as the id that StartInputCheck compares. commandName
	/// appears in the unbind message.
	/// </summary>
	public string playerPrefsKey;
	public GameObject button;
	public string commandName;
}
