/*
 * Key-binding row: a click hands its PlayerPrefs key name and child label to KeyBindingsManager to
 * capture a new key, and scroll input is passed on to the drag camera.
 */
using UnityEngine;

public class SetKeyBinding : MonoBehaviour
{
	public string playerPrefsKeyName;

	public UIDragCamera cameraScript;

	private UILabel label;

	void Awake()
	{
		label = GetComponentInChildren <UILabel>();
	}

	void OnClick()
	{
		if(MusicManager.instance)
			MusicManager.instance.PlayButtonClip();

		KeyBindingsManager.instance.StartInputCheck(playerPrefsKeyName, label);
	}

	void OnScroll(float delta)
	{
		// forward the scroll to the drag camera
		if(cameraScript)
			cameraScript.OnScroll(delta);
	}
}
