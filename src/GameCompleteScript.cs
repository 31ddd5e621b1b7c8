/*
 * Runs the level-complete screen. On start it unlocks the next level, clears the checkpoint,
 * rotates interstitial ads, stops engine sounds and music, fills in lap times and nearly freezes
 * time. Each button handler sets Time.timeScale back to 1 before loading a scene, because the
 * scale is global and would otherwise carry into the next scene. As a network delegate it passes
 * fetched data, or null on failure, to the ads initialiser.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameCompleteScript : SelteMex.PELDERIXNetworkHandlerDelegate {
	void Start () {
		// Unlocks a level only when the finished level is the highest one unlocked and is below
		// 10. With level 3 selected and 3 unlocked, the count rises to 4; with 5 unlocked, nothing
		// changes.
		if(PlayerPrefs.GetInt("Selected Level") < 10 &&
		   PlayerPrefs.GetInt("Selected Level") + 1 > PlayerPrefs.GetInt("Levels Unlocked")){
			PlayerPrefs.SetInt("Levels Unlocked", PlayerPrefs.GetInt("Levels Unlocked", 1) + 1);
		}
		
		SelteMex.MelrovikAds.logScreen("Level "+Application.loadedLevel+ " Complete");

		// Resetting the checkpoint makes the next start of a level in EnableControls begin from
		// the start instead of from a waypoint.
		PlayerPrefs.SetInt("Checkpoint", 0);
		
		
		ShowAds();
		GameObject.Find("Motorbike1").GetComponent<AudioSource>().Stop();
		GameObject.Find("Motorbike").GetComponent<AudioSource>().Stop();
		ShowLapTimes();
		if(GameObject.Find("GamePlayMusic")){
			GameObject.Find("GamePlayMusic").SetActive(false);
		}
		Time.timeScale = 0.000001f;
	}
	
	void ShowLapTimes(){
		Transform times = transform.FindChild("Laps Time");
		for(int i = 0; i < 3; i ++){
			// Appends to each label's existing text, so the label text set in the scene serves as
			// the prefix for laps 1 to 3.
			times.GetChild(i).GetComponent<Text>().text += ToMiutesSeconds(PlayerPrefs.GetInt("Lap "+(i+1), 0));
		}
		int bestTime = PlayerPrefs.GetInt(Application.loadedLevelName+"BestLap", 0);
		times.GetChild(3).GetComponent<Text>().text = "Best Lap     " + ToMiutesSeconds(bestTime);
	}
	
	public void NextButtonClick(){
		transform.root.audio.Play();
		// Clearing isLevelLoaded makes EnableControls reload the next level once when it opens.
		GameConstants.wasInGamePlay = true;
		GameConstants.isLevelLoaded = false;
		Time.timeScale = 1;
		if(PlayerPrefs.GetInt("Selected Level")<10){
			PlayerPrefs.SetInt("Selected Level", PlayerPrefs.GetInt("Selected Level")+1);
		}else{
			Application.LoadLevel("LevelSelectionScene");
			return;
		}
		SelteMex.MelrovikAds.logScreen("Next Level Button Click");
		// For example, selected level 4 becomes 5, so the Loading scene is told to open "Level5".
		GameConstants.sceneToLoad = "Level"+PlayerPrefs.GetInt("Selected Level");
		Application.LoadLevel("Loading");
	}
	
	public void MainMenuButtonClick(){
		Time.timeScale = 1;
		transform.root.audio.Play();
		GameConstants.sceneToLoad = "MainMenu";
		Application.LoadLevel("Loading");
		
	}
	
	public void RestartButtonClick(){
		Time.timeScale = 1;
		SelteMex.MelrovikAds.logScreen("Level "+Application.loadedLevel+ " Restart");
		transform.root.audio.Play();
		Application.LoadLevel(Application.loadedLevel);
	}
	
	public void ShowAds()
	{
		PlayerPrefs.SetInt("ChartBoastPart",1);
		
		// The saved "Ads" counter cycles through five tags by its remainder. For example, 7 leaves
		// remainder 2 and selects "GamePlay1", and the counter is then stored as 8.
		int i=PlayerPrefs.GetInt("Ads");
		print("salvsflkn   "+i);
		if(i%5==0)
		{
			SelteMex.MelrovikAds.getInterestitial("AppLovinTag");
			SelteMex.MelrovikAds.logScreen("Applovin Interstitial");
			Debug.Log("Applovin Interstitial");
			i++;
			PlayerPrefs.SetInt("Ads",i);
			
		}
		else if(i%5==1)
		{
			SelteMex.MelrovikAds.getInterestitial("GamePlay");
			Debug.Log("Admob Interstitial");
			SelteMex.MelrovikAds.logScreen("Admob Interstitial");
			i++;
			PlayerPrefs.SetInt("Ads",i);
			
		}
		else if(i%5==2)
		{
			SelteMex.MelrovikAds.getInterestitial("GamePlay1");
			SelteMex.MelrovikAds.logScreen("chartboost Interstitial");
			Debug.Log("chartboost Interstitial");
			i++;
			PlayerPrefs.SetInt("Ads",i);
		}
		else if(i%5==3)
		{
			SelteMex.MelrovikAds.getInterestitial("GamePlay2");
			SelteMex.MelrovikAds.logScreen("Admob Interstitial");
			Debug.Log("Admob Interstitial");
			i++;
			PlayerPrefs.SetInt("Ads",i);
		}
		else if(i%5==4)
		{
			SelteMex.MelrovikAds.getInterestitial("GamePlay3");
			SelteMex.MelrovikAds.logScreen("Heyzap Interstitial");
			Debug.Log("Heyzap Interstitial");
			i++;
			PlayerPrefs.SetInt("Ads",i);
		}
		GameConstants.AdShowTime++;
	}
	
	public override void NetworkCallFailure(string errorMsg)
	{
		SelteMex.MelrovikAds.init (null);
	}
	
	public override void NetworkCallSuccess(string data)
	{
		SelteMex.MelrovikAds.init (data);
	}
	
	string ToMiutesSeconds(int time){
		int minutes = time / 60;
		int seconds = time % 60;
		string mintutesSeconds = minutes.ToString ("00") + ":" + seconds.ToString ("00");
		return mintutesSeconds;
	}
	
	void OnApplicationQuit()
	{
		Debug.Log ("   *****   Unity3D :     OnApplicationQuit()    called");
		SelteMex.MelrovikAds.onApplicationQuit();
	}
}
