/*
 * Shows banner text on a TextMesh. playSlamText makes the renderer visible, sets the localized
 * text or the raw text when lookup is empty, and replays the default Animation clip. playSlamText
 * needs Start to have run first, because textMesh is assigned there.
 */
using UnityEngine;

public class slamText : MonoBehaviour {
	public string text = "This is a test";
	TextMesh textMesh;
	
	// Use this for initialization
	void Start () {
		textMesh = (TextMesh)GetComponent("TextMesh");
		textMesh.text = text;
	}
	
	public void playSlamText(string Text){
		renderer.enabled = true;
		if(string.IsNullOrEmpty(Localization.instance.Get(Text))){
			textMesh.text = Text;
		}else{
			textMesh.text = Localization.instance.Get(Text);
		}
	    animation.Play (animation.clip.name);
	}
}
