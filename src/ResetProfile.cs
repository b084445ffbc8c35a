using UnityEngine;

public class ResetProfile : MonoBehaviour {
	
	/// <summary>
	/// Clears every saved preference and zeroes the in-memory gold so the two stay in step.
	/// </summary>
	void OnClick(){
		PlayerPrefs.DeleteAll();
		// The saved items live encrypted in the Encryption Manager (memory, prefs, mirror files).
		EncryptionManager encryptionManager = GameObject.Find("Encryption Manager").GetComponent<EncryptionManager>();
		for(int i = 0; i < System.Enum.GetValues(typeof(EncryptionManager.EncryptedItems)).Length; i++)
			encryptionManager.SetEncryptedItem((EncryptionManager.EncryptedItems)i, 0);
		NewCoinManager.instance.goldTotal = 0;
	}
}
