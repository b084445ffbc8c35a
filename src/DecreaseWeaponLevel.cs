/*
 * Lowers a weapon's stored level by one on click, reading and writing it through the
 * EncryptionManager found in Start, and relabels itself every frame to say whether lowering is
 * possible.
 */
using UnityEngine;

public class DecreaseWeaponLevel : MonoBehaviour {
	
	/* Weapon that this script refers to. */
	public string weapon;
	public UILabel label;
	private EncryptionManager encryptionManager;
	
	private void Start()
	{
		encryptionManager = GameObject.Find("Encryption Manager").GetComponent<EncryptionManager>();
	}
	/********/
	/* Update */
	/********/
	/* Update is called once per frame. */
	private void Update()
	{	
		// With no saved key, or a level of 1 or less, the weapon cannot be lowered; level 3 reads
		// "Decrease", level 1 "Can't decrease".
		if(PlayerPrefs.HasKey(weapon))
		{
			if(encryptionManager.GetEncryptedItem(encryptionManager.StringToItem(weapon)) > 1)
			{
				label.text = "Decrease " + weapon + " lvl";
			}
			else
			{
				label.text = "Can't decrease " + weapon + " lvl";
			}
		}
		else
		{
			label.text = "Can't decrease " + weapon + " lvl";
		}
	}
	private void OnClick()
	{	
		// Weapon names other than these three are ignored.
		if(weapon == "musket" || weapon == "shotgun" || weapon == "alien gun")
		{
			if(PlayerPrefs.HasKey(weapon))
			{
				if(encryptionManager.GetEncryptedItem(encryptionManager.StringToItem(weapon)) > 1)
				{
					if(encryptionManager.GetEncryptedItem(encryptionManager.StringToItem(weapon)) >= 2)
					{
						label.text = "Decrease " + weapon + " lvl";
					}
					else
					{
						label.text = "Can't decrease " + weapon + " lvl";
					}
					// Update relabels from the lowered value next frame, so level 2 drops to 1 and
					// then reads "Can't decrease".
					encryptionManager.SetEncryptedItem(encryptionManager.StringToItem(weapon), encryptionManager.GetEncryptedItem(encryptionManager.StringToItem(weapon)) - 1);
				}
			}	
		}
	}
}
