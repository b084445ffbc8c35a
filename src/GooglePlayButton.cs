using UnityEngine;

/// <summary>
/// Toggles sign-in to the online game service: signs in when disconnected, signs out when
/// connected.
/// </summary>
public class GooglePlayButton : MonoBehaviour {
	
	/* Types of button this is for pad. */
	public enum gcButtonType
	{
		Achievements,
		Leaderboard,
	}
	
	public gcButtonType type;

	/***********/
	/* OnClick */
	/***********/
	/* Handle button click event. */
	void OnClick()
	{
		if (MusicManager.instance)
		{
			MusicManager.instance.PlayButtonClip();
		}
		if (!Ugs.Client.IsConnected)
		{
			Ugs.Client.SignIn();
		}
		else
		{
			Ugs.Client.SignOut();
		}
	}
}
