using UnityEngine;

/// <summary>
/// Shared burn settings handed from the bullet to each enemy it hits.
/// </summary>
[System.Serializable]
public class BurningAffect {
	public GameObject fireEffect;
	//amount that burning hurts the enemy.
	public int burningDamage = 1;
	//how often the enemy takes damage.
	public float damageInterval = 0.5f;
	//how long the effect lasts.
	public float burningLength = 5.0f;

}

public class burningBullet : MonoBehaviour {
	
	/// <summary>
	/// Not serialized, so it must be assigned in code before lightOnFire or BurnEnemy is called.
	/// </summary>
	[System.NonSerialized]
	public BurningAffect burningAffect;
	
	
	private GameObject parentedFireEffect;
	
	public void BurnEnemy(GameObject enemyToBurn){
		burningEnemy burn = enemyToBurn.AddComponent<burningEnemy>();
		burn.burningAffect = burningAffect;
		burn.LightOnFire();
		
		// Removes only this component, so one bullet passes its burn on once.
		Destroy(this);
	}
	
	public void lightOnFire(){
		parentedFireEffect = Instantiate(burningAffect.fireEffect, transform.position, burningAffect.fireEffect.transform.rotation) as GameObject;
		parentedFireEffect.transform.parent = transform;
	}

}
