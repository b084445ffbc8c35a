using UnityEngine;

public class ClickableItem : MonoBehaviour {
	
	
	//Reference to the gameobject we will instantiate.
	public GameObject EffectToInstantiate;
	public GameObject ClickEffect;
	
	void OnMouseUpAsButton(){
		ActivatePowerUp();
	}
	
	//Method desribing how this itemshould behave whenever it is clicked on.
	public void ActivatePowerUp(){
		
		// Only one power-up may run at a time; a click while another is active does nothing and
		// leaves this item in place.
		if(!GameManager.instance.PowerUpActive){
			
			//Set PowerUpActive to true on the game manager.
			GameManager.instance.PowerUpActive = true;
		
			//Instantiate the effect to put on the gamePlayObject
			Object.Instantiate(EffectToInstantiate);
			
			//Instantiate a clickeffect of this object
			Object.Instantiate(ClickEffect, transform.position, Quaternion.identity);
		
			//Destroy this item
			Destroy(this.gameObject);
		}
	}
}
