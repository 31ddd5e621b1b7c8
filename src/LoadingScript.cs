/*
 * Runs in the Loading scene. It scales its progress-bar rectangle through Utils, then at once
 * loads the scene named in GameConstants.sceneToLoad. The menu, level-selection and gameplay
 * scripts set that field before loading this scene.
 */
using UnityEngine;
using System.Collections;

public class LoadingScript : MonoBehaviour {

	public Texture2D emptyProgressBar;
	public Texture2D fullProgressBar;
	public float x, y, width, height;
	private AsyncOperation async;
	private float val = 0.1f;
	private int blockNum;

	// Use this for initialization
	void Start () {
		x = Utils.getX (x);
		y = Utils.getY (y);
		width = Utils.getX (width);
		height = Utils.getY (height);

		SyncLoadLevel (GameConstants.sceneToLoad);

	}

	public void SyncLoadLevel(string levelName){
		// Application.LoadLevel loads synchronously and replaces this scene.
		Application.LoadLevel (levelName);
	}

	IEnumerator Load(){
		yield return async;
	}

	private IEnumerator replaceScene(){
		yield return new WaitForSeconds (1.5f);
		print ("Replace Scene");
		Application.LoadLevel ("MainMenu");
	}

	/// <summary>
	/// Pulses one of the first three children by scaling it to 1.4 and back to 1 with
	/// easeInOutBack. It then moves blockNum on cyclically through 0, 1, 2, 0. After half the tween
	/// time it restarts itself by name, so it keeps running until stopped or the object is
	/// destroyed.
	/// </summary>
	private IEnumerator animateLoadingBlocks(){
		float time = 1f;
		Transform child = transform.GetChild (blockNum);

		Hashtable ht = new Hashtable ();
		ht.Add ("x", 1.4);
		ht.Add ("y", 1.4);
		ht.Add ("time", time);
		ht.Add ("easetype", iTween.EaseType.easeInOutBack);

		iTween.ScaleTo (child.gameObject, ht);
		iTween.ScaleTo (child.gameObject, iTween.Hash("x", 1f, "y", 1f, "time", time, "delay", time/2, "easetype", iTween.EaseType.easeInOutBack));
		if(blockNum == 2){
			blockNum = 0;
		}else{
			blockNum++;
		}
		iTween.ScaleTo (child.gameObject, iTween.Hash("x", 1f, "y", 1f, "time", time, "delay", time/2, "easetype", iTween.EaseType.easeInOutBack));
		yield return new WaitForSeconds (time/2);
		StartCoroutine ("animateLoadingBlocks");
	}
}
