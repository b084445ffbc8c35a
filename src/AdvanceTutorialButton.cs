/*
 * On click, advances the tutorial only at the Score, Orbs or GameOver stages, and each time tells
 * the input manager to ignore input.
 */
using UnityEngine;

public class AdvanceTutorialButton : MonoBehaviour {
	
	public TBPlayerInputManager inputManager;
	
	public void OnClick(){
		NewGameManager.tutorialStage stage = NewGameManager.instance.GetCurrentTutorialStage();
		if(stage == NewGameManager.tutorialStage.Score || stage == NewGameManager.tutorialStage.Orbs || stage == NewGameManager.tutorialStage.GameOver) {
			NewGameManager.instance.BlindlyAdvanceTutorialStage();
			inputManager.SetIgnore();
		}
		
	}
	
	void OnDestroy(){
		inputManager = null;
		
	}

}
