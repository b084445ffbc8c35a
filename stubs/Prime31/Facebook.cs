// Stands in for Prime31's Facebook plugin for Android (FacebookAndroid, Facebook.instance.postMessage,
// P31Error, FacebookSessionDefaultAudience). Login and reauthorisation succeed, and a post is printed;
// the answers come on the next frame through FacebookManager's events and the post's completion handler.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public enum FacebookSessionDefaultAudience
	{
		Friends
	}

	public class P31Error
	{
	}

	public static class FacebookAndroid
	{
		public static void loginWithReadPermissions(string[] permissions)
		{
			FacebookManager.SessionOpened();
		}

		public static void reauthorizeWithPublishPermissions(string[] permissions, FacebookSessionDefaultAudience defaultAudience)
		{
			FacebookManager.Reauthorized();
		}
	}

	public class Facebook
	{
		public static readonly Facebook instance = new Facebook();

		public void postMessage(string message, Action<string, object> completionHandler)
		{
			Debug.Log("Facebook post: " + message);
			object result = new Dictionary<string, object> { { "id", "1" } };
			AbstractManager.Get<FacebookManager>().Post(() => completionHandler(null, result));
		}
	}
}
