/*
 * Unity trigger handler that checks whether the entering collider's tag equals "Turn Left".
 */
using System;
using UnityEngine;

public class BikeCollisionDetection : MonoBehaviour {
	void Start()
	{
	}
	void OnTriggerEnter (Collider collider){
		if(collider.transform.tag.Equals("Turn Left")){
		}
	}

}
