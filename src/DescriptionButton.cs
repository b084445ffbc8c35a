using UnityEngine;

public class DescriptionButton : MonoBehaviour {
    public UISprite itemImage;//image to be displayed
    public UILabel descriptionLabel;//text of the item
    public UILabel levelLabel;//text of the item
    public Collider buttonCollider;//store the collider for this box
    public StoreButton storeButton;
    public AudioClip clickClip;//click sfx

    private bool showingDescription = false;//user is showing description

    //user toggled the description button
    public void OnClick()
    {
        showingDescription = !showingDescription;

        //play click if possible
        if (MusicManager.instance)
        {
            MusicManager.instance.PlayButtonClip();
        }

        // Each element is toggled against its current state, so they stay in step only if they
        // start in step.
        itemImage.gameObject.SetActive(!itemImage.gameObject.activeInHierarchy);
        
        descriptionLabel.gameObject.SetActive(!descriptionLabel.gameObject.activeInHierarchy);

        storeButton.SetShowDescription(showingDescription);

        levelLabel.gameObject.SetActive(!levelLabel.gameObject.activeInHierarchy);
    }

    //description was left on and the proceed button to next level was pressed
    void OnDisable()
    {
        if(showingDescription)
        {
            showingDescription = false;
            itemImage.gameObject.SetActive(!itemImage.gameObject.activeSelf);

            descriptionLabel.gameObject.SetActive(!descriptionLabel.gameObject.activeSelf);

            storeButton.SetShowDescription(showingDescription);

            levelLabel.gameObject.SetActive(!levelLabel.gameObject.activeSelf);
        }
    }

    void OnDestroy()
    {
        itemImage = null;
        descriptionLabel = null;
        levelLabel = null;
        buttonCollider = null;
        storeButton = null;
        clickClip = null;
    }
}
