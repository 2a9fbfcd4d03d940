using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test is a new run of the game in the player: the static state of the scripts, the engine
/// and the stand-ins starts over, PlayerPrefs are empty, and the main menu is open.
/// </summary>
public abstract class GameTest {
	readonly StringWriter output = new StringWriter ();

	protected GameTest ()
	{
		foreach (var type in typeof (MainMenuScript).Assembly.GetTypes ().Where (t => !t.ContainsGenericParameters)) {
			foreach (var field in type.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where (f => !f.IsLiteral && !f.IsInitOnly))
				field.SetValue (null, field.FieldType.IsValueType ? Activator.CreateInstance (field.FieldType) : null);
			if (type.TypeInitializer == null)
				continue;
			var rerun = new DynamicMethod ("rerun", null, null, type.Module, true);
			var il = rerun.GetILGenerator ();
			il.Emit (OpCodes.Call, type.TypeInitializer);
			il.Emit (OpCodes.Ret);
			rerun.Invoke (null, null);
		}
		Console.SetOut (output);
		Player.Boot ();
	}

	protected string Log { get { return output.ToString (); } }
	protected static string Scene { get { return SceneManager.GetActiveScene ().name; } }

	protected static void Do (params string[] commands)
	{
		foreach (var command in commands)
			Player.Run (command);
	}

	// What the commands printed.
	protected string Did (params string[] commands)
	{
		int start = Log.Length;
		Do (commands);
		return Log.Substring (start);
	}

	protected static T Find<T> () where T : UnityEngine.Object
	{
		return UnityEngine.Object.FindObjectOfType<T> ();
	}

	protected static bool Shown (string name)
	{
		return GameObject.Find (name) != null;
	}

	protected static string TextOf (string name)
	{
		return GameObject.Find (name).GetComponent<Text> ().text;
	}

	protected static int Pref (string key)
	{
		return PlayerPrefs.GetInt (key);
	}

	protected static void Revisit ()
	{
		Do ("MainMenuScript.ArcadeModeClicked", "LevelSelectionScript.BackButtonClicked");
	}

	// From the main menu to the level's start, with the second vehicle.
	protected static void Play (string mode, int level)
	{
		Do ("MainMenuScript." + mode + "ModeClicked", "LevelSelectionScript.LevelButtonClicked " + (level - 1), "VehicleSelectionScript.VehicleButtonClicked 1");
	}
}
