/*
 * A button that grants a one-time 50-orb bonus for posting a score to Facebook, then greys out
 * itself and the linked other social button. On a device a click starts login with read
 * permissions, and the session-opened event sets loggedIn. Update then requests publish
 * permissions once, and success posts a message with the current score. Either the post's
 * completion handler or the graph-request event grants the bonus. In the editors a click grants it
 * directly.
 */
using UnityEngine;
using Prime31;

public class FacebookInitialize : MonoBehaviour
{
    UIButton button;
    public UISlicedSprite background;
    public TwitterInitialize otherScript;

    public UILabel orbsLabel;

    /// <summary>
    /// Blocks further grants. It lives in memory only, for this object.
    /// </summary>
    bool bonusReceived;
    bool processing;
    bool loggedIn;
    /// <summary>
    /// Marks that publish permissions were already requested for this login. Each click resets it,
    /// so Update asks again.
    /// </summary>
    bool auth;

    EncryptionManager encryptionManager;

    public static FacebookInitialize instance;

    void Awake()
    {
        instance = this;
        button = GetComponent<UIButton>();
        encryptionManager = GameObject.Find("Encryption Manager").GetComponent<EncryptionManager>();
    }

    void OnDestroy()
    {
        instance = null;
    }

    void OnClick()
    {
        if (MusicManager.instance)
            MusicManager.instance.PlayButtonClip();

        // The editors skip the network and grant the bonus at once.
        if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor)
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
                MessagePopup.instance.OpenMessage(Localization.instance.Get("Error") + " " + Localization.instance.Get("NoInternet"), 0.5f);
            else if (!bonusReceived && !processing)
            {
                processing = true;
                auth = false;
                MessagePopup.instance.OpenMessageNoButtons(Localization.instance.Get("Processing"), 0.5f, false);

                FacebookAndroid.loginWithReadPermissions(new string[] { "user_games_activity" });
            }
        }
        else
        {
            if (!bonusReceived)
            {

                if (PlayerPrefs.HasKey("coins"))
                    encryptionManager.SetEncryptedItem(EncryptionManager.EncryptedItems.ORBS, encryptionManager.GetEncryptedItem(EncryptionManager.EncryptedItems.ORBS) + 50);
                else
                    encryptionManager.SetEncryptedItem(EncryptionManager.EncryptedItems.ORBS, 50);

                bonusReceived = true;
                processing = false;
                button.enabled = false;
                SocialNetworkManager.instance.PostOccured();
                otherScript.DisableButton();
                orbsLabel.text = encryptionManager.GetEncryptedItem(EncryptionManager.EncryptedItems.ORBS).ToString();
            }
        }
    }


    void OnEnable()
    {
        FacebookManager.sessionOpenedEvent += loginSucceededEvent;
        FacebookManager.loginFailedEvent += loginFailedEvent;
        FacebookManager.reauthorizationFailedEvent += reauthorizationFailedEvent;
        FacebookManager.reauthorizationSucceededEvent += reauthorizationSucceededEvent;

        FacebookManager.graphRequestCompletedEvent += graphRequestCompletedEvent;
        FacebookManager.graphRequestFailedEvent += facebookCustomRequestFailed;
    }


    void OnDisable()
    {
        // Remove all the event handlers
        FacebookManager.sessionOpenedEvent -= loginSucceededEvent;
        FacebookManager.loginFailedEvent -= loginFailedEvent;
        FacebookManager.reauthorizationFailedEvent -= reauthorizationFailedEvent;
        FacebookManager.reauthorizationSucceededEvent -= reauthorizationSucceededEvent;

        FacebookManager.graphRequestCompletedEvent -= graphRequestCompletedEvent;
        FacebookManager.graphRequestFailedEvent -= facebookCustomRequestFailed;
    }


    void Update()
    {
        // loginSucceededEvent only sets a flag, so the permission request is started here. Setting
        // auth in Reauthorize keeps it to one request per click.
        if (loggedIn && !auth)
        {
            Reauthorize();
        }
    }

    public void PostMessage(string message)
    {
        Facebook.instance.postMessage( message, completionHandler );
    }

    void completionHandler( string error, object result )
    {
        // A null error means the post went through. A user cancel closes the popup without showing
        // an error.
        if( error != null )
        {
            Debug.Log( "ERROR!!!: " + error );
            processing = false;
            MessagePopup.instance.CloseMessage();
            if(!error.Contains("User canceled"))
                MessagePopup.instance.OpenMessage(Localization.instance.Get("FacebookPostFailed"), 0.5f);
        }
        else
        {
            if (PlayerPrefs.HasKey("coins"))
                encryptionManager.SetEncryptedItem(EncryptionManager.EncryptedItems.ORBS, encryptionManager.GetEncryptedItem(EncryptionManager.EncryptedItems.ORBS) + 50);
            else
                encryptionManager.SetEncryptedItem(EncryptionManager.EncryptedItems.ORBS, 50);

            bonusReceived = true;
            processing = false;
            button.enabled = false;
            if (background)
                background.color = new Color(0.50f, 0.50f, 0.50f, 1.00f);
            MessagePopup.instance.CloseMessage();
            MessagePopup.instance.OpenMessage(Localization.instance.Get("FacebookPostSuccess"), 0.5f);
            orbsLabel.text = encryptionManager.GetEncryptedItem(EncryptionManager.EncryptedItems.ORBS).ToString();
            SocialNetworkManager.instance.PostOccured();
            otherScript.DisableButton();
        }
    }

    public void DisableButton()
    {
        // Called by the other social button; ignored while a post from this button is in progress.
        if (!processing)
        {
            button.enabled = false;
            if (background)
                background.color = new Color(0.50f, 0.50f, 0.50f, 1.00f);
        }
    }

    #region Facebook Stuff

    public void Reauthorize()
    {
        // Set before the request so Update does not issue it again next frame.
        auth = true;

        FacebookAndroid.reauthorizeWithPublishPermissions(new string[] { "publish_actions", "publish_stream" }, FacebookSessionDefaultAudience.Friends);
    }


    void loginSucceededEvent()
    {
        loggedIn = true;
    }


    void loginFailedEvent(P31Error error)
    {
        Debug.Log("HERE: Facebook login failed: " + error);
        processing = false;
        MessagePopup.instance.CloseMessage();
        MessagePopup.instance.OpenMessage(Localization.instance.Get("FacebookPostFailed"), 0.5f);
    }

    void reauthorizationSucceededEvent()
    {
        // The posted message includes the score from PassScoreData.
        PostMessage("I just got a new score of " + PassScoreData.instance.GetScore() + " in Get Off My Lawn for Android! See if you can beat that!");
    }

    void reauthorizationFailedEvent(P31Error error)
    {
        Debug.Log("HERE: reauthorizationFailedEvent: " + error);
        // Clearing processing lets the player click and try again.
        processing = false;
        MessagePopup.instance.OpenMessage(Localization.instance.Get("FacebookPostFailed"), 0.5f);
    }

    /* Event handler for postMessage */
    void graphRequestCompletedEvent(object obj)
    {
        // Same grant as in completionHandler: 50 added when a "coins" key exists, otherwise the
        // count set to 50.
        if (PlayerPrefs.HasKey("coins"))
            encryptionManager.SetEncryptedItem(EncryptionManager.EncryptedItems.ORBS, encryptionManager.GetEncryptedItem(EncryptionManager.EncryptedItems.ORBS) + 50);
        else
            encryptionManager.SetEncryptedItem(EncryptionManager.EncryptedItems.ORBS, 50);

        bonusReceived = true;
        processing = false;
        button.enabled = false;
        if (background)
            background.color = new Color(0.50f, 0.50f, 0.50f, 1.00f);
        MessagePopup.instance.CloseMessage();
        MessagePopup.instance.OpenMessage(Localization.instance.Get("FacebookPostSuccess"), 0.5f);
        SocialNetworkManager.instance.PostOccured();
        otherScript.DisableButton();

    }


    /* Event handler for custom request */
    void facebookCustomRequestFailed(P31Error error)
    {
        Debug.Log("facebookCustomRequestFailed failed: " + error);
        // Clearing processing lets the player retry.
        processing = false;
        MessagePopup.instance.CloseMessage();
        MessagePopup.instance.OpenMessage(Localization.instance.Get("FacebookPostFailed"), 0.5f);
    }
	#endregion
}
