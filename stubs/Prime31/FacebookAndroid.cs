// Stand-in for Prime31's Facebook plugin (Android): FacebookAndroid, the login, permissions and dialogs.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Prime31
{
	public enum FacebookSessionDefaultAudience
	{
		Friends,
	}

	/// <summary>No Facebook account is on this device unless a test sets Facebook.session: a login then fails
	/// with a reason. The answers come at once (the plugin's events are raised inside the call).</summary>
	public static class FacebookAndroid
	{
		public static void init()
		{
			Debug.Log("Facebook: init");
		}

		/// <summary>True while a session is open (after a login, or a test's Facebook.instance.accessToken).</summary>
		public static bool isSessionValid()
		{
			return !string.IsNullOrEmpty(Facebook.instance.accessToken);
		}

		/// <summary>Opens Facebook.session, or fails with a reason when there is none.</summary>
		public static void loginWithReadPermissions(string[] permissions)
		{
			Debug.Log("Facebook: login (" + string.Join(",", permissions) + ")");
			if (string.IsNullOrEmpty(Facebook.session))
			{
				FacebookManager.LoginFailed("no Facebook account on this device");
				return;
			}
			Facebook.instance.accessToken = Facebook.session;
			FacebookManager.PreLoginSucceeded();
		}

		public static void reauthorizeWithReadPermissions(string[] permissions)
		{
			Reauthorize(permissions);
		}

		public static void reauthorizeWithPublishPermissions(string[] permissions, FacebookSessionDefaultAudience defaultAudience)
		{
			Reauthorize(permissions);
		}

		static void Reauthorize(string[] permissions)
		{
			Debug.Log("Facebook: reauthorize (" + string.Join(",", permissions) + ")");
			if (isSessionValid())
			{
				FacebookManager.ReauthorizationSucceeded();
			}
			else
			{
				FacebookManager.ReauthorizationFailed("no Facebook session");
			}
		}

		public static void logout()
		{
			Debug.Log("Facebook: logout");
			Facebook.instance.accessToken = null;
		}

		/// <summary>With a session the dialog completes with a post's url; without one it closes with nothing posted (an empty url).</summary>
		public static void showDialog(string dialogType, Dictionary<string, string> parameters)
		{
			Debug.Log("Facebook: dialog " + dialogType + " " + string.Join(" ", parameters.Select(p => p.Key + "=" + p.Value)));
			FacebookManager.DialogCompletedWithUrl(isSessionValid() ? "fbconnect://success?post_id=" + ++Facebook.posts : string.Empty);
		}
	}
}
