using UnityEngine;

/// <summary>
/// Lets a popup list choose the screen resolution as text of the form WIDTHxHEIGHT. Awake restores
/// the saved width and height into the selection. Later changes apply that resolution with the
/// saved fullscreen flag, store it and ask the ResolutionManager to adjust for the aspect ratio.
/// </summary>
public class ResolutionPopup : MonoBehaviour 
{
	public ResolutionManager resolutionManager;
	UIPopupList list;
	bool firstSelection = true;

	void Awake()
	{
		list = GetComponent<UIPopupList>();
		if(list)
		{
			if(PlayerPrefs.HasKey("ScreenWidth") && PlayerPrefs.HasKey("ScreenHeight"))
			{
				list.selection = PlayerPrefs.GetInt("ScreenWidth").ToString() + "x" + PlayerPrefs.GetInt("ScreenHeight").ToString();
			}
		}
	}
	public void OnSelectionChange()
	{
		if(!list)
		{
			return;
		}
		// The first change notification is always ignored, so only later selections apply a
		// resolution.
		if(firstSelection)
		{
			firstSelection = false;
			return;
		}
		// For example, "1280x720" splits into "1280" and "720", which Convert.ToInt32 parses.
		string [] widthAndHeight = list.selection.Split('x');
		bool fullscreen = false;
		// A stored Fullscreen value above 0 means fullscreen; a missing key means windowed.
		if(PlayerPrefs.HasKey("Fullscreen") && PlayerPrefs.GetInt("Fullscreen") > 0)
		{
			fullscreen = true;
		}
		// In the editor nothing is applied or saved.
		if(Application.platform != RuntimePlatform.OSXEditor && Application.platform != RuntimePlatform.WindowsEditor)
		{
			Screen.SetResolution(System.Convert.ToInt32(widthAndHeight[0]), System.Convert.ToInt32(widthAndHeight[1]), fullscreen);
			PlayerPrefs.SetInt("ScreenWidth", System.Convert.ToInt32(widthAndHeight[0]));
			PlayerPrefs.SetInt("ScreenHeight", System.Convert.ToInt32(widthAndHeight[1]));
			if(resolutionManager)
			{
				resolutionManager.AdjustForAspectRatio();
			}
		}
	}
}
