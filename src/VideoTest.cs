/*
 * Draws a GUI button showing the label text every frame; pressing it runs no code.
 */
using UnityEngine;

public class VideoTest : MonoBehaviour {
	string label = "Play Video";
	
	public void Awake(){
	}
	
	public void OnGUI(){
		if(GUI.Button(new Rect(20,200,200,200),label)){
		}
	}
}
