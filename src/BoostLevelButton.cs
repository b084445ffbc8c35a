using UnityEngine;

[System.Serializable]
public class BoostLevel
{
    public int level;//level number that the boost skips to
    public int cost;//the cost of skipping to the given level
}

/// <summary>
/// Start-level selector that cycles through SkipLevels on click and saves the choice when
/// destroyed.
/// </summary>
public class BoostLevelButton : MonoBehaviour
{
    private const float DISPLAY_OFFSET = -15f;//value needed to put text in the correct location

    public static BoostLevelButton instance;
    public BoostLevel[] SkipLevels;//level that the player can skip to, and the costs for it
    public UILabel levelLabel;//level display
    public UILabel costLabel;//cost of skipping to the level display
    public UISprite orbIcon;//orb sprite in the cost display
    public AudioClip clickClip;//button click sound

    private int selectedBoost;//currently selected skip level
	private EncryptionManager encryptionManager;//game manager information

    /// <summary>
    /// Accessor for the selected boost
    /// </summary>
    public int SelectedBoost
    {
        get { return selectedBoost; }
    }

    void Start()
    {
        instance = this;
		encryptionManager = GameObject.Find("Encryption Manager").GetComponent<EncryptionManager>();
        if (PlayerPrefs.HasKey("MaxStartingLevel"))
        {
			// The stored value is used as an index into SkipLevels, so it must be below
			// SkipLevels.Length.
			int level = encryptionManager.GetEncryptedItem(EncryptionManager.EncryptedItems.MAXSTARTINGLEVEL);
            // Searches from the end for the highest entry not above the saved one and reached by
            // the milestone; with no match the selection stays 0.
            for (int i = SkipLevels.Length - 1; i > -1; i--)
            {
                if (SkipLevels[level].level >= SkipLevels[i].level && encryptionManager.GetEncryptedItem(EncryptionManager.EncryptedItems.MILESTONE) >= SkipLevels[i].level)
                {
                    this.selectedBoost = i;
                    break;
                }
            }
        }
        UpdateText();
    }

    void OnDestroy()
    {
        clickClip = null;
		// The index, not the level number, is saved, matching how Start reads it back.
		encryptionManager.SetEncryptedItem(EncryptionManager.EncryptedItems.MAXSTARTINGLEVEL, selectedBoost);
    }

    //when boost button clicked, this changes selection for boost level
    void OnClick()
    {
        //play click if possible
        if (MusicManager.instance)
        {
            MusicManager.instance.PlayButtonClip();
        }

        //if the selected boost is the last one in the list, reset to first selection
        if (++selectedBoost >= SkipLevels.Length)
        {
            selectedBoost = 0;
        }

        UpdateText();//update the text in the selection box
    }

    //update the text in the boost button
    private void UpdateText()
    {
        //display the level
        levelLabel.text = SkipLevels[selectedBoost].level.ToString();

        //if the player already has the milestone or the skip level is level 1, do not display a cost
        if (selectedBoost == 0 || (PlayerPrefs.HasKey("Milestone") && encryptionManager.GetEncryptedItem(EncryptionManager.EncryptedItems.MILESTONE) >= SkipLevels[selectedBoost].level))
        {
            costLabel.text = string.Empty;
            orbIcon.enabled = false;
        }
        //if the player does not have the milestone, display that it is locked
        else
        {
            costLabel.text = Localization.instance.Get("Locked");
            // Grey is never changed back here, so the label stays grey after returning to an
            // unlocked entry.
            costLabel.color = Color.grey;
            orbIcon.enabled = false;
        }
    }
}
