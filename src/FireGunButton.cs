using UnityEngine;

/// <summary>
/// Fire button whose click does nothing beyond the pause check.
/// </summary>
public class FireGunButton : MonoBehaviour {
	
	/*******************/
	/* Public Variables*/
	/*******************/
	
	/* Pointer to player script. */
	public PlayerStatus playerScript;
		
	/***********/
	/* OnClick */
	/***********/
	/* Handle button click event. */
	void OnClick()
	{
		if (!NewGameManager.instance.GetGamePaused())
		{
		}	
	}
}
