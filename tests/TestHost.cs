// Shared helper of the tests: a fresh start as a fresh process would have it (engine reset, the game's
// static fields back to their initial values, a data folder of the test's own), driven through the
// start's command interpreter (HostConsole), the way a player drives `dotnet run --project host`.
using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;

// The engine and the game keep their state in statics: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class TestHost
{
	/// <summary>An empty data folder (PlayerPrefs and data.jen) for one test.</summary>
	public static string NewDataFolder()
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		return dir;
	}

	/// <summary>The game's static fields as a fresh process has them: each type's statics cleared, then
	/// its static initializer run again.</summary>
	public static void ResetStatics()
	{
		foreach (Assembly a in new[] { typeof(MyInfo).Assembly, typeof(HostConsole).Assembly })
			foreach (Type t in a.GetTypes())
			{
				if (t.ContainsGenericParameters) continue;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
				if (t.TypeInitializer == null) continue;
				// Reflection's Invoke skips a type initializer that has run once: call it through IL.
				DynamicMethod dm = new DynamicMethod("cctor", null, Type.EmptyTypes, t, true);
				ILGenerator il = dm.GetILGenerator();
				il.Emit(OpCodes.Call, t.TypeInitializer);
				il.Emit(OpCodes.Ret);
				((Action)dm.CreateDelegate(typeof(Action)))();
			}
	}

	/// <summary>Saves the flags of a player past both tutorials (the run's and the home guide's), as they leave them.</summary>
	public static void PastTutorials()
	{
		PlayerPrefs.SetInt("mTutorial", 0);
		PlayerPrefs.SetInt("NeedTeach", 3);
		PlayerPrefs.SetInt("FirstTeach", 2);
	}

	/// <summary>Starts the game as `dotnet run --project host -- --data DIR` does: the first scene is built.</summary>
	public static HostConsole Start(string dataFolder)
	{
		EngineHost.Reset();
		ResetStatics();
		return new HostConsole(dataFolder);
	}

	/// <summary>Ends the run as `quit` does (objects destroyed, progress saved).</summary>
	public static void Stop(HostConsole con)
	{
		con.Shutdown();
	}

	/// <summary>Runs commands, one per line; returns what they printed.</summary>
	public static string Run(this HostConsole con, params string[] lines)
	{
		string all = "";
		foreach (string l in lines) all += con.Run(l);
		return all;
	}
}
