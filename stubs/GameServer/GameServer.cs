// Stand-in for the game's REST server (the addresses JsonManager posts to): on 127.0.0.1, it answers each POST from its form fields.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;
using Newtonsoft.Json.Linq;

/// <summary>Answers every request with a JSON object: the posted form fields (as text), "status": true, "eof": true,
/// and "user_id", one number kept per "device_id" (the same device id gets the same user id), with that id as "deviceId".
/// Prints what it got.</summary>
public class GameServer
{
	readonly HttpListener listener = new HttpListener();
	readonly Dictionary<string, int> userIds = new Dictionary<string, int>();

	public int Port { get; private set; }

	/// <summary>"http://127.0.0.1:PORT", to put in place of the scheme, host and port of the game's addresses.</summary>
	public string BaseUrl
	{
		get { return "http://127.0.0.1:" + Port; }
	}

	/// <summary>Starts a server on a free port of 127.0.0.1.</summary>
	public static GameServer Start()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();

		GameServer server = new GameServer();
		server.Port = port;
		server.listener.Prefixes.Add(server.BaseUrl + "/");
		server.listener.Start();
		new Thread(server.Serve) { IsBackground = true, Name = "GameServer" }.Start();
		return server;
	}

	public void Stop()
	{
		listener.Close();
	}

	void Serve()
	{
		while (true)
		{
			HttpListenerContext context;
			try
			{
				context = listener.GetContext();
			}
			catch (Exception)
			{
				return;
			}
			Answer(context);
		}
	}

	void Answer(HttpListenerContext context)
	{
		string body;
		using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
		{
			body = reader.ReadToEnd();
		}
		var fields = HttpUtility.ParseQueryString(body);
		Console.WriteLine("GameServer " + context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath + " "
			+ string.Join(" ", fields.AllKeys.Select(k => k + "=" + fields[k])));

		JObject answer = new JObject();
		foreach (string key in fields.AllKeys)
		{
			answer[key] = fields[key];
		}
		string deviceId = fields["device_id"];
		if (deviceId != null)
		{
			int userId;
			if (!userIds.TryGetValue(deviceId, out userId))
			{
				userId = userIds.Count + 1;
				userIds[deviceId] = userId;
			}
			answer["user_id"] = userId;
			answer["deviceId"] = deviceId;
		}
		answer["status"] = true;
		answer["eof"] = true;

		byte[] bytes = Encoding.UTF8.GetBytes(answer.ToString(Newtonsoft.Json.Formatting.None));
		context.Response.ContentType = "application/json; charset=utf-8";
		context.Response.ContentLength64 = bytes.Length;
		context.Response.OutputStream.Write(bytes, 0, bytes.Length);
		context.Response.Close();
	}
}
