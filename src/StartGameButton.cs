using UnityEngine;

/// <summary>
/// On click, loads the scene named by sceneName through Application.LoadLevel.
/// </summary>
public class StartGameButton : MonoBehaviour 
{
	public string sceneName;
	void OnClick()
	{
		if(PlayerPrefs.HasKey("Tutorial"))
		{
			Application.LoadLevel(sceneName);
		}
		else if(sceneName != null)
		{
			Application.LoadLevel(sceneName);
		}
	}
}
