using UnityEngine;

/// <summary>
/// Continue button shown only when a saved game exists.
/// </summary>
public class LoadGameButton : MonoBehaviour {

	/********/
	/* Awake*/
	/********/
	/* Function called before first frame. */
	void Awake () {
		
		/* Only run if the player has a saved game. */
		if (!PlayerPrefs.HasKey("SavedGame"))
		{
			/* Disable this button. */
			gameObject.SetActive(false);
		}
	}
	
	
	/***********/
	/* OnClick */
	/***********/
	/* Handle button click event. */
	void OnClick()
	{
		/* CLick noise. */
		MusicManager.instance.PlayButtonClip();
		
		/* Set load game flag to true. */
		DataFromMenu.instance.SetLoadSave();
	}
	
}
