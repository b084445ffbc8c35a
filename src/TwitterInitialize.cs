/*
 * Drives a share button that posts the score held by PassScoreData through the TwitterAndroid
 * plugin. Once the post succeeds, it grants a bonus of 50 orbs. A click checks connectivity, shows
 * a processing popup and opens the login dialog. The plugin events hooked in OnEnable then chain a
 * successful login into a status post. Either the post result or a failure closes the popup and
 * reports back. In the Unity editor, a click skips the network and grants the bonus straight away.
 * After the bonus, this button and the linked FacebookInitialize button are disabled.
 */
using UnityEngine;
using System;

public class TwitterInitialize : MonoBehaviour 
{
    public static TwitterInitialize instance;

    public UISlicedSprite background;

	public string consumerKey;   // Required. Your consumer key can be found here -  https://dev.twitter.com/apps/
	public string consumerSecret;    // Required. Your consumer secret can be found here - https://dev.twitter.com/apps/
	public FacebookInitialize otherScript;
	public UILabel orbsLabel;

    /// <summary>
    /// bonusReceived blocks a second reward on this instance, and processing blocks new clicks
    /// while a login or post is still pending.
    /// </summary>
    bool bonusReceived = false;
    bool processing = false;

	UIButton button;
    EncryptionManager encryptionManager;

	void Awake()
	{
        instance = this;
		button = GetComponent<UIButton>();
        encryptionManager = GameObject.Find("Encryption Manager").GetComponent<EncryptionManager>();

        this.Initialize();
	}

    void OnDestroy()
    {
        instance = null;
    }

	//Handler to handle button pushes
	void OnClick()
	{
        if(MusicManager.instance)
            MusicManager.instance.PlayButtonClip();

        // Editor runs take the reward path directly, with no login or post.
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            if (bonusReceived == false)
            {
                //If the player has orbs for their file, add in the bonus
                if (PlayerPrefs.HasKey("coins"))
                {
                    encryptionManager.SetEncryptedItem(EncryptionManager.EncryptedItems.ORBS, encryptionManager.GetEncryptedItem(EncryptionManager.EncryptedItems.ORBS) + 50);
                }
                else
                {
                    encryptionManager.SetEncryptedItem(EncryptionManager.EncryptedItems.ORBS, 50);
                }

                bonusReceived = true;
                processing = false;
                button.enabled = false;

                SocialNetworkManager.instance.PostOccured();
                otherScript.DisableButton();

                orbsLabel.text = encryptionManager.GetEncryptedItem(EncryptionManager.EncryptedItems.ORBS).ToString();
            }
            return;
        }

        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            MessagePopup.instance.OpenMessage(Localization.instance.Get("Error") + " " + Localization.instance.Get("NoInternet"), 0.5f);
            return;            
        }

        // Both flags must be clear, so repeated taps while the popup is open start only one login.
        if (bonusReceived == false && processing == false)
        {
            processing = true;
            //Add in the processing message as we await communication to happen
            MessagePopup.instance.OpenMessageNoButtons(Localization.instance.Get("Processing"), 0.5f, false);

            TwitterAndroid.showLoginDialog();
        }
	}

	/// <summary>
	/// Handlers are attached while enabled and detached in OnDisable, so a disabled or destroyed
	/// button no longer reacts to plugin events.
	/// </summary>
	void OnEnable()
	{    
	    TwitterManager.loginSucceededEvent += loginSucceeded;
	    TwitterManager.loginFailedEvent += loginFailed;
	    TwitterManager.requestDidFinishEvent += postSucceeded;
	    TwitterManager.requestDidFailEvent += postFailed;
	}


	void OnDisable()
	{
	    TwitterManager.loginSucceededEvent -= loginSucceeded;
	    TwitterManager.loginFailedEvent -= loginFailed;
	    TwitterManager.requestDidFinishEvent -= postSucceeded;
	    TwitterManager.requestDidFailEvent -= postFailed;
	}

	public void Initialize()
	{        
	    TwitterAndroid.init( consumerKey, consumerSecret );        
	}

	public void PostMessage(string message)
	{        
	    TwitterAndroid.postStatusUpdate( message );    
	}  

	public void DisableButton()
	{
        // While a request is pending the button stays enabled. Otherwise it is disabled and its
        // background is greyed to half brightness.
        if (processing == false)
        {
            button.enabled = false;
            if (background)
            {
                background.color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
            }
        }
        
	}

	void loginSucceeded(string res)
	{        
	    // A successful login posts the score text right away. The reward waits for postSucceeded.
	    PostMessage("Got a score of " + PassScoreData.instance.GetScore() + "  in #GetOffMyLawn! Challenge me!" );
	}


	void loginFailed(string error)
	{
        processing = false;
        MessagePopup.instance.CloseMessage();

        HandleFailedMessageDisplay(error);
	}


	void postSucceeded(object obj)
	{
        //If the player has orbs for their file, add in the bonus
        if (PlayerPrefs.HasKey("coins"))
        {
            encryptionManager.SetEncryptedItem(EncryptionManager.EncryptedItems.ORBS, encryptionManager.GetEncryptedItem(EncryptionManager.EncryptedItems.ORBS) + 50);
        }
        else
        {
            encryptionManager.SetEncryptedItem(EncryptionManager.EncryptedItems.ORBS, 50);
        }

        bonusReceived = true;
        processing = false;
        // Together with bonusReceived, disabling the button keeps it from starting another post
        // after the reward.
        button.enabled = false;


        if (background)
        {
            background.color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
        }


        MessagePopup.instance.CloseMessage();
        MessagePopup.instance.OpenMessage(Localization.instance.Get("TwitterPostSuccess"), 0.5f);
        SocialNetworkManager.instance.PostOccured();
        otherScript.DisableButton();

        orbsLabel.text = encryptionManager.GetEncryptedItem(EncryptionManager.EncryptedItems.ORBS).ToString();
	}


	void postFailed(string error)
	{
        processing = false;
        MessagePopup.instance.CloseMessage();


        HandleFailedMessageDisplay(error);
	}

    void HandleFailedMessageDisplay(string error)
    {
        // The error text passed in is not shown, so every failure displays the same localized
        // message.
        MessagePopup.instance.OpenMessage(Localization.instance.Get("TwitterPostFailed"), 0.5f);
    }
}
