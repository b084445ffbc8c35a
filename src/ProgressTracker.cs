/*
 * Keeps a persistent singleton holding the current level and the names of unlocked weapons and
 * abilities. NewGame clears all four lists, adds the default weapon's name and then calls
 * SaveGame.
 */
using UnityEngine;
using System.Collections.Generic;

public class ProgressTracker : MonoBehaviour
{
	public static ProgressTracker instance;
	public GameObject defaultWeapon;
	public List<string> weapons;
	public List<string> rageAbilities;
	public List<string> trapAbilities;
	public List<string> passiveAbilities;
	
	public int currentLevel = 1;
	string saveFile;
	
	// Use this for initialization
	void Awake ()
	{
		saveFile = Application.dataPath + "savedata.txt";
		// The most recent Awake takes the instance, and the object survives scene loads.
		instance = this;
		DontDestroyOnLoad(this.gameObject);
	}
	
	public void NewGame(){
		currentLevel = 1;
		weapons.Clear();
		rageAbilities.Clear();
		trapAbilities.Clear();
		passiveAbilities.Clear();
		weapons.Add(defaultWeapon.name);
		SaveGame();
	}
	
	public void SaveGame(){
	}
	
	public void LoadGame(){
		
	}
}
