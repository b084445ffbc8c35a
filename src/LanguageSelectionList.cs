using UnityEngine;

/// <summary>
/// Popup list bound to the localization language; selecting an item switches the language
/// immediately.
/// </summary>
public class LanguageSelectionList : MonoBehaviour {
	
	/* Pointer to UIPopupList for this object. */
	private UIPopupList list;
	
	/********/
	/* Awake*/
	/********/
	/* Function called before first frame. */
	void Awake () {
		
		/* Cache pointer to UIPopupList. */
		list = gameObject.GetComponent<UIPopupList>();
		
		/* Set selection text. */
		list.selection = Localization.instance.currentLanguage;
	}
	
	
	/******************/
	/* OnSelectionChange */
	/******************/	
	/* Called when selection changes. */
	void OnSelectionChange(string item)
	{
		// The item text must match a language name known to Localization.
		Localization.instance.currentLanguage = item;
	}
}
