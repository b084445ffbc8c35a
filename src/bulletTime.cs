/*
 * Slows the game on Awake. It lowers the time scale, scales player movement speed and gun reload
 * time by the same factor, and adds a vignetting effect to the camera. After the end time it
 * restores the saved values, removes the effect and destroys itself.
 */
using UnityEngine;

public class bulletTime : MonoBehaviour {
	
	public float bulletTimeLength = 1.0f;
	public float bulletTimeSpeed = .25f;
	
	public Shader vignettingShader;
	public Shader separableBlurShader;
	public Shader chromaticAbberationShader;
	
	public float vignetteIntensity = -14.0f;
	public float chromaticAberration = -5.0f;
	
	private Vignetting ImageEffect;
	private float bulletTimeEnd;
	private PlayerMovement playerMovement;
	private float originalMovementSpeed;
	
	private Gun gun;
	private float originalReloadTime;
	
	private Camera myCamera;
	
	// Use this for initialization
	void Awake () {
		ActivateBulletTime();
		ActivateImageEffect();
	}
	
	// Update is called once per frame
	void Update () {
		if(Time.time >= bulletTimeEnd){ 
			EndBulletTime();
		}
	}
	
	void ActivateBulletTime(){
		Time.timeScale = bulletTimeSpeed;
		// Time.time runs at the scaled rate, so a length of 1 at speed 0.25 lasts about 4 real
		// seconds.
		bulletTimeEnd = Time.time + bulletTimeLength;

		playerMovement = GameObject.Find("Player").GetComponent<PlayerMovement>();
		originalMovementSpeed = playerMovement.MovementSpeed;
		// The original values are saved so that EndBulletTime can restore them exactly rather than
		// divide back.
		playerMovement.MovementSpeed *= bulletTimeSpeed;

		gun = GameObject.FindGameObjectWithTag("Gun").GetComponent<Gun>();
		originalReloadTime = gun.reloadTime;
		gun.reloadTime *= bulletTimeSpeed;
	}
	
	void EndBulletTime(){
		GameManager.instance.PowerUpActive = false;
		
		Time.timeScale = 1;
		playerMovement.MovementSpeed = originalMovementSpeed;
		gun.reloadTime = originalReloadTime;
		
		Destroy(ImageEffect);
		Destroy(gameObject);
	}
	
	void ActivateImageEffect(){
		myCamera = Camera.mainCamera;
		// The effect sits on the main camera, not on this object, so EndBulletTime destroys it
		// separately.
		ImageEffect = myCamera.gameObject.AddComponent("Vignetting") as Vignetting;
		ImageEffect.vignetteShader = vignettingShader;
		ImageEffect.separableBlurShader = separableBlurShader;
		ImageEffect.chromAberrationShader = chromaticAbberationShader;
		ImageEffect.intensity = vignetteIntensity;
		ImageEffect.chromaticAberration = chromaticAberration;
	}
}
