/*
 * Scene building for the player: SceneManager calls Build with each scene's name after clearing
 * the old objects. Build first makes the objects every scene shares, then the scene's own, and
 * treats any name it does not match as a level. MainMenu, LevelSelection and Level set the
 * scripts' fields to objects made through Make and Panel. Objects made inactive stay hidden from
 * GameObject.Find and FindObjectsOfType until a script activates them.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's bare objects, named as the game's scripts look them up, with the scripts on
/// them and their public fields set as the scene would. Panels carry an Image, so that the player
/// can tell what is showing.
/// </summary>
public static class Scenes {

	public static void Build (string scene)
	{
		// Made in every scene, since the scripts play their click sound by finding an active
		// object named buttonclick.
		Sound ("buttonclick");
		new GameObject ("Ads").AddComponent<GoogleMobileAdsDemoScript> ();
		if (scene == "MainMenu")
			MainMenu ();
		else if (scene == "LevelSelection")
			LevelSelection ();
		else if (scene == "VehicleSelection")
			new GameObject ("VehicleSelection").AddComponent<VehicleSelectionScript> ();
		else
			Level ();
	}

	static void MainMenu ()
	{
		Sound ("MUSIC");
		new GameObject ("Main Camera").AddComponent<RotateAroundScript> ();
		// Disabled, so the stub engine neither starts it nor queues its endimage call until a
		// script enables it.
		Panel ("Logo").AddComponent<ImageScript> ().enabled = false;
		var menu = new GameObject ("MainMenu").AddComponent<MainMenuScript> ();
		menu.MainMenuButtons = Panel ("MainMenuButtons");
		menu.cashText = Make ("Cash", menu.MainMenuButtons).AddComponent<Text> ();
		menu.VideoButton = Panel ("VideoButton", menu.MainMenuButtons);
		menu.SettingDialog = Panel ("SettingDialog", null, false);
		// The holder is named after the MainMenuScript method, because Player.Click selects the
		// object of the method's name; it is found only while SettingDialog is active, and
		// otherwise the script's own object is selected.
		Panel ("SoundOn", Make ("OnSoundToggleButtonClick", menu.SettingDialog));
		Panel ("MusicOn", Make ("OnMusicToggleButtonClick", menu.SettingDialog));
		menu.ModeSelection = Panel ("ModeSelection", null, false);
		menu.RateUsDialog = Panel ("RateUsDialog");
		menu.ExitDialog = Panel ("ExitDialog");
	}

	static void LevelSelection ()
	{
		Sound ("MUSIC");
		var selection = new GameObject ("LevelSelection").AddComponent<LevelSelectionScript> ();
		selection.timemodeImage = Panel ("TimeTrialImage");
		selection.AracdeModeImage = Panel ("ArcadeImage");
		var locks = Make ("Locks");
		// Twenty locks, one for each of Level1 to Level20 in scenesInBuild.
		for (int i = 0; i < 20; i++)
			Panel ("Lock", locks);
		// Status lists an Image only while it is enabled, so Loading stays out of the listing
		// until a script enables it.
		Panel ("Loading").GetComponent<Image> ().enabled = false;
	}

	static void Level ()
	{
		Sound ("GPSound");
		Sound ("LevelFailsound");
		Sound ("LevelCompleteSound");
		var bicycles = Make ("Bicycles");
		for (int i = 1; i <= 3; i++)
			Panel ("Bicycle" + i, bicycles, false);
		Panel ("checkpoints");
		// TimeText is a child of Timer, so hiding the Timer panel hides the timer text and its
		// TimeTrialScript too.
		var timer = Make ("TimeText", Panel ("Timer"));
		timer.AddComponent<TimeTrialScript> ();

		var game = new GameObject ("Gameplay").AddComponent<GameplayScript> ();
		game.TimeText = timer.AddComponent<Text> ();
		game.LevelTime = 90;
		game.allcontrols = Panel ("GameButtons");
		game.Controls = Panel ("Controls", game.allcontrols);
		game.nitrobuttonsound = Sound ("NitroSound");
		game.pleaseWaitimage = Panel ("PleaseWait", null, false);
		game.pausedialouge = Panel ("PauseDialog", null, false);
		game.pausedialouge.AddComponent<PauseMenuScript> ();
		game.GameCompleteDialog = Panel ("GameCompleteDialog", null, false);
		game.GameCompleteDialog.AddComponent<GameCompleteScript> ();
		game.RewardText = Make ("RewardText", game.GameCompleteDialog).AddComponent<Text> ();
		game.GameFailDialog = Panel ("GameFailDialog", null, false);
		game.GameFailDialog.AddComponent<GameFailScript> ();

		var objective = Panel ("ObjectiveDialog");
		objective.AddComponent<ObjectiveDialogScript> ().ObjectiveDialog = objective;
		Make ("ObjectiveText", objective).AddComponent<Text> ();
	}

	static GameObject Make (string name, GameObject parent = null, bool active = true)
	{
		var made = new GameObject (name);
		if (parent != null)
			made.transform.parent = parent.transform;
		made.SetActive (active);
		return made;
	}

	static GameObject Panel (string name, GameObject parent = null, bool active = true)
	{
		var panel = Make (name, parent, active);
		panel.AddComponent<Image> ();
		return panel;
	}

	static AudioSource Sound (string name)
	{
		return new GameObject (name).AddComponent<AudioSource> ();
	}
}
