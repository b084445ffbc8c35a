using UnityEngine;

/// <summary>
/// Leaves the running session: saves music state, packs score data for the next scene and loads
/// sceneName.
/// </summary>
public class ExitGameButton : MonoBehaviour {
	
	/* Scene to load when this button is pressed. */
	public string sceneName;
	public SwitchImageButtonClick musicBox;
	
	/* Click clip for this object. */
	public AudioClip clickClip;
	
	/* Is this a temporary button? */
	public bool temp;

	/**********/
	/* About: */
	/**********/
	/* Unity function called when object is destroyed. */
	void OnDestroy ()	
	{
		/* Reset references. */
		clickClip = null;

	}
	
	
	/***********/
	/* OnClick */
	/***********/
	/* Handle button click event. */
	void OnClick()
	{
		// Placeholder buttons ignore clicks entirely, including the click sound.
		if (temp)
		{
			return;
		}
		
		/* Button click audio. */
		MusicManager.instance.PlayButtonClip();
		// The music toggle's state is stored as MusicVolume: 1 when the music is on, 0 when it is off.
		if (musicBox.ToggleState)
		{
			PlayerPrefs.SetInt("MusicVolume", 1);
		}
		else
		{
			PlayerPrefs.SetInt("MusicVolume", 0);
		}

		/* Game paused handler. */
		if (NewGameManager.instance)
		{
			NewGameManager.instance.pauseGame();	

			/* Clear saved data. */
			NewGameManager.instance.ClearSaveData();
			
			/* Create new score data script object (so it won't be destroyed on load). */
			/* NOTE: call NewGameManager GetGoldTotal instead of GetDeposit because getting the deposit 
				then exiting the level will report a gold DP error if the player dies, which will automatically exit */
			PassScoreData.instance.SetScoreInfo(NewGameManager.instance.GetGoldTotalThisSession(), 
												NewGameManager.instance.GetSessionTime(),
												ScoreManager.instance.GetCurrentScore());           
			
			/* Report session metrics. */
			NewGameManager.instance.ReportMetrics();
		}
		
		/* Reset time scale to avoid freeze! */
		Time.timeScale = 1.0f;

		/* Load next scene. */
		if (sceneName != null)
		{
			Application.LoadLevel(sceneName);			
		} 
	}
}
