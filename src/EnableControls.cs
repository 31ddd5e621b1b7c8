/*
 * Prepares a race scene when it loads. The first entry into a level reloads the scene once. With a
 * saved checkpoint it may show an interstitial, moves the car to that checkpoint's waypoint and
 * enables controls at once; otherwise it enables them after four seconds. Enabling turns on the
 * camera and the listed items, fills the best-lap label, hides this object and starts the
 * opponent.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class EnableControls : MonoBehaviour {

	public GameObject[] items;
	
	// Use this for initialization
	void Start () {
		// The flag is false on a fresh entry because NextButtonClick clears it. The scene then
		// reloads one second later, and the flag keeps that second load from reloading again.
		if(!GameConstants.isLevelLoaded){
			GameConstants.isLevelLoaded = true;
			StartCoroutine(Reload(1f));
			GameObject.Find("Opponent").GetComponent<SWS.splineMove>().Stop();
		}
		int checkpoint = PlayerPrefs.GetInt("Checkpoint", 0);
		if(checkpoint > 0){
			SelteMex.MelrovikAds.logScreen("Level "+Application.loadedLevel+ " CheckPoint");
			int adsCount = PlayerPrefs.GetInt("AdsCount", 0);
			// Only every fourth checkpoint start shows an ad, and the tag alternates: counts 0 and
			// 8 use "GamePlay", while 4 and 12 use "GamePlay2".
			if(adsCount % 4 == 0){
				if(adsCount % 8 == 0){
					print("Admob");
					SelteMex.MelrovikAds.getInterestitial("GamePlay");
				}
				else{
					print ("CB Interstitial");
					SelteMex.MelrovikAds.getInterestitial("GamePlay2");
				}
			}
			adsCount ++;
			PlayerPrefs.SetInt("AdsCount", adsCount);
		}
		if(checkpoint > 0){
			Transform checkpoints = GameObject.Find("Checkpoints").transform;
			// Checkpoint N maps to child N-1 of "Checkpoints", and that child's first child is the
			// waypoint.
			Transform wayPoint = checkpoints.GetChild(checkpoint - 1).GetChild(0);
			Transform player = GameObject.Find("SportCoupe").transform;
			player.localPosition = wayPoint.position;
			player.localEulerAngles = wayPoint.eulerAngles;
			StartCoroutine(EnableCarControls(0));
		}
		// With a checkpoint, the zero-delay call deactivates this object first, and in Unity that
		// stops this still-waiting coroutine.
		StartCoroutine(EnableCarControls(4));
	}
	
	IEnumerator Reload(float delay){
		yield return new WaitForSeconds(delay);
		Application.LoadLevel(Application.loadedLevel);
	}
	
	IEnumerator EnableCarControls(float delay){
		yield return new WaitForSeconds(delay);
		GameObject.Find("Main Camera").GetComponent<BikeCamera>().enableCamera = true;
		foreach(GameObject item in items){
			item.SetActive(true);
		}
		
		int bestLapTime = PlayerPrefs.GetInt(Application.loadedLevelName+"BestLap", 0);
		// Zero means no best lap is stored yet, so the label keeps its scene text.
		if(bestLapTime > 0){
			GameObject.Find("Best Lap").transform.GetChild(1).GetComponent<Text>().text = ToMiutesSeconds(bestLapTime);
		}
		gameObject.SetActive(false);
		GameObject.Find("Opponent").transform.GetChild(0).FindChild("Player").SendMessage("StartBike");
	}
	
	/// <summary>
	/// Converts whole seconds to "mm:ss", for example 125 becomes "02:05".
	/// </summary>
	string ToMiutesSeconds(int time){
		int minutes = time / 60;
		int seconds = time % 60;
		string mintutesSeconds = minutes.ToString ("00") + ":" + seconds.ToString ("00");
		return mintutesSeconds;
	}
}
