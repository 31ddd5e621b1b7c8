using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Starts the game on the engine stand-in with the example's scenes, the way the host does.
static class Game {
	public static void New() {
		Engine.Reset();
		GameConstants.isLevelLoaded = false;
		GameConstants.wasInGamePlay = false;
		GameConstants.sceneToLoad = null;
		Scenes.Register();
	}

	public static void Load(string scene) {
		Application.LoadLevel(scene);
		Engine.Step();
	}

	// Level1 entered again after its one-time reload, at the start of the countdown.
	public static void Race() {
		GameConstants.isLevelLoaded = true;
		Load("Level1");
	}

	public static GameObject Find(string name) {
		return GameObject.Find(name);
	}

	public static GameObject Dialog(string name) {
		return Find("Canvas").transform.FindChild(name).gameObject;
	}

	public static string Text(string name, int child = -1) {
		GameObject go = Find(name);
		return (child < 0 ? go : go.transform.GetChild(child).gameObject).GetComponent<Text>().text;
	}

	public static bool Logged(string line) {
		return Engine.log.Contains(line);
	}

	public static string LastAd() {
		return Engine.log.LastOrDefault(l => l.StartsWith("ads: getInterestitial"));
	}

	// Steps frames until the condition holds and gives the time since the level loaded.
	public static float Until(Func<bool> condition) {
		for (int i = 0; i < 10000 && !condition(); i++) Engine.Step();
		return Time.timeSinceLevelLoad;
	}

	// Puts a body at a place on the track for one frame.
	public static void At(Transform body, float x, float z) {
		body.position = new Vector3(x, 0, z);
		Engine.Step();
	}
}
