/*
 * Sends stats requests as query strings and applies the server's replies. One instance persists
 * across scenes. Three base addresses (main, store, device) share a built-in default and can be
 * overridden from PlayerPrefs. A reply to a type 0, 1 or 2 request may replace the address for its
 * type, and the result is saved. SendMetrics appends platform and version, holds type 1 requests
 * until the next scene load and starts the rest at once. Type 3 is the bonus check, whose reply
 * grants orbs and items through EncryptionManager.
 */
using UnityEngine;
using System.Collections;

public class MetricManager : MonoBehaviour {
		
    public const float version = 1f;
	public static MetricManager instance; //Singleton
	private string nextURLMain = "http://stats.backend.example/?";
	private string nextURLStore = "http://stats.backend.example/?";
	private string nextURLDevice = "http://stats.backend.example/?";
	private string defaultURL;
	private bool ignoreSendRequests;
	private string storedURL;
	private string dataForURL;
	/// <summary>
	/// -1 means no follow-up request is queued by SetURLData.
	/// </summary>
	private int sendStatsFlag = -1;
	private bool bonusChecked; //The player automatically checks for bonuses upon entering the main menu so this catches the first entrance only.

	void Awake(){
		//Singleton Design Pattern
		if(instance){
			Destroy(gameObject);
		} else{
			instance = this;
			DontDestroyOnLoad(gameObject);
			
			// Captured before the PlayerPrefs overrides, so it keeps the built-in address used as
			// the fallback.
			defaultURL = nextURLMain; //Can check against this value due to setting new values on load of PlayerPrefs
			
			//Load new URL address
			if(PlayerPrefs.HasKey("serverAddressMain")){
				nextURLMain = PlayerPrefs.GetString("serverAddressMain");
			}
			if(PlayerPrefs.HasKey("serverAddressStore")){
				nextURLStore = PlayerPrefs.GetString("serverAddressStore");
			}
			if(PlayerPrefs.HasKey("serverAddressDevice")){
				nextURLDevice = PlayerPrefs.GetString("serverAddressDevice");
			}
			storedURL = null;
		}
	}
	
	//For events
	void OnLevelWasLoaded(){
		// Checks bonuses on the first main-menu entry, only with an ID and outside the editor.
		// Without an ID the flag is set anyway, so WaitForResponse runs the check as soon as a
		// device reply supplies an ID.
		if(Application.loadedLevelName == "MainMenu" && !bonusChecked && PlayerPrefs.HasKey("ID") && Application.platform != RuntimePlatform.OSXEditor && Application.platform != RuntimePlatform.WindowsEditor){ 
			//Must check for bonuses when entering the main menu, to check for any new bonuses that should be awarded to the player
			CheckForBonuses();
		} else if (Application.loadedLevelName == "MainMenu" && !bonusChecked && !PlayerPrefs.HasKey("ID")){
			bonusChecked = true;
		}
		// A type 1 request held by SendMetrics is sent here, once, on the next scene load.
		if (storedURL != null){
			StartCoroutine(WaitForResponse(storedURL, 1));
			storedURL = null;
		}
	}
	
	private void CheckForBonuses(){
		string url = nextURLDevice;
		url += "t=3";
		url+="&d="+PlayerPrefs.GetString("ID");
		bonusChecked = true;
		SendMetrics(url, 3);
	}
	
	/// <summary>
	/// Any type other than 0 or 1 gets the device address.
	/// </summary>
	public string GetNextURL(int type){
		if (type == 0) {
			return nextURLMain;
		} else if (type == 1) {
			return nextURLStore;
		} else {
			return nextURLDevice;
		}
	}
	
	public void CreateDeviceInfo (){
		//Send device info
		if(Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor && !PlayerPrefs.HasKey("SendDevice")){
			string url = nextURLDevice;
			url += "t=2";
			if(PlayerPrefs.HasKey("ID")){
				url += "&d=" + System.Uri.EscapeUriString(PlayerPrefs.GetString("ID")) +"~";
			} else {
				url += "&d=" + System.Uri.EscapeUriString(string.Empty) + "~";
			}
			url += System.Uri.EscapeUriString(string.Empty) + "~";
			url += System.Uri.EscapeUriString(SystemInfo.deviceModel) +"~";
			url += System.Uri.EscapeUriString(SystemInfo.operatingSystem) +"~";
			url += System.Uri.EscapeUriString(AndroidAchievements.instance.GetLanguage());
			SendMetrics(url, 2);
			PlayerPrefs.SetInt("SendDevice", 1);
		}
	}

	public void SetURLData(string setTo, int type){
		dataForURL = setTo;
		sendStatsFlag = type;
	}
	
	public void SendMetrics(string url, int type){
		// After a "stop" reply, only type 1 requests still go out.
		if(!ignoreSendRequests || type == 1){ //ignoreSendRequests causes an ignore if send requests on any type besides 1
		   	if(Application.platform == RuntimePlatform.IPhonePlayer){
				// Platform codes: 0 iPhone, 1 Android, 2 Windows player, 3 OSX player, 4 anything
				// else.
				url += "&s=0";
	    	} else if(Application.platform == RuntimePlatform.Android){
				url += "&s=1";
		    } else if(Application.platform == RuntimePlatform.WindowsPlayer){
				url += "&s=2";
		    } else if(Application.platform == RuntimePlatform.OSXPlayer){
				url += "&s=3";
		    } else {
				url += "&s=4";	
		    }		
			url += "&g=" + version;
			
			if(type == 1){
				storedURL = url;
			} else {
				StartCoroutine(WaitForResponse(url, type));
			}
	    }	    
	}
	
	IEnumerator WaitForResponse(string url, int type){
		WWW download = new WWW(url);
		yield return download;
	    if (download.error != null) 
	    {
			Debug.Log ("error: " + download.error);
	    }
		
		string address;
		// Splits "address|id". For "X|42" the text length is 4 and the address length is 1, so
		// Substring(2, 2) gives "42".
		if(type == 2 && download.text != null && download.text.Contains("|")){
			//Its the device stats
			address = download.text.Substring(0, download.text.IndexOf( "|" ));
			string id = download.text.Substring(download.text.IndexOf("|") + 1, download.text.Length - address.Length - 1);			
			//Save ID
			PlayerPrefs.SetString("ID", id);
			
			//Recursive Call to check for bonuses
			if(bonusChecked){
				CheckForBonuses();
			}
		} else if(type == 0 && download.text != null && download.text.Contains("|")){
			//Info from SNM to feed in new potentials
			address = download.text.Substring(0, download.text.IndexOf ("|"));
			string id = download.text.Substring(download.text.IndexOf("|") + 1, download.text.Length - address.Length - 1);		
			if(id == null){
				Debug.Log("id is null");
			} else {
				SocialNetworkManager.instance.SetNextPotential(System.Convert.ToInt32(id));
			}
		} else {
			address = download.text;
		}
		
		// A bonus reply must have nine "|" fields: a message, an orb count, then seven increases
		// in the order of items.
		if(type == 3 && download.text != null && download.error == null){
			string[] results = download.text.Split (new char[]{'|'});
			if(results.Length == 9){
				//0|51|7/|4/|1/|1/|1/|1/|1
				if(results[0] != "NULL" && results[0] != "null"){
					MessagePopup.instance.OpenMessage(results[0], 0.5f);
				}
				EncryptionManager em = GameObject.Find("Encryption Manager").GetComponent<EncryptionManager>();
				if(System.Convert.ToInt32(results[1]) > 0){
					//Add orbs
					em.ModifyEncryptedItem(EncryptionManager.EncryptedItems.ORBS, System.Convert.ToInt32(results[1]));
				}
				if(DataFromMenu.instance){
					DataFromMenu.instance.SetOrbsLabel(System.Convert.ToInt32(results[1]));
				}
				
				EncryptionManager.EncryptedItems[] items = {EncryptionManager.EncryptedItems.MUSKET,
				EncryptionManager.EncryptedItems.SHOTGUN,
				EncryptionManager.EncryptedItems.RAYGUN,
				EncryptionManager.EncryptedItems.DEFENSES,
				EncryptionManager.EncryptedItems.SOUNDWAVE,
				EncryptionManager.EncryptedItems.CANETIME,
				EncryptionManager.EncryptedItems.INFURIATE};
			
				// Caps apply per item. A musket at 6 with an increase of 5 would reach 11, so it
				// is set to 8 instead.
				int[] maximums = {8, 8, 5, 4, 99, 99, 99};
				
				for(int i = 0; i < 7; i++){
					int increase = System.Convert.ToInt32(results[i+2]);
					if(increase > 0){
						if(em.GetEncryptedItem(items[i]) + increase > maximums[i]){
							em.SetEncryptedItem(items[i], maximums[i]);
						} else {
							em.ModifyEncryptedItem(items[i], increase);
						}
					}
				}
			}
		} else {
			// Also reached by a type 3 request whose reply failed, which then overwrites the
			// device address.
			if(type == 0){
				nextURLMain = address;
			} else if(type == 1){
				nextURLStore = address;
			} else {
				nextURLDevice = address;
			}
				
			if(!address.Contains(".com") || !address.Contains("http://")){
				Debug.Log("invalid response: " + address);
				//Error has occurred, reset to default url
				if(type == 0){
					nextURLMain = defaultURL;
				} else if(type == 1){
					nextURLStore = defaultURL;
				} else {
					nextURLDevice = defaultURL;
				}
				
				if(address == "stop"){
					Debug.Log ("stop recieved");
					//Kill this script from doing anything after it recieves a stop command
					if(type == 0){
						nextURLMain = defaultURL;
					} else if(type == 1){
						nextURLStore = defaultURL;
					} else {
						nextURLDevice = defaultURL;
					}
					ignoreSendRequests = true;
				}
			}
			
			//save current request or default url if error has occurred
			if(type == 0){
				PlayerPrefs.SetString("serverAddressMain", nextURLMain);
			} else if(type == 1){
				PlayerPrefs.SetString("serverAddressStore", nextURLStore);
			} else {
				PlayerPrefs.SetString("serverAddressDevice", nextURLDevice);
			}
			
			// The queued follow-up is sent only with an ID and an error-free reply, and it is
			// cleared in every case.
			if(sendStatsFlag >= 0){
				if(PlayerPrefs.HasKey("ID") && download.error == null){
					SendMetrics(dataForURL, sendStatsFlag);
				}
				sendStatsFlag = -1;
				dataForURL = string.Empty;
			}
		}
	}
}
