/*
 * Drives one weapon-select button. At start, a gun with no saved key gets the unavailable look and
 * disabled button effects; an owned gun shows its stored level and deselects itself unless it is
 * the current gun. A click outside pause, loss and the tutorial asks the player to switch to this
 * gun. On success it plays a sound, selects this button, shows the gun name and deselects each
 * button in otherScripts. Shotgun and ray gun buttons blink a highlight while their tutorial flag
 * is set, and a successful switch clears the flag.
 */
using UnityEngine;

public class SwitchWeaponsButtonClick : MonoBehaviour
{
	public GameObject playerObject;
	public UISprite spriteScript;
	public UISprite spriteIcon;
	public UILabel gunLevelDisplay;
	public AudioClip switchClip;
	public UISlamText slamTextLabel;
	public string key;
	public string selectedImage;
	public string unselectedImage;
	public string unavailableImage;
	public string unavailableIcon;
	public SwitchWeaponsButtonClick[] otherScripts;

	public GameObject highlight;
	/// <summary>
	/// switchTime starts at 0, so the first Update after Awake turns the highlight on toggles it
	/// off at once.
	/// </summary>
	private float switchTime, highlightInterval = 0.5f;

	private PlayerStatus playerScript;
	private UIButton buttonScript;
	private UIButtonScale scaleScript;
	private UIButtonOffset offsetScript;
	
	private bool showHighlight;
	
	void Awake()
	{
		playerScript = playerObject.GetComponent<PlayerStatus>();
		buttonScript = GetComponent<UIButton>();
		scaleScript = GetComponent<UIButtonScale>();
		offsetScript = GetComponent<UIButtonOffset>();

		// Awake only starts the blink; StoreConfirmButton sets these flags to 1 on a first
		// purchase, and a successful switch here clears them.
		if(key == "shotgun" && PlayerPrefs.HasKey("TutorialShotgun") && PlayerPrefs.GetInt("TutorialShotgun") > 0)
		{
			showHighlight = true;
			highlight.SetActive(true);
		}
		else if(key == "alien gun" && PlayerPrefs.HasKey("TutorialRaygun") && PlayerPrefs.GetInt("TutorialRaygun") > 0)
		{
			showHighlight = true;
			highlight.SetActive(true);
		}
	}
	
	void Update()
	{
		if(showHighlight)
		{
			if(Time.time >= switchTime)
			{
				// Flips every half second, which makes the highlight blink.
				highlight.SetActive(!highlight.activeSelf);
				switchTime = Time.time + highlightInterval;
			}
		}
	}
	
	void Start()
	{
		if(!PlayerPrefs.HasKey(key))
		{
			spriteScript.spriteName=unavailableImage;
			spriteIcon.spriteName=unavailableIcon;
			buttonScript.enabled = false;
			scaleScript.enabled = false;
			offsetScript.enabled = false;
			gunLevelDisplay.text="0";
			gunLevelDisplay.alpha=0.5f;
		}
		else
		{
			EncryptionManager encryptionManager = GameObject.Find("Encryption Manager").GetComponent<EncryptionManager>();
			gunLevelDisplay.text = encryptionManager.GetEncryptedItem(encryptionManager.StringToItem(key)).ToString();
		
			// Only the button for the current gun skips Deselect.
			if(GunManager.instance.GetCurrentGunName() != key)
			{
				Deselect();
			}
		}
	}
	
	void OnDestroy()
	{
		switchClip = null;
		slamTextLabel = null;
		gunLevelDisplay = null;
		spriteIcon = null;
		spriteScript = null;
		highlight = null;
	}
	
	void OnClick()
	{
		if(!NewGameManager.instance.GetGamePaused() && !NewGameManager.instance.GetLost() && !NewGameManager.instance.InTutorial())
		{
			// Nothing below runs when SwitchGun returns false.
			bool loaded = playerScript.SwitchGun(key);
			if(loaded)
			{
			
				//turn thr tutorialgunswitch off for the shotgun and the raygun
			
				if(switchClip)
				{
		            //make use of the sound effect volume
		            float volume = 1.0f;
		            // The clip is silent only when the saved value is 0; any other saved value, or
		            // no key, plays it at full volume.
		            if (PlayerPrefs.HasKey("SoundEffectVolume") && PlayerPrefs.GetInt("SoundEffectVolume") == 0)
		            {
		                volume = 0.0f;
		            }
		            AudioSource.PlayClipAtPoint(switchClip, Vector3.zero, volume);
				}
				
				spriteScript.spriteName=selectedImage;
				buttonScript.enabled = true;
				scaleScript.enabled = true;
				offsetScript.enabled = true;
					
				
				if(key=="shotgun")
				{
					slamTextLabel.playSlamText("Shotgun", 1, false);
				
					PlayerPrefs.SetInt("TutorialShotgun", 0);//show the not playing version of this tutorial - as long as they were switching to shotty on purpose
					highlight.SetActive(false);
					showHighlight = false;
				}
				else if (key=="alien gun")
				{
					slamTextLabel.playSlamText("Ray gun", 1, false);
					
					PlayerPrefs.SetInt("TutorialRaygun", 0);
					highlight.SetActive(false);
					showHighlight = false;
				}
				else
				{
					slamTextLabel.playSlamText("Musket", 1, false);
				}
					
				// Every button in otherScripts is deselected, so only this one keeps the selected
				// image.
				for(int i=0; i<otherScripts.Length; i++)
				{
					otherScripts[i].Deselect();
				}
				
				
			}
		}
	}
	
	public void Deselect()
	{
		if(!PlayerPrefs.HasKey(key))
		{
			spriteScript.spriteName=unavailableImage;
		}
		else
		{
			spriteScript.spriteName=unselectedImage;
		}
		
		
		// A deselected button loses its UIButton, scale and offset effects whether or not the gun
		// is owned.
		buttonScript.enabled = false;
		scaleScript.enabled = false;
		offsetScript.enabled = false;
	}
}
