using UnityEngine;
using System.Collections;

/// <summary>
/// Button that optionally writes one PlayerPrefs value, shows a loading bar and loads sceneName
/// asynchronously.
/// </summary>
public class LoadSceneButton : MonoBehaviour {
	
	/* Scene to load when this button is pressed. */
	public string sceneName;
	
	/* Should this object show the loading message? */
	public bool showLoading;
	
	/* Pointers to the loading objects that take the place of this object on load. */
	public GameObject loadingLabel;
	public GameObject[] disableObjects;
	
	/* PlayerPrefs to set before continuing. */
	public string playerPrefsKey; 
	public PlayerPrefsType playerPrefsType;
	public string playerPrefsValue;
	
	/* Pointer to loading bar. */
	public UISlider loadProgressSlider;
	
	/* Objects to switch back on if loading. */
	public GameObject[] enableObjects;
	
	/* Click clip for this object. */
	public AudioClip clickClip;
    
    /* Objects to disable if this is for a popup. */
    public GameObject[] disableForPopup;

    /* Switch to allow ESC key to change scenes! */
    public bool changeScenesWithEscKey;
	
	/* Is this object loading a scene? */
	private bool loadingScene = false;
	
	/* Asynchronous loader. */
	protected AsyncOperation async;
    
    // Bool to prevent double button presses.
    protected bool buttonPressRegistered;

	
	/**********/
	/* Update */
	/**********/
	/* Update is called once per frame. */
	void Update()
	{
        
        // Escape loads the scene only when no popup is open and no KeyBindingsManager exists, and
        // only once per object.
        if (changeScenesWithEscKey && !buttonPressRegistered && Input.GetKeyDown(KeyCode.Escape) && !MessagePopup.instance.IsPopupOpen() && !KeyBindingsManager.instance)
        {
            buttonPressRegistered = true;
            StartCoroutine(LoadNextLevel(sceneName));  
        }
		
		/* Update slider if loading. */
		if (showLoading && loadingScene && loadProgressSlider != null)
		{
			// async is set by LoadNextLevel started after loadingScene becomes true; the slider
			// needs the coroutine already running.
			loadProgressSlider.sliderValue = async.progress;        
		}
    }
	
	
	/**********/
	/* About: */
	/**********/
	/* Unity function called when object is destroyed. */
	void OnDestroy ()	
	{
		/* Reset references. */
		clickClip = null;
		loadingLabel = null;
		loadProgressSlider = null;
		
		// Arrays must be assigned in the inspector; a null array throws here when the object is
		// destroyed.
		for (int i = 0; i < disableObjects.Length; ++i)
		{
			disableObjects[i] = null;
		}
		for (int i = 0; i < enableObjects.Length; ++i)
		{
			enableObjects[i] = null;
		}

	}

	
	/***********/
	/* OnClick */
	/***********/
	/* Handle button click event. */
	public virtual void OnClick()
	{
		
		/* If we haven't requested a load yet by clicking. */
		if (sceneName != null && loadingScene == false)
		{
			/* Play click clip if necessary. */
			if (MusicManager.instance)
			{
				MusicManager.instance.PlayButtonClip();
			}
			
			/* Check if playerprefs need to be set. */
			if (!string.IsNullOrEmpty(playerPrefsKey))
			{
				/* Set playerprefs. */
				switch (playerPrefsType)
				{
				/* Set because string. */
				case PlayerPrefsType.STRING :
				{
					PlayerPrefs.SetString(playerPrefsKey, playerPrefsValue);
					break;
				}
				
				/* Set because int. */
				case PlayerPrefsType.INT :
				{
					int value;
					// A value that fails to parse logs an error and writes nothing, but the scene
					// still loads.
					if (int.TryParse(playerPrefsValue, out value))
					{
						PlayerPrefs.SetInt(playerPrefsKey, value);
					}
					else
					{
						Debug.LogError ("Invalid integer value set to PlayerPrefs.");
					}
					break;
				}
				
				/* Set because float. */
				case PlayerPrefsType.FLOAT :
				{
					float value;
					if (float.TryParse(playerPrefsValue, out value))
					{
						PlayerPrefs.SetFloat(playerPrefsKey, value);
					}
					else
					{
						Debug.LogError ("Invalid float value set to PlayerPrefs.");
					}
					break;
				}
				}
			}
			
			/* If we are showing the loading screen message. */
			if (showLoading)
			{
				ShowLoadingBar();
			}
	
			// Set here too, so that with showLoading off a repeated click starts no second load.
			loadingScene = true;
			StartCoroutine(LoadNextLevel(sceneName));
		}
	}
	
	
	/*******************/
	/* ShowLoadingBar */
	/*******************/	
	/* Function called to show loading bar. */
	public void ShowLoadingBar()
	{
		/* Show all possible objects. */
		if (loadProgressSlider != null)
		{
			loadProgressSlider.gameObject.SetActiveRecursively(true);
		}
		
		/* Loading flag to true. */
		loadingScene = true;
		
		/* If we should show loading. */
		if (showLoading)
		{
			/* Disable the objects. */
			for (int pass = 0; pass < disableObjects.Length; ++pass)
			{
				// Every entry in disableObjects and enableObjects must be assigned or these loops
				// throw.
				disableObjects[pass].SetActive(false);
			}

			/* Turn this object on for loading but disable it's button! */
			gameObject.SetActive(true);
			// The object stays visible as part of the loading screen while its collider and button
			// stop further clicks.
			gameObject.GetComponent<BoxCollider>().enabled = false;
			gameObject.GetComponent<UIButton>().enabled = false;
			
			/* Enable the loading objects. */
			for (int pass = 0; pass < enableObjects.Length; ++pass)
			{
				enableObjects[pass].SetActive(true);
			}
			
			// loadingLabel must be assigned whenever showLoading is on.
			loadingLabel.SetActive(true);	
		}		
	}
	
	
	/***************/
	/* LoadNextLevel */
	/***************/	
	/* Coroutine called to start and track async load. */
	protected virtual IEnumerator LoadNextLevel(string levelName) 
	{
		// Subclasses may override this coroutine; async must be set for the slider update in
		// Update.
		async = Application.LoadLevelAsync (levelName);
		yield return async;
	}
	
	
	/******************/
	/* StartLoadLevel */
	/******************/	
	/* Function called to start load level. */
	public void StartLoadLevel() 
	{
		/* Begin loading level. */
		StartCoroutine(LoadNextLevel(sceneName));
	}
	
	
	/***************/
	/* SwitchObjects */
	/***************/	
	/* Function called to switch objects based on whether the popup is open. */
	public void SwitchObjects(bool setTo)
	{
		for (int pass = 0; pass < disableForPopup.Length; ++pass)
		{
			disableForPopup[pass].SetActive(setTo);
		}

	}
    /************************/
    /* EscapePressed */
    /**********************/
    /* Function called when the escape has been pressed while the popup is not opened. This will close the game! */
    public void EscapePressed()
    {
        // Same path as the Escape key in Update, callable from a popup.
        buttonPressRegistered = true;
        StartCoroutine(LoadNextLevel(sceneName));     
    }
}
