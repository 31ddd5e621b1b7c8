using UnityEngine;

public class LookAtScript : MonoBehaviour {

	public Transform target;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		transform.LookAt(target);
		// Keeps only the yaw, so the object turns toward the target without tilting.
		transform.localEulerAngles = new Vector3 (0, transform.localEulerAngles.y, 0);
	}
}
