using UnityEngine;

/// <summary>
/// Two instances act as increase and decrease buttons for one starting level, from 1 up to max.
/// Each references the other through otherButton and copies new values into it with
/// SetCurrentValue. A button hides itself at its limit and shows its partner, and every change is
/// sent to DataFromMenu as the starting level.
/// </summary>
public class SetLevelLabel : MonoBehaviour 
{
	public UILabel label;
	public GameObject otherButton;
	SetLevelLabel otherButtonScript;
	public bool increase = true;
	int max = 1;
	int currentValue = 1;
	void Awake()
	{
		if(PlayerPrefs.HasKey("MaxStartingLevel"))
		{
			// max is the stored maximum starting level plus one; a stored 3 allows levels 1 to 4,
			// and with no stored key max stays at 1.
			max = GameObject.Find("Encryption Manager").GetComponent<EncryptionManager>().GetEncryptedItem(EncryptionManager.EncryptedItems.MAXSTARTINGLEVEL) + 1;
		}
		if(!increase)
		{
			// The decrease button starts hidden, so its Start, and with it its otherButtonScript
			// lookup, waits until it is first enabled.
			gameObject.SetActive(false);
		}
	}
	void Start()
	{
		// The shown value (1) is sent to DataFromMenu as the starting level before any click.
		otherButtonScript = otherButton.GetComponent<SetLevelLabel>();
		DataFromMenu.instance.SetStartingLevel(currentValue);
	}
	void OnEnable()
	{
		// When the increase button reappears while the decrease button is hidden and the value is
		// not 1, both are reset to 1.
		if(increase && otherButtonScript && !otherButtonScript.gameObject.activeInHierarchy && currentValue != 1)
		{
			currentValue = 1;
			otherButtonScript.SetCurrentValue(1);
			label.text = "" + currentValue;
		}
	}
	void OnClick()
	{
		if(increase && currentValue < max)
		{
			currentValue++;
			label.text = "" + currentValue;
			
			// Reaching max hides the increase button; with max 4, the click from 3 to 4 hides it.
			if(currentValue == max)
			{
				gameObject.SetActive(false);
			}
			if(otherButton && !otherButton.activeInHierarchy)
			{
				otherButton.SetActive(true);
			}
			otherButtonScript.SetCurrentValue(currentValue);
			
			DataFromMenu.instance.SetStartingLevel(currentValue);
		}
		else if(!increase && currentValue > 0)
		{
			currentValue--;
			label.text = "" + currentValue;
			
			// Stepping from 2 down to 1 hides the decrease button, so it never goes below 1
			// through clicks.
			if(currentValue == 1)
			{
				gameObject.SetActive(false);
			}
			if(otherButton && !otherButton.activeInHierarchy)
			{
				otherButton.SetActive(true);
			}
			
			otherButtonScript.SetCurrentValue(currentValue);
			
			DataFromMenu.instance.SetStartingLevel(currentValue);
		}
	}
	public void SetCurrentValue(int setTo)
	{
		currentValue = setTo;
	}
}
