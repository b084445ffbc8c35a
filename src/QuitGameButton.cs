using UnityEngine;

/// <summary>
/// Opens a localized quit confirmation popup on click or Escape, and Quit ends the application once
/// the popup invokes it.
/// </summary>
public class QuitGameButton : MonoBehaviour 
{
	void OnClick()
	{
		if(MusicManager.instance)
		{
			MusicManager.instance.PlayButtonClip ();
		}
		MessagePopup.instance.OpenMessage(Localization.instance.Get ("AreYouSureQuit"), Quit, 0.5f);
	}
	public void Quit()
	{
		Application.Quit ();
	}

	void Update()
	{
		// Escape opens the confirmation only while no popup is showing, and unlike a click it
		// plays no button sound.
		if (Input.GetKeyDown (KeyCode.Escape) && !MessagePopup.instance.IsPopupOpen())
		{
			MessagePopup.instance.OpenMessage (Localization.instance.Get ("AreYouSureQuit"), Quit, 0.5f);
		}
	}
}
