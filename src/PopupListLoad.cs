using UnityEngine;

/// <summary>
/// Restores a popup list's selection from the PlayerPrefs string under key, stores "Casual" as the
/// default when no value exists, and writes every new selection back under the same key.
/// </summary>
public class PopupListLoad : MonoBehaviour 
{
	public string key;
	UIPopupList list;
	void Awake()
	{
		list = GetComponent<UIPopupList>();
		if(PlayerPrefs.HasKey(key))
		{
			list.selection = PlayerPrefs.GetString(key);
		}
		else
		{
			list.selection = "Casual";
			PlayerPrefs.SetString(key, "Casual");
		}
	}
	void OnSelectionChange(string item)
	{
		PlayerPrefs.SetString(key, item);
	}
}
