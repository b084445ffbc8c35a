/*
 * Cycles through groups of scene objects, activating only the selected group and updating a label
 * or icon to match. A click goes through OnClick, which either advances through nextObject or
 * shows a message popup; nextObject wraps the index and calls the virtual toggle. Before switching
 * groups, toggle stops the draggable camera, moves it to fixed positions chosen by scene, button
 * name and a tutorial pref, and then sets scrollbar limits. currentObject is the state shared by
 * OnClick, toggle, GetCurrentSettingName and the subclass.
 */
using UnityEngine;

public class toggleGameObjects : MonoBehaviour 
{
	/// <summary>
	/// Each entry's name is used as a localization key outside Options, as a sprite name in
	/// Options, and is matched against "GetOrbs" and "BuyItems" to pick camera and scroll limits.
	/// </summary>
	public ObjectLabelSet[] objects;
	public UIDraggableCamera viewCamera;
	public float cameraPosition;
	public GameObject[] highlights;
	public GameObject[] tutorialPanels;
	public AudioClip clickClip;
	public UISlicedSprite icon;
	public OptionsScrollbar scrollbar;
	public UIRoot root;
	
	/// <summary>
	/// Awake does not call toggle, so the groups keep their scene state until the first toggle.
	/// </summary>
	protected int currentObject = 0;
	protected UILabel label;
	
	void Awake()
	{
		// Only the first child UILabel is taken; toggle writes to it outside the Options scene.
		label = GetComponentInChildren<UILabel>();
	}
	
	void OnDestroy()
	{
		clickClip = null;
	}
	
	public virtual void toggle(int switchTo)
	{
		if ( viewCamera )
		{
			// Clearing momentum and disabling the SpringPosition keep drag and spring motion from
			// moving the camera after it is placed below.
			viewCamera.currentMomentum = Vector2.zero;
			SpringPosition springPosition = viewCamera.gameObject.GetComponent<SpringPosition>();
			if ( springPosition != null )
				springPosition.enabled = false;
			
			if ( Application.loadedLevelName == "Options" )
			{
				// The manualHeight check of 814 is tested before the button names, so it wins over
				// both of them.
				if ( root && root.manualHeight == 814 )
					viewCamera.gameObject.transform.localPosition = new Vector3( 
						-637, 
						1067,
						viewCamera.transform.localPosition.z );
				else if ( gameObject.name == "Credits Button" )
					viewCamera.gameObject.transform.localPosition = new Vector3( 
						-220, 
						905.3558f, 
						viewCamera.transform.localPosition.z );
				else if ( gameObject.name == "Key Button" )
					viewCamera.gameObject.transform.localPosition = new Vector3( 
						-220,
						1060,
						viewCamera.transform.localPosition.z );
			}
			else
			{
				// The tutorial branch applies when the key is absent or its value is positive;
				// there, index 1 gets -890 before the name checks, so an entry at index 1 named
				// "GetOrbs" still gets -890.
				if ( !PlayerPrefs.HasKey("TutorialShed2") || (PlayerPrefs.GetInt("TutorialShed2") > 0) )
				{
					if ( switchTo == 1 )
					{
						viewCamera.gameObject.transform.localPosition = new Vector3( 
							-890, 
							viewCamera.transform.localPosition.y, 
							viewCamera.transform.localPosition.z );
						scrollbar.SetHighestPoint( -890 );
					}
					else if ( objects[ switchTo ].name == "GetOrbs" )
					{
						viewCamera.gameObject.transform.localPosition = new Vector3( 
							-583, 
							viewCamera.transform.localPosition.y, 
							viewCamera.transform.localPosition.z );
						scrollbar.SetHighestPoint( -583 );
					}
					else if ( objects[ switchTo ].name == "BuyItems" )
					{
						viewCamera.gameObject.transform.localPosition = new Vector3( 
							-579, 
							viewCamera.transform.localPosition.y, 
							viewCamera.transform.localPosition.z );
						scrollbar.SetHighestPoint( -579 );
					}
				}
				else
				{
					if ( objects[ switchTo ].name == "GetOrbs" )
					{
						viewCamera.gameObject.transform.localPosition = new Vector3( 
							-583, 
							viewCamera.transform.localPosition.y, 
							viewCamera.transform.localPosition.z );
						scrollbar.SetHighestPoint( -583 );
					}
					else if ( objects[ switchTo ].name == "BuyItems" )
					{
						viewCamera.gameObject.transform.localPosition = new Vector3( 
							-579, 
							viewCamera.transform.localPosition.y, 
							viewCamera.transform.localPosition.z );
						scrollbar.SetHighestPoint( -579 );
					}
				}
			}
		}
	
		// switchTo must be a valid index, because objects[switchTo] is read below; the chosen
		// group is activated and every other group is deactivated.
		for ( int i = 0; i < objects.Length; i++ )
		{
			if ( i == switchTo )
			{
				for ( int j = 0; j < objects[ i ].gameObjectSet.Length; j++ )
					objects[ i ].gameObjectSet[ j ].SetActive( true );
			}
			else
			{
				for ( int j = 0; j < objects[ i ].gameObjectSet.Length; j++ )
					objects[ i ].gameObjectSet[ j ].SetActive( false );
			}
		}
		
		// Highlights are only hidden here, never shown; null entries are skipped.
		for ( int i = 0; i < highlights.Length; i++ )
		{
			if ( highlights[ i ] )
				highlights[ i ].SetActive( false );
		}

		if ( Application.loadedLevelName != "Options" )
		{
			label.text = Localization.instance.Get( objects[ switchTo ].name );
			if ( viewCamera )
			{
				if ( objects[ switchTo ].name == "GetOrbs" )
					scrollbar.SetLowestPoint( 1189f );
				else if ( objects[ switchTo ].name == "BuyItems" )
					scrollbar.SetLowestPoint( -67f );
			}
			// Only "GetOrbs" and "BuyItems" set a new lowest point, so other names keep the
			// previous limit when Reset is called.
			scrollbar.Reset();
		}
		else
		{
			icon.spriteName = objects[ switchTo ].name;
			if ( viewCamera )
			{
				if ( gameObject.name == "Credits Button" )
				{
					// The Credits lowest point depends only on whether an "ID" pref exists.
					if ( PlayerPrefs.HasKey("ID") )
						scrollbar.SetLowestPoint( -635.4078f );
					else
						scrollbar.SetLowestPoint( -475.4126f );
				}
				else if ( gameObject.name == "Key Button" )
					scrollbar.SetLowestPoint( 919f );
			}
		}
		currentObject = switchTo;
		
		// Index 1 turns weapon showing off; any other index turns it on.
		if ( ShedTutorialManager.instance != null )
		{
			if ( switchTo == 1 )
				ShedTutorialManager.instance.SetShowingWeapons(false);
			else
				ShedTutorialManager.instance.SetShowingWeapons(true);
		}
	}
	
	public void nextObject()
	{
		// Wraps to the start, for example with 3 objects the index goes 2 to 3 and then resets to
		// 0.
		currentObject++;
		if ( currentObject >= objects.Length )
			currentObject = 0;
		
		toggle( currentObject );
	}
	
	void OnClick()
	{
		if ( MusicManager.instance )
			MusicManager.instance.PlayButtonClip();
		
		// Options always advances; Store advances only at index 1 or when purchasing is possible;
		// any other scene falls through to the popups.
		if ( Application.loadedLevelName == "Options" || (Application.loadedLevelName == "Store" && (currentObject == 1 || AndroidInAppBillingInitialize.instance.GetCanPurchase()) ) )
		{
			// In the Store at index 0 with no network, the selection stays put and an error is
			// shown instead.
			if ( Application.loadedLevelName == "Store" && currentObject == 0 && Application.internetReachability == NetworkReachability.NotReachable )
			{
				MessagePopup.instance.CloseMessage();
				MessagePopup.instance.OpenMessage( Localization.instance.Get("Error") + " " + Localization.instance.Get("NoInternet"), 0.5f );
			}
			else
			{
				nextObject();
				if ( ShedTutorialManager.instance != null )
				{
					// The tutorial stage moves forward once for each successful advance.
					ShedTutorialManager.instance.IncrementTutorialStage();
				}
				if ( AndroidAchievements.instance && Application.loadedLevelName == "Options" && gameObject.name == "Credits Button" )
					AndroidAchievements.instance.RegisterAchievementIfNotComplete( "YOUR_CREDITS_ACHIEVEMENT_ID", 0 );
			}
		}
		else if ( Application.internetReachability == NetworkReachability.NotReachable )
		{
			MessagePopup.instance.CloseMessage();
			MessagePopup.instance.OpenMessage( Localization.instance.Get("Error") + " " + Localization.instance.Get("NoInternet"), 0.5f );
		}
		else
		{
			MessagePopup.instance.CloseMessage();
			MessagePopup.instance.OpenMessage( Localization.instance.Get("AndroidOrbs"), 0.5f );
		}
	}
	
	public string GetCurrentSettingName()
	{
		return objects[ currentObject ].name;
	}
}

[System.Serializable]
public class ObjectLabelSet
{
	public string name;
	public GameObject[] gameObjectSet;
}
