using UnityEngine;

/// <summary>
/// Resolves the repair panel's choice after game over, or at the tutorial's LastStand stage. With
/// performRepairs set, the button repairs. Once redirect is set, which
/// RepairPanelStatus.ChangeButtonLabel does, it first requires enough gold and charges the repair
/// cost. Without performRepairs, it ends any active Infuriate and Cane Time power-ups and calls
/// TrueGameOver. Each path that acts sets the gesture mask to -1 before handing control to the game
/// manager.
/// </summary>
public class RepairButtonClick : MonoBehaviour 
{
	public bool performRepairs;
	public AudioClip clickClip;
	bool redirect;
	public GameObject FingerGestureControler;
	TBPlayerInputManager gesturesScript;
	void OnClick()
	{
		if ((NewGameManager.instance.GetCurrentState () == NewGameManager.gameState.GameOver) || (NewGameManager.instance.InTutorial() && NewGameManager.instance.GetCurrentTutorialStage() == NewGameManager.tutorialStage.LastStand))
		{

			if(MusicManager.instance)
			{
				MusicManager.instance.PlayButtonClip ();
			}
			if(performRepairs)
			{
				if(redirect)
				{
					// The LastStand tutorial stage bypasses the gold check; for example, outside
					// the tutorial with 40 gold and a cost of 50, the click only plays the sound.
					if(NewGameManager.instance.GetGoldAvailableForRepair() >= NewGameManager.instance.GetRepairCost() || (NewGameManager.instance.InTutorial() && NewGameManager.instance.GetCurrentTutorialStage() == NewGameManager.tutorialStage.LastStand))
					{
						// In the LastStand tutorial stage the repair is free and is not counted in
						// sessionRepairs.
						if(!NewGameManager.instance.InTutorial() || NewGameManager.instance.GetCurrentTutorialStage() != NewGameManager.tutorialStage.LastStand)
						{
							NewGameManager.instance.SpendGold(NewGameManager.instance.GetRepairCost());
							NewGameManager.instance.sessionRepairs++;
						}
						if(!gesturesScript)
						{
							gesturesScript = FingerGestureControler.GetComponent<TBPlayerInputManager>();
						}
						gesturesScript.ignoreLayers = -1;
						NewGameManager.instance.PerformRepairs();
						// The achievement is registered only on device builds, never in the Unity
						// editor.
						if(AndroidAchievements.instance && Application.platform != RuntimePlatform.OSXEditor && Application.platform != RuntimePlatform.WindowsEditor)
						{
							AndroidAchievements.instance.RegisterAchievementIfNotComplete ("ACHIEVEMENT_ID_PLACEHOLDER", 0);
						}
					}
				}
				else
				{
					// Without redirect the repair goes ahead with no gold check and no charge.
					if(!gesturesScript)
					{
						gesturesScript = FingerGestureControler.GetComponent<TBPlayerInputManager>();
					}
					gesturesScript.ignoreLayers = -1;
					NewGameManager.instance.PerformRepairs();
				}
			}
			else
			{
				if(NewGameManager.instance.IsInfuriateActive())
				{
					// The power-up is located by its clone name; if either the object or its
					// component is missing, that power-up is skipped.
					GameObject infuriateObject = GameObject.Find ("Consumable Infuriate(Clone)");
					NewInfuriate infuriate = null;
					if(infuriateObject != null)
					{
						infuriate = infuriateObject.GetComponent<NewInfuriate>();
					}
					if(infuriate != null)
					{
						infuriate.EndPowerUp();
					}
				}
				if(NewGameManager.instance.IsCaneTimeActive())
				{
					GameObject caneObject = GameObject.Find ("Consumable Cane Time(Clone)");
					CaneTime cane = null;
					if(caneObject != null)
					{
						cane = caneObject.GetComponent<CaneTime>();
					}
					if(cane != null)
					{
						cane.EndPowerUp();
					}
				}
				if(!gesturesScript)
				{
					gesturesScript = FingerGestureControler.GetComponent<TBPlayerInputManager>();
				}
				gesturesScript.ignoreLayers = -1;
				NewGameManager.instance.TrueGameOver();
			}
		}
	}

	void OnDestroy()
	{
		clickClip = null;
	}
	public void SetRedirect(bool setTo)
	{
		redirect = setTo;
	}
}
