/*
 * Applies saved display settings at startup: fullscreen unless a stored Fullscreen value is zero
 * or less, then any stored width and height.
 */
using UnityEngine;

public class FullScreenManager : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
    {
        if (!PlayerPrefs.HasKey("Fullscreen") || PlayerPrefs.GetInt("Fullscreen") > 0) Screen.fullScreen = true;
        if (PlayerPrefs.HasKey("ScreenWidth") && PlayerPrefs.HasKey("ScreenHeight"))
        {
            Screen.SetResolution(PlayerPrefs.GetInt("ScreenWidth"), PlayerPrefs.GetInt("ScreenHeight"), Screen.fullScreen);
        }
	}
}
