using UnityEngine;

public class MainMenuAnimate : MonoBehaviour 
{
	public static MainMenuAnimate instance;
	/// <summary>
	/// Starts at 1 so that the first scene load counts as coming from scene 1 and allows animation.
	/// </summary>
	int lastScene = 1;
	bool animateFlag = true;
	bool onMainMenu = true;

	//On load, make sure we are the single object in memory
	void Awake () 
	{
		// A copy found on a later load destroys itself, so the first instance keeps its scene
		// history.
		if(instance != null)
		{
			Destroy(gameObject);
			return;
		}

		instance = this;
		DontDestroyOnLoad(this);
	}

	/// <summary>
	/// The animate decision uses the scene we came from, so lastScene must be updated only after it
	/// is read.
	/// </summary>
	void OnLevelWasLoaded (int level) 
	{
		//Only take after messages from the main object
		if(instance != this)
			return;


		//If we're at these levels, it's okay to animate
		if(lastScene == 1 || lastScene == 4)
			animateFlag = true;
		else
			animateFlag = false;

		lastScene = level;

		if(level == 2)
			onMainMenu = true;
		else
			onMainMenu = false;
	}

    void OnDestroy()
    {
        if(instance == this)
            instance = null;
    }

	//All of the animation tabs will allow animation only if this flag is on
	public bool AllowAnimations()
	{
		//If you're on the main menu, pay attention to the animate flag
		if(onMainMenu)
		{
			return animateFlag;
		}
		//Always you want to animate
		else
		{
			return true;
		}
	}
}
