using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh player for each test: a new data folder, no objects, the game's statics as in a new process.</summary>
public static class Play
{
	/// <summary>What the game logged (Debug.Log) since the last new player or scene.</summary>
	public static readonly List<string> Log = new List<string>();

	public static string NewPlayer()
	{
		Engine.Reset();
		Log.Clear();
		Debug.Logger = line => { Log.Add(line); Console.WriteLine(line); };
		foreach (Type t in typeof(CageManager).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition))
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			if (t.TypeInitializer == null) continue;
			// TypeInitializer.Invoke does nothing once the type is initialised: call the initialiser's code itself.
			var init = new DynamicMethod("init", null, Type.EmptyTypes, t.Module, true);
			ILGenerator il = init.GetILGenerator();
			il.Emit(OpCodes.Call, t.TypeInitializer);
			il.Emit(OpCodes.Ret);
			((Action)init.CreateDelegate(typeof(Action)))();
		}
		string dir = Path.Combine(Path.GetTempPath(), "hamster-tests", Guid.NewGuid().ToString("N"), "files");
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dir);
		return dir;
	}

	/// <summary>A new player's start, as `dotnet run --project host` does it: the scene "Cage" after one frame.</summary>
	public static CageManager Start()
	{
		NewPlayer();
		Host.Start();
		return Cage;
	}

	public static CageManager Cage { get { return Engine.AllObjects.Select(g => g.GetComponent<CageManager>()).First(c => c != null); } }

	/// <summary>The same player started again, as a new process would: statics reset, the data folder kept.</summary>
	public static CageManager Restart()
	{
		string dir = Application.persistentDataPath;
		NewPlayer();
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dir);
		Host.Start();
		return Cage;
	}

	/// <summary>A new player's start, then a scene with only the databases, SaveData and MainManager (the other
	/// scenes' handlers sit in such a scene); the log and the errors are kept from here on.</summary>
	public static void Scene(string name)
	{
		Start();
		Host.Execute("scene " + name);
		Engine.Errors.Clear();
		Log.Clear();
	}

	/// <summary>Host commands, one a line, as piped into the start.</summary>
	public static void Run(params string[] lines)
	{
		foreach (string line in lines) Host.Execute(line);
	}

	/// <summary>The first visit's help pages and house name, done.</summary>
	public static void Visit()
	{
		Run("click HelpWindow", "click HelpWindow", "click HelpWindow", "set inputName.value Hamu", "click NameOkButton");
	}

	/// <summary>A new player after the first visit who put hamster 1 in the cage.</summary>
	public static CageManager InCage(string country = null)
	{
		NewPlayer();
		if (country != null) Global.country = country;
		Host.Start();
		Visit();
		Run("click HamsterButton", "click CatIcon1_0", "click HamsterCloseButton");
		return Cage;
	}

	/// <summary>The newest object with the component.</summary>
	public static T Get<T>() where T : Component
	{
		return Engine.AllObjects.Select(g => g.GetComponent<T>()).Last(c => c != null);
	}

	public static string Text(string name) { return Host.Find(name).GetComponent<UILabel>().text; }

	public static string SpriteName(string name) { return Host.Find(name).GetComponent<UISprite>().spriteName; }
}
