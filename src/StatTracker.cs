/*
 * Keeps a persistent singleton of run counters; Gun increments Guns[ItemIndex].timesUsed, so
 * ItemIndex must be a valid index into that array.
 */
using UnityEngine;

[System.Serializable ]
public class ItemTracker {
	public string name;
	public int timesUsed;
}
public class StatTracker : MonoBehaviour
{
	public static StatTracker instance;
	public int score;
	public int goldCollected;
	public int NumberOfKills;
	public int houseDamage;
	public ItemTracker[] Guns;
	public ItemTracker[] Abilities;
	
	void Awake(){
		instance = this;
		DontDestroyOnLoad(this);	
	}
}
