// Plays the game the way a player would, through the scripts only: main menu, level selection,
// Level1 over three laps against the opponent, the level-complete dialog and on into Level2.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
	/// <summary>
	/// Units per second the player is moved along the track; at 1/64 s frames it advances 0.9375 a
	/// frame and takes about 6.7 s for the 400-unit loop.
	/// </summary>
	const float PlayerSpeed = 60;

	static void Show(string step) {
		Console.WriteLine("== " + step + " [scene " + Application.loadedLevelName + ", t " + Time.timeSinceLevelLoad.ToString("0.00") + "]");
	}

	/// <summary>
	/// Returns "-" when no active object has the name; a child index reads that child's Text
	/// instead, so Text("Best Lap", 1) gives the Time label rather than the Title.
	/// </summary>
	static string Text(string name, int child = -1) {
		GameObject go = GameObject.Find(name);
		if (go == null) return "-";
		return (child < 0 ? go : go.transform.GetChild(child).gameObject).GetComponent<Text>().text;
	}

	/// <summary>
	/// Only usable while a level is loaded: unlike Text, it reads Position and Opponent without
	/// checking that Find found them.
	/// </summary>
	static string Hud() {
		return "lap clock " + Text("TimeText") + ", " + Text("LapNum Text") + ", best lap " + Text("Best Lap", 1)
			+ ", positions: you " + GameObject.Find("Position").GetComponent<TextMesh>().text
			+ ", opponent " + GameObject.Find("Opponent").transform.GetChild(1).GetComponent<TextMesh>().text;
	}

	public static void Main() {
		Engine.Reset();
		Scenes.Register();
		Application.LoadLevel("MainMenu");
		// One frame loads the queued MainMenu scene and runs Start on its behaviours.
		Engine.Step();
		Show("main menu opens, the intro plays; menu shown: " + (GameObject.Find("Menu") != null));
		GameObject.Find("Anim CAMERA").SendMessage("EnableControls");
		Show("intro ends; menu shown: " + (GameObject.Find("Menu") != null) + ", skip shown: " + (GameObject.Find("Skip") != null));

		GameObject.Find("Anim CAMERA").GetComponent<MainMenuScript>().StartButtonClick();
		// 0.5 s at 64 frames a second is 32 frames.
		Engine.Run(0.5f);
		Show("level selection; levels unlocked: " + PlayerPrefs.GetInt("Levels Unlocked", 1));
		GameObject.Find("Canvas").GetComponent<LevelSelectionScript>().LevelButtonClick(1);
		// A frame first loads what LoadLevel queued before it, so each scene change shows one Step
		// after the call that asks for it.
		Engine.Step();
		Show("loading " + GameConstants.sceneToLoad);
		Engine.Step();
		Show("level loaded");
		Engine.Run(1.1f);
		Show("level reloaded once");

		string countdown = "";
		// Find skips inactive objects, so this waits until something activates Controls, and
		// prints the countdown digits only when the set shown changes.
		while (GameObject.Find("Controls") == null) {
			Engine.Step();
			string shown = string.Join(" ", new[] { "3", "2", "1" }.Where(n => GameObject.Find(n) != null));
			if (shown != countdown) Show("countdown " + (countdown = shown));
		}
		Show("controls on, camera on: " + GameObject.Find("Main Camera").GetComponent<BikeCamera>().enableCamera + "; " + Hud());

		Transform player = GameObject.Find("SportCoupe").transform;
		Rigidbody playerBody = GameObject.Find("Motorbike1").GetComponent<Rigidbody>();
		GameObject complete = GameObject.Find("Canvas").transform.FindChild("Level Complete").gameObject;
		// 14 along the loop is (0, 0, 14), where the scene placed SportCoupe, so the first move
		// carries on from the start.
		float distance = Scenes.PlayerStart;
		string hud = Hud();
		while (!complete.activeSelf) {
			// The player stays put while the controls are off or the body is kinematic.
			if (GameObject.Find("Controls") != null && !playerBody.isKinematic) {
				distance += PlayerSpeed * Time.deltaTime;
				player.position = Scenes.TrackPoint(distance);
			}
			Engine.Step();
			if (Hud() != hud) Show(hud = Hud());
			// 120 s is 7680 frames; the loop stops there instead of running forever.
			if (Time.timeSinceLevelLoad > 120) throw new InvalidOperationException("the race did not end");
		}
		Engine.Step();
		Transform laps = complete.transform.FindChild("Laps Time");
		for (int i = 0; i < 4; i++) Show("level complete dialog: " + laps.GetChild(i).GetComponent<Text>().text);
		Show("levels unlocked: " + PlayerPrefs.GetInt("Levels Unlocked") + "; opponent at " + GameObject.Find("Opponent").transform.position);

		complete.GetComponent<GameCompleteScript>().NextButtonClick();
		Engine.Step();
		Show("loading " + GameConstants.sceneToLoad);
		Engine.Step();
		Show("next level loaded");
		Engine.Broadcast("OnApplicationQuit");
	}
}
