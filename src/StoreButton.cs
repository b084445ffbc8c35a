using UnityEngine;

/// <summary>
/// One store entry for a weapon, consumable or house. It reads the owned level or count from
/// EncryptionManager, shows the level and price, and on click shows a max-level, max-items or
/// not-enough-orbs message. Otherwise it opens a purchase confirmation that is passed this button.
/// GetCost picks the price from costs by currentLevel. While showingDescription is set, a click
/// closes the description instead of buying.
/// </summary>
public class StoreButton : MonoBehaviour 
{
	public string item;
	bool showingDescription = false;
	public int [] costs;
	int currentLevel = 1;
	public enum itemType { Weapon, Consumable, House, Level };
	public itemType type;
	public UILabel itemLabel;
	public UILabel levelLabel;
	public UILabel costLabel;
	public UILabel descriptionLabel;
	public DescriptionButton descriptionButton;
	public GameObject scrollPanelCamera;
	public int startGameAtLevel = -1;
	public AudioClip clickClip;
	public int metricTrackingNumber;
	EncryptionManager encryptionManager;
	void Start()
	{
		// An object named "Encryption Manager" carrying an EncryptionManager must exist in the
		// scene.
		encryptionManager = GameObject.Find ("Encryption Manager").GetComponent<EncryptionManager>();
		// A stored level above costs.Length is clamped to it; with 3 costs, a stored 5 becomes 3,
		// the max level.
		if((type == itemType.Weapon || type == itemType.House) && PlayerPrefs.HasKey(item))
		{
			currentLevel = encryptionManager.GetEncryptedItem(encryptionManager.StringToItem (item));
			if(currentLevel > costs.Length)
			{
				currentLevel = costs.Length;
			}
		}
		else
		{
			// With no stored entry, shotgun and alien gun start at level 0 and every other item at
			// 1; a musket with no entry therefore shows costs[1] and "Level 2".
			if(item == "shotgun" || item == "alien gun")
			{
				currentLevel = 0;
			}
			else
			{
				currentLevel = 1;
			}
		}
		UpdateButtonText();
	}

	void OnDestroy()
	{
		itemLabel = null;
		levelLabel = null;
		costLabel = null;
		descriptionLabel = null;
		descriptionButton = null;
		scrollPanelCamera = null;
		clickClip = null;
	}
	void OnEnable()
	{
		// On the first enable, OnEnable runs before Start has found encryptionManager, so only
		// later enables refresh the text.
		if(encryptionManager)
		{
			UpdateButtonText();
		}
	}
	void OnClick()
	{
		if(MusicManager.instance)
		{
			MusicManager.instance.PlayButtonClip ();
		}
		if(!showingDescription)
		{
			// A stored level equal to costs.Length means the item is at its max level; with 4
			// costs, a stored 4 blocks the purchase.
			if(type == itemType.Weapon && PlayerPrefs.HasKey(item) && encryptionManager.GetEncryptedItem(encryptionManager.StringToItem (item)) == costs.Length)
			{
				MessagePopup.instance.OpenMessage(Localization.instance.Get ("MaxLevelCamelCase"), 0.5f);
			}
			else if(type == itemType.House && PlayerPrefs.HasKey(item) && encryptionManager.GetEncryptedItem(encryptionManager.StringToItem (item)) == costs.Length)
			{
				MessagePopup.instance.OpenMessage(Localization.instance.Get ("MaxLevelCamelCase"), 0.5f);
			}
			else if(type == itemType.Consumable)
			{
				if(item == "Soundwave" || item == "Cane Time" || item == "Infuriate" )
				{
					// Each of these three consumables is capped at 95 owned, and "All" and
					// "Random" are blocked if any one of them has reached 95.
					if(encryptionManager.GetEncryptedItem(encryptionManager.StringToItem (item)) >= 95 )
					{
						MessagePopup.instance.OpenMessage(Localization.instance.Get ("MaxItems"), 0.5f);
						return;
					}
				}
				if(item == "All" )
				{
					if(encryptionManager.GetEncryptedItem(encryptionManager.StringToItem ("Soundwave")) >= 95
					   	||encryptionManager.GetEncryptedItem(encryptionManager.StringToItem ("Cane Time")) >= 95
					   	||encryptionManager.GetEncryptedItem(encryptionManager.StringToItem ("Infuriate")) >= 95 )
					{
						MessagePopup.instance.OpenMessage(Localization.instance.Get ("MaxItems"), 0.5f);
						return;
					}
				}
				if(item == "Random" )
				{
					if(encryptionManager.GetEncryptedItem(encryptionManager.StringToItem ("Soundwave")) >= 95
					   	||encryptionManager.GetEncryptedItem(encryptionManager.StringToItem ("Cane Time")) >= 95
					   	||encryptionManager.GetEncryptedItem(encryptionManager.StringToItem ("Infuriate")) >= 95 )
					{
						MessagePopup.instance.OpenMessage(Localization.instance.Get ("MaxItems"), 0.5f);
						return;
					}
				}
				if(NewCoinManager.instance.goldTotal >= GetCost())
				{
					string message = Localization.instance.Get ("PurchaseItem") + " " + itemLabel.text + " " + Localization.instance.Get ("ItemFor") + " " + GetCost () + " " + Localization.instance.Get ("OrbsLowercase") + "?";
					MessagePopup.instance.OpenMessage(message, this, 0.5f);
				}
				else
				{
					MessagePopup.instance.OpenMessage(Localization.instance.Get ("NotEnoughOrbs"), 0.5f);
				}
			}
			else
			{
				// Weapons and houses below max, and Level entries, reach the same affordability
				// check and confirmation.
				if(NewCoinManager.instance.goldTotal >= GetCost())
				{
					string message = Localization.instance.Get ("PurchaseItem") + " " + itemLabel.text + " " + Localization.instance.Get ("ItemFor") + " " + GetCost () + " " + Localization.instance.Get ("OrbsLowercase") + "?";
					MessagePopup.instance.OpenMessage(message, this, 0.5f);
				}
				else
				{
					MessagePopup.instance.OpenMessage(Localization.instance.Get ("NotEnoughOrbs"), 0.5f);
				}
			}
		}
		else
		{
			// While a description is shown, the click closes it and clears the flag instead of
			// buying.
			descriptionButton.OnClick();
			showingDescription = false;
		}
	}
	public void UpdateButtonText()
	{
		descriptionLabel.gameObject.SetActive(false);
		int value = encryptionManager.GetEncryptedItem(encryptionManager.StringToItem(item));
		switch(type)
		{
		case itemType.Weapon:
			if(PlayerPrefs.HasKey(item))
			{
				currentLevel = value;
				// Level labels are 1-based: a stored 0 shows "Level 1" with costs[0]. A stored
				// costs.Length shows max with no price, and any other value leaves the labels
				// unchanged.
				if(value >= 0 && value < costs.Length)
				{
					levelLabel.text = Localization.instance.Get ("UppercaseLevel") + " " + (value + 1);
					costLabel.text = "" + costs[value];
				}
				else if(value == costs.Length)
				{
					levelLabel.text = Localization.instance.Get ("MaxLevelUppercase");
					costLabel.text = string.Empty;
				}
			}
			else
			{
				costLabel.text = "" + costs[currentLevel];
				if(item != "musket")
				{
					levelLabel.text = Localization.instance.Get ("UppercaseLevel") + " 1";
				}
				else
				{
					levelLabel.text = Localization.instance.Get ("UppercaseLevel") + " 2";
				}
			}
			break;
		case itemType.Consumable:
			// Consumables show the owned count and always the single price costs[0].
			levelLabel.text = value + " " + Localization.instance.Get ("Owned");
			costLabel.text = "" + costs[0];
			break;
		case itemType.House:
			// Houses work like weapons, except that any value other than costs.Length is used
			// directly as a costs index.
			if(PlayerPrefs.HasKey(item))
			{
				currentLevel = value;
				if(value == costs.Length)
				{
					levelLabel.text = Localization.instance.Get ("MaxLevelUppercase");
					costLabel.text = string.Empty;
				}
				else
				{
					levelLabel.text = Localization.instance.Get ("UppercaseLevel") + " " + (value + 1);
					costLabel.text = "" + costs[value];
				}
			}
			else
			{
				levelLabel.text = Localization.instance.Get ("UppercaseLevel") + " 1";
				costLabel.text = "" + costs[0];
			}


			break;
		}
	}
	public int GetCost()
	{
		// An owned weapon or house costs costs[currentLevel], so currentLevel 2 gives costs[2];
		// everything else costs costs[0].
		if(type == itemType.Weapon || type == itemType.House)
		{
			if(PlayerPrefs.HasKey(item))
			{
				return costs[currentLevel];
			}
			else
			{
				return costs[0];
			}
		}
		else
		{
			return costs[0];
		}
	}
	public int GetStartAtLevel()
	{
		return startGameAtLevel;
	}
	public void SetShowDescription(bool setTo)
	{
		showingDescription = setTo;
	}
	/// <summary>
	/// Only the musket is affected; it sets the labels to level 1 and a price of 100 and sets
	/// currentLevel to 0, leaving stored data untouched.
	/// </summary>
	public void SetTutorialValues()
	{
		if(item == "musket")
		{
			levelLabel.text = Localization.instance.Get ("UppercaseLevel") + "1";
			costLabel.text = "100";
			currentLevel = 0;
		}
	}
}
