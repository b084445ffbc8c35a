/*
 * Base for timed power-ups. On Awake it sets the end time from length, flags a power-up as active
 * and runs the subclass effect. Each frame it checks the time, then ends the effect, clears the
 * flags and destroys itself.
 */
using UnityEngine;

public abstract class Consumable : MonoBehaviour {
	
	public float length;
	public GameObject visual;
	
	public float currentTime;
	public float endTime;
	
	protected PlayerStatus.consumables consumableType;

	protected abstract void ActivateEffect();
	protected abstract void EndEffect();

	// Use this for initialization
	void Awake () {
		currentTime = Time.time;
		endTime = Time.time + length;		
		NewGameManager.instance.SetPowerupActive(true);
		ActivateEffect();
	}
	
	// Update is called once per frame
	void Update () {
		currentTime = Time.time;
		if(currentTime >= endTime){
			EndEffect();

			NewGameManager.instance.SetPowerupType(consumableType, false);
			NewGameManager.instance.SetPowerupActive(false);
			
			Destroy(this.gameObject);
		}
	}

	public void EndPowerUp(){
		// Ends the power-up early only when the game is lost; otherwise the timer in Update ends
		// it.
		if(NewGameManager.instance.GetLost()){
			EndEffect();

			NewGameManager.instance.SetPowerupActive(false);
			NewGameManager.instance.SetPowerupType(consumableType, false);

			Destroy(this.gameObject);	
		}
	}
}
