/*
 * Blinks a UISprite by toggling its enabled flag every half second, starting half a second after
 * Awake.
 */
using UnityEngine;

public class ToggleHighlight : MonoBehaviour
{
	private UISprite highlight;
	private float switchTime, highlightInterval = 0.5f;

	void Awake()
	{
		highlight = GetComponent<UISprite>();
		switchTime = Time.time+highlightInterval;
	}
	
	void Update()
	{

		if(Time.time >= switchTime)
		{
			highlight.enabled = !highlight.enabled;
			switchTime = Time.time + highlightInterval;
		}
		
	}

}
