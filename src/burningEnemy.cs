/*
 * Damage over time for an enemy. LightOnFire attaches the fire visual and sets the timers. Each
 * frame, hit points drop by burningDamage every damageInterval until burningLength passes, and
 * then the visual and this component are removed.
 */
using UnityEngine;

public class burningEnemy : MonoBehaviour {

	public BurningAffect burningAffect;
	private Status status;
	private float killEffectTime;
	private float nextDamage;
	private GameObject parentedFireEffect;
	// Use this for initialization
	void Awake () {
		status = gameObject.GetComponent<Status>();
	}
	
	// Update is called once per frame
	void Update () {
	
		// With the default settings, 1 damage every 0.5 seconds over 5 seconds gives about 10
		// hits.
		if(Time.time >= nextDamage){
			status.HitPoints -= burningAffect.burningDamage;
			nextDamage = Time.time + burningAffect.damageInterval;		
		}
		
		if(Time.time >= killEffectTime){
			DestroyEffect();	
		}

	}
	
	void DestroyEffect(){
		
		Destroy(parentedFireEffect);
		Destroy(this);
	}
	
	public void LightOnFire(){	
		parentedFireEffect = Instantiate(burningAffect.fireEffect, transform.position, burningAffect.fireEffect.transform.rotation) as GameObject;
		parentedFireEffect.transform.parent = transform;
		killEffectTime = Time.time + burningAffect.burningLength;
		nextDamage = Time.time + burningAffect.damageInterval;
	}
}
