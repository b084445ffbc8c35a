using UnityEngine;

/// <summary>
/// Hides one set of objects and shows another, used to swap in-game panels.
/// </summary>
public class OptionsButtonInGame : MonoBehaviour {
 
	/* Objects to set false and true when this button is pressed. */
	public GameObject[] turnOffObjects;
	public GameObject[] turnOnObjects;
	
	/***********/
	/* OnClick */
	/***********/
	/* Handle button click event. */
	void OnClick()
	{
		/* Turn off objects in list. */
		for (int pass = 0; pass < turnOffObjects.Length; ++pass)
		{
			if (turnOffObjects[pass].activeInHierarchy)
			{
				turnOffObjects[pass].SetActive(!turnOffObjects[pass].activeInHierarchy);
			}
		}
		
		/* Turn on objects in list. */
		for (int pass = 0; pass < turnOnObjects.Length; ++pass)
		{
			if (!turnOnObjects[pass].activeInHierarchy)
			{
				turnOnObjects[pass].SetActive(!turnOnObjects[pass].activeInHierarchy);
			}
		}
	}
}
