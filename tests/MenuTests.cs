/*
 * Loads the main menu, level selection and loading scenes through the Game helpers and presses
 * their buttons directly. It checks PlayerPrefs, the GameConstants fields, the loaded scene and
 * the lines in Engine.log. Store links, analytics and ad calls are verified only as logged text.
 * Application.platform is switched inside a test to reach the mobile-only branches. A scene change
 * asked for by a button shows in Application.loadedLevelName only after the next Engine.Step.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

public class MenuTests {
	/// <summary>
	/// MainMenuScript sits on the animated camera object, so every menu call goes through Anim
	/// CAMERA.
	/// </summary>
	static MainMenuScript Menu() {
		return Find("Anim CAMERA").GetComponent<MainMenuScript>();
	}

	// Job 1, with the menu's two interstitial turns.
	[Fact]
	public void MainMenuKeepsOneMusicAndAlternatesItsAds() {
		New();
		GameConstants.isLevelLoaded = true;
		// The ad is expected only while ChartBoastPart is 1, and the load sets it to 0. The third
		// load, with the counter left at 0, therefore shows none and the total stays 2. With the
		// same counter value, the second show names MainMenu1, so the two names alternate across
		// loads.
		PlayerPrefs.SetInt("ChartBoastPart", 1);
		Load("MainMenu");
		GameObject music = GameObject.FindGameObjectWithTag("Music");
		Assert.Equal("Music", music.name);
		Assert.False(GameConstants.isLevelLoaded);
		Assert.Equal("ads: getInterestitial MainMenu", LastAd());
		Assert.Equal(0, PlayerPrefs.GetInt("ChartBoastPart"));
		PlayerPrefs.SetInt("ChartBoastPart", 1);
		Load("MainMenu");
		Assert.Equal("ads: getInterestitial MainMenu1", LastAd());
		Load("MainMenu");
		Assert.Equal(2, Engine.log.Count(l => l.StartsWith("ads: getInterestitial")));
		// Three loads still leave one tagged Music object, the first one, so a later copy must not
		// replace it.
		Assert.Same(music, GameObject.FindGameObjectWithTag("Music"));
		Object.Destroy(music);
		Assert.Null(Find("Music"));
	}

	// Job 2: the skip button and the intro animation's end both show the menu at the camera pose.
	[Fact]
	public void IntroSkipAndIntroEndShowTheMenu() {
		New();
		Load("MainMenu");
		Assert.Null(Find("Menu"));
		Menu().SkipButton_OnClickListener(Find("Skip"));
		Transform camera = Find("Anim CAMERA").transform, pose = Find("CAMERA Pos").transform;
		Assert.Null(Find("Skip"));
		// Skipping removes the camera's Animator and puts the camera at the CAMERA Pos position
		// and rotation.
		Assert.Null(camera.GetComponent<Animator>());
		Assert.Equal(pose.position, camera.position);
		Assert.Equal(pose.eulerAngles, camera.eulerAngles);
		Assert.NotNull(Find("Menu"));
		Load("MainMenu");
		// Sending EnableControls to the camera gives the same outcome as the skip button; only the
		// position is compared here.
		Find("Anim CAMERA").SendMessage("EnableControls");
		Assert.Null(Find("Skip"));
		Assert.Equal(Find("CAMERA Pos").transform.position, Find("Anim CAMERA").transform.position);
		Assert.NotNull(Find("Menu"));
	}

	// Job 3.
	[Fact]
	public void StartButtonOpensLevelSelection() {
		New();
		Load("MainMenu");
		Menu().StartButtonClick();
		Assert.True(Find("Anim CAMERA").GetComponent<AudioSource>().isPlaying);
		Engine.Step();
		Assert.Equal("LevelSelectionScene", Application.loadedLevelName);
	}

	// Job 4, with its mobile-only analytics event.
	[Fact]
	public void LikeItRatesAndOpensTheStore() {
		New();
		Load("MainMenu");
		Menu().LikeItButton_OnClickListener();
		Assert.Equal(1, PlayerPrefs.GetInt("rateus"));
		Assert.True(Logged("OpenURL market://details?id=" + AdNetworkID_Android.PACKAGE_NAME));
		// On the default platform no flurry line is logged; the event appears once the platform is
		// Android.
		Assert.DoesNotContain(Engine.log, l => l.StartsWith("flurry"));
		Application.platform = RuntimePlatform.Android;
		Menu().LikeItButton_OnClickListener();
		Assert.True(Logged("flurry: logEvent Like It Button Click"));
	}

	// Job 5, with its mobile-only analytics event.
	[Fact]
	public void MoreAppsOpensTheStudioPage() {
		New();
		Load("MainMenu");
		Menu().MoreButton_OnClickListener();
		Assert.True(Logged("OpenURL " + AdNetworkID_Android.MORE_APPS_URL));
		Assert.DoesNotContain(Engine.log, l => l.StartsWith("flurry"));
		Application.platform = RuntimePlatform.IPhonePlayer;
		Menu().MoreButton_OnClickListener();
		Assert.True(Logged("flurry: logEvent More Button Clicked "));
	}

	// Job 6: the exit ad on Android only.
	[Fact]
	public void BackKeyShowsTheExitAdOnAndroid() {
		New();
		Load("MainMenu");
		// Escape in keysUp counts as a released key for one Step; the exit ad is expected only
		// once the platform is Android.
		Engine.keysUp.Add(KeyCode.Escape);
		Engine.Step();
		Assert.False(Logged("ads: getExitAd MainMenu"));
		Application.platform = RuntimePlatform.Android;
		Engine.keysUp.Add(KeyCode.Escape);
		Engine.Step();
		Assert.True(Logged("ads: getExitAd MainMenu"));
	}

	// Job 7: each button stores the choice and hides the dialog; the log line is mobile-only.
	[Fact]
	public void RateUsButtonsStoreTheChoice() {
		New();
		Load("MainMenu");
		GameObject dialog = Dialog("Rate Us");
		RateusScript rate = dialog.GetComponent<RateusScript>();
		dialog.SetActive(true);
		// A Step after showing the dialog runs one frame before its buttons are pressed.
		Engine.Step();
		rate.likeItButton_OnClickListener();
		Assert.Equal(1, PlayerPrefs.GetInt("rateus"));
		Assert.True(Logged("OpenURL market://details?id=" + AdNetworkID_Android.PACKAGE_NAME));
		Assert.False(Logged("ads: logScreen Like It Button Click"));
		Assert.False(dialog.activeSelf);
		Assert.True(Find("Canvas").GetComponent<AudioSource>().isPlaying);
		Application.platform = RuntimePlatform.IPhonePlayer;
		dialog.SetActive(true);
		rate.notNowButton_OnClickListener();
		Assert.Equal(0, PlayerPrefs.GetInt("rateus"));
		Assert.True(Logged("ads: logScreen Not Now Button Click"));
		Application.platform = RuntimePlatform.Android;
		// rateus is set to 1 first so that the bug button's reset to 0 can be seen.
		PlayerPrefs.SetInt("rateus", 1);
		dialog.SetActive(true);
		rate.bugButton_OnClickListener();
		// The mail is composed through the Java class, with its arguments joined by commas as the
		// Java stub logs them.
		Assert.True(Logged("java: com.oas.emailcompose.EmailActivity.sendEmail(" + AdNetworkID_Android.EMAIL_SUBJECT + ", "
			+ AdNetworkID_Android.PACKAGE_NAME + ", " + AdNetworkID_Android.EMAIL_VERSION + ", feedback@studio.example)"));
		Assert.Equal(0, PlayerPrefs.GetInt("rateus"));
		Assert.True(Logged("ads: logScreen Bug Button Click "));
		Assert.False(dialog.activeSelf);
	}

	// Job 8.
	[Fact]
	public void LevelSelectionShowsUnlockedLevelsAndBestLaps() {
		New();
		PlayerPrefs.SetInt("Levels Unlocked", 3);
		PlayerPrefs.SetInt("Level2BestLap", 135);
		Load("LevelSelectionScene");
		Transform levels = Find("Levels").transform;
		// Child 0 of each level button is expected active only from index 3 up, which is the seven
		// locked levels when three are unlocked.
		for (int i = 0; i < 10; i++) Assert.Equal(i >= 3, levels.GetChild(i).GetChild(0).gameObject.activeSelf);
		// 135 s shows as 02:15, and a level with no stored best lap shows --:--.
		Assert.Equal("Best Lap    02:15", levels.GetChild(1).GetChild(1).GetComponent<Text>().text);
		Assert.Equal("Best Lap    --:--", levels.GetChild(0).GetChild(1).GetComponent<Text>().text);
		Engine.Run(0.2f);
		Assert.InRange(levels.GetChild(0).localPosition.y, -600, 100);
		Engine.Run(0.25f);
		// After 0.45 s the buttons have settled in rows of four, four and two, at heights 144, -23
		// and -185.
		float[] rows = { 144, 144, 144, 144, -23, -23, -23, -23, -185, -185 };
		for (int i = 0; i < 10; i++) Assert.Equal(rows[i], levels.GetChild(i).localPosition.y);
	}

	// Job 9, with a locked level button.
	[Fact]
	public void PickingALevelStoresItsDataAndLoadsIt() {
		New();
		Load("MainMenu");
		PlayerPrefs.SetInt("Levels Unlocked", 3);
		Menu().StartButtonClick();
		Engine.Step();
		LevelSelectionScript selection = Find("Canvas").GetComponent<LevelSelectionScript>();
		// Level 4 is locked while three levels are unlocked, so its button only plays the click
		// and Selected Level stays 0.
		selection.LevelButtonClick(4);
		Engine.Step();
		Assert.True(Find("Canvas").GetComponent<AudioSource>().isPlaying);
		Assert.Equal("LevelSelectionScene", Application.loadedLevelName);
		Assert.Equal(0, PlayerPrefs.GetInt("Selected Level"));
		Assert.NotNull(Find("Music"));
		selection.LevelButtonClick(3);
		Assert.Equal(3, PlayerPrefs.GetInt("Selected Level"));
		Assert.Equal("Flatten the area with Roller", PlayerPrefs.GetString("Objective"));
		Assert.Equal(2, PlayerPrefs.GetInt("Bus Stops Count"));
		Assert.Equal(4, PlayerPrefs.GetInt("Passengers Count"));
		Assert.Equal(200, PlayerPrefs.GetInt("Level Time"));
		Assert.True(Logged("ads: destroyBanners"));
		Assert.Null(Find("Music"));
		Engine.Step();
		Assert.Equal("Loading", Application.loadedLevelName);
		Engine.Step();
		Assert.Equal("Level3", Application.loadedLevelName);
	}

	// Job 10.
	[Fact]
	public void BackFromLevelSelectionGoesThroughLoading() {
		New();
		Load("LevelSelectionScene");
		Find("Canvas").GetComponent<LevelSelectionScript>().BackButtonClick();
		Assert.Equal("MainMenu", GameConstants.sceneToLoad);
		Engine.Step();
		Assert.Equal("Loading", Application.loadedLevelName);
	}

	// Job 11.
	[Fact]
	public void LoadingScreenLoadsTheStoredScene() {
		New();
		// Loading reads GameConstants.sceneToLoad, so any stored name, here Level7, is loaded on
		// the next Step.
		GameConstants.sceneToLoad = "Level7";
		Load("Loading");
		Engine.Step();
		Assert.Equal("Level7", Application.loadedLevelName);
	}
}
