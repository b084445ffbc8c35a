using UnityEngine;

public class ResetProfile : MonoBehaviour {
	
	/// <summary>
	/// Clears every saved preference and zeroes the in-memory gold so the two stay in step.
	/// </summary>
	void OnClick(){
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("coins",0);
		NewCoinManager.instance.goldTotal = 0;
	}
}
