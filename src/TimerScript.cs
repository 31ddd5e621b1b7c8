/*
 * Adds one second to the count each second through InvokeRepeating and shows it as mm:ss. Once the
 * count reaches the "Level Time" preference, which defaults to 100, it opens gameOverDialog.
 * ResetTimer stores the lap, keeps a best lap for each scene and restarts the count. StopTimer
 * freezes the count.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimerScript : MonoBehaviour {

	public Text timerText;
	public GameObject gameOverDialog;

	private float timeOfLevel;
	private int currentLevel;
	private bool IsGameStarted;
	private float timeCount;

	private int lapCount;

	private bool isLevelComplete;

	 void Start () {
		timeOfLevel = PlayerPrefs.GetInt ("Level Time", 100);
		InvokeRepeating ("GameTimer", 0f, 1f);
	}


		private  void GameTimer(){
			if (!isLevelComplete) {
				timeCount++;
				if (timeCount > 0) {
					timerText.text = ToMiutesSeconds ((int)timeCount);
				}
				if(timeCount >= timeOfLevel){
					gameOverDialog.SetActive (true);
				}
			}


	}

	string ToMiutesSeconds(int time){
		// For example, 125 becomes "02:05"; minutes above 99 print with more than two digits.
		int min = (int)time / 60;
		int sec = (int)time % 60;
		string result = min.ToString ("00")+ ":" + sec.ToString ("00");

		return result;
	}

	public void ResetTimer(){

		lapCount++;
		PlayerPrefs.SetInt("Lap "+ lapCount, (int)timeCount);	
			
		int BestLap = PlayerPrefs.GetInt(Application.loadedLevelName + "BestLap", 0);
		print(BestLap + "   " + timeCount);
		// A stored 0 means there is no best lap yet, so the first lap always becomes the best.
		if(BestLap == 0 || timeCount < BestLap)
		{
			PlayerPrefs.SetInt(Application.loadedLevelName + "BestLap", (int)timeCount);
			GameObject.Find ("Best Lap").transform.GetChild(1).GetComponent<Text>().text = ToMiutesSeconds((int)timeCount); 
		}

		timeCount = 0;
		timerText.text = ToMiutesSeconds ((int)timeCount);

	}
	public void StopTimer(){
		isLevelComplete = true;
	}
}
