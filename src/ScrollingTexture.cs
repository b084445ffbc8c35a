/*
 * Moves the main texture's offset each frame by Scroll per second, adding to the running offset.
 */
using UnityEngine;

public class ScrollingTexture : MonoBehaviour {
	
	public Vector2 Scroll = new Vector2(0,0);
	private Vector2 Offset = new Vector2(0,0);
	
	void Update(){
		Offset += Scroll*Time.deltaTime;
		renderer.material.SetTextureOffset("_MainTex", Offset);
	}
	
}
