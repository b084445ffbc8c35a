using UnityEngine;using System.Collections;
/// <summary>
/// One instance per scene load; only the copy flagged isMenu survives scene changes, and a later
/// duplicate destroys itself in Awake.
/// </summary>
public class MusicManager : MonoBehaviour{
	public static MusicManager instance;
	protected AudioSource mainAudio;
	
	public bool isMenu;
	public AudioClip menuMusic;
	public float menuMusicVolume = 1;
	public AudioClip[] buttonClips;
	public float[] buttonClipsVolume;
	
	public AudioClip shockwaveClip;
	public float shockwaveClipVolume = 1;
	public AudioClip infuriateClip;
	public float infuriateClipVolume = 1;
	public AudioClip caneTimeClip;
	public float caneTimeClipVolume = 1;
	
	protected int currentScene;
	
	protected bool musicStarted;
	
	protected int currentButtonIndex;
	
	void Awake(){
		//don't destroy if this is the main menu music, otherwise, destroy
		if(instance && instance != this){
			gameObject.name = "Music Manager Destroyed";
			Destroy(gameObject);
		}
		else{
			instance = this;
			if(isMenu){
				DontDestroyOnLoad(this);
				gameObject.name = "Music Manager Instance";
			}
			//set the audiosourch
			mainAudio = GetComponent<AudioSource>();
			//check mute settings
			if(PlayerPrefs.HasKey("MusicVolume") && PlayerPrefs.GetInt("MusicVolume") <= 0){
				mainAudio.mute = true;
			}
			else{
				//else set to be on
				mainAudio.mute = false;
			}
			
			if(isMenu && menuMusic){
				mainAudio.clip = menuMusic;
				mainAudio.volume = menuMusicVolume;
			}
			
			// Looping is set even when no menu clip was assigned, so whatever clip the source
			// already holds also repeats.
			mainAudio.loop = true;
			
			//set this as the current scene
			currentScene = Application.loadedLevel;
		}
	}
	
	void OnLevelWasLoaded(){
		//make sure to follow main camera
		GameObject cameraObj = GameObject.Find("Main Camera");
		// Keeps the music source at the camera so positional audio does not fade after a scene
		// change.
		transform.position = cameraObj.transform.position;
		
	}
	
	//Unity framework, called when being destroyed
	void OnDestroy(){
		//null the audio clip so that Unity's garbage collection can work properly
		menuMusic = null;
		mainAudio = null;
		for(int i = 0; i < buttonClips.Length; i++){
			buttonClips[i] = null;
		}
	}
	
	void Update(){
		// Also checks for scene changes every frame, so the position follows the camera even if
		// OnLevelWasLoaded is not called.
		if(Application.loadedLevel != currentScene){
			//make sure to follow main camera
			GameObject cameraObj = GameObject.Find("Main Camera");
			transform.position = cameraObj.transform.position;
			//set this as the current scene
			currentScene = Application.loadedLevel;
		}
		
		//play audio if it hasn't
		if(!musicStarted){
			//play music
			mainAudio.Play();
			musicStarted = true;
		}
	}
	
	//--------------------------------------------------------------
	//Set Mute
	//--------------------------------------------------------------
	//Sets whether or not to use muted music
	//--------------------------------------------------------------
	public virtual void SetMute(bool setTo){
		//main thing is to mute the source, not music itself
		mainAudio.mute = setTo;
	}
	
	//--------------------------------------------------------------
	//Play Sound
	//--------------------------------------------------------------
	//Plays requested sound, determines clip to be played based UI
	//button string, then uses the PlaySoundClip function to save
	//on coding
	//--------------------------------------------------------------
	public void PlaySound(string name){
		// Names that match none of these cases play nothing.
		if(name == "shockwave"){
			PlaySoundClip(shockwaveClip, shockwaveClipVolume);
		}
		else if(name == "infuriate"){
			PlaySoundClip(infuriateClip, infuriateClipVolume);
		}
		else if(name == "caneTime"){
			PlaySoundClip(caneTimeClip, caneTimeClipVolume);
		}
	}
	
	//--------------------------------------------------------------
	//Play Sound Clip
	//--------------------------------------------------------------
	//Sees if sound clip is valid. Attempts to play it on the
	//sound clip subject to volume. 
	//--------------------------------------------------------------
	public void PlaySoundClip(AudioClip soundClip, float volume){
		//make sure audio clip isn't null
		if(soundClip){
			//make sure volume is between 0 and 1
			//final sound is volume * sound value * global volume
			//so set the 0 to 1 on volume
			if(volume > 1){
				volume = 1;
			}
			else if(volume < 0){
				volume = 0;
			}
			//check for global volume setting
			if(PlayerPrefs.HasKey("SoundEffectVolume") && PlayerPrefs.GetInt("SoundEffectVolume") <= 0){
				volume = 0;
			}
			else{
				CreateSoundClipAtPoint(soundClip, transform.position, volume);
			}
		}
	}
	
	//--------------------------------------------------------------
	//Create Sound Clip at Point
	//--------------------------------------------------------------
	//Based on AudioSource.PlayClipAtPoint with an order change
	//http://docs.unity3d.com/Documentation/ScriptReference/AudioSource.PlayClipAtPoint.html
	//--------------------------------------------------------------
	protected GameObject CreateSoundClipAtPoint(AudioClip clip, Vector3 pos, float volume){
		// Each effect gets its own short-lived object, so overlapping effects do not cut each
		// other off as they would on the shared music source.
		GameObject tempGO = new GameObject("TempAudio"); // create the temp object
		tempGO.transform.position = pos; // set its position
		AudioSource aSource = tempGO.AddComponent("AudioSource") as AudioSource; // add an audio source
		aSource.clip = clip; // define the clip
		
		aSource.volume = volume;
		//add filter for cane time
		if(NewGameManager.instance && NewGameManager.instance.IsCaneTimeActive()){
			//add low pass filter
			tempGO.AddComponent("AudioLowPassFilter");
		}
		aSource.Play(); // start the sound
		// The lifetime equals the clip length, so the object is removed once the sound has
		// finished.
		Destroy(tempGO, clip.length); // destroy object after clip duration
		return tempGO; // return the temp object
	}
	
	//--------------------------------------------------------------
	//Play Button Clip
	//--------------------------------------------------------------
	//Simple cycle used to play button sound for GUI button
	//--------------------------------------------------------------
	public void PlayButtonClip(){
		if(buttonClips[currentButtonIndex]){
			// The index advances before playing, so the first press plays the clip at index 1, or
			// index 0 when there is only one clip. The volume array must be at least as long as
			// the clip array.
			currentButtonIndex++;
			if(currentButtonIndex >= buttonClips.Length){
				currentButtonIndex = 0;
			}
			PlaySoundClip(buttonClips[currentButtonIndex], buttonClipsVolume[currentButtonIndex]);
		}
	}
}
