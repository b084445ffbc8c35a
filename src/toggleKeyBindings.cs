/*
 * Key-binding version of toggle: it always puts the camera at one fixed position and turns off the
 * key-binding input check before showing the selected group. When index 0 is shown, one of two
 * extra groups is shown based on the current setting name of another toggle button. OnClick and
 * nextObject are inherited and reach this method through the virtual call.
 */
using UnityEngine;

public class toggleKeyBindings : toggleGameObjects
{
	/// <summary>
	/// Read through GetCurrentSettingName; its name decides which extra group is shown.
	/// </summary>
	public toggleGameObjects otherToggleButton;
	/// <summary>
	/// Needs at least two entries: entry 0 goes with "Credits" and entry 1 goes with "Options".
	/// </summary>
	public ObjectLabelSet[] toggleBasedOnOtherButton;
	
	public override void toggle(int switchTo)
	{
		if ( viewCamera )
		{
			viewCamera.currentMomentum = Vector2.zero;
			SpringPosition springPosition = viewCamera.gameObject.GetComponent<SpringPosition>();
			if ( springPosition != null )
				springPosition.enabled = false;
			
			// Unlike the base, the position does not depend on the scene or the button name.
			viewCamera.gameObject.transform.localPosition = new Vector3( 
				-220,
				1063,
				viewCamera.transform.localPosition.z );
		}
		if ( KeyBindingsManager.instance )
			KeyBindingsManager.instance.DisableInputCheck();
	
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
			
		for ( int i = 0; i < highlights.Length; i++ )
		{
			if ( highlights[ i ] )
				highlights[ i ].SetActive( false );
		}
		
		label.text = Localization.instance.Get( objects[ switchTo ].name );
		// Set before the check below, so the zero test sees the new index.
		currentObject = switchTo;
		// At index 0, "Credits" shows entry 0 and hides entry 1; "Options" does the reverse and
		// activates the camera; any other name leaves both unchanged. At any other index, or with
		// no other button, both are hidden.
		if ( currentObject == 0 && otherToggleButton )
		{
			if ( otherToggleButton.GetCurrentSettingName() == "Credits" )
			{
				for ( int j = 0; j < toggleBasedOnOtherButton[ 0 ].gameObjectSet.Length; j++ )
					toggleBasedOnOtherButton[ 0 ].gameObjectSet[ j ].SetActive( true );
				
				for ( int j = 0; j < toggleBasedOnOtherButton[ 1 ].gameObjectSet.Length; j++ )
					toggleBasedOnOtherButton[ 1 ].gameObjectSet[ j ].SetActive( false );
			}
			else if ( otherToggleButton.GetCurrentSettingName() == "Options" )
			{
				for ( int j = 0; j < toggleBasedOnOtherButton[ 0 ].gameObjectSet.Length; j++ )
					toggleBasedOnOtherButton[ 0 ].gameObjectSet[ j ].SetActive( false );
				
				for ( int j = 0; j < toggleBasedOnOtherButton[ 1 ].gameObjectSet.Length; j++ )
					toggleBasedOnOtherButton[ 1 ].gameObjectSet[ j ].SetActive( true );
				if ( viewCamera )
					viewCamera.gameObject.SetActive( true );
			}
		}
		else
		{
			for ( int j = 0; j < toggleBasedOnOtherButton[ 0 ].gameObjectSet.Length; j++ )
				toggleBasedOnOtherButton[ 0 ].gameObjectSet[ j ].SetActive( false );
			
			for ( int j = 0; j < toggleBasedOnOtherButton[ 1 ].gameObjectSet.Length; j++ )
				toggleBasedOnOtherButton[ 1 ].gameObjectSet[ j ].SetActive( false );
		}
		
		// Same weapon-showing rule as the base: only index 1 turns it off.
		if ( ShedTutorialManager.instance != null )
		{
			if ( switchTo == 1 )
				ShedTutorialManager.instance.SetShowingWeapons(false);
			else
				ShedTutorialManager.instance.SetShowingWeapons(true);
		}
	}
}
