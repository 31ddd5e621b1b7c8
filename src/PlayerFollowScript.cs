using UnityEngine;

public class PlayerFollowScript : MonoBehaviour {
		public Transform target;
	
		// Use this for initialization
		void Start () {
			
		}
		
		// Update is called once per frame
		void Update () {
		// Keeps the camera's own height; only x and z follow the target.
		transform.position =new Vector3(target.position.x,
			                                transform.position.y,
				target.position.z);
		transform.eulerAngles = new Vector3(90,270,(transform.eulerAngles.z- target.eulerAngles.y)-90);
		}
}
