/*
 * Survives scene loads as a single reachable instance holding scene names "Level1" to "LevelN",
 * and loads the one at CurrentLevel.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour
{
	
	public static LevelManager instance;
	
	public string[] Levels;
	public int CurrentLevel;
	public int numberOfLevels = 2;

	void Awake ()
	{
		instance = this;
		CurrentLevel = 0;
		DontDestroyOnLoad(this);
		
		// -1 keeps the inspector's Levels array. Otherwise 2 gives "Level1" and "Level2".
		if(numberOfLevels != -1){
			Levels = new string[numberOfLevels];
	
			for(int i=0; i <= numberOfLevels - 1; i++)
			{			
				Levels[i] = "Level" + (i+1);
			}
		}
	}
	
	public void LoadNextLevel () {	
		// CurrentLevel is not advanced here, so callers must change it before each load.
		if(CurrentLevel >= Levels.Length)
		{
			Debug.Log("There are no more levels to load");
			return;
		}
		
		Application.LoadLevel(Levels[CurrentLevel]);
	}
}
