using System;
using System.Collections;

namespace ObveZa.MonoBehaviour.WWW.Json
{
	/// <summary>
	/// Makes the form posts to the game server. The setting GAME_SERVER_URL (for example
	/// http://127.0.0.1:8080) replaces the scheme, host and port of every address; without it no
	/// request leaves the game and the operation fails.
	/// </summary>
	public class JsonManager : UnityEngine.MonoBehaviour
	{
		public const string ServerSetting = "GAME_SERVER_URL";

		/// <summary>
		/// The hidden object that drives the requests; made again after a reset destroyed it.
		/// </summary>
		static JsonManager runner;

		public static JsonOperation Create(string url, Action success, Action failure, string[] keyValues)
		{
			return new JsonOperation(url, success, failure, keyValues);
		}

		public static JsonOperation Create(string url, string[] keyValues)
		{
			return new JsonOperation(url, null, null, keyValues);
		}

		/// <summary>
		/// "https://host:port/path" becomes the setting plus "/path"; null when the setting is missing.
		/// </summary>
		public static string Address(string url)
		{
			string server = Environment.GetEnvironmentVariable(ServerSetting);
			if (string.IsNullOrEmpty(server))
			{
				return null;
			}
			return server.TrimEnd('/') + url.Substring(url.IndexOf('/', url.IndexOf("://") + 3));
		}

		public static void Run(IEnumerator routine)
		{
			if (runner == null)
			{
				runner = new UnityEngine.GameObject("JsonManager").AddComponent<JsonManager>();
				DontDestroyOnLoad(runner.gameObject);
			}
			runner.StartCoroutine(routine);
		}
	}
}
