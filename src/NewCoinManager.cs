using UnityEngine;using System.Collections;
/// <summary>
/// Owns the orb balance. goldTotal is the working value, and the encrypted ORBS item is the saved
/// value that is kept in step with it.
/// </summary>
public class NewCoinManager : MonoBehaviour{
	public static NewCoinManager instance;
	//formerly private
	public int goldTotal;
	private UILabel goldLabelScript;
	public GameObject goldLabelObject;
	//for toggling on and off in-app purchases on selected options
	public toggleGameObjects toggleButton;
	public UILabel orbDoublerLabel;
	public Material fontAtlas;
	public StoreButton[] consumableButtons;
	bool signInFromToggle = false;
	EncryptionManager encryptionManager;
	
	private bool IDFlag = false;
	
	private bool orbsPurchaseAdded = false;
	private bool shedPurchaseAdded = false;
	
	private string purchaseName = string.Empty;
	private string purchaseCost = string.Empty;
	
	private string storedURL = string.Empty;
	private string storedURLPurchases = string.Empty;
	
	private bool firstAdd = true;
	
	public bool useDebugOrbSetting = false;
	public int setOrbsDebug = 0;
	
	void Awake(){
		encryptionManager = GameObject.Find("Encryption Manager").GetComponent<EncryptionManager>();
		// instance is overwritten by every new copy, and OnDestroy clears it.
		instance = this;
		goldLabelScript = goldLabelObject.GetComponent<UILabel>();
		// With the debug flag set, the saved balance is not loaded, so goldTotal keeps its
		// inspector value.
		if(useDebugOrbSetting){
		}
		else{
			//load the current gold total
			LoadGame();
		}
		
		//make sure in-app purchase switch is defaulted to off
		if(!PlayerPrefs.HasKey("InAppPurchaseSwitch")){
			PlayerPrefs.SetInt("InAppPurchaseSwitch", 0);
		}
		//this should always be off
		toggleButton.toggle(PlayerPrefs.GetInt("InAppPurchaseSwitch"));
		PlayerPrefs.SetInt("InAppPurchaseSwitch", 0);
		// Raises this material's render queue by one while the store is shown; OnDestroy lowers it
		// again.
		fontAtlas.renderQueue++;
		
		//to get android purchases, string appropriate data
		//check if ID is exists
		if(MetricManager.instance){
			//base storedURL
			storedURL = MetricManager.instance.GetNextURL(1);
			
			//the 1 is for Android
			storedURL += "t=1";
			//check for device
			if(!PlayerPrefs.HasKey("ID")){
				//no device, lets create and send it off
				MetricManager.instance.CreateDeviceInfo();
			}
			else{
				IDFlag = true;
				storedURL += "&d=" + System.Uri.EscapeUriString(PlayerPrefs.GetString("ID"));
			}
		}
		storedURLPurchases = "&items=";
	}
	
	void OnDestroy(){
		// This setting ensures that current data gets saved in event of premature termination
		encryptionManager.SetEncryptedItem(EncryptionManager.EncryptedItems.ORBS, goldTotal);
		//to try and recollect any curious bits of information this game has
		if(PlayerPrefs.HasKey("ID") && MetricManager.instance){
			
			// Metrics are sent only when a purchase was recorded this session. "-1" stands for the
			// total when no shed purchase was made, and "NUL" stands for the currency when it is
			// unknown or when there were no orb purchases.
			if(shedPurchaseAdded || orbsPurchaseAdded){
				string storedURLTotalOrbs = "&totalorbs=";
				if(shedPurchaseAdded){
					storedURLTotalOrbs += goldTotal.ToString();
				}
				else{
					storedURLTotalOrbs += "-1";
				}
				string storedURLCurrency = "&currency=";
				if(orbsPurchaseAdded){
					string currency = AndroidInAppBillingInitialize.instance.GetCurrency();
					if(currency != null){
						storedURLCurrency += System.Uri.EscapeUriString(currency);
					}	
					else{
						storedURLCurrency += "NUL";
					}
				}
				else{
					storedURLCurrency += "NUL";
				}
				
				// The ID may have been created after Awake, so it is appended here if it has not
				// been added yet.
				if(!IDFlag){
					storedURL += "&d=" + System.Uri.EscapeUriString(PlayerPrefs.GetString("ID"));
				}
				MetricManager.instance.SendMetrics(storedURL + storedURLPurchases + storedURLTotalOrbs + storedURLCurrency, 1);
			}
		}
		
		goldLabelObject = null;
		toggleButton = null;
		orbDoublerLabel = null;
		goldLabelScript = null;
		fontAtlas.renderQueue--;
		fontAtlas = null;
		instance = null;
	}
	
	//--------------------------------------------------------------
	//Increase Gold Total
	//--------------------------------------------------------------
	//Increases the total gold the player has by the argument and
	//updates the UI with the new value.
	//--------------------------------------------------------------
	public void IncreaseGoldTotal(int addTo){
		//ensure value sent is greater than zero
		if(addTo > 0){
			goldTotal += addTo;
		}
		//make sure the label script is attached
		if(goldLabelScript){
			//update the label
			goldLabelScript.text = goldTotal.ToString();
		}
	}
	
	//--------------------------------------------------------------
	//Spend Gold
	//--------------------------------------------------------------
	//Checks whether or not the sent value can be used to subtract
	//from the current gold total. Returns a bool based on whether
	//or not it was performed, updating the gold total as it does
	//so.
	//--------------------------------------------------------------
	public bool SpendGold(int amountSpent, bool immediateSave){
		//check if the transaction can take place, return false if not
		if(amountSpent > goldTotal){
			return false;
		}
		
		//do the subtraction if possible
		goldTotal -= amountSpent;
		// The encrypted value is adjusted by the same delta so it matches goldTotal. Without
		// immediateSave, it is written to disk only at a later save or in OnDestroy.
		encryptionManager.ModifyEncryptedItem(EncryptionManager.EncryptedItems.ORBS, -amountSpent);
		if(immediateSave){
			encryptionManager.EncryptSave();
		}
		//update the UI
		if(goldLabelScript){
			goldLabelScript.text = goldTotal.ToString();
		}
		//register achievement progress
		if(AndroidAchievements.instance && AndroidAchievements.instance.IsPluginConnected() && Application.platform != RuntimePlatform.OSXEditor && Application.platform != RuntimePlatform.WindowsEditor){
			//revered honey
			AndroidAchievements.instance.RegisterAchievementIfNotComplete(AndroidAchievements.instance.m_achievementRevered, amountSpent);
			//baron bong
			AndroidAchievements.instance.RegisterAchievementIfNotComplete(AndroidAchievements.instance.m_achievementBaron, amountSpent);
			//spend a lot
			if(PlayerPrefs.HasKey("spend50000Progress")){
				PlayerPrefs.SetInt("spend50000Progress", PlayerPrefs.GetInt("spend50000Progress") + amountSpent);
			}
			else{
				PlayerPrefs.SetInt("spend50000Progress", amountSpent);
			}
			
			// The running total is stored in PlayerPrefs. Once it reaches 50000, a fixed 10000
			// progress is reported; otherwise one fifth of the spend is, so spending 250 reports
			// 50.
			if(PlayerPrefs.GetInt("spend50000Progress") >= 50000){
				AndroidAchievements.instance.RegisterAchievementIfNotComplete(AndroidAchievements.instance.m_achievementSpendMoney, 10000);
			}
			else{
				AndroidAchievements.instance.RegisterAchievementIfNotComplete(AndroidAchievements.instance.m_achievementSpendMoney, amountSpent/5);
			}
		}
		return true;
	}
	
	//--------------------------------------------------------------
	//Get Gold Total
	//--------------------------------------------------------------
	//Returns the current amount of gold (aka orbs) the player has.
	//--------------------------------------------------------------
	public int GetGoldTotal(){
		return goldTotal;
	}
	
	public void AddToForm(int trackingNumber){
		//dont run if desktop
		if(Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor){
			//check branch
			if(PlayerPrefs.HasKey("ID") && !IDFlag){
				storedURL += "&d=" + System.Uri.EscapeUriString(PlayerPrefs.GetString("ID"));
				IDFlag = true;
			}
			else if(!PlayerPrefs.HasKey("ID") && !IDFlag && MetricManager.instance){
				MetricManager.instance.CreateDeviceInfo();
			}
			
			//seperate from last
			if(!firstAdd){
				storedURLPurchases += "~";
			}
			else{
				firstAdd = false;
			}
			storedURLPurchases += trackingNumber.ToString();
			
			shedPurchaseAdded = true;
		}
	}
	
	public void AddToFormOrbs(int trackingNumber){
		if(Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor){
			//check branch metric manager
			if(MetricManager.instance){
				//check branch
				if(PlayerPrefs.HasKey("ID") && !IDFlag){
					storedURL += "&d=" + System.Uri.EscapeUriString(PlayerPrefs.GetString("ID"));
					IDFlag = true;
				}
				else if(!PlayerPrefs.HasKey("ID") && !IDFlag){
					MetricManager.instance.CreateDeviceInfo();
				}
				
				//seperate from last
				if(!firstAdd){
					storedURLPurchases += "~";
				}
				else{
					firstAdd = false;
				}
				storedURLPurchases += trackingNumber.ToString();
				
				orbsPurchaseAdded = true;
			}
		}
	}
	
	//--------------------------------------------------------------
	//Set Orb Doubler Text
	//--------------------------------------------------------------
	//This will update the UILabel in the Android In-App settings with a new
	//string to display how much was paid.
	//--------------------------------------------------------------
	public void SetOrbDoublerText(string setTo){
		orbDoublerLabel.text = setTo;
		// Turning off the parent's collider stops the doubler button from being pressed again once
		// its price text is shown.
		orbDoublerLabel.transform.parent.GetComponent<BoxCollider>().enabled = false;
	}
	
	//--------------------------------------------------------------
	//Update Consumable Button Text
	//--------------------------------------------------------------
	//Will toggle over all of the buttons in the consumable buttons
	//and sty them in an appropriate state.
	//--------------------------------------------------------------
	public void UpdateConsumableButtonText(){
		for(int i = 0; i < consumableButtons.Length; i++){
			consumableButtons[i].UpdateButtonText();
		}
	}
	
	//--------------------------------------------------------------
	//Set Toggle Sign In
	//--------------------------------------------------------------
	//This will set whether or not the reason the player is signing
	//in is due to the In-App buy toggle
	//--------------------------------------------------------------
	public void SetToggleSignIn(bool setTo){
		signInFromToggle = setTo;
	}
	
	//--------------------------------------------------------------
	//Get Toggle Sign In
	//--------------------------------------------------------------
	//Returns whether this is a toggle sign in
	//--------------------------------------------------------------
	public bool GetToggleSignIn(){
		return signInFromToggle;
	}
	
	//--------------------------------------------------------------
	//Toggle Sign In Complete
	//--------------------------------------------------------------
	//This will determine whether or not the in-app buy button should
	//be turned on
	//--------------------------------------------------------------
	public void ToggleSignInComplete(bool success){
		signInFromToggle = false;
		//depending on success, toggle the button or open a pop-up
		//telling the player what to do
		if(success){
			toggleButton.toggle(1);
		}
		else{
			MessagePopup.instance.OpenMessage(Localization.instance.Get("AndroidOrbs"), 0.5f);
		}
	}
	
	//--------------------------------------------------------------
	//Load Game
	//--------------------------------------------------------------
	//This will simply refresh the current gold total from the saved
	//state
	//--------------------------------------------------------------
	public void LoadGame(){
		if(PlayerPrefs.HasKey("coins")){
			// The loaded value is added to the current goldTotal, not assigned to it, and a saved
			// value of zero or below leaves the total unchanged. It is read only when the "coins"
			// key exists.
			IncreaseGoldTotal(encryptionManager.GetEncryptedItem(EncryptionManager.EncryptedItems.ORBS));
		}
		else{
			goldTotal = 0;
			print("Gold Set to Zero");
		}
	}
}
