/*
 * On click, plays the button sound if a music manager exists, closes the popup, then re-enables
 * key-binding text and camera and restores the default bindings.
 */
using UnityEngine;

public class ConfirmRestoreDefaultsButton : MonoBehaviour
{
	void OnClick()
	{
        //play click if possible
        if (MusicManager.instance)
        {
            MusicManager.instance.PlayButtonClip();
        }

        MessagePopup.instance.CloseMessage();

        //restores the default control scheme
        if (KeyBindingsManager.instance)
        {
            KeyBindingsManager.instance.SetText(true);
            KeyBindingsManager.instance.ToggleCamera(true);
            KeyBindingsManager.instance.RestoreDefaults();
        }
	}
}
