// Stands in for Prime31's Twitter plugin for Android (TwitterAndroid and the TwitterManager events).
// Login succeeds and a status update is printed; the answers come through the events on the next frame.
using System;
using Prime31;
using UnityEngine;

public static class TwitterAndroid
{
	public static void init(string consumerKey, string consumerSecret)
	{
	}

	public static void showLoginDialog()
	{
		TwitterManager.LoggedIn("Player");
	}

	public static void postStatusUpdate(string status)
	{
		Debug.Log("Twitter post: " + status);
		TwitterManager.RequestFinished(status);
	}
}

public class TwitterManager : AbstractManager
{
	public static event Action<string> loginSucceededEvent;
	public static event Action<string> loginFailedEvent;
	public static event Action<object> requestDidFinishEvent;
	public static event Action<string> requestDidFailEvent;

	internal static void LoggedIn(string username)
	{
		Get<TwitterManager>().Post(() => loginSucceededEvent?.Invoke(username));
	}

	internal static void RequestFinished(object result)
	{
		Get<TwitterManager>().Post(() => requestDidFinishEvent?.Invoke(result));
	}
}
