using UnityEngine;

public class ClosePopup : MonoBehaviour
{
    public AudioClip clickClip;//click sound

	//closes the popup
	void OnClick()
	{
        //play click if possible
        if (MusicManager.instance)
        {
            MusicManager.instance.PlayButtonClip();
        }

        //allows other buttons to be clicked again after the first button is clicked
        if (KeyBindingsManager.instance)
        {
            KeyBindingsManager.instance.SetText(true);
            KeyBindingsManager.instance.ToggleCamera(true);
        }

        MessagePopup.instance.CloseMessage();//close the message popup
	}

    void OnDestroy()
    {
        clickClip = null;
    }
}
