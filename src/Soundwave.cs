/*
 * Power-up that spawns its visual and grows its own scale by speed per second each frame. When its
 * time runs out, it pushes all enemies back for stunDuration and destroys itself.
 */
using UnityEngine;

public class Soundwave : Consumable {
	
	public float stunDuration;
	public float speed = 2;
	public float WavePower = 50;
	
	/// <summary>
	/// Replaces the base class's timer check so that the wave can also grow each frame.
	/// </summary>
	void Update(){
		if(Time.time >= endTime){
			EndEffect();
			
			NewGameManager.instance.SetPowerupActive(false);
			NewGameManager.instance.SetPowerupType(consumableType, false);
			
			Destroy(this.gameObject);
		}
		
		float posChange = speed * Time.deltaTime;
		transform.localScale += new Vector3(posChange, posChange, posChange);
	}
	
	protected override void ActivateEffect(){
		Instantiate(visual, new Vector3(-0.3f, 0.3f, -1.8f), Quaternion.identity);
		
		consumableType = PlayerStatus.consumables.Soundwave;
		NewGameManager.instance.SetPowerupType(consumableType, true);
	}
	
	protected override void EndEffect(){
		NewGameManager.instance.PushAllEnemiesBack(stunDuration);

		NewGameManager.instance.SetPowerupType(PlayerStatus.consumables.None, true);
	}
}
