using UnityEngine;

/// <summary>
/// Game-over sign that drops into place, tips over with grass bursts and a camera shake.
/// </summary>
public class GameOverTVAnimation : MonoBehaviour {
	
	/* Delay amount before starting animation. */
	public float delayAmount;
	
	/* Final position of tween. */
	public Vector3 finalPosition;
	
	/* Method used in the animation. */
	public UITweener.Method animationMethod;
	
	/* Duration of animation. */
	public float animationDuration;
	
	/* Curve for rotation. */
	public AnimationCurve fallOverCurve;
	
	/* Center of circle for position tween. */
	public float circleRadius;
	public Vector3 circleCenter;
	
	/* This is the ScaleSquish's start position. */
	private Vector3 originPosition;
	
	/* This is the ScaleSquish's original rotation. */
	private Quaternion originRotation;
	
	/* Variables for screen shake effect. */
	public float shake_decay;
	public float shake_intensity;
	
	/* Drop clip for this object. */
	public AudioClip dropClip;
	public float dropClipVolume = 1.0f;

	/*********/
	/* Start */
	/*********/
	/* Use this for initialization. */
	void Start () {
	
		/* First fade stage is translate only. */
		TweenPosition tween = TweenPosition.Begin(gameObject, animationDuration, finalPosition);
		tween.delay = delayAmount;
		tween.method = animationMethod;
		tween.eventReceiver = gameObject;
		// NGUI invokes FallOver by name through eventReceiver when the drop tween ends, so
		// renaming the method breaks the chain.
		tween.callWhenFinished = "FallOver";
		
		/* Play drop clip. */
		if (dropClip)
		{
			// The drop sound plays at Start, not after the delay, so it precedes the visible fall
			// by delayAmount.
			MusicManager.instance.PlaySoundClip(dropClip, dropClipVolume);
		}
	}
	
	
	/**********/
	/* Update */
	/**********/
	/* Function called once per frame. */
	void Update () {
	}
	

	/************/
	/* FallOver */
	/************/
	/* Function called after first fade completes to begin the fall back animation. */
	void FallOver()
	{
		/* Get references to the animation sprites. */
		UISpriteAnimation animation = GameObject.Find("GrassAnimationRight").GetComponent<UISpriteAnimation>();
		// Requires an object named GrassAnimationRight in the scene; Find returns null otherwise
		// and this throws.
		UISprite sprite = GameObject.Find("GrassAnimationRight").GetComponent<UISprite>();

		/* Enable the objects. */
		sprite.enabled = true;
		animation.enabled = true;
		
		/* Reset the animation. */
		animation.Reset();
		
		/* Second fade stage is rotation. */
		float rotationDuration = 1.5f;
		float rotationDelay = 0;
		// An all-zero quaternion is passed as the target; the curve drives how the rotation looks
		// on the way.
		TweenRotation rotTweener = TweenRotation.Begin(gameObject, rotationDuration, new Quaternion(0,0,0,0));
		rotTweener.method = UITweener.Method.EaseIn;
		rotTweener.delay = rotationDelay;
		rotTweener.animationCurve = fallOverCurve;
		rotTweener.eventReceiver = gameObject;
		// Chains to LeftSideHit when the fall finishes, again by method name.
		rotTweener.callWhenFinished = "LeftSideHit";
		
		/* Shake the camera. */
		GameObject.Find("Main Camera").GetComponent<CameraShake>().Shake();
	}
	
	/* Function called when the fall over rotation completes. */
	void LeftSideHit()
	{
		/* Get references to the animation sprites. */
		UISpriteAnimation animation = GameObject.Find("GrassAnimationLeft").GetComponent<UISpriteAnimation>();
		// Requires an object named GrassAnimationLeft in the scene.
		UISprite sprite = GameObject.Find("GrassAnimationLeft").GetComponent<UISprite>();
		
		/* Enable the objects. */
		sprite.enabled = true;
		animation.enabled = true;
		
		/* Reset the animation. */
		animation.Reset();		
	}
}
