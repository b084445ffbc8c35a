/*
 * Toggles the in-game pause menu from a UI click or the Escape key, but only while the game is not
 * lost, and inside the tutorial only at its ShotgunWait and RaygunWait stages. Each accepted
 * toggle plays the button sound, pauses the in-game music and calls pauseGame on the game manager
 * before it shows or hides the menu. The gesture input manager is fetched lazily from
 * FingerGestureControler and cached in gesturesScript. Pause and PauseWithoutSaving toggle only
 * when the game is not already paused, and Pause then saves the game state whether or not it
 * toggled.
 */
using UnityEngine;

public class PauseButtonClick : MonoBehaviour 
{
	public GameObject pauseMenu;
	public GameObject [] pauseDisplayObjects;
	public GameObject [] pauseIgnoreObjects;
	public AudioClip pauseClip;
	public GameObject FingerGestureControler;
	TBPlayerInputManager gesturesScript;
	void OnClick()
	{
		if (!NewGameManager.instance.GetLost ())
		{
			if(!NewGameManager.instance.InTutorial() || NewGameManager.instance.GetCurrentTutorialStage() == NewGameManager.tutorialStage.ShotgunWait || NewGameManager.instance.GetCurrentTutorialStage() == NewGameManager.tutorialStage.RaygunWait)
			{
				
				// When a MusicManager exists in this scene it must be an InGameMusicManager, or
				// the cast on the next call throws.
				if(MusicManager.instance)
				{
					MusicManager.instance.PlayButtonClip ();
					((InGameMusicManager)MusicManager.instance).Pause ();
				}
				
				NewGameManager.instance.pauseGame();
				if(!pauseMenu.activeInHierarchy)
				{
					//Show pause menu
					pauseMenu.SetActiveRecursively(true);
					if(!gesturesScript)
					{
						gesturesScript = FingerGestureControler.GetComponent<TBPlayerInputManager>();
					}
					// -1 has every bit set, so as a layer mask it covers all layers.
					gesturesScript.ignoreLayers = -1;
				}
				else
				{
					//Hide pause menu
					pauseMenu.SetActive(false);
					if(!gesturesScript)
					{
						gesturesScript = FingerGestureControler.GetComponent<TBPlayerInputManager>();
					}
				}
			}
		}
	}
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			OnClick();
		}
	}

	void OnDestroy()
	{
		pauseClip = null;
		FingerGestureControler = null;
		gesturesScript = null;
		for(int i = 0; i < pauseDisplayObjects.Length; i++)
		{
			pauseDisplayObjects[i] = null;
		}
		for(int i = 0; i < pauseIgnoreObjects.Length; i++)
		{
			pauseIgnoreObjects[i] = null;
		}
		pauseMenu = null;
	}
	/// <summary>
	/// Unity calls this both when the app loses focus and when it resumes; the flag is ignored, and
	/// Pause opens the menu only if the game is not paused.
	/// </summary>
	void OnApplicationPause(bool paused)
	{
		Pause (null);
	}
	public void Pause(string message)
	{
		if(NewGameManager.instance)
		{
			if (!NewGameManager.instance.GetGamePaused())
			{
				OnClick();
			}
			
			NewGameManager.instance.SaveGameState();
		}
	}
	public void PauseWithoutSaving()
	{
		if (!NewGameManager.instance.GetGamePaused())
		{
			OnClick();
		}
	}
	public void SetText(string text)
	{
		UILabel label = GetComponentInChildren<UILabel>();
		label.text = text;
	}
}
