using System;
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
	public static string NewPlayer()
	{
		Engine.Reset();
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
}
