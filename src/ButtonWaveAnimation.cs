/*
 * Tweens a button up to its wave-up position after a delay, then down to its final position,
 * playing an optional sound. When the main menu disallows animations, the button is placed at its
 * final position at once.
 */
using UnityEngine;


public class ButtonWaveAnimation : MonoBehaviour {
	
	public float delayAmount;
	public Vector3 finalPosition;
	public Vector3 waveUpPosition;
	public UITweener.Method animationMethod;

	public AudioClip animationFinishedClip;
	public float animationFinishedClipVolume = 1.0f;
	
	void Start() {
		if (MainMenuAnimate.instance && !MainMenuAnimate.instance.AllowAnimations()){
			gameObject.transform.localPosition = finalPosition;
		}else{
			TweenPosition position = TweenPosition.Begin(gameObject, 0.8f, waveUpPosition);
			position.delay = delayAmount;
			position.method = animationMethod;
			// When the 0.8 second rise ends, the tween calls WaveDown on this object, which starts
			// the 0.2 second settle.
			position.eventReceiver = gameObject;
			position.callWhenFinished = "WaveDown";
		}
    }
	
	void OnDestroy(){
		animationFinishedClip = null;
	}
	
	void WaveDown(){
		TweenPosition position = TweenPosition.Begin(gameObject, 0.2f, finalPosition);
		position.delay = 0.0f;
		if (animationFinishedClip){
			MusicManager.instance.PlaySoundClip(animationFinishedClip, animationFinishedClipVolume);
		}
	}
}
