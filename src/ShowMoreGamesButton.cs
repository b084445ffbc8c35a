using UnityEngine;

/// <summary>
/// On click, opens siteName in the system browser with the HTTP scheme put in front.
/// </summary>
public class ShowMoreGamesButton : MonoBehaviour 
{
	public string siteName;
	void Awake()
	{
	}
	void OnClick()
	{
		Application.OpenURL ("http://" + siteName);
	}
}
