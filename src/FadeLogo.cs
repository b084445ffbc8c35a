using UnityEngine;

/// <summary>
/// Splash logo that scales to the screen, fades in, holds, fades out and then destroys itself.
/// </summary>
public class FadeLogo : MonoBehaviour {
			
	/* Video manager attached to this object. */
	public IntroVideoManager videoPlayer;
	
	/* Logo for Object. */
	private UISprite logoImage;
	
	/* Fade variables. */
	private bool playingFadeIn = true;
	private bool playingLogo = false;
	private bool playingFadeOut = false;
	private float displayTime;
	/// <summary>
	/// Used for fade-in length, hold time and fade-out length alike.
	/// </summary>
	public float completionTime = 1.5f;
	
	/********/
	/* Awake*/
	/********/
	/* Function called before first frame. */
	void Awake () {
				
		logoImage = gameObject.GetComponent<UISprite>();
		
		float screenHeight = Screen.height;
		float logoWidth;
		// Width is a third wider than the height; a 768-high screen gives 1024 by 768.
		logoWidth = screenHeight / 3.0f + screenHeight;
		
		gameObject.transform.localScale = new Vector3(logoWidth, screenHeight, 1);
		
		/* Start fade-in tween. */
	    TweenAlpha.Begin(gameObject, completionTime, 1.0F);
	}

	
	/**********/
	/* Update */
	/**********/
	/* Function called once per frame. */
	void Update () {
		
		/* If fading in is done. Start delay. */
		if (playingFadeIn && logoImage.alpha == 1.0f)
		{
			// Exact equality works because the tween ends on exactly 1.0; a tween stopped early
			// would stall the sequence here.
			displayTime = Time.time + completionTime;
			playingFadeIn = false;
			playingLogo = true;
		}
		/* Otherwise, if the logo has been shown long enough, start fade out. */
		else if (playingLogo && Time.time >= displayTime)
		{
			playingLogo = false;
			playingFadeOut = true;
			
			/* Tween alpha to 0. */
			TweenAlpha.Begin(gameObject, completionTime, 0.0f);
		}
		/* If fade out done. */
		else if (playingFadeOut && logoImage.alpha == 0.0f)
		{
			/* Destroy script. */
			Destroy(gameObject);
		}
	}
}
