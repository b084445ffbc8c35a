using UnityEngine;

/// <summary>
/// Swaps the logo to a per-language atlas and sprite; English and unlisted languages keep the
/// inspector sprite.
/// </summary>
public class LocalizeLogo : MonoBehaviour {
	
	/* Sprite for this object. */
	private UISprite sprite;
	
	/********/
	/* Start*/
	/********/
	/* Function called before first frame. */
	void Start () {
	
		/* Get current language. */
		string currentLanguage = Localization.instance.currentLanguage;
		
		/* If the langauge is not English, swap images. */
		if (currentLanguage != "English")
		{
			/* Get pointers. */
			sprite = gameObject.GetComponent<UISprite>();
			
			switch(currentLanguage)
			{
			case "French" :
			{
				/* Load new atlas. */
				GameObject atlas = (GameObject) Resources.Load("Atlas/Logo_French", typeof(GameObject));
				sprite.atlas = atlas.GetComponent<UIAtlas>();	
				
				/* Set sprite value. */
				sprite.spriteName = "GOML_Logo_FR";
				break;
			}
			case "Spanish" :
			{
				/* Load new atlas. */
				GameObject atlas = (GameObject) Resources.Load("Atlas/Logo_Spanish", typeof(GameObject));
				sprite.atlas = atlas.GetComponent<UIAtlas>();	
				
				/* Set sprite value. */
				sprite.spriteName = "GOML_Logo_ES";
				break;
			}
			case "Italian" :
			{
				/* Load new atlas. */
				GameObject atlas = (GameObject) Resources.Load("Atlas/Logo_Italian", typeof(GameObject));
				sprite.atlas = atlas.GetComponent<UIAtlas>();	
				
				/* Set sprite value. */
				sprite.spriteName = "GOML_Logo_IT";
				break;
			}
			case "German" :
			{
				/* Load new atlas. */
				GameObject atlas = (GameObject) Resources.Load("Atlas/Logo_German", typeof(GameObject));
				sprite.atlas = atlas.GetComponent<UIAtlas>();	
				
				/* Set sprite value. */
				sprite.spriteName = "GOML_Logo_DE";
				break;
			}
			case "Danish" :
			{
				/* Load new atlas. */
				GameObject atlas = (GameObject) Resources.Load("Atlas/Logo_Danish", typeof(GameObject));
				sprite.atlas = atlas.GetComponent<UIAtlas>();	
				
				/* Set sprite value. */
				sprite.spriteName = "GOML_Logo_DK";
				break;
			}
			case "Finnish" :
			{
				/* Load new atlas. */
				GameObject atlas = (GameObject) Resources.Load("Atlas/Logo_Finnish", typeof(GameObject));
				sprite.atlas = atlas.GetComponent<UIAtlas>();	
				
				/* Set sprite value. */
				sprite.spriteName = "GOML_Logo_FI";
				break;
			}
			case "Norwegian" :
			{
				/* Load new atlas. */
				GameObject atlas = (GameObject) Resources.Load("Atlas/Logo_Norwegian", typeof(GameObject));
				sprite.atlas = atlas.GetComponent<UIAtlas>();	
				
				/* Set sprite value. */
				sprite.spriteName = "GOML_Logo_NO";
				break;
			}
			case "Polish" :
			{
				/* Load new atlas. */
				GameObject atlas = (GameObject) Resources.Load("Atlas/Logo_Polish", typeof(GameObject));
				sprite.atlas = atlas.GetComponent<UIAtlas>();	
				
				/* Set sprite value. */
				sprite.spriteName = "GOML_Logo_PL";
				break;
			}
			case "Russian" :
			{
				/* Load new atlas. */
				GameObject atlas = (GameObject) Resources.Load("Atlas/Logo_Russian", typeof(GameObject));
				sprite.atlas = atlas.GetComponent<UIAtlas>();	
				
				/* Set sprite value. */
				sprite.spriteName = "GOML_Logo_RU";
				break;
			}
			case "Turkish" :
			{
				/* Load new atlas. */
				GameObject atlas = (GameObject) Resources.Load("Atlas/Logo_Turkish", typeof(GameObject));
				sprite.atlas = atlas.GetComponent<UIAtlas>();	
				
				/* Set sprite value. */
				sprite.spriteName = "GOML_Logo_TR";
				break;
			}
			case "Japanese" :
			{
				/* Load new atlas. */
				GameObject atlas = (GameObject) Resources.Load("Atlas/Logo_Japanese", typeof(GameObject));
				sprite.atlas = atlas.GetComponent<UIAtlas>();	
				
				/* Set sprite value. */
				sprite.spriteName = "GOML_Logo_JP";
				break;
			}
			case "Korean" :
			{
				/* Load new atlas. */
				GameObject atlas = (GameObject) Resources.Load("Atlas/Logo_Korean", typeof(GameObject));
				sprite.atlas = atlas.GetComponent<UIAtlas>();	
				
				/* Set sprite value. */
				sprite.spriteName = "GOML_Logo_KR";
				break;
			}
			case "Simplified Chinese" :
			{
				/* Load new atlas. */
				GameObject atlas = (GameObject) Resources.Load("Atlas/Logo_Chinese_Simplified", typeof(GameObject));
				sprite.atlas = atlas.GetComponent<UIAtlas>();	
				
				/* Set sprite value. */
				sprite.spriteName = "GOML_Logo_CN_Simplified";
				break;
			}
			case "Traditional Chinese" :
			{
				/* Load new atlas. */
				GameObject atlas = (GameObject) Resources.Load("Atlas/Logo_Chinese_Traditional", typeof(GameObject));
				sprite.atlas = atlas.GetComponent<UIAtlas>();	
				
				/* Set sprite value. */
				sprite.spriteName = "GOML_Logo_CN_Traditional";
				break;
			}
			default :
			{
				// Languages not listed fall through with the sprite unchanged.
				break;
			}
			}
		}

	}
    

}
