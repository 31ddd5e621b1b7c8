/*
 * Sets up the main menu. It keeps one Music object alive across scenes and, when the flag set by
 * the level-selection and gameplay screens is on, alternates between two interstitial placements.
 * It also handles the menu buttons, the intro skip and the Android back key.
 * SkipButton_OnClickListener and EnableControls both move a camera to the CAMERA Pos object and
 * show the menu. The rate and more buttons open store pages and log events.
 */
using UnityEngine;

/**
 * Used for Making use Ad SDK
 */
using SelteMex;
public class MainMenuScript : MonoBehaviour {

	public GameObject music, rateUsDialog;
	public GameObject Menu;

	// Use this for initialization
	void Start () {
		
		Application.targetFrameRate = 60;

		// The music object is created only when none named Music exists, so returning to the menu
		// keeps a single copy. The clone suffix is stripped so this lookup finds it next time.
		if (!GameObject.Find("Music")){
			GameObject mus = Instantiate (music, Vector3.zero, Quaternion.identity) as GameObject;
			mus.name = music.name.Replace("(Clone)",string.Empty);
		}
		DontDestroyOnLoad (GameObject.Find ("Music"));
		GameConstants.isLevelLoaded = false;

		// The flag is cleared after one request, so each setting of it yields at most one menu
		// interstitial. MM_Ad_Call alternates between 0 and 1 to switch between the MainMenu and
		// MainMenu1 placements.
		if (PlayerPrefs.GetInt ("ChartBoastPart") == 1) {
			MelrovikAds.logScreen ("In Back to main menu ads");
			if(PlayerPrefs.GetInt("MM_Ad_Call")==0){
				MelrovikAds.getInterestitial ("MainMenu");
				Debug.Log("MM AD HZ");
				PlayerPrefs.SetInt("MM_Ad_Call",1);
			}else{
				MelrovikAds.getInterestitial ("MainMenu1");
				Debug.Log("MM AD Unity");
				PlayerPrefs.SetInt("MM_Ad_Call",0);
			}
			PlayerPrefs.SetInt ("ChartBoastPart", 0);
		}
		MelrovikAds.logScreen("MainMenu");
	}

	void Update () {

		// Escape reports the Android back key; it is acted on only on Android, where it requests
		// an exit ad.
		if (Input.GetKeyUp (KeyCode.Escape) && (Application.platform == RuntimePlatform.Android)) {			
			MelrovikAds.getExitAd("MainMenu");
		}
	}

	private void ShowRateUsDialog(){
		// A stored rateus of 1, written by the like button, keeps this dialog hidden from then on.
		if (PlayerPrefs.GetInt ("rateus", 0) == 0) {
			rateUsDialog.SetActive(true);
		}
	}

	public void StartButtonClick(){
		audio.Play ();
		Application.LoadLevel ("LevelSelectionScene");
		MelrovikAds.logScreen("Start Button click");
	}
	public void LikeItButton_OnClickListener(){
		audio.Play ();
		// Saving right away keeps the rated flag even if the app is left for the store and never
		// returns.
		PlayerPrefs.SetInt ("rateus", 1);
		PlayerPrefs.Save ();
		Application.OpenURL("market://details?id="+AdNetworkID_Android.PACKAGE_NAME);
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android){
			FlurryAgent.Instance.logEvent ("Like It Button Click");
		}
		MelrovikAds.logScreen("Rate Button click");
	}

	public void MoreButton_OnClickListener(){
		audio.Play ();
		Application.OpenURL (AdNetworkID_Android.MORE_APPS_URL);
		MelrovikAds.logScreen("More Button click");
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android){
			FlurryAgent.Instance.logEvent ("More Button Clicked ");
		}
	}

	public void SkipButton_OnClickListener(GameObject button){
		button.SetActive (false);
		GameObject AnimCam = GameObject.Find ("Anim CAMERA");
		// Removing the Animator stops the intro animation, so it cannot move the camera away from
		// the pose set next.
		Destroy (AnimCam.GetComponent<Animator>());
		AnimCam.transform.position = GameObject.Find ("CAMERA Pos").transform.position;
		AnimCam.transform.eulerAngles = GameObject.Find ("CAMERA Pos").transform.eulerAngles;
		Menu.SetActive(true);
	}

	public void EnableControls(){
		GameObject.Find ("Skip").SetActive (false);
		transform.position = GameObject.Find ("CAMERA Pos").transform.position;
		transform.eulerAngles = GameObject.Find ("CAMERA Pos").transform.eulerAngles;
		Menu.SetActive(true);
	}

	private void OnApplicationQuit() {
		Debug.Log ("   *****   Unity3D :     OnApplicationQuit()    called");
		MelrovikAds.onApplicationQuit ();
	}
}
