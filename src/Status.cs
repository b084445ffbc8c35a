using UnityEngine;

/// <summary>
/// Holds an object's hit points and checks them every frame. Once they reach zero or below, it
/// spawns KillEffect and destroys the object. Enemy-tagged objects also count a kill and play a
/// death clip. When generateSpoils is set, they add score and rage, generate spoils and drop a
/// power-up.
/// </summary>
public class Status : MonoBehaviour {
	public int HitPoints = 10;
	public int PointsWorth = 5;
	public int AttackStrength = 5;
	
	public GameObject KillEffect;
	public GameObject HitEffect;
	
	private SoundController soundcontroller;
	
	[System.NonSerialized ]
	public bool generateSpoils = true;
	
	void Awake(){
		// Only Enemy-tagged objects fetch the sound controller, which is the only kind that
		// reaches killEnemy.
		if(tag == "Enemy"){
			soundcontroller = GetComponent<SoundController>();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (HitPoints <= 0){
			if(tag == "Enemy"){
				killEnemy();
			}
			// KillEffect is spawned for every dead object, enemy or not.
			Instantiate(KillEffect,transform.position,Quaternion.identity);
			Destroy (this.gameObject);
		}
	}
	
	private void killEnemy(){
		EnemyBehaviour behaviour = GetComponent<EnemyBehaviour>();
		GameManager.instance.increaseKillCount ();
		soundcontroller.PlayClip(soundcontroller.deathClip, false,this.gameObject);
		if(generateSpoils){
			// Rage is fed only once a rage ability is unlocked; PointsWorth is added to the object
			// tagged Rage.
			if(ProgressTracker.instance.rageAbilities.Count>0){
				GameObject.FindGameObjectWithTag("Rage").GetComponent<Ability>().currentRage+=PointsWorth;
			}
			ScoreManager.instance.AddScore(PointsWorth);
			behaviour.GenerateSpoils();
			behaviour.DropPowerUp();
		}
	}
}
