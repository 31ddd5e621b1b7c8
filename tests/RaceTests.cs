/*
 * Drives a race in Level1 through the Game helpers. New resets the game, Race reaches a running
 * level, Engine.Run advances time and At puts a transform at a point on the track. The tests cover
 * countdown timing, checkpoint resumes, the opponent's speed, lap counting and best laps, race
 * positions, both clocks, the rider's animation and crash, and the minimap helpers. Times are
 * mostly checked as windows, with one Run just before the expected moment and one just after.
 */
using UnityEngine;
using Xunit;
using static Game;

public class RaceTests {
	// Job 12: the one-time reload, the countdown, then controls, camera, best lap and the rider.
	[Fact]
	public void RaceStartsAfterOneReloadAndTheCountdown() {
		New();
		PlayerPrefs.SetInt("Level1BestLap", 75);
		Load("Level1");
		GameObject first = Find("Opponent");
		Vector3 held = first.transform.position;
		// The opponent must hold still for the first 0.9 s. By 1.1 s the level has reloaded once
		// and a new Opponent exists.
		Engine.Run(0.9f);
		Assert.Equal(held, first.transform.position);
		Engine.Run(0.2f);
		GameObject second = Find("Opponent");
		Assert.NotSame(first, second);
		// The countdown digits are expected at 1.5, 2.5 and 3.5 s and the controls at 4 s, each to
		// one decimal place.
		Assert.Equal(1.5f, Until(() => Find("3") != null), 1);
		Assert.Equal(2.5f, Until(() => Find("2") != null), 1);
		Assert.Equal(3.5f, Until(() => Find("1") != null), 1);
		Assert.Null(Find("Controls"));
		Assert.Equal(4f, Until(() => Find("Controls") != null), 1);
		Assert.True(Find("Main Camera").GetComponent<BikeCamera>().enableCamera);
		Assert.Equal("01:15", Text("Best Lap", 1));
		Engine.Step();
		Assert.Equal(200f, Find("Player").GetComponent<Animator>().GetFloat("speed"));
		Assert.Equal(0f, Find("BrakeLight").GetComponent<Light>().intensity);
		Assert.Same(second, Find("Opponent"));
	}

	// Job 13, with the ad on every fourth resume in two turns.
	[Fact]
	public void CheckpointResumePlacesTheBikeAndTakesItsAdTurn() {
		New();
		PlayerPrefs.SetInt("Checkpoint", 2);
		int[] counts = { 0, 1, 4 };
		// AdsCount 0 and 4, multiples of four, show an ad, and the two shows alternate between
		// GamePlay and GamePlay2. AdsCount 1 shows none, and every resume adds one.
		string[] ads = { "ads: getInterestitial GamePlay", null, "ads: getInterestitial GamePlay2" };
		for (int i = 0; i < counts.Length; i++) {
			Engine.log.Clear();
			PlayerPrefs.SetInt("AdsCount", counts[i]);
			Race();
			Assert.Equal(ads[i], LastAd());
			Assert.Equal(counts[i] + 1, PlayerPrefs.GetInt("AdsCount"));
		}
		Assert.Equal(new Vector3(60, 0, 100), Find("SportCoupe").transform.position);
		Assert.Equal(90f, Find("SportCoupe").transform.eulerAngles.y);
		Engine.Step();
		// Resuming from a checkpoint gives controls after one Step, without the four-second
		// countdown.
		Assert.NotNull(Find("Controls"));
	}

	// Job 14.
	[Fact]
	public void OpponentWaitsThenGainsSpeed() {
		New();
		Race();
		Transform opponent = Find("Opponent").transform;
		SWS.splineMove spline = opponent.GetComponent<SWS.splineMove>();
		OpponentScript pace = opponent.GetComponent<OpponentScript>();
		Engine.Run(0.25f);
		Assert.Equal(1f, spline.speed);
		// Pause holds the opponent in place; after the spline is resumed, a second Pause call lets
		// it move again.
		pace.Pause();
		Vector3 held = opponent.position;
		Engine.Run(0.5f);
		Assert.Equal(held, opponent.position);
		spline.Resume();
		pace.Pause();
		Engine.Run(0.5f);
		Assert.True(opponent.position.z > held.z);
		Engine.Run(3.75f);
		// The speed is expected near 10 five seconds after Race and between 40 and 40.2 at nine
		// seconds. ChangeSpeed then sets 55 within a second.
		Assert.InRange(spline.speed, 9, 11);
		Engine.Run(4);
		Assert.InRange(spline.speed, 40, 40.2f);
		pace.ChangeSpeed(55);
		Engine.Run(1);
		Assert.Equal(55f, spline.speed);
		Load("Level1");
		opponent = Find("Opponent").transform;
		Engine.Run(4.5f);
		opponent.GetComponent<OpponentScript>().Pause();
		held = opponent.position;
		Engine.Run(0.5f);
		Assert.Equal(held, opponent.position);
	}

	// Job 15: laps on ray 0, re-armed by ray 2, best lap only when lower; the player finishes first.
	[Fact]
	public void ThreeLapsEndTheRaceWithTheCompleteDialog() {
		New();
		Race();
		Engine.Run(6);
		Transform body = Find("SportCoupe").transform;
		// Lap 1 takes 7 s: the 6 s run plus the one second the clock already shows after Race.
		// This first lap also becomes the best.
		At(body, 0, 11);
		int lap1 = PlayerPrefs.GetInt("Lap 1");
		Assert.Equal(7, lap1);
		Assert.Equal("Lap 2", Text("LapNum Text"));
		Assert.Equal("2", Text("Lap"));
		Assert.Equal(lap1, PlayerPrefs.GetInt("Level1BestLap"));
		Assert.Equal("00:07", Text("Best Lap", 1));
		Assert.Null(Find("Marker"));
		At(body, 0, 30);
		// Crossing ray 0 again before ray 2 has re-armed it does not count a lap.
		At(body, 0, 11);
		Assert.Equal("Lap 2", Text("LapNum Text"));
		At(body, 100, 50);
		Assert.NotNull(Find("Marker"));
		Engine.Run(3);
		At(body, 0, 11);
		Assert.Equal("Lap 3", Text("LapNum Text"));
		// Lap 2 took 3 s, below 7, so it becomes the best lap; lap 3's 5 s does not replace it.
		Assert.Equal(3, PlayerPrefs.GetInt("Level1BestLap"));
		At(body, 100, 50);
		Engine.Run(5);
		At(body, 0, 11);
		Assert.Equal(5, PlayerPrefs.GetInt("Lap 3"));
		Assert.Equal(3, PlayerPrefs.GetInt("Level1BestLap"));
		Assert.True(Find("Motorbike1").GetComponent<Rigidbody>().isKinematic);
		Assert.Null(Find("Controls"));
		// After lap 3 the player's bike turns kinematic, the controls go and the complete
		// animation plays. The dialog follows between 3.4 and 3.6 s later.
		Assert.True(Find("Level Complete Animation").transform.GetChild(0).gameObject.activeSelf);
		Engine.Run(3.4f);
		Assert.False(Dialog("Level Complete").activeSelf);
		Engine.Run(0.2f);
		Assert.True(Dialog("Level Complete").activeSelf);
		Assert.False(Dialog("Level Failed").activeSelf);
	}

	// Job 15: the opponent's laps, stopped for good on its fourth exit, and game over.
	[Fact]
	public void OpponentFinishingFirstEndsInGameOver() {
		New();
		Race();
		Engine.Run(4);
		Transform opponent = Find("Opponent").transform, body = Find("SportCoupe").transform;
		Rigidbody bike = Find("Motorbike").GetComponent<Rigidbody>();
		for (int lap = 1; lap <= 4; lap++) {
			Assert.False(bike.isKinematic);
			At(opponent, 0, 12);
			At(opponent, 0, 30);
		}
		// The opponent's Motorbike stays non-kinematic through three laps and turns kinematic
		// after its fourth pass of the (0, 30) point.
		Assert.True(bike.isKinematic);
		Vector3 stopped = opponent.position;
		Engine.Run(1);
		Assert.Equal(stopped, opponent.position);
		At(body, 0, 11);
		At(body, 100, 50);
		At(body, 0, 11);
		At(body, 100, 50);
		At(body, 0, 11);
		Engine.Run(0.9f);
		Assert.False(Dialog("Level Failed").activeSelf);
		Engine.Run(0.2f);
		// Three player laps after the opponent has finished bring the fail dialog about 1 s later,
		// with no complete animation.
		Assert.True(Dialog("Level Failed").activeSelf);
		Assert.False(Find("Level Complete Animation").transform.GetChild(0).gameObject.activeSelf);
	}

	// Job 16.
	[Fact]
	public void PassingTheOpponentSwapsThePositionLabels() {
		New();
		Race();
		Transform body = Find("SportCoupe").transform;
		TextMesh mine = Find("Position").GetComponent<TextMesh>();
		TextMesh theirs = Find("Opponent").transform.GetChild(1).GetComponent<TextMesh>();
		// Passing Collider Exit and then Collider Enter overtakes the opponent, with At moving the
		// body clear after each.
		foreach (string collider in new[] { "Collider Exit", "Collider Enter" }) {
			body.position = Find(collider).transform.position;
			Engine.Step();
			At(body, 50, 50);
		}
		Assert.Equal("1st", mine.text);
		Assert.Equal("2nd", theirs.text);
		body.position = Find("Collider Enter").transform.position;
		Engine.Step();
		At(body, 50, 50);
		Assert.Equal("2nd", mine.text);
		Assert.Equal("1st", theirs.text);
	}

	// Job 17, with the game-over dialog when a lap reaches the level time.
	[Fact]
	public void LapClockTicksEachSecondUntilStopped() {
		New();
		Race();
		// Race leaves the lap clock at one second, and 60.5 s more shows 01:01, counted in whole
		// seconds.
		Assert.Equal("00:01", Text("TimeText"));
		Engine.Run(60.5f);
		Assert.Equal("01:01", Text("TimeText"));
		Find("TimeText").SendMessage("StopTimer");
		Engine.Run(2);
		Assert.Equal("01:01", Text("TimeText"));
		PlayerPrefs.SetInt("Level Time", 3);
		Load("Level1");
		Engine.Run(1.5f);
		Assert.False(Dialog("Level Failed").activeSelf);
		Engine.Run(1);
		Assert.True(Dialog("Level Failed").activeSelf);
	}

	// Job 18.
	[Fact]
	public void LevelTimeBarShrinksUntilTheFailDialog() {
		New();
		Race();
		LevelTimerScript timer = new GameObject("Time Bar").AddComponent<LevelTimerScript>();
		timer.bar = new GameObject("Bar").transform;
		timer.gameFailDialog = Dialog("Level Failed");
		Engine.Step();
		Assert.True(GameConstants.wasInGamePlay);
		timer.StartTimer();
		Engine.Run(1.01f);
		// The bar's x scale is the fraction left of a 60 s limit, counted in whole seconds, so
		// after 1.01 s it is 59/60 to four places.
		Assert.Equal(59 / 60f, timer.bar.localScale.x, 4);
		Engine.Run(57);
		Assert.False(timer.gameFailDialog.activeSelf);
		Engine.Run(2.5f);
		// The fail dialog is expected between 58.01 and 60.51 s after StartTimer.
		Assert.True(timer.gameFailDialog.activeSelf);
	}

	// Job 19.
	[Fact]
	public void OpponentRiderAnimatesAndCrashesOnce() {
		New();
		Race();
		Engine.Run(4.1f);
		BikeAnimation1 rider = Find("Player").GetComponent<BikeAnimation1>();
		Animator animator = rider.GetComponent<Animator>();
		BikeControl1 bike = Find("Motorbike").GetComponent<BikeControl1>();
		bike.steer = 0.5f;
		bike.speed = 20;
		rider.ikActive = true;
		Engine.Step();
		// steer 0.5 reaches the animator as right 0.5, and with ikActive the IK weights become 1.
		Assert.Equal(0.5f, animator.GetFloat("right"));
		Assert.True(animator.GetBool("grounded"));
		Assert.Equal(1f, animator.GetIKPositionWeight(AvatarIKGoal.LeftFoot));
		Assert.Equal(rider.rightHandObj.position, animator.GetIKPosition(AvatarIKGoal.RightHand));
		// At speed 20 the left foot gets no IK target and stays at zero; at 40 it follows
		// leftFootObj.
		Assert.Equal(Vector3.zero, animator.GetIKPosition(AvatarIKGoal.LeftFoot));
		bike.speed = 40;
		Engine.Step();
		Assert.Equal(rider.leftFootObj.position, animator.GetIKPosition(AvatarIKGoal.LeftFoot));
		rider.ikActive = false;
		Engine.Step();
		Assert.Equal(0f, animator.GetIKPositionWeight(AvatarIKGoal.RightHand));

		rider.DestroyBike();
		// A second DestroyBike call must not make a second explosion; the one it makes is parented
		// to the rider, at the rider's position.
		rider.DestroyBike();
		GameObject explosion = Find("explosion(Clone)");
		Assert.Equal(rider.transform.position, explosion.transform.position);
		Assert.Same(rider.transform, explosion.transform.parent);
		Object.Destroy(explosion);
		Assert.Null(Find("explosion(Clone)"));
		Assert.False(Find("Motorbike").GetComponent<AudioSource>().enabled);
		Assert.False(Find("Motorbike").GetComponent<Rigidbody>().isKinematic);
		Assert.Null(rider.player.parent);
		Assert.False(animator.enabled || rider.player.GetComponent<Animator>().enabled);
		foreach (Rigidbody bone in rider.playerRoot.GetComponentsInChildren(typeof(Rigidbody))) Assert.False(bone.isKinematic);
		foreach (Collider bone in rider.playerRoot.GetComponentsInChildren(typeof(Collider))) Assert.True(bone.enabled);
		Vector3 crashed = Find("Opponent").transform.position;
		Engine.Run(1);
		Assert.Equal(crashed, Find("Opponent").transform.position);
	}

	// Job 20.
	[Fact]
	public void MinimapFollowsAndLookAtTurnsByYaw() {
		New();
		Transform target = new GameObject("Target").transform;
		target.position = new Vector3(10, 0, 20);
		PlayerFollowScript follow = new GameObject("Minimap Camera").AddComponent<PlayerFollowScript>();
		follow.transform.position = new Vector3(0, 50, 0);
		follow.target = target;
		LookAtScript look = new GameObject("Arrow").AddComponent<LookAtScript>();
		look.transform.position = new Vector3(0, -10, 10);
		look.target = target;
		Engine.Step();
		// The follow camera keeps its height of 50 and takes the target's x and z.
		Assert.Equal(new Vector3(10, 50, 20), follow.transform.position);
		Assert.Equal(0f, look.transform.localEulerAngles.x);
		// From (0, -10, 10) to (10, 0, 20) the offset is 10 along both x and z, so the yaw is 45
		// degrees. The 10-unit height gap still leaves the pitch at 0.
		Assert.Equal(45f, look.transform.localEulerAngles.y, 3);
	}
}
