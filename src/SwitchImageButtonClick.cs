/*
 * Two-state toggle button backed by an int in PlayerPrefs under key. When on, it shows ActiveImage
 * and a white label; when off, InactiveImage and a grey label. Awake restores the saved state, and
 * OnClick flips and saves it and applies side effects for the music, tutorial and fullscreen keys.
 */
using UnityEngine;

public class SwitchImageButtonClick : MonoBehaviour
{
	public string key;
	
	public string ActiveImage;
	
	public string InactiveImage;

	public AudioClip switchClip;
	
	public float switchClipVolume = 1;

	public UILabel label;
	
	private UISlicedSprite button;

	private bool toggleState = true;

	public bool ToggleState
	{
		get
		{
			return toggleState;
		}
	}

	void Awake()
	{
		button = GetComponentInChildren<UISlicedSprite>();
		
		// check player prefs for the stored state
		if(PlayerPrefs.HasKey(key))
		{
			int storedValue = PlayerPrefs.GetInt(key);
			
			// Any stored value of 1 or more counts as on; 0 or a negative value counts as off.
			if(storedValue >= 1)
			{
				toggleState = true;
				
				button.spriteName = ActiveImage;
				
				if(label != null)
					label.color = Color.white;
			}
			else
			{
				toggleState = false;
				
				button.spriteName = InactiveImage;
				
				if(label != null)
					label.color = Color.grey;
			}
		}
		else
		{
			// fullscreen value set things
			if(key == "Fullscreen")
			{
				// With no saved value, Fullscreen starts off and writes 0. Every other key starts
				// on without writing anything until the first click.
				toggleState = false;
			
				PlayerPrefs.SetInt(key, 0);
				
				button.spriteName = InactiveImage;
				
				if(label != null)
					label.color = Color.grey;
			}
			else
			{
				toggleState = true;
				
				button.spriteName = ActiveImage;
				
				if(label != null)
					label.color = Color.white;
			}
				
		}
	}

	void OnDestroy()
	{
		switchClip = null;

		label = null;

		button = null;
	}
	
	void OnClick()
	{
		// The state flips before saving, so the new state is what gets written: 1 when on, 0 when
		// off.
		toggleState = !toggleState;
		
		// play click clip
		if(switchClip)
			MusicManager.instance.PlaySoundClip(switchClip, switchClipVolume);
		
		if(toggleState)
		{
			PlayerPrefs.SetInt(key, 1);
			
			// unmute music
			if(key == "MusicVolume" && MusicManager.instance != null)
				MusicManager.instance.SetMute(false);
			else if(key == "Tutorial")
			{
				// Turning Tutorial on or off also sets TutorialDeath and TutorialLastStand to the
				// same value.
				PlayerPrefs.SetInt("TutorialDeath", 1);
				
				PlayerPrefs.SetInt("TutorialLastStand", 1);
			}
			else if(key == "Fullscreen")
				Screen.fullScreen = true;
			
			button.spriteName = ActiveImage;
			
			if(label != null)
				label.color = Color.white;
		}
		else
		{
			PlayerPrefs.SetInt(key, 0);
			
			// mute music
			if(key == "MusicVolume" && MusicManager.instance != null)
				MusicManager.instance.SetMute(true);
			else if(key == "Tutorial")
			{
				PlayerPrefs.SetInt("TutorialDeath", 0);
				
				PlayerPrefs.SetInt("TutorialLastStand", 0);
			}
			else if(key == "Fullscreen")
				Screen.fullScreen = false;
			
			button.spriteName = InactiveImage;
			
			if(label != null)
				label.color = Color.grey;
		}
	}
}
