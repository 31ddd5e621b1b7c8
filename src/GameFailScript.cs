/*
 * Runs once this object is enabled. It logs a failed level to MelrovikAds, requests an
 * interstitial, stops the lap timer and both bike engine sounds, and almost freezes the game
 * through the time scale. Its two buttons set the time scale back to 1, then reload the same level
 * or go to the main menu through the Loading scene. As a network handler delegate, it passes
 * fetched data to MelrovikAds.init, or null on failure.
 */
using UnityEngine;

using SelteMex;

public class GameFailScript : PELDERIXNetworkHandlerDelegate {

	// Use this for initialization
	void Start () {
		MelrovikAds.logScreen ("Level "+Application.loadedLevel+" failed");
		ShowAds ();
		GameObject.Find ("TimeText").SendMessage ("StopTimer");
		GameObject.Find ("Motorbike1").GetComponent<AudioSource> ().Stop ();
		GameObject.Find ("Motorbike").GetComponent<AudioSource> ().Stop ();
		// A tiny value slows time almost to a stop without making it exactly 0. The time scale
		// carries over into the next scene, so both button handlers reset it to 1 before loading.
		Time.timeScale = 0.00001f;
	}

	public void MainMenuButtonClick(){
		Time.timeScale = 1;
		transform.root.audio.Play ();
		// Zeroing Checkpoint means a later PauseScript.ResetCar takes its ad-requesting branch.
		PlayerPrefs.SetInt ("Checkpoint", 0);
		GameConstants.sceneToLoad = "MainMenu";
		// The target scene is passed through GameConstants.sceneToLoad, which LoadingScript reads
		// in its Start and loads.
		Application.LoadLevel ("Loading");
	}

	public void RestartButtonClick(){
		Time.timeScale = 1;
		MelrovikAds.logScreen ("Level "+Application.loadedLevel+" Failed Restart");
		transform.root.audio.Play ();
		Application.LoadLevel (Application.loadedLevel);
	}

	public void ShowAds(){

		PlayerPrefs.SetInt ("ChartBoastPart", 1);
		// The stored Ads counter picks one of five interstitial placements by its value modulo 5,
		// then goes up by one. For example, a stored 7 gives 7 % 5 == 2, so it requests GamePlay1
		// and stores 8. A negative value that is not a multiple of 5 matches no branch and stays
		// as it is.
		int ads_frequency = PlayerPrefs.GetInt("Ads");
		print ("salvsflkn   "+ads_frequency);
		if(ads_frequency%5==0){

			MelrovikAds.getInterestitial ("AppLovinTag");
			MelrovikAds.logScreen ("Applovin Interstitial");
			Debug.Log("Applovin Interstitial");
			ads_frequency += 1;
			PlayerPrefs.SetInt ("Ads", ads_frequency);
		}else if(ads_frequency%5==1){
			MelrovikAds.getInterestitial ("GamePlay");
			Debug.Log("Admob Interstitial");
			MelrovikAds.logScreen ("Admob Interstitial");
			ads_frequency += 1;
			PlayerPrefs.SetInt ("Ads", ads_frequency);
		}else if(ads_frequency%5==2){
			MelrovikAds.getInterestitial ("GamePlay1");
			MelrovikAds.logScreen ("chartboost Interstitial");
			Debug.Log("chartboost Interstitial");
			ads_frequency += 1;
			PlayerPrefs.SetInt ("Ads", ads_frequency);
		}else if(ads_frequency%5==3){
			MelrovikAds.getInterestitial ("GamePlay2");
			MelrovikAds.logScreen ("Admob Interstitial");
			Debug.Log("Admob Interstitial");
			ads_frequency += 1;
			PlayerPrefs.SetInt ("Ads", ads_frequency);
		}else if(ads_frequency%5==4){
			MelrovikAds.getInterestitial ("GamePlay3");
			MelrovikAds.logScreen ("Heyzap Interstitial");
			Debug.Log("Heyzap Interstitial");
			ads_frequency += 1;
			PlayerPrefs.SetInt ("Ads", ads_frequency);
		}

		// AdShowTime rises by two on every call, whichever branch ran.
		GameConstants.AdShowTime++;
		GameConstants.AdShowTime++;
	}

	public override void NetworkCallFailure(string errorMsg)
	{
		// On failure MelrovikAds.init still runs, with null in place of the fetched data.
		MelrovikAds.init (null);
	}
		
	public override void NetworkCallSuccess(string data)
	{
		MelrovikAds.init (data);
	}

	private void OnApplicationQuit() {
		Debug.Log ("   *****   Unity3D :     OnApplicationQuit()    called");
		MelrovikAds.onApplicationQuit ();
	}
}
