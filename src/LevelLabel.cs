using UnityEngine;

/* Script designed to display the current level. */
public class LevelLabel : MonoBehaviour {

	/* Level label for this object. */
	private UILabel label;
	
	/********/
	/* Awake*/
	/********/
	/* Called before first frame. */
	void Awake () 
	{
		/* Get reference to this label. */
		label = gameObject.GetComponent<UILabel>();
	}
	

	/**********/
	/* Update */
	/**********/
	/* Update is called once per frame. */
	void Update () 
	{
		/* Get current level. */
		int currentLevel = NewGameManager.instance.GetCurrentLevel() + 1 + NewGameManager.instance.GetExtraLevelCount();
		
		/* Create string to display. */
		label.text = Localization.instance.Get("UppercaseLevel") + " " + currentLevel.ToString();
	}
	

}
