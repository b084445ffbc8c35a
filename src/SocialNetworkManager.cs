/*
 * Keeps one object across scene loads to space out social posts. lastPostTime is loaded and saved
 * through EncryptionManager. SetNextPotential stores a candidate time and, when it is more than
 * minutesToWait times 60 after the last post, turns on the Game Over menu's social buttons, or
 * retries after the next level load if that menu is absent. PostOccured then makes the candidate
 * the new last post time.
 */
using UnityEngine;

public class SocialNetworkManager : MonoBehaviour {
	public static SocialNetworkManager instance;

	public int minutesToWait = 30;

	private int lastPostTime;

	private int potentialNextTime;

	private EncryptionManager encryptionManager;

	private bool checkAgain;

	private int savedSet;

	/// <summary>
	/// A later copy destroys itself, so the first instance and its loaded time survive scene
	/// changes.
	/// </summary>
	void Awake() {
		if(instance) {
			Destroy(gameObject);
		}
		else {
			instance = this;
			DontDestroyOnLoad(gameObject);
			encryptionManager = GameObject.Find("Encryption Manager").GetComponent<EncryptionManager>();
			if(PlayerPrefs.HasKey("FacebookTime")) {
				lastPostTime = encryptionManager.GetEncryptedItem(EncryptionManager.EncryptedItems.FACEBOOKTIME);
			}
			else {
				lastPostTime = 0;
			}
		}
	}

	/// <summary>
	/// The lookup is redone after each load, and a pending SetNextPotential call is retried once
	/// the new scene's objects exist.
	/// </summary>
	void OnLevelWasLoaded() {
		encryptionManager = GameObject.Find("Encryption Manager").GetComponent<EncryptionManager>();
		if(checkAgain) {
			SetNextPotential(savedSet);
			checkAgain = false;
		}
	}

	/// <summary>
	/// Only the singleton saves, so a duplicate disabled while being destroyed cannot overwrite the
	/// stored time.
	/// </summary>
	void OnDisable() {
		if(instance != this) {
			return;
		}
		if(encryptionManager != null) {
			encryptionManager.SetEncryptedItem(EncryptionManager.EncryptedItems.FACEBOOKTIME, lastPostTime);
		}
		else {
			encryptionManager = GameObject.Find("Encryption Manager").GetComponent<EncryptionManager>();
			if(encryptionManager) {
				encryptionManager.SetEncryptedItem(EncryptionManager.EncryptedItems.FACEBOOKTIME, lastPostTime);
			}
			else {
				Debug.Log("no manager");
			}
		}
	}

	public int GetLastPostTime() {
		return lastPostTime;
	}

	public void PostOccured() {
		lastPostTime = potentialNextTime;
	}

	public void SetNextPotential(int setTo) {
		
		potentialNextTime = setTo;
		// E.g. minutesToWait 30 and lastPostTime 1000 need a candidate above 2800.
		if(potentialNextTime > lastPostTime + (60 * minutesToWait)) {
			GameObject gameOverMenuManager = GameObject.Find("Game Over Menu Manager");
			if(gameOverMenuManager == null) {
				// While a retry is pending, later values do not replace savedSet.
				if(!checkAgain) {
					checkAgain = true;
					savedSet = setTo;
				}
			}
			else if(gameOverMenuManager.GetComponent<GameOverMenu>() != null) {
				gameOverMenuManager.GetComponent<GameOverMenu>().ActiveSocialButtons();
			}
		}
	}
}
