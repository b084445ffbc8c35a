using UnityEngine;

public class GameOverMenu : MonoBehaviour 
{
    public GameObject shedButtonHighlight;
    public Material fontAtlas;
	public GameObject socialNetworkingPanel;

    EncryptionManager encryptionManager;

	void Start () 
	{
        encryptionManager = GameObject.Find("Encryption Manager").GetComponent<EncryptionManager>();

        // The material asset's render queue is raised by one while this screen is shown; OnDestroy
        // lowers it again.
        fontAtlas.renderQueue += 1;

		//Only do the achievement and leaderboard stuffs if the player has internet
		//Likewise, only connect to the servers that they link to if they have internet
        if(Application.internetReachability != NetworkReachability.NotReachable && AndroidAchievements.instance)
        {
            // The score is submitted before the release below, since PassScoreData may destroy
            // itself on that call.
            AndroidAchievements.instance.SubmitScore(PassScoreData.instance.GetScore());
            // This is only one of two releases; PassScoreData is destroyed on the second call.
            PassScoreData.instance.DestroyObject();
        }

		//If the player has finished the tutorial, we need to check if they've got enough orbs top buy the shotgun.
		//If they haven't bought the shotgun, and they've got the orbs, turn on the highlight to remind them to visit the shed
		if(PlayerPrefs.HasKey("coins") && encryptionManager.GetEncryptedItem(EncryptionManager.EncryptedItems.ORBS) >= 1000 && !PlayerPrefs.HasKey("TutorialShed"))
        {
            // The highlight shows when the shotgun key is missing or its stored value is zero.
            if(!PlayerPrefs.HasKey("shotgun") || encryptionManager.GetEncryptedItem(EncryptionManager.EncryptedItems.SHOTGUN) == 0)
                this.shedButtonHighlight.SetActive(true);
        }
	}

	public void ActiveSocialButtons()
	{
		socialNetworkingPanel.SetActive(true);
	}

    void OnDestroy()
    {
        this.shedButtonHighlight = null;
        this.fontAtlas.renderQueue -= 1;
        this.fontAtlas = null;
    }

}
