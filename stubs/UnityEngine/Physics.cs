// Stand-in for the Unity engine's physics: every enabled collider of an active object is an
// axis-aligned box at its transform's position, sized by its scale. Boxes that start or stop
// overlapping get trigger or collision messages each frame; rays hit the nearest box.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;

		internal bool live { get { return alive && enabled && gameObject.activeInHierarchy; } }
		internal Vector3 min { get { return transform.position - transform.localScale * 0.5f; } }
		internal Vector3 max { get { return transform.position + transform.localScale * 0.5f; } }
	}

	public class BoxCollider : Collider {
	}

	/// <summary>
	/// Only a flag holder: nothing moves a body here, while Unity simulates gravity and forces on a
	/// non-kinematic one.
	/// </summary>
	public class Rigidbody : Component {
		public bool isKinematic;
	}

	public class Collision {
		public readonly Collider collider;

		public Collision(Collider other) {
			collider = other;
		}

		public Transform transform { get { return collider.transform; } }
	}

	public struct RaycastHit {
		public Collider collider;

		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics {
		internal static readonly HashSet<Tuple<Collider, Collider>> overlaps = new HashSet<Tuple<Collider, Collider>>();

		static List<Collider> Colliders() {
			return Engine.objects.SelectMany(o => o.components).OfType<Collider>().Where(c => c.live).ToList();
		}

		internal static void Step() {
			List<Collider> all = Colliders();
			HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < all.Count; i++) {
				for (int j = i + 1; j < all.Count; j++) {
					Collider a = all[i], b = all[j];
					// Messages go out whether or not either side has a Rigidbody, while Unity
					// sends them only when at least one of the two has one.
					if (a.transform.root == b.transform.root || !Overlap(a, b)) continue;
					now.Add(a.id < b.id ? Tuple.Create(a, b) : Tuple.Create(b, a));
				}
			}
			foreach (Tuple<Collider, Collider> pair in now.Where(p => !overlaps.Contains(p)).ToList()) Touch(pair, "Enter");
			foreach (Tuple<Collider, Collider> pair in overlaps.Where(p => !now.Contains(p) && p.Item1.live && p.Item2.live).ToList()) Touch(pair, "Exit");
			overlaps.Clear();
			overlaps.UnionWith(now);
		}

		static bool Overlap(Collider a, Collider b) {
			Vector3 amin = a.min, amax = a.max, bmin = b.min, bmax = b.max;
			return amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y && amin.z < bmax.z && bmin.z < amax.z;
		}

		static void Touch(Tuple<Collider, Collider> pair, string phase) {
			bool trigger = pair.Item1.isTrigger || pair.Item2.isTrigger;
			string message = (trigger ? "OnTrigger" : "OnCollision") + phase;
			Engine.Send(pair.Item1.gameObject, message, new object[] { trigger ? (object)pair.Item2 : new Collision(pair.Item2) });
			Engine.Send(pair.Item2.gameObject, message, new object[] { trigger ? (object)pair.Item1 : new Collision(pair.Item1) });
		}

		// The nearest box along the ray within the distance; a box that holds the origin is not hit.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) {
			hitInfo = new RaycastHit();
			Vector3 d = direction * (1f / direction.magnitude);
			float best = distance;
			foreach (Collider c in Colliders()) {
				float near = 0, far = float.MaxValue;
				float[] o = { origin.x, origin.y, origin.z }, dir = { d.x, d.y, d.z };
				Vector3 min = c.min, max = c.max;
				float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
				bool inside = true;
				for (int k = 0; k < 3 && near <= far; k++) {
					inside &= o[k] > lo[k] && o[k] < hi[k];
					if (Math.Abs(dir[k]) < 1e-9) {
						if (o[k] < lo[k] || o[k] > hi[k]) near = float.MaxValue;
						continue;
					}
					float t1 = (lo[k] - o[k]) / dir[k], t2 = (hi[k] - o[k]) / dir[k];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (!inside && near <= far && near <= best) {
					best = near;
					hitInfo = new RaycastHit { collider = c };
				}
			}
			return hitInfo.collider != null;
		}
	}
}
