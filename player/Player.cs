using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The engine's part of starting the game: loads "MainMenu", runs frames and takes one typed
/// command a line: "Script.Method [arg]" clicks a button, "key Escape" presses a key for a frame,
/// "wait S" runs S seconds of frames.
/// </summary>
public static class Player {
	public const float FrameTime = 0.05f;

	static void Main ()
	{
		PlayerPrefs.Load ("PlayerPrefs.txt");
		Boot ();
		Console.WriteLine (Status ());
		string command;
		while (!Application.isQuitting && (command = Console.ReadLine ()) != null) {
			Run (command);
			Console.WriteLine (Status ());
		}
		PlayerPrefs.Save ();
	}

	public static void Boot ()
	{
		SceneManager.scenesInBuild = new[] { "MainMenu", "LevelSelection", "VehicleSelection" }.Concat (Enumerable.Range (1, 20).Select (n => "Level" + n)).ToArray ();
		SceneManager.builder = Scenes.Build;
		SceneManager.LoadScene ("MainMenu");
		SceneManager.RunFrame (FrameTime);
	}

	// Runs one command, then frames until no scene load is pending.
	public static void Run (string command)
	{
		var words = command.Trim ().Split (' ', 2);
		if (words [0] == "wait")
			for (int frames = (int)Math.Round (float.Parse (words [1]) / FrameTime); frames > 0; frames--)
				SceneManager.RunFrame (FrameTime);
		else if (words [0] == "key") {
			Input.Press (Enum.Parse<KeyCode> (words [1]));
			SceneManager.RunFrame (FrameTime);
		} else
			Click (words [0], words.Length > 1 ? words [1] : null);
		while (SceneManager.loading)
			SceneManager.RunFrame (FrameTime);
	}

	// A button click: the method is called on the scene's script, the button of that name (else
	// the script's object) being the one selected, and a frame runs.
	static void Click (string button, string argument)
	{
		var names = button.Split ('.');
		var type = typeof (MainMenuScript).Assembly.GetType (names [0]);
		var script = type == null ? null : (Component)UnityEngine.Object.FindObjectOfType (type);
		var method = script == null || names.Length < 2 ? null : type.GetMethod (names [1]);
		if (method == null) {
			Console.WriteLine ("Nothing to click for " + button);
			return;
		}
		EventSystem.current.currentSelectedGameObject = GameObject.Find (names [1]) ?? script.gameObject;
		try {
			method.Invoke (script, method.GetParameters ().Select (p => Convert.ChangeType (argument, p.ParameterType)).ToArray ());
		} catch (Exception e) {
			e = e.InnerException ?? e;
			Debug.LogError (e.GetType ().Name + ": " + e.Message);
		}
		SceneManager.RunFrame (FrameTime);
	}

	public static string Status ()
	{
		var showing = UnityEngine.Object.FindObjectsOfType<Behaviour> ().Where (b => b is Image && b.enabled || b is Text)
			.GroupBy (b => b is Text ? b.name + " \"" + ((Text)b).text + "\"" : b.name)
			.Select (g => g.Count () > 1 ? g.Key + " x" + g.Count () : g.Key);
		return "[" + SceneManager.GetActiveScene ().name + "] timeScale=" + Time.timeScale + " showing: " + string.Join (", ", showing) + " | " + string.Join (" ", PlayerPrefs.All ());
	}
}
