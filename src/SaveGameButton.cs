using UnityEngine;

/// <summary>
/// On click, hides its text objects and records the click. If a saved game exists, it asks through
/// MessagePopup to confirm overwriting it; otherwise it saves at once and reports it. GetClicked
/// exposes the flag, and SetTextActive shows or hides the text again.
/// </summary>
public class SaveGameButton : MonoBehaviour 
{
	public AudioClip clickClip;
	public GameObject [] text;
	bool clicked = false;
	void OnDestroy()
	{
		clickClip = null;
	}
	void OnClick()
	{
		SetTextActive (false);
		clicked = true;

		if(PlayerPrefs.HasKey("SavedGame"))
		{
			MessagePopup.instance.OpenMessageForSaveConfirm("Are you sure you want to overwrite your current save game? Any progress will be lost.", 0.5f);
		}
		else
		{
			NewGameManager.instance.SaveGameState();
			MessagePopup.instance.OpenMessage("Game Saved", 0.5f);
		}
	}
	public void SetTextActive(bool setTo)
	{
		for(int i = 0; i < text.Length; i++)
		{
			text[i].SetActive(setTo);
		}
	}
	public bool GetClicked()
	{
		return clicked;
	}
}
