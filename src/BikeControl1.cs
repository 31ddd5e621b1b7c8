using UnityEngine;

/// <summary>
/// The bike body's steering and speed, read by the rider's BikeAnimation1.
/// </summary>
public class BikeControl1 : MonoBehaviour {
	public float steer;
	public float speed;
}
