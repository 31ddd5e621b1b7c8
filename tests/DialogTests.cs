/*
 * Runs the pause, level-complete and level-failed dialogs of a race through the Game helpers. It
 * checks their effects on PlayerPrefs, Time.timeScale, the bike engine sounds, the loaded scene
 * and Engine.log. Each test starts with New, and most call Race to reach a running level before
 * taking a dialog's script from Dialog. A scene change asked for by a button is expected only
 * after the next Engine.Step, so each test steps before reading Application.loadedLevelName. Ad
 * turns are read back through LastAd and the Ads and ChartBoastPart counters.
 */
using UnityEngine;
using Xunit;
using static Game;

public class DialogTests {
	/// <summary>
	/// True while either bike's engine sound plays, so Assert.False(Engines()) needs both Motorbike
	/// and Motorbike1 stopped.
	/// </summary>
	static bool Engines() {
		return Find("Motorbike1").GetComponent<AudioSource>().isPlaying || Find("Motorbike").GetComponent<AudioSource>().isPlaying;
	}

	// Job 21: pause, resume, restart and main menu.
	[Fact]
	public void PauseMenuHoldsTheRace() {
		New();
		Race();
		PauseScript pause = Dialog("Pause Menu").GetComponent<PauseScript>();
		pause.PauseButtonClick();
		Assert.False(Engines());
		Assert.True(Find("Canvas").GetComponent<AudioSource>().isPlaying);
		// A bound below 0.001, rather than exact zero, lets the dialog freeze time with any very
		// small scale.
		Assert.True(Time.timeScale < 0.001f);
		Assert.True(pause.gameObject.activeSelf);
		pause.ResumeButtonClick();
		Assert.True(Find("Motorbike1").GetComponent<AudioSource>().isPlaying && Find("Motorbike").GetComponent<AudioSource>().isPlaying);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(pause.gameObject.activeSelf);
		PlayerPrefs.SetInt("Checkpoint", 2);
		GameObject opponent = Find("Opponent");
		pause.RestartButtonClick();
		Assert.Equal(0, PlayerPrefs.GetInt("Checkpoint"));
		Engine.Step();
		Assert.Equal("Level1", Application.loadedLevelName);
		// A new Opponent object shows the level was loaded again, not just unpaused.
		Assert.NotSame(opponent, Find("Opponent"));
		Dialog("Pause Menu").GetComponent<PauseScript>().MainMenuButtonClick();
		Assert.Equal("MainMenu", GameConstants.sceneToLoad);
		Engine.Step();
		Assert.Equal("Loading", Application.loadedLevelName);
	}

	// Job 21: reset car at checkpoint 0 turns through four ads; Ads from 4 up is left alone.
	[Fact]
	public void ResetCarTurnsThroughFourAds() {
		New();
		Race();
		PauseScript pause = Dialog("Pause Menu").GetComponent<PauseScript>();
		// Starting from Ads 0, the counter goes 0, 1, 2, 3, back to 0 and then 1. That picks
		// GamePlay, GamePlay1, GamePlay2, GamePlay3 and GamePlay again.
		foreach (string ad in new[] { "GamePlay", "GamePlay1", "GamePlay2", "GamePlay3", "GamePlay" }) {
			pause.ResetCar();
			Assert.Equal("ads: getInterestitial " + ad, LastAd());
		}
		Assert.Equal(1, PlayerPrefs.GetInt("Ads"));
		Assert.Equal(1, PlayerPrefs.GetInt("ChartBoastPart"));
		PlayerPrefs.SetInt("Ads", 4);
		Engine.log.Clear();
		pause.ResetCar();
		Assert.Null(LastAd());
		Assert.Equal(4, PlayerPrefs.GetInt("Ads"));
		GameObject opponent = Find("Opponent");
		// ResetCar reloads the level on the next Step even when no ad is shown.
		Engine.Step();
		Assert.NotSame(opponent, Find("Opponent"));
	}

	// Job 22: unlock, ad, engines, lap times, frozen time; Restart, Main menu and Next.
	[Fact]
	public void LevelCompleteUnlocksAndShowsTheLapTimes() {
		New();
		PlayerPrefs.SetInt("Selected Level", 3);
		PlayerPrefs.SetInt("Levels Unlocked", 3);
		// Ads 7 gives 7 % 5 = 2, the third of the five names, GamePlay1, and that one show raises
		// Ads to 8.
		PlayerPrefs.SetInt("Ads", 7);
		int[] laps = { 65, 70, 62 };
		for (int i = 0; i < 3; i++) PlayerPrefs.SetInt("Lap " + (i + 1), laps[i]);
		// The stored best lap equals the fastest of the three laps, 62 s, so the dialog shows it
		// as 01:02.
		PlayerPrefs.SetInt("Level1BestLap", 62);
		Race();
		PlayerPrefs.SetInt("Checkpoint", 2);
		GameObject complete = Dialog("Level Complete");
		complete.SetActive(true);
		Engine.Step();
		Assert.Equal(4, PlayerPrefs.GetInt("Levels Unlocked"));
		Assert.Equal(0, PlayerPrefs.GetInt("Checkpoint"));
		Assert.Equal("ads: getInterestitial GamePlay1", LastAd());
		Assert.Equal(8, PlayerPrefs.GetInt("Ads"));
		Assert.False(Engines());
		Assert.True(Time.timeScale < 0.001f);
		Transform times = complete.transform.FindChild("Laps Time");
		// Seconds are shown as mm:ss, so 65 becomes 01:05. The label spacing, four spaces after a
		// lap number and five after Best Lap, must match exactly.
		string[] texts = { "Lap 1    01:05", "Lap 2    01:10", "Lap 3    01:02", "Best Lap     01:02" };
		for (int i = 0; i < 4; i++) Assert.Equal(texts[i], times.GetChild(i).GetComponent<UnityEngine.UI.Text>().text);

		complete.GetComponent<GameCompleteScript>().RestartButtonClick();
		Assert.Equal(1f, Time.timeScale);
		Engine.Step();
		complete = Dialog("Level Complete");
		Assert.False(complete.activeSelf);
		complete.SetActive(true);
		Engine.Step();
		// Completing level 3 again, with 4 already unlocked, leaves the count at 4.
		Assert.Equal(4, PlayerPrefs.GetInt("Levels Unlocked"));
		complete.GetComponent<GameCompleteScript>().MainMenuButtonClick();
		Assert.Equal("MainMenu", GameConstants.sceneToLoad);
		complete.GetComponent<GameCompleteScript>().NextButtonClick();
		Assert.Equal(4, PlayerPrefs.GetInt("Selected Level"));
		Assert.Equal("Level4", GameConstants.sceneToLoad);
		// Next goes through the Loading scene first, then reaches Level4 one Step later.
		Assert.False(GameConstants.isLevelLoaded);
		Engine.Step();
		Assert.Equal("Loading", Application.loadedLevelName);
		Engine.Step();
		Assert.Equal("Level4", Application.loadedLevelName);
	}

	// Job 22: nothing unlocks past level 10, and Next goes back to level selection.
	[Fact]
	public void LastLevelUnlocksNothing() {
		New();
		PlayerPrefs.SetInt("Selected Level", 10);
		PlayerPrefs.SetInt("Levels Unlocked", 10);
		Race();
		Dialog("Level Complete").SetActive(true);
		Engine.Step();
		Assert.Equal(10, PlayerPrefs.GetInt("Levels Unlocked"));
		Dialog("Level Complete").GetComponent<GameCompleteScript>().NextButtonClick();
		Engine.Step();
		Assert.Equal("LevelSelectionScene", Application.loadedLevelName);
	}

	// Jobs 22 and 23: both dialogs pick one of five ads by Ads % 5.
	[Fact]
	public void CompleteAndFailDialogsTurnThroughFiveAds() {
		New();
		Race();
		GameCompleteScript complete = Dialog("Level Complete").GetComponent<GameCompleteScript>();
		GameFailScript failed = Dialog("Level Failed").GetComponent<GameFailScript>();
		string[] ads = { "AppLovinTag", "GamePlay", "GamePlay1", "GamePlay2", "GamePlay3" };
		// Both dialogs share the Ads counter, which rises by one per call without wrapping. The
		// name is ads[Ads % 5], so the sixth call, with Ads 5, shows AppLovinTag again.
		for (int i = 0; i < 10; i++) {
			if (i < 5) complete.ShowAds(); else failed.ShowAds();
			Assert.Equal("ads: getInterestitial " + ads[i % 5], LastAd());
		}
		Assert.Equal(10, PlayerPrefs.GetInt("Ads"));
	}

	// Job 23: clock and engines stopped, an ad, frozen time; Restart and Main menu.
	[Fact]
	public void LevelFailedStopsTheRace() {
		New();
		PlayerPrefs.SetInt("Ads", 3);
		Race();
		// Running 2.1 s moves the clock off its starting value before the dialog appears.
		Engine.Run(2.1f);
		string clock = Text("TimeText");
		GameObject failed = Dialog("Level Failed");
		failed.SetActive(true);
		Engine.Step();
		Assert.Equal("ads: getInterestitial GamePlay2", LastAd());
		Assert.Equal(4, PlayerPrefs.GetInt("Ads"));
		Assert.Equal(1, PlayerPrefs.GetInt("ChartBoastPart"));
		Assert.False(Engines());
		Assert.True(Time.timeScale < 0.001f);
		// Time is set running again by hand, so an unchanged clock after 2 s shows that the dialog
		// stopped the timer itself.
		Time.timeScale = 1;
		Engine.Run(2);
		Assert.Equal(clock, Text("TimeText"));

		GameObject opponent = Find("Opponent");
		failed.GetComponent<GameFailScript>().RestartButtonClick();
		Engine.Step();
		Assert.NotSame(opponent, Find("Opponent"));
		PlayerPrefs.SetInt("Checkpoint", 2);
		Dialog("Level Failed").GetComponent<GameFailScript>().MainMenuButtonClick();
		Assert.Equal(0, PlayerPrefs.GetInt("Checkpoint"));
		Assert.Equal(1f, Time.timeScale);
		Engine.Step();
		Assert.Equal("Loading", Application.loadedLevelName);
		Engine.Step();
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	// Job 24.
	[Fact]
	public void AdSdkCallbacksReachTheSdk() {
		New();
		Race();
		Dialog("Level Complete").GetComponent<GameCompleteScript>().NetworkCallSuccess("settings");
		Assert.True(Logged("ads: init settings"));
		Dialog("Level Failed").GetComponent<GameFailScript>().NetworkCallFailure("offline");
		// A failed network call reaches the SDK init with no settings, which is logged as null.
		Assert.True(Logged("ads: init null"));
		Engine.Broadcast("OnApplicationQuit");
		Assert.True(Logged("ads: onApplicationQuit"));
		Load("LevelSelectionScene");
		Engine.Broadcast("OnApplicationPause", true);
		Assert.True(Logged("ads: onApplicationPause True"));
	}
}
