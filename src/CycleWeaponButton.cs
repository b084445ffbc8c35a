using UnityEngine;

/// <summary>
/// Menu button that steps the equipped gun musket, shotgun, raygun and back, skipping guns not
/// unlocked when the scene started.
/// </summary>
public class CycleWeaponButton : MonoBehaviour {
	
	/*******************/
	/* Public Variables*/
	/*******************/
	
	/* Pointer to player script. */
	public PlayerStatus playerScript;
	/// <summary>
	/// Object that must carry the TBPlayerInputManager fetched lazily on the first click.
	/// </summary>
	public GameObject FingerGestureControler; 
	
	/*******************/
	/* Private Variables*/
	/*******************/
	
	/* Integer representing current weapon. */
	private int currentWeapon;
	
	/* Bools for shotgun and raygun availability. */
	private bool shotgunAvailable;
	/// <summary>
	/// Read once in Start, so a gun unlocked mid-level is not offered until the scene reloads.
	/// </summary>
	private bool raygunAvailable;
	
	/* Reference to control script. */
	private TBPlayerInputManager gesturesScript;
	
	
	/********/
	/* Start*/
	/********/	
	/* Called before first frame. */
	void Start () {
	
		/* Set variables based on guns available. */
		if (GunManager.instance.GetGunsAvailable((int) PlayerStatus.gunTypes.Shotgun))
		{
			shotgunAvailable = true;
		}
		
		/* Set variables based on guns available. */
		if(GunManager.instance.GetGunsAvailable((int) PlayerStatus.gunTypes.Raygun))
		{
			raygunAvailable = true;
		}
	}
	
	
	/***********/
	/* OnClick */
	/***********/
	/* Handle button click event. */
	void OnClick()
	{
		/* Only works if game not paused. */
		if (!NewGameManager.instance.GetGamePaused() && !NewGameManager.instance.GetLost())
		{
			/* Get gestures script reference if necessary. */
			if (!gesturesScript)
			{
				// Cached on first accepted click; a missing component here leaves the field null
				// and the next line throws.
				gesturesScript = FingerGestureControler.GetComponent<TBPlayerInputManager>();
			}
			
			/* Reset control script. */
			gesturesScript.ignoreLayers = -1;
					
			/* Swap weapon based on what player currently has equipped. */
			switch (currentWeapon)
			{
			/* If the player has the musket equipped. */
			case 0:
			{
				/* If the player has the shotgun, change to the shotgun. */
				if (shotgunAvailable)
				{
					/* Set weapon to shotgun. */
					currentWeapon = 1;
					// The string passed must match the gun names PlayerStatus expects; the same
					// names appear as PlayerPrefs keys elsewhere.
					playerScript.SwitchGun("shotgun");					
					
					/* Inform player script that shotgun is equipped. */
					playerScript.ChangeWeaponIcons(playerScript.GetCurrentGun(), PlayerStatus.gunTypes.Shotgun);	
					
					/* If tutorial, advance to the next stage. */
					if (NewGameManager.instance.InTutorial())
					{
						// The tutorial stage only advances when the new gun is reached through
						// this button.
						NewGameManager.instance.AdvanceTutorialStage(NewGameManager.tutorialStage.Shotgun);
					}
				}
				/* Otherwise, if the player has the raygun, change to raygun. */
				else if (raygunAvailable)
				{
					/* Set weapon to raygun. */
					currentWeapon = 2;
					playerScript.SwitchGun("alien gun");	
					
					/* Inform player script that raygun is equipped. */
					playerScript.ChangeWeaponIcons(playerScript.GetCurrentGun(), PlayerStatus.gunTypes.Raygun);	
					
					/* If tutorial, advance to the next stage. */
					if (NewGameManager.instance.InTutorial())
					{
						NewGameManager.instance.AdvanceTutorialStage(NewGameManager.tutorialStage.Raygun);
					}
				}
				// With neither extra gun available the musket stays equipped and nothing changes.
				break;
			}
			/* Otherwise, if the player has the shotgun equipped. */
			case 1:
			{
				/* If the player has the raygun, change to the raygun. */
				if (raygunAvailable)
				{
					/* Set weapon to raygun. */
					currentWeapon = 2;
					playerScript.SwitchGun("alien gun");	
					
					/* Inform player script that raygun is equipped. */
					playerScript.ChangeWeaponIcons(playerScript.GetCurrentGun(), PlayerStatus.gunTypes.Raygun);	
					
					/* If tutorial, advance to the next stage. */
					if (NewGameManager.instance.InTutorial())
					{
						NewGameManager.instance.AdvanceTutorialStage(NewGameManager.tutorialStage.Raygun);
					}
				}
				/* Otherwise, change back to musket. */
				else
				{
					/* Set weapon to musket. */
					currentWeapon = 0;
					playerScript.SwitchGun("musket");	
					
					/* Inform player script that musket is equipped. */
					playerScript.ChangeWeaponIcons(playerScript.GetCurrentGun(), PlayerStatus.gunTypes.Musket);	
				}

				// From the shotgun, the raygun comes next if unlocked, otherwise the cycle wraps
				// to the musket.
				break;
			}
			/* Otherwise, if raygun is equipped, change back to musket. */
			case 2:
			{
				/* Set weapon to musket. */
				currentWeapon = 0;
				playerScript.SwitchGun("musket");	
				
				/* Inform player script that musket is equipped. */
				playerScript.ChangeWeaponIcons(playerScript.GetCurrentGun(), PlayerStatus.gunTypes.Musket);	
				
				// currentWeapon only ever holds 0, 1 or 2, so no default case is needed.
				break;
			}
			}
		}
	}
}
