// Stand-in for Prime31's Facebook plugin (Android): FacebookManager, the plugin's events.
using System;

namespace Prime31
{
	/// <summary>
	/// Internal raisers invoke these events directly; an event with no handler is skipped.
	/// </summary>
	public static class FacebookManager
	{
		public static event Action preLoginSucceededEvent;
		public static event Action<string> loginFailedEvent;
		public static event Action reauthorizationSucceededEvent;
		public static event Action<string> reauthorizationFailedEvent;
		public static event Action<string> dialogCompletedWithUrlEvent;

		internal static void PreLoginSucceeded() { preLoginSucceededEvent?.Invoke(); }
		internal static void LoginFailed(string error) { loginFailedEvent?.Invoke(error); }
		internal static void ReauthorizationSucceeded() { reauthorizationSucceededEvent?.Invoke(); }
		internal static void ReauthorizationFailed(string error) { reauthorizationFailedEvent?.Invoke(error); }
		internal static void DialogCompletedWithUrl(string url) { dialogCompletedWithUrlEvent?.Invoke(url); }
	}
}
