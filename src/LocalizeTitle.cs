using UnityEngine;

/// <summary>
/// One inspector entry per language naming its title sprite and optional scale.
/// </summary>
[System.Serializable]
public class TitleLocalization
{
    public string languageName;
    public string imageName;
    public float xSize;
    public float ySize;
}
/// <summary>
/// Picks the title sprite matching the current language from the titles list.
/// </summary>
public class LocalizeTitle : MonoBehaviour {
	
	/* Second atlas that we need for asian languages. */
	public UIAtlas secondAtlas;
	
	/* Values for each language type. */
	public TitleLocalization[] titles;
	
	/* Sprite for this object. */
	private UISprite sprite;
	
	/* Start is called once before the first frame of game runs. */
	void Start () {
	
		/* Get pointer to sprite component. */
		sprite = gameObject.GetComponent<UISprite>();
		
		string currentLanguage = Localization.instance.currentLanguage;
		for (int pass = 0; pass < titles.Length; ++pass)
		{
			/* If this is the title for our language, change the text. */
			if (titles[pass].languageName == currentLanguage)
			{
				// These four languages take their sprites from secondAtlas, so their image names
				// must exist there.
				if (currentLanguage == "Japanese" || currentLanguage == "Korean" || currentLanguage == "Simplified Chinese" || currentLanguage == "Traditional Chinese")
				{
					sprite.atlas = secondAtlas;	
				}
				
				/* Set desired image. */ 
				sprite.spriteName = titles[pass].imageName;
				
                // A zero or negative xSize keeps the existing scale; ySize is only used when xSize
                // is set.
                if (titles[pass].xSize > 0.0f)
                {
					/* Set image size to slightly better match X and Y bounds. */
					transform.localScale = new Vector3(titles[pass].xSize, titles[pass].ySize, transform.localScale.z);
                }
			}
		}
	}
}
