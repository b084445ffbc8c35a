/*
 * Plays in-game background music on two looping main sources and a separate pause source,
 * crossfading between level tracks and between the main and pause music. The public calls
 * PlayBackgroundMusic, SetMusicLevel, Pause, GameOver and ResumeFromGameOver only set clips, flags
 * and start times. Update then advances whichever fade is flagged, once per frame, until FadeMusic
 * or FadePause clears its own flag. currentAudio picks the main source in use and 1 - currentAudio
 * is the incoming one; they swap when a crossfade completes. Music counts as on when the
 * "MusicVolume" PlayerPrefs key is missing or above zero.
 */
using UnityEngine;

public class InGameMusicManager : MusicManager {
	
	/// <summary>
	/// Exactly two sources are expected: the code indexes 0 and 1 directly and reaches the other
	/// one through 1 - currentAudio.
	/// </summary>
	public AudioSource[] mainAudioSource;
	public AudioSource pauseAudioSource;
	public float pauseBackgroundMusicVolume = 1.0f;
	public AudioClip pauseBackgroundMusic;	
	public float gameOverBackgroundMusicVolume = 1.0f;
	public AudioClip gameOverBackgroundMusic;
	/// <summary>
	/// A parallel array with inGameBackgroundMusicVolume, both indexed by currentIndex.
	/// PlayBackgroundMusic can pick index 5, so that path needs six entries in each.
	/// </summary>
	public AudioClip[] inGameBackgroundMusic;
	public float[] inGameBackgroundMusicVolume;
	public float fadeDuration = 0.5f;
	
	private bool paused;
	private int currentIndex;
	/// <summary>
	/// Stays -1 until SetMusicLevel runs. FadeMusic reads the volume at originalIndex, so fadeMusic
	/// must only be set after this has a real index.
	/// </summary>
	private int originalIndex = -1;
	private bool fadeMusic;
	private bool fadePause;
	private float fadeStartTime;
	private float currentFadeTime;
	private bool returnFromGameOver;
	private int currentAudio;
	
	void Awake () {
		
		// A second manager renames and destroys its own object and leaves the existing instance in
		// charge.
		if (MusicManager.instance && MusicManager.instance != this)
		{
			gameObject.name = "Music Manager Destroyed";
			
			//Destroy this scripts gameObject effectively destroying itself.
			Destroy(gameObject);
		}
		else
		{
			MusicManager.instance = this;
			
			//Check for settings
			if (!PlayerPrefs.HasKey ("MusicVolume") || PlayerPrefs.GetInt ("MusicVolume") > 0) {
				mainAudioSource[0].mute = false;
				mainAudioSource[1].mute = false;
				pauseAudioSource.mute = false;
			} else {
				mainAudioSource[0].mute = true;
				mainAudioSource[1].mute = true;
				pauseAudioSource.mute = true;
			}
			
			//Set attributes
			mainAudioSource[0].loop = true;
			mainAudioSource[1].loop = true;
			
			//Set attributes
			pauseAudioSource.clip = pauseBackgroundMusic;
			pauseAudioSource.volume = pauseBackgroundMusicVolume;
			pauseAudioSource.loop = true;
			
			// Stored so that Update can notice the next scene change.
			currentScene = Application.loadedLevel;
		}
	}
	
	void Update () {
		
		if (Application.loadedLevel != currentScene) {
			
			//In-Game
			GameObject cameraObj = GameObject.Find("Main Camera");
			transform.position = cameraObj.transform.position;
			
			currentScene = Application.loadedLevel;
		}
		
		// When a pause fade starts during a track crossfade, the crossfade is finished at once
		// (endNow true). This flips currentAudio first, so the pause fade then works on the new
		// track's source.
		if (fadePause) {
			if(fadeMusic){
				FadeMusic(mainAudioSource[currentAudio], mainAudioSource[1 - currentAudio], true, inGameBackgroundMusicVolume[originalIndex], inGameBackgroundMusicVolume[currentIndex]);
			}
			if (paused) {
				FadePause (mainAudioSource [currentAudio], pauseAudioSource, inGameBackgroundMusicVolume [currentIndex], pauseBackgroundMusicVolume);	
			} else {
				FadePause (pauseAudioSource, mainAudioSource [currentAudio], pauseBackgroundMusicVolume, inGameBackgroundMusicVolume [currentIndex]);
			}
		} else if (fadeMusic) {
			FadeMusic (mainAudioSource[currentAudio], mainAudioSource[1 - currentAudio], false, inGameBackgroundMusicVolume[originalIndex], inGameBackgroundMusicVolume[currentIndex]);
		}
	
	}
	
	/// <summary>
	/// Advances its own clock by a fixed step per call instead of reading Time.time: 0.02 while
	/// pausing and 0.01 while resuming. With fadeDuration 0.5, pausing takes 25 frames and resuming
	/// takes 50.
	/// </summary>
	private void FadePause(AudioSource fadeOut, AudioSource fadeIn, float fadeOutVolume, float fadeInVolume){
		if (paused) {
			currentFadeTime += 0.02f;
		} else {
			currentFadeTime += 0.01f;
		}
		
		if (currentFadeTime < (fadeStartTime + fadeDuration)) {
			//reduce out and increase in
			float t = (currentFadeTime - fadeStartTime) / fadeDuration;			
			
			// Volumes only move downward on the outgoing source and upward on the incoming one, so
			// a source already past the curve is not pulled back. At t = 0.4 with both targets at
			// 1, out is capped at 0.6 and in is raised to at least 0.4.
			if ((1 - t) * fadeOutVolume < fadeOut.volume) {
				fadeOut.volume = (1 - t) * fadeOutVolume;
			}
			
			if (t * fadeInVolume > fadeIn.volume) {
				fadeIn.volume = t * fadeInVolume;
			}
		} else {
			//Fade is complete
			if (paused) {
				fadeOut.Pause();
			} else {
				fadeOut.Stop ();
			}
			
			fadeIn.volume = fadeInVolume;
			fadePause = false;
			fadeStartTime = 0.0f;
		}
	}
	
	/// <summary>
	/// Uses real Time.time against fadeStartTime. endNow skips straight to the completion branch.
	/// </summary>
	private void FadeMusic(AudioSource fadeOut, AudioSource fadeIn, bool endNow, float fadeOutVolume, float fadeInVolume){
		
		if (!endNow && Time.time < (fadeStartTime + fadeDuration)) {
			//reduce out and increase in
			float t = (Time.time - fadeStartTime) / fadeDuration;
			
			if((1-t) * fadeOutVolume < fadeOut.volume){
				fadeOut.volume = (1-t) * fadeOutVolume;
			}
			
			if (t * fadeInVolume > fadeIn.volume) {
				fadeIn.volume = t * fadeInVolume;
			}
		} else {
			//Fade is complete
			fadeOut.Stop();
			fadeIn.volume = fadeInVolume;
			fadeMusic = false;
			fadeStartTime = 0.0f;
			// Swaps the roles of the two main sources, so the faded-in source becomes current.
			currentAudio = 1 - currentAudio;
		}
	}
	
	/// <summary>
	/// Also clears the inherited menuMusic and mainAudio references.
	/// </summary>
	void OnDestroy() {
		menuMusic = null;
		pauseBackgroundMusic = null;
		mainAudio = null;
		mainAudioSource[0] = null;
		mainAudioSource[1] = null;
		pauseAudioSource = null;
		for (int i = 0; i < inGameBackgroundMusic.Length; i++) {
			inGameBackgroundMusic[i] = null;
		}
	}	
	
	//Set Music Values
	public void PlayBackgroundMusic(int level){
		if (!musicStarted) {
			if (level == 1) {
				currentIndex = 0;
			} else if (level <= 4) {
				currentIndex = 1;
			} else if (level <= 9) {
				currentIndex = 2;
			} else if (level <= 14) {
				currentIndex = 3;
			} else if (level <= 19) {
				currentIndex = 4;
			} else {
				currentIndex = 5;
			}
			
			mainAudioSource[currentAudio].clip = inGameBackgroundMusic[currentIndex];
			mainAudioSource[currentAudio].volume = inGameBackgroundMusicVolume[currentIndex];
			mainAudioSource[currentAudio].Play ();
			musicStarted = true;
		}
	}
	
	public override void SetMute(bool setTo){
		mainAudioSource[0].mute = setTo;
		mainAudioSource[1].mute = setTo;
		pauseAudioSource.mute = setTo;
	}
	
	/// <summary>
	/// Toggles the pause state. Each branch only starts the incoming source at volume 0, and
	/// FadePause, driven from Update, raises it and stops or pauses the other source.
	/// </summary>
	public void Pause(){
		if (!paused) {
			fadePause = true;
			fadeStartTime = Time.time;
			currentFadeTime = Time.time;
			paused = true;
			pauseAudioSource.volume = 0.0f;
			
			//Play previous audio
			pauseAudioSource.Play ();
		} else {
			//Perform normal close
			fadePause = true;
			fadeStartTime = Time.time;
			currentFadeTime = Time.time;
			paused = false;
			
			mainAudioSource[currentAudio].volume = 0.0f;
			mainAudioSource[currentAudio].Play ();
		}
	}
	
	/// <summary>
	/// Borrows the pause source for the game-over clip while the main track is paused. Nothing
	/// happens when music is off.
	/// </summary>
	public void GameOver(){
		if (!PlayerPrefs.HasKey("MusicVolume") || PlayerPrefs.GetInt("MusicVolume") > 0){
			mainAudioSource[currentAudio].Pause ();
			pauseAudioSource.volume = gameOverBackgroundMusicVolume;
			pauseAudioSource.clip = gameOverBackgroundMusic;
			pauseAudioSource.Play();
		}
	}	

	/// <summary>
	/// Restores the pause clip and sets returnFromGameOver, so the next SetMusicLevel call with
	/// ignoreLowerValues false crossfades even if the index is unchanged.
	/// </summary>
	public void ResumeFromGameOver(){
		if (!PlayerPrefs.HasKey("MusicVolume") || PlayerPrefs.GetInt("MusicVolume") > 0){
			pauseAudioSource.Stop ();
			pauseAudioSource.clip = pauseBackgroundMusic;
			returnFromGameOver = true;
			
		}
	}

	/// <summary>
	/// The index comes from the level, then moves up by health. Level 7 at health 0.5 gives 2 + 1 =
	/// 3. Level 20 at health 0.3 gives 5 + 2 = 7, which is clamped to the last track.
	/// </summary>
	public void SetMusicLevel(int level, float healthPercent, bool ignoreLowerValues){		
		
		//Every 33% health away from 100 makes the music faster
		//Every 5 levels increases the speed once
		//If the music is already at max speed, return, because further changes would only decrease the tempo and you don't want that.
		if (currentIndex >= inGameBackgroundMusic.Length - 1 && ignoreLowerValues) {
			return;
		}
		
		originalIndex = currentIndex;
		if (level == 1) {
			currentIndex = 0;
		} else if (level <= 4) {
			currentIndex = 1;
		} else if (level <= 9) {
			currentIndex = 2;
		} else if (level <= 14) {
			currentIndex = 3;
		} else if (level <= 19) {
			currentIndex = 4;
		} else {
			currentIndex = 5;
		}
		
		//Increment according to health
		if (healthPercent <= 0.34) {
			currentIndex+=2;
		} else if (healthPercent <= 0.67) {
			currentIndex++;
		}
		
		if (currentIndex >= inGameBackgroundMusic.Length) {
			currentIndex = inGameBackgroundMusic.Length - 1;
		}
		
		// With ignoreLowerValues, only a faster track triggers a fade. Without it, any change
		// triggers one, as does a pending return from game over.
		if ((ignoreLowerValues && originalIndex < currentIndex) || (!ignoreLowerValues && originalIndex != currentIndex || (returnFromGameOver && !ignoreLowerValues))) {
			
			// The new clip starts at the old clip's playback time so the switch keeps its place in
			// the song.
			float tempTime = mainAudioSource[currentAudio].time;
			
			//need to fade
			mainAudioSource[1 - currentAudio].clip = inGameBackgroundMusic[currentIndex];
			mainAudioSource[1 - currentAudio].time = tempTime;//start right where the song left off
			mainAudioSource[1 - currentAudio].volume = 0.0f;
			mainAudioSource[1 - currentAudio].Play ();
			fadeMusic = true;
			fadeStartTime = Time.time;
		} else {			
			// No fade is needed, so the index reverts and stays matched to the track that is
			// playing.
			currentIndex = originalIndex;
		}
		
		returnFromGameOver = false;
		
	}
}
