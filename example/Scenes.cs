// The host's part of the scenes: what the engine would load from scene files is built here in code,
// with the names, tags, children and inspector references that the scripts look up.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {
	// The race track, a square loop the opponent rides and the example drives the player round.
	public static readonly Vector3[] Track = { new Vector3(0, 0, 100), new Vector3(100, 0, 100), new Vector3(100, 0, 0), new Vector3(0, 0, 0) };
	/// <summary>
	/// Distances along the loop, both on its first leg: the player at (0, 0, 14) and the opponent
	/// at (0, 0, 20), just past the finish line box that spans z 9.5 to 10.5.
	/// </summary>
	public const float PlayerStart = 14, OpponentStart = 20;

	/// <summary>
	/// Registration order is the build order, so MainMenu is index 0, LevelSelectionScene 1,
	/// Loading 2, and Level1 to Level10 are 3 to 12; every level is built by the same Level method.
	/// </summary>
	public static void Register() {
		Engine.AddScene("MainMenu", MainMenu);
		Engine.AddScene("LevelSelectionScene", LevelSelection);
		Engine.AddScene("Loading", () => Make("Loading").AddComponent<LoadingScript>());
		for (int i = 1; i <= 10; i++) Engine.AddScene("Level" + i, Level);
	}

	/// <summary>
	/// The parent is set before localPosition, so x, y and z are relative to it; the object joins
	/// the scene when constructed, and active false makes Find miss it.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, bool active = true) {
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// The physics here sizes a box by its own object's localScale, so this scale is the collider's
	/// size.
	/// </summary>
	static T Box<T>(GameObject go, float x, float y, float z, bool trigger) where T : Collider, new() {
		go.transform.localScale = new Vector3(x, y, z);
		T box = go.AddComponent<T>();
		box.isTrigger = trigger;
		return box;
	}

	static Text Label(GameObject go, string text) {
		Text label = go.AddComponent<Text>();
		label.text = text;
		return label;
	}

	// A point of the track, s units along the loop from (0, 0, 0).
	public static Vector3 TrackPoint(float s) {
		s %= 400;
		int leg = (int)(s / 100);
		Vector3 from = Track[(leg + 3) % 4];
		return from + (Track[leg] - from) * ((s - leg * 100) / 100);
	}

	static void MainMenu() {
		GameObject camera = Make("Anim CAMERA", null, 0, 20, -40);
		camera.AddComponent<Animator>();
		camera.AddComponent<AudioSource>();
		MainMenuScript menu = camera.AddComponent<MainMenuScript>();
		GameObject pose = Make("CAMERA Pos", null, 0, 5, -10);
		pose.transform.eulerAngles = new Vector3(10, 0, 0);
		Make("Skip");
		// Menu starts inactive, so Find("Menu") is null until a script activates it.
		menu.Menu = Make("Menu", null, 0, 0, 0, false);
		// Music is taken out of the scene as a prefab, so the frame loop and Find ignore it until
		// it is instantiated.
		menu.music = Engine.Prefab(new GameObject("Music"));
		menu.music.tag = "Music";
		menu.music.AddComponent<AudioSource>();
		GameObject canvas = Make("Canvas");
		canvas.AddComponent<AudioSource>();
		menu.rateUsDialog = Make("Rate Us", canvas, 0, 0, 0, false);
		menu.rateUsDialog.AddComponent<RateusScript>();
	}

	static void LevelSelection() {
		GameObject canvas = Make("Canvas");
		canvas.AddComponent<AudioSource>();
		canvas.AddComponent<LevelSelectionScript>();
		GameObject levels = Make("Levels", canvas);
		for (int i = 0; i < 10; i++) {
			// Columns repeat every four buttons: i % 4 * 200 - 300 gives x -300, -100, 100, 300,
			// so Level 5 is at -300 again.
			GameObject button = Make("Level " + (i + 1), levels, i % 4 * 200 - 300, -640);
			Make("Lock", button);
			Label(Make("Text", button), "Best Lap    --:--");
		}
	}

	static void Level() {
		GameObject bike = Make("Motorbike1");
		bike.AddComponent<Rigidbody>();
		bike.AddComponent<AudioSource>().Play();
		// The player's body is a child of Motorbike1 at PlayerStart, with a trigger box 2 by 2 by
		// 4.
		GameObject body = Make("SportCoupe", bike, 0, 0, PlayerStart);
		Box<BoxCollider>(body, 2, 2, 4, true);
		body.AddComponent<PositionScript>();
		Make("Position", body, 0, 2).AddComponent<TextMesh>().text = "2nd";

		GameObject path = Make("Waypoints");
		GameObject opponent = Make("Opponent", null, 0, 0, OpponentStart);
		SWS.splineMove spline = opponent.AddComponent<SWS.splineMove>();
		spline.waypoints = new Transform[Track.Length];
		for (int i = 0; i < Track.Length; i++) {
			spline.waypoints[i] = Make("Waypoint " + i, path, Track[i].x, Track[i].y, Track[i].z).transform;
		}
		opponent.AddComponent<OpponentScript>().speed = 40;
		GameObject motorbike = Make("Motorbike", opponent);
		motorbike.AddComponent<BikeControl1>();
		motorbike.AddComponent<Rigidbody>();
		motorbike.AddComponent<AudioSource>().Play();
		Make("Label", opponent, 0, 2).AddComponent<TextMesh>().text = "1st";
		// Front and back boxes of the opponent, at world z 22 and 18 at the start; boxes under one
		// root are never tested against each other, so these only meet other objects.
		Box<BoxCollider>(Make("Collider Enter", opponent, 0, 0, 2), 6, 2, 1, false);
		Box<BoxCollider>(Make("Collider Exit", opponent, 0, 0, -2), 6, 2, 1, false);

		GameObject rider = Make("Player", motorbike, 0, 1);
		rider.AddComponent<Animator>();
		BikeAnimation1 animation = rider.AddComponent<BikeAnimation1>();
		animation.myBike = motorbike.transform;
		animation.player = Make("Rider", rider).transform;
		animation.player.gameObject.AddComponent<Animator>();
		animation.playerRoot = Make("Hips", animation.player.gameObject).transform;
		// Two bones with kinematic bodies and disabled boxes, so physics skips them until the
		// boxes are enabled.
		for (int i = 0; i < 2; i++) {
			GameObject bone = Make("Bone " + i, animation.playerRoot.gameObject, 0, i);
			bone.AddComponent<Rigidbody>().isKinematic = true;
			Box<BoxCollider>(bone, 0.5f, 0.5f, 0.5f, false).enabled = false;
		}
		animation.rightHandObj = Make("Right Hand Target", motorbike, 0.4f, 1, 0.6f).transform;
		animation.leftHandObj = Make("Left Hand Target", motorbike, -0.4f, 1, 0.6f).transform;
		animation.rightFootObj = Make("Right Foot Target", motorbike, 0.3f, 0.3f, 0).transform;
		animation.leftFootObj = Make("Left Foot Target", motorbike, -0.3f, 0.3f, 0).transform;

		Make("BrakeLight").AddComponent<Light>();
		Make("Main Camera").AddComponent<BikeCamera>();
		GameObject checkpoints = Make("Checkpoints");
		Make("Waypoint", Make("Checkpoint 1", checkpoints), 0, 0, 60);
		Make("Waypoint", Make("Checkpoint 2", checkpoints), 60, 0, 100).transform.eulerAngles = new Vector3(0, 90, 0);
		// Best Lap's children are Title (0) and Time (1); the example reads child 1.
		GameObject bestLap = Make("Best Lap");
		Label(Make("Title", bestLap), "Best Lap");
		Label(Make("Time", bestLap), "--:--");
		GameObject timeText = Make("TimeText");
		TimerScript timer = timeText.AddComponent<TimerScript>();
		timer.timerText = Label(timeText, "00:00");
		Label(Make("Lap"), "1");
		Label(Make("LapNum Text"), "Lap 1");
		// Controls starts inactive; the example moves the player only once it is active.
		GameObject controls = Make("Controls", null, 0, 0, 0, false);
		Make("Banner", Make("Level Complete Animation"), 0, 0, 0, false);

		GameObject canvas = Make("Canvas");
		canvas.AddComponent<AudioSource>();
		Make("Pause Menu", canvas, 0, 0, 0, false).AddComponent<PauseScript>();
		GameObject complete = Make("Level Complete", canvas, 0, 0, 0, false);
		complete.AddComponent<GameCompleteScript>();
		GameObject laps = Make("Laps Time", complete);
		// Children 0 to 3: Lap 1 to Lap 3 start as "Lap i" followed by four spaces, and Lap 4
		// starts empty.
		for (int i = 1; i <= 4; i++) Label(Make("Lap " + i, laps), i < 4 ? "Lap " + i + "    " : "");
		GameObject failed = Make("Level Failed", canvas, 0, 0, 0, false);
		failed.AddComponent<GameFailScript>();
		timer.gameOverDialog = failed;

		// A 10 by 4 by 1 box centred at z 10, spanning x -5 to 5 and z 9.5 to 10.5.
		GameObject finish = Make("Finish Line", null, 0, 0, 10);
		Box<BoxCollider>(finish, 10, 4, 1, false);
		LapScript lap = finish.AddComponent<LapScript>();
		lap.gameCompleteDialog = complete;
		lap.gameOverDialog = failed;
		// Yaw 90 turns forward to +x, so both markers face along x; Ray 0 sits at world (-20, 0,
		// 11) and Ray 2 at (80, 0, 50).
		Make("Ray 0", finish, -20, 0, 1).transform.eulerAngles = new Vector3(0, 90, 0);
		Make("Marker", finish, 0, 3);
		Make("Ray 2", finish, 80, 0, 40).transform.eulerAngles = new Vector3(0, 90, 0);
		animation.gameOverDialog = failed;
		animation.gameCompleteDialog = complete;

		GameObject countdown = Make("Countdown");
		countdown.AddComponent<GamePlayScript>();
		countdown.AddComponent<AudioSource>();
		// Children are made 3, 2, 1 in that order, all inactive; the example lists whichever of
		// them are active.
		for (int i = 3; i >= 1; i--) Make("" + i, countdown, 0, 0, 0, false);
		Make("Enable Controls").AddComponent<EnableControls>().items = new GameObject[] { controls };
	}
}
