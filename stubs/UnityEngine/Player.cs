// Stand-in for the Unity engine's player services: Time, Random, Debug, Application, PlayerPrefs, Screen, Handheld, Resources, attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static partial class Time
	{
		/// <summary>Every frame lasts 1/30 s, so runs repeat exactly.</summary>
		public static float deltaTime { get { return 1f / 30f; } }
		public static float time { get; private set; }
		/// <summary>
		/// Game time is returned, so this advances exactly 1/30 s per frame, while Unity's value
		/// counts real time since start-up.
		/// </summary>
		public static float realtimeSinceStartup { get { return time; } }
		/// <summary>
		/// deltaTime ignores this value and stays 1/30 s at any scale, while Unity's deltaTime is
		/// scaled by timeScale.
		/// </summary>
		public static float timeScale { get; set; } = 1f;

		internal static void Advance() { time += deltaTime; }
		internal static void Reset() { time = 0f; }
	}

	public static partial class Random
	{
		static System.Random rng = Make();

		static System.Random Make()
		{
			string seed = Environment.GetEnvironmentVariable("UNITY_RANDOM_SEED");
			return int.TryParse(seed, out int s) ? new System.Random(s) : new System.Random();
		}

		public static void InitState(int seed) { rng = new System.Random(seed); }

		/// <summary>Integers: max excluded.</summary>
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }

		/// <summary>
		/// NextDouble stays below 1, so max itself is never returned, while Unity's float Range
		/// includes max.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }

		public static float value { get { return (float)rng.NextDouble(); } }
	}

	public static partial class Debug
	{
		/// <summary>Every log line goes here; the host prints them, tests may read them.</summary>
		public static Action<string> Logger = Console.WriteLine;

		public static void Log(object message) { Logger?.Invoke(message?.ToString() ?? "Null"); }
		/// <summary>
		/// Warnings and errors print as plain Log lines with no level marked, unlike Unity's
		/// console.
		/// </summary>
		public static void LogWarning(object message) { Log(message); }
		public static void LogError(object message) { Log(message); }
	}

	public static partial class Application
	{
		/// <summary>A folder ending in "files": UNITY_PERSISTENT_DATA_PATH, else run/files under the working folder.</summary>
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(path)) path = Path.Combine(Directory.GetCurrentDirectory(), "run", "files");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static string loadedLevelName { get; internal set; } = "";

		public static bool isEditor { get { return false; } }

		public static bool isPlaying { get { return true; } }

		public static void LoadLevel(string name) { Engine.RequestLoad(name); }

		/// <summary>
		/// This only logs the call, as Quit does below, while Unity opens the URL and Quit ends the
		/// player.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }

		public static void Quit() { Debug.Log("Application.Quit"); }
	}

	/// <summary>Kept in a file in persistentDataPath, one "key\tvalue" line each.</summary>
	public static partial class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string loadedFrom;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null || loadedFrom != FilePath)
				{
					loadedFrom = FilePath;
					values = File.Exists(loadedFrom)
						? File.ReadAllLines(loadedFrom).Select(l => l.Split('\t')).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1])
						: new Dictionary<string, string>();
				}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue; }
		public static void SetInt(string key, int value) { Values[key] = value.ToString(CultureInfo.InvariantCulture); Save(); }
		public static float GetFloat(string key, float defaultValue = 0f) { return Values.TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : defaultValue; }
		public static void SetFloat(string key, float value) { Values[key] = value.ToString(CultureInfo.InvariantCulture); Save(); }
		public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out string v) ? Uri.UnescapeDataString(v) : defaultValue; }
		public static void SetString(string key, string value) { Values[key] = Uri.EscapeDataString(value ?? ""); Save(); }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }
		public static void Save() { File.WriteAllLines(FilePath, Values.Select(p => p.Key + "\t" + p.Value)); }
	}

	public static partial class Screen
	{
		public static int width { get; set; } = 480;
		public static int height { get; set; } = 800;
	}

	public static partial class Handheld
	{
		public static void StartActivityIndicator() { Debug.Log("Handheld.StartActivityIndicator"); }
		public static void StopActivityIndicator() { Debug.Log("Handheld.StopActivityIndicator"); }
	}

	public static partial class Resources
	{
		/// <summary>Every live object of the type, inactive ones too, in an array of that element type.</summary>
		public static Object[] FindObjectsOfTypeAll(Type type)
		{
			var found = Engine.AllObjects.Cast<Object>().Concat(Engine.AllObjects.SelectMany(g => g.components))
				.Where(type.IsInstanceOfType).ToArray();
			var array = Array.CreateInstance(type, found.Length);
			Array.Copy(found, array, found.Length);
			return (Object[])array;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }
}
