/*
 * Plays the intro video full screen, which the player can cancel with input, then loads the
 * "MainMenu" scene asynchronously.
 */
using UnityEngine;
using System.Collections;

public class IntroVideoManager : MonoBehaviour {
	
	public static IntroVideoManager instance;
	public string videoFile;
	private bool started;
	
	void Start () {
		instance = this;
		Play();
	}
	
	public void Play(){
		started = true;
		StartCoroutine(PlayMovie());
	}
	
	IEnumerator PlayMovie()
    {
        Handheld.PlayFullScreenMovie(videoFile, Color.black, FullScreenMovieControlMode.CancelOnInput);
        // The scene load is started only after waiting for the next fixed update that follows the
        // movie call.
        yield return new WaitForFixedUpdate();
        StartCoroutine(LoadNextLevel("MainMenu"));
    }
	
	IEnumerator LoadNextLevel(string levelName)
	    {
	        AsyncOperation async = Application.LoadLevelAsync(levelName);
	        yield return async;
	    }
}
