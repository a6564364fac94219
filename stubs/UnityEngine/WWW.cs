// Stand-in for the Unity engine's WWW and WWWForm: real HTTP through HttpClient (GET, or POST of a form).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public partial class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }

		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }

		public byte[] data { get { return Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value)))); } }
	}

	/// <summary>The request runs at once; asking isDone (as a coroutine's yield does) waits for it, as on a fast network.</summary>
	public partial class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task task;
		byte[] body = new byte[0];

		public WWW(string url) : this(url, (WWWForm)null) { }

		public WWW(string url, WWWForm form)
		{
			this.url = url;
			task = Task.Run(async () =>
			{
				try
				{
					HttpResponseMessage response = form == null
						? await client.GetAsync(url)
						: await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
					body = await response.Content.ReadAsByteArrayAsync();
					if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
				catch (Exception e)
				{
					error = e.InnerException?.Message ?? e.Message;
				}
			});
		}

		public string url { get; }

		/// <summary>
		/// isDone waits for the request to finish and then always returns true, unlike Unity's WWW,
		/// where it returns at once and stays false while the download is still running.
		/// </summary>
		public bool isDone { get { task.Wait(); return true; } }

		public string error { get; private set; }

		public byte[] bytes { get { task.Wait(); return body; } }

		public string text { get { return Encoding.UTF8.GetString(bytes); } }

		public Texture2D texture { get { return bytes.Length == 0 ? new Texture2D(8, 8) { name = "bogus" } : new Texture2D(8, 8) { name = url }; } }

		public float progress { get { return task.IsCompleted ? 1f : 0f; } }

		public void Dispose() { }
	}
}
