using UnityEngine;

/// <summary>
/// The race camera; EnableControls turns it on when the race starts.
/// </summary>
public class BikeCamera : MonoBehaviour {
	public bool enableCamera;
}
