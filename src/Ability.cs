using UnityEngine;

public class Ability : MonoBehaviour {
	
	public int ItemIndex;
	
	public GameObject AbilityPrefab;
	public Texture2D icon;
	
	public enum reloadType{Cooldown, Rage}
	public reloadType ReloadType;
	
	
	private Rect AbilityRect;
	
	// If the type of reload is cooldown, set the starting and limit of the cooldown 
	public float cooldownTime = 5.0f;
	private float cooldown;
	
	[System.NonSerialized]
	public int currentRage = 0;
	public int RageRequired = 10;
	
	void Awake(){
		// A cooldown ability cannot fire until cooldownTime seconds after spawn.
		cooldown = Time.time + cooldownTime;
		currentRage = 0;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(tag == "Rage")
		{
			AbilityRect = new Rect(Screen.width - 100, 120, 250, 200);
		}
		
		else if(tag == "Trap")
		{
			AbilityRect = new Rect(Screen.width - 100, 220, 250, 200);
		}
		
		if(!GameManager.instance.GamePaused)
		{
			//if the game is in a state that allows attacks, attacks can be made
			if(GameManager.instance.currentState == GameManager.gameState.inWave || GameManager.instance.currentState == GameManager.gameState.WaitingForNextWave || GameManager.instance.currentState == GameManager.gameState.playFanfare)
			{
			
				// If you pressed a the button assigned to use rage and it is a rage ability
				// or you pressed the use trap button and it is a trap
				if((Input.GetButtonDown("Use Rage") && tag == "Rage") || (Input.GetButtonDown("Use Trap") && tag == "Trap"))
				{
					//rage ability script allows to use the ability when the cooldown time is reached
					if(ReloadType == Ability.reloadType.Cooldown)
					{
						if(Time.time > cooldown)
						{
							Fire();
							// Cooldown restarts only after a fire; presses while recharging do
							// nothing.
							cooldown = Time.time + cooldownTime;
						}
					}
						
					else if(ReloadType == Ability.reloadType.Rage)
					{
						if(currentRage >= RageRequired)
						{
							Fire();
							// Reset to zero, so rage above RageRequired is lost.
							currentRage = 0;
						}
					}
				}
			}
		}
		
		
	}
	
	// Create the ability when called
	void Fire()
	{
		// ItemIndex must index StatTracker's Abilities, or the prefab never spawns.
		StatTracker.instance.Abilities[ItemIndex].timesUsed++;
		Instantiate(AbilityPrefab, transform.position, Quaternion.identity);
	}
	
	
	void OnGUI()
	{
		GUI.Label(AbilityRect, icon);
		if(ReloadType == Ability.reloadType.Cooldown)
		{
			// Range is reversed, so the slider fills as Time.time nears the ready moment.
			GUI.VerticalSlider(new Rect(Screen.width - 110, AbilityRect.y , 250, 80), Time.time,  cooldown, cooldown - cooldownTime);
		}
		else if(ReloadType == Ability.reloadType.Rage)
		{
			GUI.VerticalSlider(new Rect(Screen.width - 110, AbilityRect.y , 250, 80), currentRage,  RageRequired, 0);
		}
	}
	
}
