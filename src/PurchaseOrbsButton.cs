/*
 * Shop entry for orbs or the orb doubler, with a free tutorial grant under the key "orbs0". Start
 * sets up the label and highlight from PlayerPrefs and the encrypted doubler value. OnClick plays
 * a click sound and checks connectivity and billing state. It then either grants the free orbs
 * directly or, outside the editor, shows a processing popup and starts an in-app purchase.
 */
using UnityEngine;

public class PurchaseOrbsButton: MonoBehaviour
{
	private EncryptionManager encryptionManager;

	public string key;
	
	public int numberOfOrbs;
	
	public GameObject highlight;
	
	public UILabel orbDoublerLabel;
	
	public AudioClip clickClip;

    public int costInCents;

	public UILabel nameLabel;

    public int metricTrackingNumber;

	// Use this for initialization
	void Start()
	{
		encryptionManager = GameObject.Find("Encryption Manager").GetComponent <EncryptionManager>();
		
		// the first shed orb is shown differently
		if(key == "orbs0")
		{
			// TutorialShed2 at 0 means the free orbs were claimed, so the entry removes itself. At
			// 1, the tutorial step is active and the highlight is shown.
			if(PlayerPrefs.HasKey("TutorialShed2") && PlayerPrefs.GetInt("TutorialShed2") == 0)
				Destroy(gameObject);
			else if(PlayerPrefs.HasKey("TutorialShed2") && PlayerPrefs.GetInt("TutorialShed2") == 1)
				highlight.SetActive(true);

			nameLabel.text += " " + Localization.instance.Get("Orbs");
		}
		// doubler handling
		else if(key == "orbDoubler" && (PlayerPrefs.HasKey("Doubler")
		                                          && encryptionManager.GetEncryptedItem(EncryptionManager.EncryptedItems.DOUBLER) > 0))
		{
			// An owned doubler shows as purchased, and its collider is disabled so it can't be
			// clicked.
			orbDoublerLabel.text = Localization.instance.Get("Purchased");

            GetComponent<BoxCollider>().enabled = false;
		}
		else
		{
			gameObject.SetActive(true);
			
			if(key == "orbDoubler")
				nameLabel.text = Localization.instance.Get("OrbDoubler");
			else
				nameLabel.text += " " + Localization.instance.Get("Orbs");
		}
	}
	
	void OnClick()
	{
		if(MusicManager.instance)
			MusicManager.instance.PlayButtonClip();

		// check for loss of data connection before trying to buy stuff
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			MessagePopup.instance.CloseMessage();

			// display error message
			MessagePopup.instance.OpenMessage(Localization.instance.Get("Error") + " " + Localization.instance.Get("NoInternet"), 0.5f);
		}
		else if(AndroidInAppBillingInitialize.instance.GetProcessing())
		{
			// A purchase already in progress means the click is ignored.
			Debug.Log("processing, don't start purchase");
		}
		else
		{
			if(key == "orbDoubler"
				&& (!PlayerPrefs.HasKey("Doubler") || encryptionManager.GetEncryptedItem(EncryptionManager.EncryptedItems.DOUBLER) == 0))
			{
				if(Application.platform != RuntimePlatform.WindowsEditor
					&& Application.platform != RuntimePlatform.OSXEditor && AndroidInAppBillingInitialize.instance)
				{
					// display processing message
					MessagePopup.instance.OpenMessageNoButtons(Localization.instance.Get("Processing"), 0.5f, true);
					
					// The processing popup opens with the timeout allowed, so it turns into an
					// error after 120 seconds unless closed first.
					AndroidInAppBillingInitialize.instance.PurchaseItemWithId(key, numberOfOrbs, metricTrackingNumber);
				}
			}
			else if(key == "orbs0")
			{
				// Free claim: the orbs go to both the coin manager total and the encrypted ORBS
				// value, and the tutorial advances. TutorialShed2 is set to 0 so Start removes
				// this entry next time.
				NewCoinManager.instance.IncreaseGoldTotal(numberOfOrbs);
				
				encryptionManager.ModifyEncryptedItem(EncryptionManager.EncryptedItems.ORBS, numberOfOrbs);
				
				ShedTutorialManager.instance.IncrementTutorialStage();
				
				PlayerPrefs.SetInt("TutorialShed2", 0);
				
				highlight.SetActive(false);
				GetComponent<BoxCollider>().enabled = false;
				
				orbDoublerLabel.text = Localization.instance.Get("Claimed");
			}
			else
			{
				if(Application.platform != RuntimePlatform.WindowsEditor
					&& Application.platform != RuntimePlatform.OSXEditor && AndroidInAppBillingInitialize.instance)
				{
					MessagePopup.instance.OpenMessageNoButtons(Localization.instance.Get("Processing"), 0.5f, true);
				
					AndroidInAppBillingInitialize.instance.PurchaseItemWithId(key, numberOfOrbs, metricTrackingNumber);
				}
			}
		}
	}

	void OnDestroy()
	{
		highlight = null;
		
		orbDoublerLabel = null;
		
		clickClip = null;
	}
}
