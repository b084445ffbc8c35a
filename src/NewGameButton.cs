/*
 * Scene-load button that starts a new game at the boost level selected on BoostLevelButton. Levels
 * beyond the player's stored milestone are refused with a locked message. Otherwise an achievement
 * may be registered and loading proceeds through LoadSceneButton, with the music manager removed
 * once the load starts.
 */
using UnityEngine;
using System.Collections;

public class NewGameButton: LoadSceneButton
{
    public bool debug;

    public int DEBUG_SET_MILESTONE = 20;

	private EncryptionManager encryptionManager;
 
	// Use this for initialization
	void Start()
	{
		// Needs a GameObject named "Encryption Manager" with an EncryptionManager component in the
		// scene.
		encryptionManager = GameObject.Find("Encryption Manager").GetComponent <EncryptionManager>();
	}
	
	public override void OnClick()
	{
		if(MusicManager.instance)
			MusicManager.instance.PlayButtonClip();

        BoostLevel boostLevel = BoostLevelButton.instance.SkipLevels[BoostLevelButton.instance.SelectedBoost];

        // A level is locked only when it isn't 1, a Milestone key exists and the level exceeds the
        // decrypted milestone. For example, level 10 with milestone 5 is refused, and with no
        // Milestone key every level is allowed.
        if(boostLevel.level != 1 && PlayerPrefs.HasKey("Milestone") && boostLevel.level > encryptionManager.GetEncryptedItem(EncryptionManager.EncryptedItems.MILESTONE))
        {
            SwitchObjects(false);
            
            MessagePopup.instance.OpenMessage(Localization.instance.Get("Locked") + "\n" + Localization.instance.Get("GetFurther"), 0.5f);
        }
        else
        {
            if(AndroidAchievements.instance && Application.platform != RuntimePlatform.OSXEditor && Application.platform != RuntimePlatform.WindowsEditor 
                && boostLevel.level > 1)
				AndroidAchievements.instance.RegisterAchievementIfNotComplete("YOUR_ACHIEVEMENT_ID", 0);
            
            base.OnClick();
        }
	}
	
	protected override IEnumerator LoadNextLevel(string levelName)
	{
		// The music manager object is destroyed right after the load starts, before the coroutine
		// waits on it.
		async = Application.LoadLevelAsync(levelName);
		
		if(MusicManager.instance)
			Destroy(MusicManager.instance.gameObject);
		
		yield return async;
	}

	void OnDestroy()
	{
		for (int i = 0; i < disableForPopup.Length; i ++)
			disableForPopup[i] = null;


		clickClip = null;

		loadingLabel = null;


		loadProgressSlider = null;

		for (int i = 0; i < disableObjects.Length; i ++)
			disableObjects[i] = null;

		for (int i = 0; i < enableObjects.Length; i ++)
			enableObjects[i] = null;
	}
}
