/*
 * Runs a button for one consumable type. It shows the player's stock of that consumable, and at a
 * count of 0 it greys out the pane and icon and disables the collider. A click uses one and
 * refreshes the label. Other code can re-enable the collider after a pause only while stock
 * remains, and can start a half-second blinking highlight.
 */
using UnityEngine;

public class UseConsumableButtonClick : MonoBehaviour
{
	public PlayerStatus.consumables consumableType;
	public GameObject playerObject;
	public GameObject consumableObject;
	public UISprite spritePane;
	public UISprite spriteIcon;
	public UISlamText slamTextLabel;
	public string availablePane;
	public string unavailablePane;
	public string availableIcon;
	public string unavailableIcon;
	public AudioClip clickClip;
	
	/*
	 * Highlight
	 */
	public GameObject highlight;
	public TBPlayerInputManager inputManager;
	private float switchTime, highlightInterval = 0.5f;
	
	private PlayerStatus playerScript;
	private UILabel quanityLabel;
	private int count;
	private bool showHighlight;
	
	
	
	void Awake()
	{
		playerScript = playerObject.GetComponent<PlayerStatus>();
	}
	
	void OnDestroy()
	{
		consumableObject = null;
		clickClip = null;
		slamTextLabel = null;
		spriteIcon = null;
		spritePane = null;
		
		highlight = null;
	}
	
	void Start()
	{
		quanityLabel = this.GetComponentInChildren<UILabel>();
		count = playerScript.GetConsumableCount(consumableType);

		if(count == 0)
		{
			spritePane.spriteName=unavailablePane;
			spriteIcon.spriteName=unavailableIcon;
			// With its collider off, the button takes no further clicks.
			this.gameObject.GetComponent<BoxCollider>().enabled = false;
		}
		UpdateLabel();
	}
	
	void Update()
	{
		if(showHighlight)
		{
			if(Time.time >= switchTime)
			{
				highlight.SetActive(!highlight.activeSelf);
				switchTime = Time.time + highlightInterval;
			}
		}	
	}

	void OnClick()
	{
		// -1 has every bit set in ignoreLayers before the consumable is used.
		inputManager.ignoreLayers = -1;
	    playerScript.UseConsumable(consumableType);
		UpdateLabel();
	}
	
	public void UpdateLabel()
	{
		count = playerScript.GetConsumableCount(consumableType);
		quanityLabel.text = count.ToString();
		
		if(count == 0)
		{
			spritePane.spriteName=unavailablePane;
			spriteIcon.spriteName=unavailableIcon;
			this.gameObject.GetComponent<BoxCollider>().enabled = false;
		}
	}
	
	public void DisableForPause(bool setTo)
	{
		// A button with no stock stays disabled whatever setTo is.
		if (count > 0)
		this.gameObject.GetComponent<BoxCollider>().enabled = setTo;
	}
	
	public void ShowHighlight()
	{
		// Repeat calls while the highlight is blinking do nothing, so the blink timing is not
		// reset.
		if(!showHighlight)
		{
			showHighlight = true;
			highlight.SetActive(true);
			switchTime = Time.time + highlightInterval;
		}
	}
	

}
