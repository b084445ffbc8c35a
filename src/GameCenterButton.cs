using UnityEngine;

/// <summary>
/// Game Center button kept for the prefab layout but removed as soon as it wakes, so OnClick never
/// runs.
/// </summary>
public class GameCenterButton : MonoBehaviour {
	
	/* Types of button this is for pad. */
	public enum gcButtonType
	{
		Achievements,
		Leaderboard,
	}
	
	public gcButtonType type;
	
	/* Pointer to this object's background. */
	public UISlicedSprite background;
	
	/* Pointer to this object's icon. */
	public GameObject icon;

	/********/
	/* Awake*/
	/********/
	/* Function called before first frame. */
	void Awake () 
	{
		/* Destroy this object. */
		Destroy(gameObject);
	}
	
	/***********/
	/* OnClick */
	/***********/
	/* Handle button click event. */
	void OnClick()
	{

	}
}
