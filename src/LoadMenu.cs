/*
 * At start, raises the menu atlas render queue by one and sets either fullscreen or a 1280 by 720
 * window. It loads MainMenu on click.
 */
using UnityEngine;

public class LoadMenu : MonoBehaviour
{
	public Material menuAtlas;
	public bool fullscreen;
	
	private bool movieStarted;
	
	void Start()
	{
		menuAtlas.renderQueue++;
		
		if(fullscreen)
		{
			Screen.fullScreen = true;
		}
		else
		{
			Screen.fullScreen = false;
			Screen.SetResolution(1280, 720, false);
		}
	}
	
	
	
	
	void Update()
	{

	}
	
	void OnDestroy()
	{
		menuAtlas = null;
	}
	
	void OnClick()
	{
		Application.LoadLevel("MainMenu");
	}
}
