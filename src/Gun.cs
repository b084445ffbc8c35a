/*
 * Fires a spread of bullet prefabs once the reload timer has run out. reload holds the absolute
 * time of the next allowed shot, and Awake sets it so the first shot waits a full reloadTime.
 * Update fires on the "Fire Gun" button for the PC_Vita style. OnGUI shows the reload slider and,
 * for the iOS style, an on-screen fire button. Each shot plays a sound through this object's
 * SoundController and counts a use in StatTracker at ItemIndex.
 */
using UnityEngine;

public class Gun : MonoBehaviour {
	public GameObject bulletPrefab;
	public GameObject muzzleFlash;
	public Texture2D icon;
	public int ItemIndex;

	private SoundController soundcontroller;
	public int numBullets = 1;
	public float spread = 1.0f;
	float reload;
	public float reloadTime = 5.0f;
	
	
	void Awake(){
		reload = Time.time+reloadTime;
		soundcontroller = GetComponent<SoundController>();
	}
	
	public void Fire(){
		// Fire checks the timer itself, so a call made before the reload has run out does nothing.
		if(Time.time > reload){
			reload = Time.time+reloadTime;
			soundcontroller.PlayClip(soundcontroller.Fire,false,this.gameObject);
			StatTracker.instance.Guns[ItemIndex].timesUsed++;
			if(muzzleFlash != null){
				Instantiate(muzzleFlash,transform.position,Quaternion.identity);
			}
			// Each bullet gets its own random yaw in degrees about world up; 3 bullets with spread
			// 1 all point within ±1° of straight ahead.
			for(int i =1; i<=numBullets; i++){
				float angle = Random.Range(-spread,spread);
				Quaternion rotation = Quaternion.identity;
				rotation.eulerAngles = new Vector3(0,angle,0);
				Instantiate(bulletPrefab,transform.position,rotation);
			}
		}
	}

	// Update is called once per frame
	void Update () {
		// The "Fire Gun" button fires only in the in-wave, waiting and fanfare states when not paused.
		if(GameManager.instance.currentState == GameManager.gameState.inWave || GameManager.instance.currentState == GameManager.gameState.WaitingForNextWave || GameManager.instance.currentState == GameManager.gameState.playFanfare){
			if(!GameManager.instance.GamePaused){
				if(GameManager.instance.currentStyle == GameManager.gameStyle.PC_Vita){
					if(Time.time > reload){
						if(Input.GetButtonDown("Fire Gun")){
							Fire();
						}	
					}
				}
			}
			// Plays in the first frame at or past the end of the reload.
			if(Time.time >= reload && Time.time - Time.deltaTime < reload){
				soundcontroller.PlayClip(soundcontroller.Reload,false,this.gameObject);
			}
		}
	}
	
	void OnGUI(){
		GUI.Label(new Rect(Screen.width-100,20,250,200),icon);
		// The slider moves from bottom (reload minus reloadTime) to top (reload) as time passes
		// and stays clamped at the top once the gun is ready.
		GUI.VerticalSlider(new Rect(Screen.width-110,20,250,80),Time.time,reload,reload-reloadTime);
		if(GameManager.instance.currentState == GameManager.gameState.inWave || GameManager.instance.currentState == GameManager.gameState.WaitingForNextWave || GameManager.instance.currentState == GameManager.gameState.playFanfare){
			if(GameManager.instance.currentStyle == GameManager.gameStyle.iOS){
				if(GUI.Button(new Rect(0,Screen.height-100,100,100),icon)){
					if(Time.time > reload){
						Fire();
					}
				}
			}
		}
	}
}
