// Stand-in for Prime31's Facebook plugin: Facebook (graph requests, answered on the next frame) and the Texture isBogus check; no network is reached.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Prime31
{
	public class Facebook
	{
		public static readonly Facebook instance = new Facebook();

		/// <summary>For tests: the account's session token a login opens. Null (the default): no account, so a login fails.</summary>
		public static string session;

		/// <summary>For tests: the graph, as JSON text by request path (e.g. "me/?fields=picture,name,score,friends").</summary>
		public static readonly Dictionary<string, string> graph = new Dictionary<string, string>();

		internal static int posts;

		/// <summary>The open session's token (null: none).</summary>
		public string accessToken;

		/// <summary>An app token is the app id and secret joined by "|".</summary>
		public void getAppAccessToken(string appId, string appSecret, Action<string> completionHandler)
		{
			completionHandler(appId + "|" + appSecret);
		}

		/// <summary>Answers the graph path from Facebook.graph, decoded to Dictionary/List/values as the plugin does;
		/// an error without a session or for a path the graph does not hold. The answer comes on the next frame, as
		/// the plugin's request does.</summary>
		public void get(string graphPath, Dictionary<string, object> parameters, Action<string, object> completionHandler)
		{
			Debug.Log("Facebook: GET " + graphPath);
			string json;
			if (string.IsNullOrEmpty(accessToken))
			{
				GraphRequests.Later(() => completionHandler("no Facebook session", null));
			}
			else if (!graph.TryGetValue(graphPath, out json))
			{
				GraphRequests.Later(() => completionHandler("no graph node for " + graphPath, null));
			}
			else
			{
				object result = Decode(JToken.Parse(json));
				GraphRequests.Later(() => completionHandler(null, result));
			}
		}

		static object Decode(JToken token)
		{
			if (token is JObject o) return o.Properties().ToDictionary(p => p.Name, p => Decode(p.Value));
			if (token is JArray a) return a.Select(Decode).ToList();
			return ((JValue)token).Value;
		}
	}

	/// <summary>The hidden object that delivers the graph answers on the next frame.</summary>
	public class GraphRequests : MonoBehaviour
	{
		static GraphRequests runner;
		readonly List<Action> answers = new List<Action>();

		public static void Later(Action answer)
		{
			if (runner == null)
			{
				runner = new GameObject("FacebookGraph").AddComponent<GraphRequests>();
				DontDestroyOnLoad(runner.gameObject);
			}
			runner.answers.Add(answer);
		}

		void Update()
		{
			List<Action> due = new List<Action>(answers);
			answers.Clear();
			foreach (Action answer in due)
			{
				answer();
			}
		}
	}

	public static class TextureExtensions
	{
		/// <summary>True for no texture, or the placeholder WWW gives when no image came (named "bogus").</summary>
		public static bool isBogus(this Texture texture)
		{
			return texture == null || texture.name == "bogus";
		}
	}
}
