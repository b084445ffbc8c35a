using UnityEngine;

/// <summary>
/// Restores a UISlider's value from the PlayerPrefs float under key, or sets and stores 1 when the
/// key is absent.
/// </summary>
public class SliderLoad : MonoBehaviour 
{
	public string key;
	public GameObject MainCamera;
	UISlider slider;
	void Awake()
	{
		slider = GetComponent<UISlider>();
		if(PlayerPrefs.HasKey(key))
		{
			slider.sliderValue = PlayerPrefs.GetFloat(key);
		}
		else
		{
			slider.sliderValue = 1f;
			PlayerPrefs.SetFloat(key, 1f);
		}
	}
}
