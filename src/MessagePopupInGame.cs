/*
 * Popup variant whose save-confirm opener hides the scene and cancel buttons and shows confirmNo
 * and the bindings button instead.
 */
using UnityEngine;

public class MessagePopupInGame: MessagePopup
{
	/// <summary>
	/// This hides the base method rather than overriding it. It runs only when called through a
	/// MessagePopupInGame reference, not through MessagePopup.instance.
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
		
		sceneButton.gameObject.SetActive(false);
		
		cancelButton.gameObject.SetActive(false);
		
		confirmNo.gameObject.SetActive(true);
		
		// reset key bindings button
		bindingsButton.gameObject.SetActive(true);
		
		animation["popupAppear"].speed = 1e+13f;
		
		animation.Play("popupAppear");
	}
}
