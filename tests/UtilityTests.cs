/*
 * Checks Timer and Utils against the Engine's simulated clock, screen, keys and reachability,
 * resetting the Engine first. The assembly attribute turns off parallel tests, since every test
 * shares the Engine's static state.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class UtilityTests {
	// Job 25: level time without paused spans, Toggle once per duration, Increment and Decrement.
	[Fact]
	public void TimerCountsLevelTimeWithoutPauses() {
		Engine.Reset();
		Timer timer = null;
		Engine.AddScene("Timer", () => timer = new GameObject("Timer").AddComponent<Timer>());
		Application.LoadLevel(0);
		Engine.Step();
		Engine.Run(2);
		Assert.Equal(2, timer.GetElapsedTime());
		timer.pause();
		Engine.Run(3);
		Assert.Equal(2, timer.GetElapsedTime());
		Assert.False(timer.Toggle());
		timer.resume();
		Engine.Run(1);
		// The 3 s paused span is not counted: 2 s before the pause plus 1 s after it make 3.
		Assert.Equal(3f, timer.GetElapsedSeconds());
		timer.SetTimeDuration(3);
		Assert.True(timer.Toggle());
		Assert.False(timer.Toggle());
		Engine.Run(2);
		Assert.False(timer.Toggle());
		Engine.Run(1);
		// With a 3 s duration, Toggle is true once per period: at 3 s, then not again until 6 s.
		Assert.True(timer.Toggle());
		timer.Increment(1);
		Assert.Equal(5, timer.GetElapsedTime());
		timer.Increment(10);
		// Increment lowers the elapsed time, 6 to 5, and stops at 0.
		Assert.Equal(0, timer.GetElapsedTime());
		Engine.Run(1);
		timer.Decrement(5);
		Assert.Equal(6, timer.GetElapsedTime());
		timer.Decrement(20);
		Assert.Equal(0, timer.GetElapsedTime());
	}

	// Job 26: values for 960x640 scaled to the screen, the back key and reachability.
	[Fact]
	public void UtilsScaleToTheScreenAndReadTheDevice() {
		Engine.Reset();
		Screen.width = 1920;
		Screen.height = 1080;
		Assert.Equal(960f, Utils.getX(480));
		Assert.Equal(540f, Utils.getY(320));
		// Against a 960x640 base, a 1920x1080 screen gives an x factor of 2 and a y factor of
		// 1.6875. getMultiResX(3) equals 3 × (1920/1080) / (960/640), about 3.5556.
		Assert.Equal(3.5556f, Utils.getMultiResX(3), 3);
		Transform t = new GameObject("Button").transform;
		t.localScale = new Vector3(3, 2, 1);
		Utils.makeMultiresObject(t);
		Assert.Equal(3.5556f, t.localScale.x, 3);
		Assert.Equal(2f, t.localScale.y);
		Assert.Equal(1.6875f, Utils.getMultiObjectY(t), 3);
		Assert.False(new Utils().isBackKeyPressed());
		Engine.keysDown.Add(KeyCode.Escape);
		Assert.True(new Utils().isBackKeyPressed());
		Assert.False(Utils.isInternetConnected());
		Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
		Assert.True(Utils.isInternetConnected());
	}
}
