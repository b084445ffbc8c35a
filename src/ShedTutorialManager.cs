/*
 * Runs the shed tutorial as a state machine over shedTutorialStage, showing or hiding the tutorial
 * panel, text, highlights and title. Start picks the first stage from the stored orb count,
 * shotgun ownership and tutorial keys. Update re-applies that stage's UI every frame and, while
 * the stage is None, keeps checking whether the shotgun stage has become available. Other scripts
 * move it on through IncrementTutorialStage, ReportPurchase and SetShowingWeapons.
 */
using UnityEngine;

public class ShedTutorialManager : MonoBehaviour {

    /// <summary>
    /// Order matters because stages advance with ++: Message1 leads to None, and BuyOrbs leads to
    /// HighlightFree and then None2.
    /// </summary>
    public enum shedTutorialStage {
        Message1, //to highlight the shotgun
        None, //after shotgun is purchased
        BuyOrbs, // highlight the button to let you buy orbs

        //when the player clicks the button or if the player doesn't have enough orbs, but has done enough actions to get to the tutorial
        HighlightFree,
        None2
    }

    public static ShedTutorialManager instance;

    public UILabel tutorialText;
    public GameObject tutorialPanel;
    public BoxCollider[] disableButtons;
    public GameObject musketHighlight;
    public GameObject toggleHighlight;
    public GameObject buyHighlight;
    public GameObject title;

    private EncryptionManager encryptionManager;

    /// <summary>
    /// None and None2 are never advanced past; None keeps polling in Update, and None2 leaves the
    /// tutorial hidden.
    /// </summary>
    private shedTutorialStage currentTutorialStage = shedTutorialStage.None;
    private bool showingWeapons = true;

    /// <summary>
    /// The two checks test orbs at 1000 or more and below 1000, so at most one of them sets a
    /// stage.
    /// </summary>
    void Start() {
        
        encryptionManager = GameObject.Find("Encryption Manager").GetComponent<EncryptionManager>();

        instance = this;

        //go to the first stage if the player can afford it and hasn't had the tutorial
        if( PlayerPrefs.HasKey("coins") && encryptionManager.GetEncryptedItem(EncryptionManager.EncryptedItems.ORBS) >= 1000
            && !PlayerPrefs.HasKey("TutorialShed") && (!PlayerPrefs.HasKey("shotgun") || encryptionManager.GetEncryptedItem(EncryptionManager.EncryptedItems.SHOTGUN) == 0)) {
            currentTutorialStage = shedTutorialStage.Message1;
        }

        // if new player, they haven't had the tutorial, but the player doesn't have enough orbs, ete 
        if(PlayerPrefs.HasKey("coins") && encryptionManager.GetEncryptedItem(EncryptionManager.EncryptedItems.ORBS) < 1000
            && (!PlayerPrefs.HasKey("TutorialShed2") || PlayerPrefs.GetInt("TutorialShed2") > 0)) {
            // The stage is chosen on every Start while the stored value stays above zero, and this
            // file only ever writes 1 to it.
            PlayerPrefs.SetInt("TutorialShed2", 1);
            currentTutorialStage = shedTutorialStage.BuyOrbs;
        }

        // The musket highlight is hidden only when no stage was picked; in BuyOrbs it is left as
        // the scene set it.
        if(currentTutorialStage == shedTutorialStage.None) {
            musketHighlight.SetActive(false);
        }
    }

    /// <summary>
    /// None falls to the default branch, and every other stage has its own case that re-applies its
    /// UI each frame.
    /// </summary>
    void Update() {
        switch(currentTutorialStage) {
            case shedTutorialStage.Message1:

            // Shows the shotgun prompt only while weapons are displayed; SetShowingWeapons(false)
            // hides it, and this branch then stops showing it again.
            if(showingWeapons) {
                tutorialText.gameObject.SetActive(true);
                tutorialText.text = Localization.instance.Get("TutorialShedShotgun");
                    musketHighlight.SetActive(true);
                tutorialPanel.SetActive(true);
                title.SetActive(false);
            }
            break;

            case shedTutorialStage.BuyOrbs:

            toggleHighlight.SetActive(true);
            tutorialText.gameObject.SetActive(true);
            tutorialText.text = Localization.instance.Get("TutorialShedBuyOrbs1");
            tutorialPanel.SetActive(true);
            title.SetActive(false);

            break;

            case shedTutorialStage.HighlightFree:

            toggleHighlight.SetActive(false);
            tutorialText.gameObject.SetActive(true);
            tutorialText.text = Localization.instance.Get("TutorialShedBuyOrbs2");
            tutorialPanel.SetActive(true);
            title.SetActive(false);

            break;

            case shedTutorialStage.None2:
            tutorialText.gameObject.SetActive(false);
            tutorialPanel.SetActive(false);
            title.SetActive(true);

            break;

            default:

            // The same test as in Start, so a player who reaches 1000 orbs while in the shed
            // enters Message1 without reloading.
            if(PlayerPrefs.HasKey("coins") && encryptionManager.GetEncryptedItem(EncryptionManager.EncryptedItems.ORBS) >= 1000 
                && !PlayerPrefs.HasKey("TutorialShed")
                && (!PlayerPrefs.HasKey("shotgun") || encryptionManager.GetEncryptedItem(EncryptionManager.EncryptedItems.SHOTGUN) == 0)) {
                currentTutorialStage = shedTutorialStage.Message1;
            }

            break;
        }
    }

    void OnDestroy() {
        tutorialText = null;
        tutorialPanel = null;
        for(int i = 0; i < disableButtons.Length; i++) {
            disableButtons[i] = null;
        }
        musketHighlight = null;
        toggleHighlight = null;
        buyHighlight = null;
        title = null;
    }

    public shedTutorialStage GetTutorialStage() {
        return currentTutorialStage;
    }

    /// <summary>
    /// Advances only BuyOrbs and HighlightFree; Message1 is left only through a shotgun purchase in
    /// ReportPurchase.
    /// </summary>
    public void IncrementTutorialStage() {
        if(currentTutorialStage != shedTutorialStage.None && currentTutorialStage != shedTutorialStage.None2 && currentTutorialStage != shedTutorialStage.Message1) {
            currentTutorialStage++;
        }
    }

    public void SetShowingWeapons(bool setTo) {
        showingWeapons = setTo;
        // Hides the prompt at once because Update will not clear it in Message1; passing true lets
        // Update show it again on the next frame.
        if(currentTutorialStage == ShedTutorialManager.shedTutorialStage.Message1 && !showingWeapons) {
            tutorialText.gameObject.SetActive(false);
            tutorialPanel.SetActive(false);
            title.SetActive(true);
        }
    }

    public void ReportPurchase(string item) {
        if(item == "shotgun") {
            // Only the key's presence is checked, so storing 0 still keeps Message1 from being
            // chosen in later Start and Update calls.
            PlayerPrefs.SetInt("TutorialShed", 0);
            musketHighlight.SetActive(false);
            tutorialText.gameObject.SetActive(false);
            tutorialPanel.SetActive(false);
            title.SetActive(true);
            // Both None stages are terminal, as in IncrementTutorialStage.
            if(currentTutorialStage != shedTutorialStage.None && currentTutorialStage != shedTutorialStage.None2) {
                currentTutorialStage++;
            }
        }
    }
}
