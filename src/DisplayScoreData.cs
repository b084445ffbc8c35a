using UnityEngine;

/// <summary>
/// Writes one of the final run figures into this object's UILabel, then releases the carried score
/// data.
/// </summary>
public class DisplayScoreData : MonoBehaviour {
	
	/* Type of score to show. */
	public enum ScoreDisplayType { Orbs, Score, Time };	
	
	public ScoreDisplayType type;
	
	/* Private variable for this object's label. */
	private UILabel label;
	

	void Awake () {
		
		/* Making sure we actually have data to display! */
		if (PassScoreData.instance)
		{
			/* Get pointer to label object. */
			label = gameObject.GetComponent<UILabel>();

			string stringToShow = string.Empty;

			/* If the type is Orbs. */
			if (type == ScoreDisplayType.Orbs && PassScoreData.instance)
			{
				/* Add orb information. */
				int orbs = PassScoreData.instance.GetOrbs();
				stringToShow = orbs.ToString();
			}
			/* If the type is Score. */
			else if (type == ScoreDisplayType.Score && PassScoreData.instance)
			{
				/* Add score information. */
				int score = PassScoreData.instance.GetScore();
				stringToShow = score.ToString();
			}
			/* If the type is Time. */
			else if (type == ScoreDisplayType.Time && PassScoreData.instance)
			{
				/* Add time information. */
				int time = (int)PassScoreData.instance.GetTime();
				stringToShow = time.ToString();
			}

			/* Format number. */
			for (int i = stringToShow.Length - 3; i > 0; i-= 3)
			{
				stringToShow = stringToShow.Insert(i, ",");
			}
			
			/* Format text appropriately. */
			if (type == ScoreDisplayType.Score)
			{
				// String.Insert returns a new string, and the result here is not assigned.
				stringToShow.Insert(stringToShow.Length - 1, "!");
			}
			
			/* Set label to display string. */
			label.text = stringToShow;

			/* Set object to destroy on load. */
			PassScoreData.instance.DestroyObject();
		}     
	}
}
