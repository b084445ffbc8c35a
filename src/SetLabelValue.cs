/*
 * Fills the label once at Start with the stored value for key. BestScore is reconciled against the
 * leaderboard and the winning value is saved.
 */
using UnityEngine;

public class SetLabelValue : MonoBehaviour {
	public string key;
	UILabel label;
	EncryptionManager encryptionManager;
	
	// Use this for initialization
	void Start () {
		label = GetComponent<UILabel>();
		encryptionManager= GameObject.Find("Encryption Manager").GetComponent<EncryptionManager>();
		if(key=="BestScore"){
			int leaderboardScore = 0;
			if(AndroidAchievements.instance){
				leaderboardScore = AndroidAchievements.instance.GetPlayerScore();
			}
			// Existence is checked in PlayerPrefs, but the value itself is read through the
			// encryption manager.
			if(PlayerPrefs.HasKey(key)){
				int localScore = encryptionManager.GetEncryptedItem(encryptionManager.StringToItem(key));
				// The local score wins when the leaderboard gives 0 or less or is lower; local 120
				// against 150 shows 150 and stores it.
				if(leaderboardScore<=0 || localScore>leaderboardScore){
					label.text = localScore.ToString();
				}else{
					label.text = leaderboardScore.ToString();
					encryptionManager.SetEncryptedItem(EncryptionManager.EncryptedItems.BESTSCORE,leaderboardScore);
				}
			}else{
				// With no local score, the leaderboard value is shown and stored, even when it is
				// 0.
				label.text = leaderboardScore.ToString();
				encryptionManager.SetEncryptedItem(EncryptionManager.EncryptedItems.BESTSCORE,leaderboardScore);
			}
		}else{
			if(PlayerPrefs.HasKey(key)){
				label.text = encryptionManager.GetEncryptedItem(encryptionManager.StringToItem(key)).ToString();
			}else{
				// A missing key shows 0.
				label.text = "0";
			}
		}
	}
	
	void OnDestroy(){
		label = null;
	}
	
}
