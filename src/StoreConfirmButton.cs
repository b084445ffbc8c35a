/*
 * Completes or cancels a store purchase when clicked. A confirm click spends the gold price of the
 * StoreButton passed to setStoreButton and adds the item to the encrypted inventory according to
 * its type. It also reports Android achievements, records a tracking number and refreshes the
 * store button. Both kinds of click close the message popup. setStoreButton must be called before
 * a confirm click, and an object named Encryption Manager must exist at Awake.
 */
using UnityEngine;

public class StoreConfirmButton : MonoBehaviour
{
	public AudioClip clickClip;

	private StoreButton storeButton;
	private EncryptionManager encryptionManager;
	public bool buttonType = true; //true is confirm, false is cancel

	public float clickClipVolume = 1.0f;

	#region achievement constant strings
		protected const string FULL_UPGRADE_MUSKET="ACHIEVEMENT_ID_FULL_UPGRADE_MUSKET";//upgrade musket to max level
		protected const string FULL_UPGRADE_SHOTGUN="ACHIEVEMENT_ID_FULL_UPGRADE_SHOTGUN";//upgrade shotgun to max level
		protected const string FULL_UPGRADE_RAYGUN="ACHIEVEMENT_ID_FULL_UPGRADE_RAYGUN";//upgrade raygun to max level
		protected const string ALL_GUNS="ACHIEVEMENT_ID_ALL_GUNS";//buy musket, shotty, and raygun
		protected const string UPGRADE_GUN_3="ACHIEVEMENT_ID_UPGRADE_GUN_3";//upgrade musket, shotty, and raygun to level 3
		protected const string UPGRADE_GUN_MAX="ACHIEVEMENT_ID_UPGRADE_GUN_MAX";//upgrade musket and shotty to max, raygun to second max
		protected const string FULL_UPGRADE_HOUSE="ACHIEVEMENT_ID_FULL_UPGRADE_HOUSE";//max house
	
	#endregion

	void Awake()
	{
		// The object is looked up by name, so Awake fails if no object named Encryption Manager
		// carries that component.
		encryptionManager = GameObject.Find("Encryption Manager").GetComponent<EncryptionManager>();
	}
	
	void OnClick()
	{
		if (clickClip && MusicManager.instance)
		{
			MusicManager.instance.PlaySoundClip(clickClip, clickClipVolume);
		}	

		if(buttonType)
		{	
			int price = storeButton.GetCost();
			StoreButton.itemType type = storeButton.type;
			string item = storeButton.item;
			
			NewCoinManager.instance.SpendGold(price, false);
		
		
			// This is the count held before the purchase. It stays 0 for levels and for items with
			// no saved key, so the first purchase of a weapon sees 0.
			int curItemCount = 0;
			if (type != StoreButton.itemType.Level && PlayerPrefs.HasKey(item))
				curItemCount = encryptionManager.GetEncryptedItem(encryptionManager.StringToItem(item));
		
		
			//increase item count by one
			if( type == StoreButton.itemType.Consumable)
			{
				if(item == "Random")
				{
					
					int sound=0, time=0, rage=0, rand;
					// Five draws are split among the three consumables, so the counts always sum
					// to 5, for example 2, 1 and 2.
					for (int i=0; i<5; i++)
					{
						rand=Random.Range(0, 100000)%3;//will be 0, 1, or 2;
						if(rand==0)//sound wave
							sound++;
						else if(rand==1)
							time++;
						else
							rage++;
					}
					
					// Only nonzero counts are written.
					if (sound>0)
						encryptionManager.ModifyEncryptedItem(EncryptionManager.EncryptedItems.SOUNDWAVE, sound);
					if(time>0)
						encryptionManager.ModifyEncryptedItem(EncryptionManager.EncryptedItems.CANETIME, time);
					if(rage>0)
						encryptionManager.ModifyEncryptedItem(EncryptionManager.EncryptedItems.INFURIATE, rage);
					
					
					
					
					NewCoinManager.instance.UpdateConsumableButtonText();
				}
				else if (item == "All")
				{
					encryptionManager.ModifyEncryptedItem(EncryptionManager.EncryptedItems.SOUNDWAVE, 5);
					encryptionManager.ModifyEncryptedItem(EncryptionManager.EncryptedItems.CANETIME, 5);
					encryptionManager.ModifyEncryptedItem(EncryptionManager.EncryptedItems.INFURIATE, 5);
				
				
					NewCoinManager.instance.UpdateConsumableButtonText();
				}
				else if (item == "Repair")
				{
					encryptionManager.ModifyEncryptedItem(EncryptionManager.EncryptedItems.REPAIR, 1);
				
				}
				else
				{
					encryptionManager.ModifyEncryptedItem(encryptionManager.StringToItem(item), 5);//consumables are bought in batches of 5
				}
			}
			else if (type == StoreButton.itemType.Weapon)
			{
			
				if(curItemCount==0)//first purchase, 2 gun level increases - for full upgrade, special 3rd purchase to buy last upgrade
				{
					if(item=="shotgun")
					{
						PlayerPrefs.SetInt("TutorialShotgun", 1);
						PlayerPrefs.SetInt("TutorialShed", 1);
					}
					else if(item=="alien gun")
					{
						PlayerPrefs.SetInt("TutorialRaygun", 1);
					
					}
				}
			
				// Each weapon purchase raises its level by one, so curItemCount + 1 below is the
				// new level.
				encryptionManager.ModifyEncryptedItem(encryptionManager.StringToItem(item), 1);
				
			
				if(AndroidAchievements.instance)
				{
					// All-guns fires when the shotgun or ray gun is bought while the other is
					// already owned; the musket is not checked here.
					if(item=="shotgun" && encryptionManager.GetEncryptedItem(EncryptionManager.EncryptedItems.RAYGUN)>0)
					{
						AndroidAchievements.instance.RegisterAchievementIfNotComplete(ALL_GUNS, 0);
					}
					else if(item=="alien gun" && encryptionManager.GetEncryptedItem(EncryptionManager.EncryptedItems.SHOTGUN)>0)
					{
						AndroidAchievements.instance.RegisterAchievementIfNotComplete(ALL_GUNS, 0);
					}
				
				
					// These checks treat 8, 8 and 5 as the full levels. For example, a musket
					// bought at level 7 reaches 8 and registers its achievement.
					if(item=="musket" && curItemCount+1==8)
					{
						AndroidAchievements.instance.RegisterAchievementIfNotComplete(FULL_UPGRADE_MUSKET, 0);
					}
					else if(item=="shotgun" && curItemCount+1==8)
					{
						AndroidAchievements.instance.RegisterAchievementIfNotComplete(FULL_UPGRADE_SHOTGUN, 0);
					}
					else if(item=="alien gun" && curItemCount+1==5)	
					{
						AndroidAchievements.instance.RegisterAchievementIfNotComplete(FULL_UPGRADE_RAYGUN, 0);
					}
					
					// Both group checks read the stored levels after this purchase, so buying any
					// of the three guns can complete them.
					if(PlayerPrefs.HasKey("musket") && PlayerPrefs.HasKey("shotgun") && PlayerPrefs.HasKey("alien gun"))
					{
						if(encryptionManager.GetEncryptedItem(EncryptionManager.EncryptedItems.MUSKET)>=3 && 
							encryptionManager.GetEncryptedItem(EncryptionManager.EncryptedItems.SHOTGUN)>=3 &&
							encryptionManager.GetEncryptedItem(EncryptionManager.EncryptedItems.RAYGUN)>=3)
						{
							AndroidAchievements.instance.RegisterAchievementIfNotComplete(UPGRADE_GUN_3, 0);
						}
						if(encryptionManager.GetEncryptedItem(EncryptionManager.EncryptedItems.MUSKET)==8 && 
							encryptionManager.GetEncryptedItem(EncryptionManager.EncryptedItems.SHOTGUN)==8 &&
							encryptionManager.GetEncryptedItem(EncryptionManager.EncryptedItems.RAYGUN)==5)
						{
							AndroidAchievements.instance.RegisterAchievementIfNotComplete(UPGRADE_GUN_MAX, 0);
						}
					}
				}
			
			}
			else if (type == StoreButton.itemType.House)
			{
				encryptionManager.ModifyEncryptedItem(encryptionManager.StringToItem(item), 1);
			
				// Reaching house level 4 registers the full house achievement.
				if(AndroidAchievements.instance && curItemCount+1==4)
				{
					AndroidAchievements.instance.RegisterAchievementIfNotComplete(FULL_UPGRADE_HOUSE, 0);	
				}
			}
	
			
			
			if( type == StoreButton.itemType.Consumable)
			{
				NewCoinManager.instance.AddToForm(storeButton.metricTrackingNumber);
			}	
			else
			{
				// The tracking number is offset by the pre-purchase count, so a weapon bought at
				// level 2 reports metricTrackingNumber + 2.
				NewCoinManager.instance.AddToForm(storeButton.metricTrackingNumber + curItemCount);//offset for the weaponButtonCounterSum
			}
			
			storeButton.UpdateButtonText();
		
		
				
			// The shed tutorial is told of the item only while an instance exists.
			if(ShedTutorialManager.instance != null)
			{
				ShedTutorialManager.instance.ReportPurchase(item);
			}
		}
		// This also runs for cancel, so both buttons dismiss the popup.
		MessagePopup.instance.CloseMessage();
	}
		
	void OnDestroy()//superfluous
	{
		clickClip = null;
	}
	
	/// <summary>
	/// This must be called before a confirm click, because OnClick reads price, type and item from
	/// this button.
	/// </summary>
	public void setStoreButton(StoreButton setTo)
	{
		storeButton = setTo;
	}
}
