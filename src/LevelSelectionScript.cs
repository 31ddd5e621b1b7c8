/*
 * Drives the level-selection screen. It reads how many levels are unlocked, opens that many
 * buttons with their saved best laps, and slides the buttons into place with iTween. Picking an
 * unlocked level saves its number and copies that level's entries from the parallel arrays into
 * PlayerPrefs for gameplay scripts. It then loads the level through the Loading scene.
 */
using UnityEngine;
using UnityEngine.UI;

using SelteMex;

public class LevelSelectionScript : MonoBehaviour {

	public GameObject watchAdsButton;
	public Transform objectiveDialogs;

	private int totalUnlockedLevels;
	private int selectedLevel;

	/// <summary>
	/// These four arrays are parallel and indexed by level number minus one, so they cover levels 1
	/// to 10. For example, level 2 yields 1 bus stop, 2 passengers and a time of 200.
	/// </summary>
	private string[] missionObjectives = new string[]{"Clear Path through Mud", "Dump the mud with Dump Truck", "Flatten the area with Roller", "Take Building Material on site", "Build the Bridge","Paint the Road on Bridge", "Take Building Material on site", "Build the Bridge", "Paint the Road on Bridge", "Build the Bridge"};
	private int[] busStops = new int[]{1, 1, 2, 1, 1, 3, 1, 4, 2, 5};
	private int[] passengers = new int[]{1, 2, 4, 3, 1, 6, 3, 7, 5, 11};
	private int[] time = new int[]{60, 200, 200, 200, 210, 200, 200, 300, 200, 400};


	// Use this for initialization
	void Start () {
		
		// This flag makes MainMenuScript request one interstitial the next time the main menu
		// starts.
		PlayerPrefs.SetInt ("ChartBoastPart", 1);

		// With nothing saved yet this is 1, so the first level is open.
		totalUnlockedLevels = PlayerPrefs.GetInt ("Levels Unlocked", 1);
		CheckUnlockedLevels ();
		ButtonsAnimation ();

		PlayerPrefs.SetInt ("ChartBoastPart", 1);
		MelrovikAds.logScreen ("Level Selection Scene");

	}

	void Update(){
		
	}

	private void CheckUnlockedLevels(){
		Transform levels = GameObject.Find ("Levels").transform;
		for (int i = 0; i < levels.childCount; i++) {
			// A child whose index is below the unlocked count is opened by hiding its child 0. A
			// saved best lap of 0 or less leaves child 1's text unchanged.
			if(i<totalUnlockedLevels){
				Transform level = levels.GetChild(i);
				level.GetChild(0).gameObject.SetActive(false);
				int levelBestLapTime = PlayerPrefs.GetInt("Level"+(i+1)+"BestLap", 0);
				if(levelBestLapTime>0){
					level.GetChild(1).GetComponent<Text>().text = "Best Lap    "+ToMiutesSeconds(levelBestLapTime);
				}
			}
		}
	}

	private void ButtonsAnimation(){
		Transform levelBtns = transform.FindChild("Levels");
		// Exactly ten buttons are moved: 0 to 3, 4 to 7 and 8 to 9 each get their own target local
		// y.
		for(int i=0; i<10; i++){
			float val = 144;
			if(i<=3){
				val = 144;
			}else if(i<=7){
				val = -23;
			}else{
				val = -185;
			}
			iTween.MoveTo(levelBtns.GetChild(i).gameObject, iTween.Hash("y", val, "time", 0.4f, "islocal", true));
		}
	}

	private string ToMiutesSeconds(int time){
		// For example, 125 seconds gives 2 and 5, which format as 02:05.
		int minutes = time / 60;
		int seconds = time % 60;
		string milliSeconds = minutes.ToString("00")+":"+seconds.ToString("00");
		return milliSeconds;
	}

	public void WatchAdButtonClick(){
	}

	public void BackButtonClick(){
		audio.Play ();
		GameConstants.sceneToLoad = "MainMenu";
		Application.LoadLevel ("Loading");
	}

	public void LevelButtonClick(int levelNum){
		audio.Play ();
		// Locked levels only play the click sound.
		if (levelNum > totalUnlockedLevels) {
			return;
		}
		selectedLevel = levelNum;
		PlayerPrefs.SetInt ("Selected Level", levelNum);

		// GetLevelData reads Selected Level back from PlayerPrefs, so the SetInt above must come
		// first.
		GetLevelData ();

		MelrovikAds.destroyBanners();
		// Removes the object tagged Music before the level scene loads.
		Destroy (GameObject.FindGameObjectWithTag ("Music"));
		GameConstants.sceneToLoad = "Level"+levelNum;
		MelrovikAds.logScreen (GameConstants.sceneToLoad);
		Application.LoadLevel ("Loading");
	}

	public void GetLevelData(){
		// With no saved selection this uses level 1. A value outside 1 to 10 throws
		// IndexOutOfRangeException on the array lookups below.
		selectedLevel = PlayerPrefs.GetInt ("Selected Level", 1);
		PlayerPrefs.SetInt ("Selected Level", selectedLevel);
		PlayerPrefs.SetString ("Objective", missionObjectives [selectedLevel-1]);
		PlayerPrefs.SetInt ("Bus Stops Count", busStops [selectedLevel-1]);
		PlayerPrefs.SetInt ("Passengers Count", passengers [selectedLevel-1]);
		PlayerPrefs.SetInt ("Level Time", time[selectedLevel-1]);
	}

	public void incentivizeUsers(){
	}

	private void OnApplicationPause(bool pause) {
		MelrovikAds.onApplicationPause (pause);
	}

	private void OnApplicationResume() {
		MelrovikAds.onApplicationResume ();
	}

	private void OnApplicationQuit() {
		Debug.Log ("   *****   Unity3D :     OnApplicationQuit()    called");
		MelrovikAds.onApplicationQuit ();
	}
		
}
