using UnityEngine;
using System.Collections;
using SWS;

public class OpponentScript : MonoBehaviour {

	public int speed;

	private splineMove mySpline;
	private float timeVal, speedVal;
	private bool isFirstLap = true, isResumed;

	// Use this for initialization
	void Start () {
		mySpline = gameObject.GetComponent<splineMove> ();
		StartCoroutine (ResetSpeed (0.2f));
	}
	
	// Update is called once per frame
	void Update () {
		// The opponent waits 4 s, then resumes once and accelerates by 10 per second until its path
		// speed reaches speed. For example, a speed of 40 takes about 4 s.
		if (timeVal < 4f) {
			timeVal += 1 * Time.deltaTime;
		} else if (timeVal >= 4f && !isResumed) {
			isResumed = true;
			timeVal = 4f;
			mySpline.Resume();
		}

		if (mySpline.speed < speed && timeVal==4) {
			speedVal += 10 * Time.deltaTime;
			mySpline.ChangeSpeed(speedVal);
		}
	}

	private IEnumerator ResetSpeed(float delay){
		yield return new WaitForSeconds (delay);
		mySpline.ChangeSpeed (1);
	}

	public void ChangeSpeed(int speed) {
		mySpline.ChangeSpeed (speed);
	}

	public void Pause() {
		// Only the first call pauses; later calls do nothing.
		if(isFirstLap){
			isFirstLap = false;
			mySpline.Pause();
		}
	}
}
