// Small replacement for the asset-store path mover SWS.splineMove: moves its object round a loop
// of waypoints at speed units a second. Pause holds it until Resume; Stop ends it for good.
using UnityEngine;

namespace SWS {

	public class splineMove : MonoBehaviour {
		public Transform[] waypoints;
		public float speed;

		private int next;
		private bool paused, stopped;

		void Update() {
			float step = speed * Time.deltaTime;
			while (!paused && !stopped && waypoints.Length > 0 && step > 0) {
				Vector3 target = waypoints[next].position, d = target - transform.position;
				float left = d.magnitude;
				if (left > step) {
					transform.position = transform.position + d * (step / left);
					return;
				}
				transform.position = target;
				step -= left;
				next = (next + 1) % waypoints.Length;
			}
		}

		public void ChangeSpeed(float value) {
			speed = value;
		}

		public void Pause() {
			paused = true;
		}

		public void Resume() {
			paused = false;
		}

		public void Stop() {
			stopped = true;
		}
	}
}
