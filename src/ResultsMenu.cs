/*
 * Runs when the results scene opens. On a won level it advances LevelManager's level counter and
 * takes the reward from GameManager, then destroys GameManager. It creates a _StatTracker object
 * if none exists and records the reward's name in the ProgressTracker list chosen by its tag. An
 * IMGUI window then shows the run's stats. The Next Level button either tears down the persistent
 * managers and returns to MainMenu after the final level, or saves progress and loads Setup.
 */
using UnityEngine;

public class ResultsMenu : MonoBehaviour {

	public Rect PaneLocation;
	GameObject LevelReward;
	
	void Awake () 
	{
		// The reward is read here, ahead of the Destroy call on GameManager below.
		if(GameManager.instance.WonLevel)
		{
			LevelManager.instance.CurrentLevel++;
			LevelReward = GameManager.instance.RewardItem;
		}
		Destroy(GameManager.instance.gameObject);
		
		// Sets the window's top-left corner a quarter-screen left of and above the centre, at a
		// quarter of the screen's size. On 800x600 that gives x=200, y=150, width 200 and height
		// 150.
		PaneLocation = new Rect(Screen.width/2 - Screen.width/4, Screen.height/2 - Screen.height/4, Screen.width/4, Screen.height/4);
		if(!GameObject.Find("_StatTracker"))
		{
			GameObject statTrackerObject = new GameObject("_StatTracker");
			statTrackerObject.AddComponent<StatTracker>();
			StatTracker.instance = statTrackerObject.GetComponent<StatTracker>();
			StatTracker.instance.Guns = new ItemTracker[3];
			StatTracker.instance.Abilities = new ItemTracker[10];
		}
		
		// The tag decides which ProgressTracker list receives the name. A reward with any other
		// tag is recorded in none of them.
		if(LevelReward != null)
		{
			if(LevelReward.tag == "Gun")
			{
				ProgressTracker.instance.weapons.Add(LevelReward.GetComponent<Gun>().name);
			}
			else if(LevelReward.tag == "Rage")
			{
				ProgressTracker.instance.rageAbilities.Add(LevelReward.GetComponent<Ability>().name);
			}
			else if(LevelReward.tag == "Trap")
			{
				ProgressTracker.instance.trapAbilities.Add(LevelReward.GetComponent<Ability>().name);
			}
			else if(LevelReward.tag == "Passive")
			{
				ProgressTracker.instance.passiveAbilities.Add(LevelReward.GetComponent<Ability>().name);
			}
		}
	}
	
	void Update () 
	{

	}
	
	void OnGUI()
	{
		PaneLocation = GUILayout.Window(0, PaneLocation, DoMyWindow , "Level Results");
		if(GUI.Button(new Rect(Screen.width-Screen.width/4, Screen.height -Screen.height/4, 200, 100), "Next Level"))
		{
			// After the final level, the level, stat and progress managers are destroyed before
			// MainMenu is loaded.
			if(LevelManager.instance.CurrentLevel == LevelManager.instance.numberOfLevels)
			{
				Destroy(LevelManager.instance.gameObject);
				Destroy(StatTracker.instance.gameObject);
				Destroy(ProgressTracker.instance.gameObject);
				Application.LoadLevel("MainMenu");
			}
			else
			{
				ProgressTracker.instance.SaveGame();
				Application.LoadLevel("Setup");
			}
		}
	}
	
	void DoMyWindow(int windowID) 
    {
        GUILayout.Label("Total Score: " + StatTracker.instance.score);
		GUILayout.Label("Pennies Earned: " + StatTracker.instance.goldCollected);
		GUILayout.Label("Enemies Killed: " + StatTracker.instance.NumberOfKills);
		GUILayout.Label("Damage to House: " + StatTracker.instance.houseDamage);
		if(LevelReward != null)
		{
			if(LevelReward.tag == "Gun")
			{
				GUILayout.Label("Weapon Earned: " + LevelReward.name);
				GUILayout.Box(LevelReward.GetComponent<Gun>().icon);
			} 
			else
			{
				// Any tag other than Gun is shown as an ability, with its icon read from an
				// Ability component.
				GUILayout.Label("Ability Earned: " + LevelReward.name);
				GUILayout.Box(LevelReward.GetComponent<Ability>().icon);
			}
		}
    }
}
