/*
 * Carries one form post from creation to its answer: Start marks it Loading and hands Post to
 * JsonManager's shared coroutine runner. Post fails at once when no server address resolves;
 * otherwise it sends the form and keeps the answer text for GetJson.
 */
using System;
using System.Collections;
using UnityEngine;

namespace ObveZa.MonoBehaviour.WWW.Json
{
	/// <summary>
	/// One form post: Ready until Start, Loading while the answer is awaited, then Success (the
	/// answer is read with GetJson) or Failure; the matching callback runs once.
	/// </summary>
	public class JsonOperation
	{
		public enum Mode
		{
			Ready,
			Loading,
			Success,
			Failure
		}

		public Mode mode = Mode.Ready;

		string url;
		Action success;
		Action failure;
		string[] keyValues;
		string text;

		public JsonOperation(string url, Action success, Action failure, string[] keyValues)
		{
			this.url = url;
			this.success = success;
			this.failure = failure;
			this.keyValues = keyValues;
		}

		public void Start()
		{
			mode = Mode.Loading;
			JsonManager.Run(Post());
		}

		IEnumerator Post()
		{
			string address = JsonManager.Address(url);
			if (address == null)
			{
				Debug.Log("No " + JsonManager.ServerSetting + ", not sent: " + url);
				mode = Mode.Failure;
				if (failure != null) failure();
				yield break;
			}

			WWWForm form = new WWWForm();
			// keyValues holds key and value pairs in turn; with an odd count the last key is
			// dropped, so 5 entries give 2 fields.
			for (int i = 0; i + 1 < keyValues.Length; i += 2)
			{
				form.AddField(keyValues[i], keyValues[i + 1]);
			}
			Debug.Log("POST " + address);
			UnityEngine.WWW www = new UnityEngine.WWW(address, form);
			yield return www;

			// Success is decided only by the error text being empty.
			if (string.IsNullOrEmpty(www.error))
			{
				text = www.text;
				mode = Mode.Success;
				if (success != null) success();
			}
			else
			{
				Debug.Log("POST failed: " + address + " " + www.error);
				mode = Mode.Failure;
				if (failure != null) failure();
			}
		}

		public T GetJson<T>()
		{
			// text is set only on Success, so this must be called after that.
			return JsonFx.Json.JsonReader.Deserialize<T>(text);
		}
	}
}
