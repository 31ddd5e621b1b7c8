/*
 * Counts laps for the player's bike, whose root is named Motorbike1, and for the opponent. Each
 * frame, a 40-unit ray from child 0 acts as the finish line and one from child 2 as a re-arm line.
 * A finish hit counts once, and a re-arm hit clears the flag so the next pass can count. Opponent
 * laps come from collisions with an object named Collider Exit. After the player's third lap, the
 * two counts decide which dialog appears.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LapScript : MonoBehaviour {

	public GameObject gameCompleteDialog, gameOverDialog;

	/// <summary>
	/// lapCount is the lap number shown to the player, so it starts at 1 rather than 0.
	/// </summary>
	private int lapCount = 1, oppLapCount;
	private bool isLapCompleted, isOppLapCompleted=false;

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {
		Debug.DrawRay (transform.GetChild (0).position, transform.GetChild (0).forward * 40);
		Debug.DrawRay (transform.GetChild (2).position, transform.GetChild (2).forward * 40);
		RaycastHit rch;
		if (Physics.Raycast (transform.GetChild (0).position, transform.GetChild (0).forward, out rch, 40)) {
			// The rays hit the bike over several frames, so isLapCompleted stops one crossing from
			// counting more than once.
			if (rch.transform.root.name.Equals ("Motorbike1") && !isLapCompleted) {
				transform.root.GetChild (1).gameObject.SetActive (false);
				isLapCompleted = true;
				GameObject.Find ("TimeText").SendMessage ("ResetTimer");
				// On laps 1 and 2 the counter advances; a finish hit while on lap 3 ends the race.
				if (lapCount < 3) {
					lapCount += 1;

					GameObject.Find ("Lap").GetComponent<Text> ().text = lapCount + "";
					GameObject lapNumText = GameObject.Find ("LapNum Text");
					lapNumText.GetComponent<Text>().text = "Lap "+lapCount;
					// Turning the label off and on again re-runs its enable behaviour.
					lapNumText.SetActive (false);
					lapNumText.SetActive (true);
				} else {
					rch.transform.root.rigidbody.isKinematic = true;
					GameObject.Find ("Controls").SetActive (false);
					// lapCount is 3 here. The player therefore loses only once oppLapCount has
					// been set to 4, on the opponent's fourth exit, and equal counts go to the
					// player.
					if (oppLapCount > lapCount) {
						StartCoroutine (ShowGameOverDialog (1f));
					} else {
						GameObject.Find ("TimeText").SendMessage ("StopTimer");
						GameObject.Find ("Level Complete Animation").transform.GetChild (0).gameObject.SetActive (true);
						StartCoroutine (ShowGameCompleteDialog (3.5f));
					}
				}
			}
		}
		if (Physics.Raycast (transform.GetChild (2).position, transform.GetChild (2).forward, out rch, 40)) {
			if (rch.transform.root.name.Equals ("Motorbike1")) {
				isLapCompleted = false;
				transform.root.GetChild(1).gameObject.SetActive(true);
			}
		}
	}

	void OnCollisionExit(Collision col){
		if (col.transform.name.Equals ("Collider Exit")) {
			isOppLapCompleted=true;

			// The count climbs to 3. The next exit sets it to 4, stops the opponent's spline mover
			// and makes its first child's body kinematic.
			if(oppLapCount<3){
				oppLapCount+=1;
			}else{
				oppLapCount=4;
				col.transform.root.GetComponent<SWS.splineMove>().Stop();
				col.transform.root.GetChild(0).rigidbody.isKinematic = true;
			}
		}
	}

	private IEnumerator ShowGameCompleteDialog(float delay){
		yield return new WaitForSeconds (delay);
		gameCompleteDialog.SetActive (true);
	}

	private IEnumerator ShowGameOverDialog(float delay){
		yield return new WaitForSeconds (delay);
		gameOverDialog.SetActive (true);
	}
}
