using UnityEngine;

/// <summary>
/// Per-language offset applied to a menu panel's start and end positions.
/// </summary>
[System.Serializable]
public class LocalizePosition
{
	public string languageName;
	public Vector3 adjustPos;	
}
/// <summary>
/// Slides a menu panel to finalPosition and back, tracking completion for callers via GetDone.
/// </summary>
public class MainMenuPanelAnimate : MonoBehaviour {

    /* Delay amount before starting animation. */
	public float delayAmount;
	
	/* Final position of tween. */
	public Vector3 finalPosition;
	
	/* Method used in the animation. */
	public UITweener.Method animationMethod;
	
	/* Duration of animation. */
	public float animationDuration;  
   
	/* Bounce 1 sound. */
	public AudioClip bounceSound;
	public float bounceSoundVolume = 1.0f;
	
	/* Bounce 2 sound */
	public AudioClip secondBounceSound;
	public float secondBounceSoundVolume = 1.0f;
	
	/* Shift amount based on language. */
	public bool shiftForLocalization;
	public LocalizePosition[] languageAdjustments;
    
    /* Is this animation done? */
    private bool isDone = false;
	
	/* Reference to tween script. */
	private TweenPosition positionTween;
	
	/* Track sound played. */
	private bool sound1Played;
	private bool sound2Played;
	
	/* Start pos. */
	private Vector3 startPos;
	
	/* Reverse animation? */
	private bool reverse;

	/*********/
	/* Start */
	/*********/
	/* Use this for initialization. */
	void Start () {
		
		if (shiftForLocalization)
		{
			string language = Localization.instance.currentLanguage;
			for (int pass = 0; pass < languageAdjustments.Length; ++pass)
			{
				if (languageAdjustments[pass].languageName == language)
				{
					// Start and end positions both shift by the same offset so the travel path
					// keeps its shape; only the first matching entry applies.
					gameObject.transform.localPosition = gameObject.transform.localPosition + languageAdjustments[pass].adjustPos;
					finalPosition = finalPosition + languageAdjustments[pass].adjustPos;
					break;
				}
			}
		}
		
		/* Set start position. */
		startPos = gameObject.transform.localPosition;
		
		if (MainMenuAnimate.instance != null && !MainMenuAnimate.instance.AllowAnimations())
		{
			// A zero duration moves the panel straight to its end position.
			animationDuration = 0.0f;
		}
		
		/* Easing tween. */
		positionTween = TweenPosition.Begin(gameObject, animationDuration, finalPosition);
		positionTween.delay = delayAmount;
		positionTween.method = animationMethod;
	}
	
	
	/*************/
	/* OnDestroy */
	/*************/
	/* Called when object is destroyed. */
	void OnDestroy ()
	{
		bounceSound = null;
		secondBounceSound = null;
	}
	
	
    /**********/
    /* Update */
    /**********/
    /* Update is called once per frame. */
    void Update () {
       
        /* If animation is complete, switch state. */
        if (!reverse && gameObject.transform.localPosition == finalPosition)
        {
            isDone = true;
        }
        /* Otherwise, animation is complete and we're reversing. */
        else if (reverse && gameObject.transform.localPosition == startPos)
        {
            isDone = true;
            reverse = true;
        }
		
		/* Play bounce clip if possible. */
		if (MainMenuAnimate.instance != null)
		{
			// Plays at most once per object lifetime, since sound1Played is never reset.
			if (MainMenuAnimate.instance.AllowAnimations() && positionTween.playSound && !sound1Played)
			{
				if (bounceSound)
				{
					MusicManager.instance.PlaySoundClip(bounceSound, bounceSoundVolume);
				}
				sound1Played = true;
			}
		}              
    }
 
    
    /***********/
    /* GetDone */
    /***********/
    /* Function used to get value. */
    public bool GetDone()
    {
        return isDone;
    }
    
    
    /*********/
    /* Reset */
    /*********/
    /* Reset animations. */
    public void Reset()
    {
        isDone = false;
        reverse = false;
        gameObject.transform.localPosition = startPos;
    }
	
	
	/******************/
	/* StartAnimation */
	/******************/
	/* Start animation without it being reversed. */
	public void StartAnimation()
	{
        isDone = false;
        reverse = false;
		
		/* Easing tween. */
		positionTween = TweenPosition.Begin(gameObject, animationDuration, finalPosition);
		positionTween.delay = delayAmount;
		positionTween.method = animationMethod;
	}
	
	
	/********************/
	/* ReverseAnimation */
	/********************/
	/* Reverse animation. */
	public void ReverseAnimation()
	{
        isDone = false;
		reverse = true;
		
		/* Easing tween. */
		positionTween = TweenPosition.Begin(gameObject, animationDuration, startPos);
		positionTween.delay = delayAmount;
		positionTween.method = animationMethod;
	}
}
