using UnityEngine;

/// <summary>
/// Menu UFO that swoops along an arc, then hovers endlessly between two heights at random x
/// offsets.
/// </summary>
public class MainMenuLogoUFOAnimation : MonoBehaviour {
	/* How far the object should hover above it's starting position. */
	public float topHoverPosition;
	
	/* How far the object should hover below it's starting position. */
	public float bottomHoverPosition = -25;
	
	/* How far the object should hover to the left. */
	public float leftHoverPosition = 10;
	
	/* How far the object should hover to the right. */
	public float rightHoverPosition = 30;
	
	/* How long it should take to hover this object. */
	public float hoverDuration = 1.5f;
	
	/* How long it should take before the swoop beings if there is a swoop. */
	public float swoopStartDelay = 0.5f;
	
	/* How long it should take for the swoop duration. */
	public float swoopDuration = .75f;
	
	/* Radius for swoop circle. */
	public float swoopRadius = 313;
	
	/* Center point for the swoop. */
	public Vector3 swoopCenter = new Vector3(-250, 160 , 0);
	
	/* Angle of the swoop. */
	public int swoopTotalAngle = 195;
	
	/* Starting angle of the swoo. */
	public int swoopStartingAngle = 135;
	
	/* Start UFO sound. */
	public AudioClip startClip;
	public float startClipVolume = 1.0f;
	
	/* Hover UFO sound. */
	public AudioClip hoverClip;
	public float hoverClipVolume = 1.0f;
	
	/* Bool to prevent multiple hover sounds. */
	private bool clipPlayed;
	
	/* Start position of this object in an animation. */
	private Vector3 startingPosition = new Vector3(20, -20, 0);
	
	/*********/
	/* Start */
	/*********/
	/* Use this for initialization. */
	void Start () {
		
		/* Skip the swoop if animations are not allowed. */
		if (MainMenuAnimate.instance != null)
		{
			if(!MainMenuAnimate.instance.AllowAnimations())
			{	
				// A zero duration and delay let the swoop finish at once, landing the UFO at its end point.
				swoopDuration = 0.0f;
				swoopStartDelay = 0.0f;
			}
		}
		
		/* First fade stage is circular movement. */
		TweenCirclePosition tween = TweenCirclePosition.Begin(gameObject, swoopDuration, swoopRadius, swoopCenter, swoopTotalAngle, swoopStartingAngle);
		tween.delay = swoopStartDelay;
		tween.eventReceiver = gameObject;
		tween.callWhenFinished = "Hover";
		
		// With animations off Hover is called directly as well as by the tween finishing, so it
		// may start twice.
		if (startClip && MainMenuAnimate.instance && MainMenuAnimate.instance.AllowAnimations())
		{
			MusicManager.instance.PlaySoundClip(startClip, startClipVolume);
		}
		else if (MainMenuAnimate.instance && !MainMenuAnimate.instance.AllowAnimations())
		{
			Hover ();
		}
	}

	
	/*************/
	/* OnDestroy */
	/*************/
	/* Called when object is destroyed. */
	void OnDestroy ()
	{
		startClip = null;
	}
	
	
	
	/*********/
	/* Hover */
	/*********/
	/* Called when the object's idle hover animation starts. */
	void Hover()
	{
		/* If we should play the hover clip. */
		if (hoverClip && MainMenuAnimate.instance && MainMenuAnimate.instance.AllowAnimations() && !clipPlayed)
		{
			MusicManager.instance.PlaySoundClip(hoverClip, hoverClipVolume);	
			clipPlayed = true;
		}
	
		/* New position for object. */
		Vector3 newPos = Vector3.zero;
		
		/* Set y position of the object. */
		if (transform.localPosition.y == bottomHoverPosition)
		{
			newPos.y = topHoverPosition;
		}
		else
		{
			newPos.y = bottomHoverPosition;
		}
		
		/* Random x position. */
		newPos.x = Random.Range(leftHoverPosition, rightHoverPosition);
		
		/* Animate to the hover location. */
		TweenPosition tween = TweenPosition.Begin(gameObject, hoverDuration, newPos);
		tween.eventReceiver = gameObject;
		// Hover re-queues itself by name on each finish, so the loop runs until the object is
		// destroyed.
		tween.callWhenFinished = "Hover";
	}
}
