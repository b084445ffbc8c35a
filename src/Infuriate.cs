using UnityEngine;

public class Infuriate : MonoBehaviour {
	
	public GameObject fireEffect;
	public float InfuriateLength = 5.0f;

	public BurningAffect burningAffect;
	
	private GameObject parentedFireEffect;
	private float InfuriateEndTime;

	// Use this for initialization
	void Awake () {
		// InfuriateLength is reused as the end time, e.g. length 5 at time 12 becomes 17.
		InfuriateLength += Time.time;
		Transform playerTransform = GameObject.Find("Player").transform;
		
		parentedFireEffect = Instantiate(fireEffect, playerTransform.position, fireEffect.transform.rotation) as GameObject;
		parentedFireEffect.transform.parent = playerTransform;
		
	}
	
	// Update is called once per frame
	void Update () {
		if(Time.time >= InfuriateLength){
			EndInfuriate();
		}
		
		// Bullets already in flight when the button is pressed are also set alight; a bullet already
		// burning is left as it is.
		if(!GameManager.instance.GamePaused &&Input.GetButtonDown("Fire Gun")){
			GameObject[] bullets = GameObject.FindGameObjectsWithTag("bullet");
			
			for(int i = 0; i < bullets.Length; i++){
				if(bullets[i].GetComponent<Bullet>().burningBullet)
					continue;
				bullets[i].GetComponent<Bullet>().burningBullet = true;
				burningBullet burn = bullets[i].AddComponent<burningBullet>();
				burn.burningAffect = burningAffect;
				burn.lightOnFire();
				
			}
		}
	}

	/// <summary>
	/// Clears the shared power-up flag so another pick-up can be clicked.
	/// </summary>
	void EndInfuriate(){
		GameManager.instance.PowerUpActive = false;
		
		// The fire effect is parented to the player, so it must be destroyed separately from this
		// object.
		Destroy(parentedFireEffect);
		Destroy(gameObject);
	}
}
