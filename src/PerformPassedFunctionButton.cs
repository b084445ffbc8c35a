using UnityEngine;
using System;

/// <summary>
/// Button that plays the click sound, when a MusicManager exists, and then runs the Action given to
/// SetAction; SetAction must be called before the first click.
/// </summary>
public class PerformPassedFunctionButton : MonoBehaviour 
{
	Action action;
	void OnClick()
	{
		if(MusicManager.instance)
		{
			MusicManager.instance.PlayButtonClip ();
		}
		action();
	}
	public void SetAction(Action setTo)
	{
		action = setTo;
	}
}
