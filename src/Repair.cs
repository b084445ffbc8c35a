/*
 * Power-up that repairs the house by repairValue when activated, by passing it as negative damage;
 * nothing needs undoing when it ends.
 */
using UnityEngine;

public class Repair : Consumable {
	
	private HouseStatus houseScript;
	public int repairValue = 5;
		
	protected override void ActivateEffect(){
		
		consumableType = PlayerStatus.consumables.Repair;
		NewGameManager.instance.SetPowerupType(consumableType, true);
		
		NewGameManager.instance.HouseTakeDamage(-repairValue);
	}
	
	protected override void EndEffect(){
		
	}
}
