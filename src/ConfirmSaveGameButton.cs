/*
 * On click, saves the game, marks the linked save button's text active and closes the popup.
 * ExitIfNeeded pauses and loads the main menu only if that button reports a click.
 */
using UnityEngine;

public class ConfirmSaveGameButton : MonoBehaviour {
	
	public SaveGameButton button;
	
	void OnClick(){
		NewGameManager.instance.SaveGameState();
		if(button){
			button.SetTextActive(true);
		}
		MessagePopup.instance.CloseMessage();
	}
	
	public void ExitIfNeeded() {
		if(button && button.GetClicked()){
			button.SetTextActive(true);
       		NewGameManager.instance.pauseGame();
       		Application.LoadLevel("MainMenu");
		}
	}
}
