/*
 * Handles the pause menu. Pausing silences both bikes and almost freezes time. Resuming restores
 * their audio and a time scale of 1, and the menu and restart buttons also reset the time scale
 * before loading. ResetCar reloads the current level and, when no checkpoint is saved, first
 * requests an interstitial from a four-step rotation kept in the Ads pref.
 */
using UnityEngine;
using UnityEngine.UI;

using SelteMex;

public class PauseScript : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}

	public void PauseButtonClick(){
		GameObject.Find ("Motorbike1").GetComponent<AudioSource> ().Pause ();
		GameObject.Find ("Motorbike").GetComponent<AudioSource> ().Pause ();
		transform.root.audio.Play ();
		// Time is slowed almost to 0 rather than stopped. Every exit path sets it back to 1,
		// because the value carries over into the next loaded scene.
		Time.timeScale = 0.000001f;
		gameObject.SetActive (true);
		if (PlayerPrefs.GetInt ("Ads", 0) != 1) {
		}
	}

	public void ResumeButtonClick(){
		GameObject.Find ("Motorbike1").GetComponent<AudioSource> ().Play ();
		GameObject.Find ("Motorbike").GetComponent<AudioSource> ().Play ();
		transform.root.audio.Play ();
		Time.timeScale = 1;
		gameObject.SetActive (false);
	}

	public void MainMenuButtonClick(){
		transform.root.audio.Play ();
		Time.timeScale = 1;
		GameConstants.sceneToLoad = "MainMenu";
		Application.LoadLevel ("Loading");
	}

	public void RestartButtonClick(){
		// Clearing the checkpoint means the next ResetCar takes the ad branch.
		PlayerPrefs.SetInt ("Checkpoint", 0);
		transform.root.audio.Play ();
		Time.timeScale = 1;
		Application.LoadLevel (Application.loadedLevel);
	}

	public void ResetCar(){
		int checkpoint = PlayerPrefs.GetInt ("Checkpoint", 0);
		if (checkpoint == 0) {
			MelrovikAds.logScreen ("Level "+Application.loadedLevel+" failed");
			PlayerPrefs.SetInt ("ChartBoastPart", 1);
			int ads_frequency = PlayerPrefs.GetInt("Ads");
			print ("salvsflkn   "+ads_frequency);
			// This cycles 0 to 3 and wraps to 0, while GameFailScript uses modulo 5. For example,
			// a stored 3 requests GamePlay3 and stores 0. A value of 4 or more, which
			// GameFailScript can leave behind, matches no branch and stays unchanged.
			if(ads_frequency==0){
				MelrovikAds.getInterestitial ("GamePlay");
				print("CB Interstitial");
				ads_frequency += 1;
				PlayerPrefs.SetInt ("Ads", ads_frequency);
			}else if(ads_frequency==1){
				MelrovikAds.getInterestitial ("GamePlay1");
				print("Admob Interstitial");
				ads_frequency += 1;
				PlayerPrefs.SetInt ("Ads", ads_frequency);
			}else if(ads_frequency==2){
				MelrovikAds.getInterestitial ("GamePlay2");
				print("Nothing");
				ads_frequency += 1;
				PlayerPrefs.SetInt ("Ads", ads_frequency);
			}else if(ads_frequency==3){
				MelrovikAds.getInterestitial ("GamePlay3");
				print("Nothing");
				ads_frequency = 0;
				PlayerPrefs.SetInt ("Ads", ads_frequency);
			}
			// AdShowTime rises by one here even when no branch matched.
			GameConstants.AdShowTime ++;
		}
		Application.LoadLevel (Application.loadedLevel);
	}
}
