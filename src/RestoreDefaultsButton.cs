/*
 * Asks the player to confirm restoring all key bindings, after calling SetText(false),
 * ToggleCamera(false) and DisableInputCheck on KeyBindingsManager.
 */
using UnityEngine;

public class RestoreDefaultsButton : MonoBehaviour
{
	void OnClick()
	{
		if(MusicManager.instance)
			MusicManager.instance.PlayButtonClip();

		KeyBindingsManager.instance.SetText(false);
		
		KeyBindingsManager.instance.ToggleCamera(false);
		
		KeyBindingsManager.instance.DisableInputCheck();
		
		MessagePopup.instance.OpenMessageForKeyBindings(Localization.instance.Get("RestoreAllKeyBindings"), 0.5f);
	}
}
