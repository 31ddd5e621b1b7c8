/*
 * Shrinks a bar's x scale once per second as the level's countdown and shows the fail dialog when
 * it runs out. The limit is read from PlayerPrefs, or 300 if missing.
 */
using UnityEngine;
using System.Collections;

public class LevelTimerScript : MonoBehaviour {

	public Transform bar;
	public GameObject gameFailDialog;

	private float timeOfLevel, decValue;

	// Use this for initialization
	void Start () {
		LevelSelectionScript levelSelect = new LevelSelectionScript ();
		levelSelect.GetLevelData ();
		timeOfLevel = PlayerPrefs.GetInt ("Level Time", 300);
		// For example, an x scale of 1 and a limit of 200 give a step of 0.005 per second.
		decValue = bar.transform.localScale.x / timeOfLevel;

		GameConstants.wasInGamePlay = true;
	}

	public void StartTimer(){
		StartCoroutine (DecTimer (1f));
	}

	private IEnumerator DecTimer(float delay){
		yield return new WaitForSeconds (delay);
		bar.localScale = new Vector3 (bar.localScale.x-decValue, bar.localScale.y, bar.localScale.z);
		// The coroutine schedules itself again only while more than one step remains.
		if (bar.localScale.x> decValue) {
			StartCoroutine(DecTimer(1f));
		}else{
			gameFailDialog.SetActive(true);
		}
	}
}
