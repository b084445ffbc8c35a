/*
 * Power-up that doubles the held gun's bullet damage and replaces its first muzzle flash, using a
 * separate flash for shotguns. Both changes are undone when it ends or when the player switches
 * guns.
 */
using UnityEngine;

public class NewInfuriate : Consumable {

	private Weapon weaponScript;
	public GameObject muzzleFlare;
	public GameObject shotgunFlare;
	public float shotgunBulletLife;
	private GameObject oldMuzzleFlare;
	
	protected override void ActivateEffect(){
		consumableType = PlayerStatus.consumables.Infuriate;
		NewGameManager.instance.SetPowerupType(consumableType, true);
		weaponScript = GameObject.FindGameObjectWithTag("Gun").GetComponent<Weapon>();
		weaponScript.bulletDamage *= 2;
		
		// The gun's own flash is kept so that EndEffect and switchWeapons can put it back.
		oldMuzzleFlare = weaponScript.muzzleFlash[0];
		
		if((weaponScript as Shotgun) != null){
			weaponScript.muzzleFlash[0] = shotgunFlare;
		}else{
			weaponScript.muzzleFlash[0] = muzzleFlare;	
		}
		
		GameObject effect = (GameObject)Instantiate(visual, transform.position, Quaternion.identity);
		effect.transform.parent = gameObject.transform;
	}
	
	/// <summary>
	/// Undoes the boost on the old gun before boosting the new one, so each gun's damage returns to
	/// its value, for example 10 to 20 and back to 10.
	/// </summary>
	public void switchWeapons(GameObject newGun){
		weaponScript.bulletDamage /= 2;
		weaponScript.muzzleFlash[0] = oldMuzzleFlare;
		
		weaponScript = newGun.GetComponent<Weapon>();
		weaponScript.bulletDamage *= 2;
		
		oldMuzzleFlare = weaponScript.muzzleFlash[0];
		
		if((weaponScript as Shotgun) != null){
			weaponScript.muzzleFlash[0] = shotgunFlare;
		}else{
			weaponScript.muzzleFlash[0] = muzzleFlare;	
		}
	}
	
	protected override void EndEffect(){
		weaponScript.bulletDamage /= 2;
		weaponScript.muzzleFlash[0] = oldMuzzleFlare;
	}
}
