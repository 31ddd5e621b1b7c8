/*
 * Logs the level to MelrovikAds and runs a start countdown. After 1.5 s it plays the audio, then
 * shows children 0, 1 and 2 one second apart. Another 2.5 s later it sends EnableCarControls.
 */
using UnityEngine;
using System.Collections;

/**
 * Used for Making use Ad SDK
 */
using SelteMex;

public class GamePlayScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		MelrovikAds.logScreen ("Playing Level "+Application.loadedLevelName);
		StartCoroutine (StartCountDown (1.5f));

		MelrovikAds.logScreen ("Level "+Application.loadedLevel);

	}

	private IEnumerator StartCountDown(float delay){
		yield return new WaitForSeconds (delay);
		audio.Play ();
		transform.GetChild (0).gameObject.SetActive (true);
		yield return new WaitForSeconds (1);
		transform.GetChild (1).gameObject.SetActive (true);
		yield return new WaitForSeconds (1);
		transform.GetChild (2).gameObject.SetActive (true);
		yield return new WaitForSeconds (2.5f);
		// SendMessage reaches only components on this same GameObject.
		SendMessage ("EnableCarControls");
	}

	private void OnApplicationQuit() {
		Debug.Log ("   *****   Unity3D :     OnApplicationQuit()    called");
		MelrovikAds.onApplicationQuit ();
	}
}
