/*
 * Pressing F switches between fullscreen and windowed mode.
 */
using UnityEngine;

public class ToggleFullscreen : MonoBehaviour {
	
	void Update(){
		if(Input.GetKeyDown(KeyCode.F)){
			Screen.fullScreen = !Screen.fullScreen;
		}
	}
	
}
