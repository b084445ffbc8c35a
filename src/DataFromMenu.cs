/*
 * Sets up the menu scene and carries choices into the next one. Awake frees unused assets, caps
 * the frame rate at 30 and raises each font material's render queue by one, and OnDestroy undoes
 * that step. Start grants the starter pack once and may highlight the shed. Other scripts read the
 * starting level and the load-saved-game choice through the getters.
 */
using UnityEngine;

public class DataFromMenu : MonoBehaviour
{
    public static DataFromMenu instance;
    public bool forceStarterPack;
    public bool clearStarterPack;

    int startingLevel = 1;
    public LoadSceneButton startButton;
    bool loadSavedGame;

    public GameObject shedHighlight;

    public Material[] fontAtlases;
    public UILabel orbsLabel;

    EncryptionManager encryptionManager;

    void Awake()
    {
        instance = this;
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
        Application.targetFrameRate = 30;
        encryptionManager = GameObject.Find("Encryption Manager").GetComponent<EncryptionManager>();

        for (int i = 0; i < fontAtlases.Length; i++)
        {
            // The materials are shared assets, so this change outlives the object. The matching
            // decrement in OnDestroy must stay paired with it.
            fontAtlases[i].renderQueue++;
        }
    }

    void OnDestroy()
    {
        instance = null;
        startButton = null;
        shedHighlight = null;

        for (int i = 0; i < fontAtlases.Length; i++)
        {
            fontAtlases[i].renderQueue--;
            fontAtlases[i] = null;
        }
    }

    void Start()
    {
        if(clearStarterPack && PlayerPrefs.HasKey("starterPackReceived"))
            PlayerPrefs.DeleteKey("starterPackReceived");

        // Starter pack flag 0 means not yet granted, and setting it to 1 keeps the grant to once
        // per saved data. forceStarterPack grants it again on every Start. The three Modify calls
        // add 2 each; the musket is set to 1.
        if (forceStarterPack || encryptionManager.GetEncryptedItem(EncryptionManager.EncryptedItems.STARTERPACK) == 0)
        {
            encryptionManager.SetEncryptedItem(EncryptionManager.EncryptedItems.STARTERPACK, 1);

            encryptionManager.ModifyEncryptedItem(EncryptionManager.EncryptedItems.SOUNDWAVE, 2);
            encryptionManager.ModifyEncryptedItem(EncryptionManager.EncryptedItems.CANETIME, 2);
            encryptionManager.ModifyEncryptedItem(EncryptionManager.EncryptedItems.INFURIATE, 2);
            encryptionManager.SetEncryptedItem(EncryptionManager.EncryptedItems.MUSKET, 1);
        }

        // The shed is highlighted only with a "coins" key, at least 1000 orbs, no finished shed
        // tutorial, and no shotgun owned.
        if (PlayerPrefs.HasKey("coins") && encryptionManager.GetEncryptedItem(EncryptionManager.EncryptedItems.ORBS) >= 1000 && !PlayerPrefs.HasKey("TutorialShed"))
        {
            if (!PlayerPrefs.HasKey("shotgun") || encryptionManager.GetEncryptedItem(EncryptionManager.EncryptedItems.SHOTGUN) == 0)
            {
                shedHighlight.SetActive(true);
            }
        }

        if (MetricManager.instance)
            MetricManager.instance.CreateDeviceInfo();
    }

    public void SetStartingLevel(int setTo)
    {
        startingLevel = setTo;
    }

    public int GetStartingLevel()
    {
        return startingLevel;
    }

    public void SetLoadSave()
    {
        loadSavedGame = true;

        // Also written to PlayerPrefs so the choice outlives this scene.
        PlayerPrefs.SetInt("LoadSavedGame", 1);
        startButton.StartLoadLevel();
        startButton.ShowLoadingBar();
    }

    public bool GetLoadSave()
    {
        return loadSavedGame;
    }

    public void SetOrbsLabel(int orbs)
    {
        // The label shows the orb count read from the encrypted store.
        orbsLabel.text = encryptionManager.GetEncryptedItem(EncryptionManager.EncryptedItems.ORBS).ToString();
    }

}
