using UnityEngine;

public class MurrayMenu : MonoBehaviour
{
	public bool fullAnim;
	private int numPace;

	void Start()
	{
		animation["MenuIdle"].layer = 0;
		animation["MenuIdle"].wrapMode = WrapMode.Loop;
		
		if(fullAnim)
		{
			// Random.Range excludes 5, so the count is 2 to 4 paces.
			numPace = Random.Range(2,5);
			animation.Play("PACE");
			animation["PACE"].wrapMode = WrapMode.Once;
		}
	}

	
	// Update is called once per frame
	void Update()
	{
		if(fullAnim)
		{
			if(!animation.IsPlaying("PACE") && !animation.IsPlaying("PACEIDLE1"))
			{
				// PACE plays numPace times in all, then PACEIDLE1 plays once, and then a new count
				// is drawn.
				numPace--;
				if(numPace>0)
				{
					animation.Play("PACE");
				}
				else
				{
					animation.Play("PACEIDLE1");
					// One more than the paces drawn, as the end of PACEIDLE1 counts one down too.
					numPace = Random.Range(2,5) + 1;
				}
			}
		}
	}
}
