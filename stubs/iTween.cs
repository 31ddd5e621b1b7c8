// Small replacement for the asset-store tween helper iTween: MoveTo and ScaleTo take the object to
// the target ("x", "y", "z") over "time" seconds after "delay", frame by frame (eased linearly).
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { linear, easeInOutBack }

	private Hashtable args;
	private bool scale, local, begun;
	private Vector3 from;
	private float elapsed;

	public static Hashtable Hash(params object[] pairs) {
		Hashtable table = new Hashtable();
		// An odd final key is dropped here without a message, where iTween logs an error and
		// returns null.
		for (int i = 0; i + 1 < pairs.Length; i += 2) {
			table[pairs[i]] = pairs[i + 1];
		}
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) {
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.local = args.ContainsKey("islocal") && (bool)args["islocal"];
	}

	public static void ScaleTo(GameObject target, Hashtable args) {
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.scale = true;
	}

	float Arg(string key, float fallback) {
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;
	}

	Vector3 Value {
		get { return scale ? transform.localScale : local ? transform.localPosition : transform.position; }
		set {
			if (scale) transform.localScale = value;
			else if (local) transform.localPosition = value;
			else transform.position = value;
		}
	}

	void Update() {
		float delay = Arg("delay", 0), time = Arg("time", 1);
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		if (!begun) from = Value;
		begun = true;
		float t = Math.Min(1, (elapsed - delay) / time);
		Vector3 to = new Vector3(Arg("x", from.x), Arg("y", from.y), Arg("z", from.z));
		Value = from + (to - from) * t;
		if (t >= 1) Destroy(this);
	}
}
