/*
 * Drives one shared popup panel that shows a message with one of several button layouts, or a
 * button-less "processing" state with animated dots and an optional timeout. Callers reach it
 * through the static instance and pick a public OpenMessage overload. Each overload prepares the
 * button it needs, sets showNoButtons, and then funnels into the protected OpenMessage, which lays
 * out the buttons and plays the appear animation. Update acts only while showNoButtons is set.
 * CloseMessage resets that state, plays the disappear animation and clears popupOpen. The
 * key-binding and save-confirm openers repeat the common setup with their own fixed layouts
 * instead of going through the shared path.
 */
using UnityEngine;

public class MessagePopup : MonoBehaviour
{
	protected const int MAX_LINE_LENGTH = 25;

	protected const float BUTTON_POSITION = 78f;
	
	/// <summary>
	/// Assigned in Awake and cleared in OnDestroy; other scripts open and close the popup through
	/// it.
	/// </summary>
	public static MessagePopup instance;
	
	public UILabel messageLabel;
	
	public LoadSceneButton sceneButton;
	
	public UIButton cancelButton;

	public StoreConfirmButton confirmYes;

	public UIButton confirmNo;

	public UISlicedSprite background;

	public UILabel sceneButtonLabel;
	
	public LoadSceneButton gameButton;

	public UIButton bindingsButton;
	
	public UIButton confirmPassed;
	
	protected bool showNoButtons;

	/// <summary>
	/// Time.time at which the next dot step is due; each step pushes it one second ahead.
	/// </summary>
	protected float textChangeTime;
	
	/// <summary>
	/// Number of dots currently shown, cycling 0, 1, 2, 3 and back to 0.
	/// </summary>
	protected int numDots;

	/// <summary>
	/// The label's layout position, captured in Awake. Every open restores it, so the 30-unit drop
	/// used by the no-button layout never builds up.
	/// </summary>
	protected Vector3 messageStartingPos;

	/// <summary>
	/// When the button-less popup opened; Update measures the 120-second timeout from it.
	/// </summary>
	protected float startTime;

	protected bool timeOut;

	/// <summary>
	/// True from any open call until CloseMessage; read through IsPopupOpen.
	/// </summary>
	protected bool popupOpen;

	void Awake()
	{
		instance = this;

		// Starts hidden: plays the disappear animation and resets the timer and dot state before
		// anything can open a message.
		CloseMessage();

		messageStartingPos = messageLabel.transform.localPosition;
	}

	void OnDestroy()
	{
		instance = null;

		messageLabel = null;

		sceneButton = null;

		cancelButton = null;

		confirmYes = null;
		
		confirmNo = null;

		background = null;

		sceneButtonLabel = null;

		gameButton = null;
	}

	#region MONOBEHAVIOR FUNCTIONS

	void Update()
	{
		if(showNoButtons)
		{
			// After 120 seconds with the timeout allowed, the waiting popup is replaced by an
			// error message. That OpenMessage call clears showNoButtons, so this runs once.
			if((Time.time - startTime) >= 120f && timeOut)
			{
				CloseMessage();

				OpenMessage(Localization.instance.Get("Error") + " " + Localization.instance.Get("TimeOut"), 0.5f);
			}
			// do the '...' dot animation
			else if(Time.time >= textChangeTime)
			{
				// Example: from 3 dots the next step wraps to 0, leaving just the localized word
				// and a space; at 2 dots the text ends in ". . ". After the first second this
				// replaces whatever message OpenMessageNoButtons was given.
				if(numDots < 3)
					numDots ++;
				else
					numDots = 0;

				string message = Localization.instance.Get("Processing") + " ";

				for(int i=0; i<numDots; i++)
					message += ". ";

				messageLabel.text = message;

				textChangeTime = Time.time + 1f;
			}
		}
	}
	#endregion

	#region OPEN AND CLOSE MESSAGE BOXES

	/// <summary>
	/// Callers must set showNoButtons first, since the layout branch reads it. The branches are
	/// checked in order, so the no-button and passed-action layouts win over the flags. Scene-only
	/// puts cancel at BUTTON_POSITION, and neither flag centres it at x 0. Both flags only log an
	/// error and then carry on with the later visibility steps.
	/// </summary>
	protected void OpenMessage(string message, float bgOpacity, bool showSceneButton, bool showConfirm, bool showPassed)
	{
		popupOpen = true;
		
		messageLabel.text = message;
		
		gameObject.SetActiveRecursively(true);
		
		background.alpha = bgOpacity;

		messageLabel.transform.localPosition = messageStartingPos;

		if(showNoButtons)
		{
			cancelButton.active = false;

			messageLabel.transform.localPosition = new Vector3(messageLabel.transform.localPosition.x, messageLabel.transform.localPosition.y - 30f,
			                                                   messageLabel.transform.localPosition.z);
		}
		else if(showPassed)
		{
			confirmNo.gameObject.SetActive(true);
			
			cancelButton.gameObject.SetActive(false);
		}
		else if(!showSceneButton && !showConfirm)
		{
			cancelButton.transform.localPosition = new Vector3(0f, cancelButton.transform.localPosition.y, cancelButton.transform.localPosition.z);
		}
		else if(showSceneButton && showConfirm)
		{
			Debug.LogError("ERROR!  Cannot display both confirmation buttons and scene change buttons.");
		}
		else if(showConfirm)
		{
			cancelButton.gameObject.SetActiveRecursively(false);
			
			sceneButton.gameObject.SetActiveRecursively(false);
		}
		else
			cancelButton.transform.localPosition = new Vector3(BUTTON_POSITION, cancelButton.transform.localPosition.y, cancelButton.transform.localPosition.z);
		
		if(sceneButton)
			sceneButton.gameObject.SetActive(showSceneButton);
		
		if(confirmYes)
			confirmYes.gameObject.SetActive(showConfirm);
		
		// With showPassed, the branch above already turned confirmNo on, so it is left untouched
		// here.
		if(confirmNo && !showPassed)
			confirmNo.gameObject.SetActive(showConfirm);

		if(bindingsButton)
			bindingsButton.gameObject.SetActive(false);

		if(!showPassed && confirmPassed != null)
			confirmPassed.gameObject.SetActive(false);
		
		// disable each buttons targets
		if(gameButton)
			gameButton.SwitchObjects(false);

		// While a NewGameManager exists, the appear clip is sped up by a huge factor so the popup
		// shows essentially at once. The speed stays set on that clip state for later plays.
		if(NewGameManager.instance)
			animation["popupAppear"].speed = 1e+13f;

		animation.Play("popupAppear");
	}

	public void OpenMessageNoButtons(string message, float bgOpacity, bool allowTimeOut)
	{
		// The first dot step comes one second after opening, and startTime anchors the 120-second
		// timeout checked in Update.
		textChangeTime = Time.time + 1f;
		
		numDots = 0;
		
		showNoButtons = true;

		startTime = Time.time;

		timeOut = allowTimeOut;
		
		OpenMessage(message, bgOpacity, false, false, false);
	}

	public void OpenMessage(string message, float bgOpacity)
	{
		showNoButtons = false;
		
		OpenMessage(message, bgOpacity, false, false, false);
	}

	public void OpenMessage(string message, StoreButton item, float bgOpacity)
	{
		showNoButtons = false;

		// The confirm button gets the store item before the layout runs, so its target is in place
		// when it becomes visible.
		confirmYes.setStoreButton(item);
		
		OpenMessage(message, bgOpacity, false, true, false);
	}
	
	public void OpenMessage(string message, string LoadScene, string SceneLabel, float bgOpacity)
	{
		showNoButtons = false;
		
		sceneButtonLabel.text = SceneLabel;
		
		sceneButton.sceneName = LoadScene;

		OpenMessage(message, bgOpacity, true, false, false);
	}
	
	public void OpenMessage(string message, string LoadScene, string SceneLabel, string PlayerPrefsKey, string PlayerPrefsKeyValue, float bgOpacity)
	{
		// Stores the value as a string with a type tag on the scene button. It then goes through
		// the scene-change overload, which also clears showNoButtons.
		sceneButton.playerPrefsKey = PlayerPrefsKey;
		sceneButton.playerPrefsValue = PlayerPrefsKeyValue;
		sceneButton.playerPrefsType = PlayerPrefsType.STRING;

		OpenMessage(message, LoadScene, SceneLabel, bgOpacity);
	}
	
	public void OpenMessage(string message, string LoadScene, string SceneLabel, string PlayerPrefsKey, int PlayerPrefsKeyValue, float bgOpacity)
	{
		showNoButtons = false;
		
		sceneButton.playerPrefsKey = PlayerPrefsKey;
		// Concatenating with an empty string gives the number's text, so 5 is stored as "5"
		// alongside the INT tag.
		sceneButton.playerPrefsValue = PlayerPrefsKeyValue + "";
		sceneButton.playerPrefsType = PlayerPrefsType.INT;

		OpenMessage(message, LoadScene, SceneLabel, bgOpacity);
	}
	
	public void OpenMessage(string message, string LoadScene, string SceneLabel, string PlayerPrefsKey, float PlayerPrefsKeyValue, float bgOpacity)
	{
		showNoButtons = false;
		
		sceneButton.playerPrefsKey = PlayerPrefsKey;
		sceneButton.playerPrefsValue = PlayerPrefsKeyValue + "";
		sceneButton.playerPrefsType = PlayerPrefsType.FLOAT;
		
		OpenMessage(message, LoadScene, SceneLabel, bgOpacity);
	}

	public void OpenMessage(string message, System.Action action, float bgOpacity)
	{
		showNoButtons = false;
		
		// confirmPassed must carry a PerformPassedFunctionButton. The action is set on it before
		// the layout runs with showPassed, which shows confirmNo and hides cancel.
		confirmPassed.gameObject.GetComponent <PerformPassedFunctionButton>().SetAction(action);

		confirmPassed.gameObject.SetActive(true);
		
		OpenMessage(message, bgOpacity, false, false, true);
	}
	
	/// <summary>
	/// Builds its own layout instead of using the shared OpenMessage. The cancel and scene buttons
	/// are hidden, while confirmNo and the bindings button are shown. The appear clip plays at
	/// whatever speed it last had.
	/// </summary>
	public void OpenMessageForKeyBindings(string message, float bgOpacity)
	{
		popupOpen = true;
		
		showNoButtons = false;
		
		messageLabel.text = message;
		
		gameObject.SetActiveRecursively(true);
		
		background.alpha = bgOpacity;

		messageLabel.transform.localPosition = messageStartingPos;
		
		// do the opposite of the btton position for the no option
		cancelButton.transform.localPosition = new Vector3(BUTTON_POSITION, cancelButton.transform.localPosition.y, cancelButton.transform.localPosition.z);
		
		sceneButton.gameObject.SetActive(false);
		
		cancelButton.gameObject.SetActive(false);

		confirmNo.gameObject.SetActive(true);
		
		if(confirmYes)
			confirmYes.gameObject.SetActive(false);
		
		if(confirmPassed != null)
			confirmPassed.gameObject.SetActive(false);
		
		// reset key bindings button
		bindingsButton.gameObject.SetActive(true);
		
		animation.Play("popupAppear");
	}

	/// <summary>
	/// Like the key-binding opener, but it keeps the cancel button visible at BUTTON_POSITION and
	/// always plays the appear clip at the near-instant speed. The scene, confirm and passed
	/// buttons are not touched.
	/// </summary>
	public void OpenMessageForSaveConfirm(string message, float bgOpacity)
	{
		popupOpen = true;

		showNoButtons = false;
		
		messageLabel.text = message;
		
		gameObject.SetActiveRecursively(true);
		
		background.alpha = bgOpacity;
		
		messageLabel.transform.localPosition = messageStartingPos;

		// do the opposite of the btton position for the no option
		cancelButton.transform.localPosition = new Vector3(BUTTON_POSITION, cancelButton.transform.localPosition.y, cancelButton.transform.localPosition.z);

		cancelButton.gameObject.SetActive(true);
		
		// reset key bindings button
		bindingsButton.gameObject.SetActive(true);
		
		animation["popupAppear"].speed = 1e+13f;
		
		animation.Play("popupAppear");
	}
	
	/// <summary>
	/// Also called from Awake with nothing open. Clearing showNoButtons and timeOut stops both the
	/// dot animation and the timeout in Update.
	/// </summary>
	public void CloseMessage()
	{
		if(gameButton)
			gameButton.SwitchObjects(true);

		if(NewGameManager.instance)
			animation["popupDisappear"].speed = 1e+13f;
		
		animation.Play("popupDisappear");
		
		showNoButtons = false;
		
		textChangeTime = 0;
		
		numDots = 0; 

		startTime = 0;

		timeOut = false;

		if(confirmYes)
			confirmYes.gameObject.SetActive(false);
		
		// handle case of saving key bindings in game
		if(NewGameManager.instance && bindingsButton)
			bindingsButton.GetComponent <ConfirmSaveGameButton>().ExitIfNeeded();

		popupOpen = false;
	}
	#endregion

	#region ANIMATION ACTUATED FUNCTIONS
	
	/// <summary>
	/// Called through the animation timing to re-enable the yes button,
	/// since the disappear animation may disable it after a message was opened.
	/// </summary>
	private void ReenableYesButton()
	{
		if(confirmYes)
			confirmYes.gameObject.SetActive(true);
	}

	#endregion

	#region ACCESSOR FUNCTIONS

	/// <summary>
	/// Lets a caller allow or cancel the 120-second timeout of a popup that is already waiting.
	/// </summary>
	public void SetTimeOut(bool setTo)
	{
		timeOut = setTo;
	}

	public bool IsPopupOpen()
	{
		return popupOpen;
	}

	#endregion
}
