/*
 * Sets the localization language to French on French systems and to English on every other system.
 */
using UnityEngine;

public class Initialize : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
		if(Application.systemLanguage == SystemLanguage.French)
		{
			Localization.instance.currentLanguage = "French";
		}
		else
		{
			Localization.instance.currentLanguage = "English";
		}
	}
	
	
}
