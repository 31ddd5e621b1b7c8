// Stand-in for the Unity engine (4.x API): objects, components, transforms and behaviours, with
// only the members the scripts in src/ call and the few the host (Engine) needs to build scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		static int nextId;
		internal readonly int id = ++nextId;
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		internal virtual bool alive { get { return !destroyed; } }

		public static implicit operator bool(Object o) {
			return o != null && o.alive;
		}

		/// <summary>
		/// Only a GameObject is copied; any other original gives null here, while Unity copies a
		/// component's whole GameObject and returns the copied component.
		/// </summary>
		public static Object Instantiate(Object original) {
			GameObject go = original as GameObject;
			return go == null ? null : go.Copy(null, go.name + "(Clone)");
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = Instantiate(original) as GameObject;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		/// <summary>
		/// Takes effect at once, while Unity destroys the object after the current Update loop.
		/// </summary>
		public static void Destroy(Object o) {
			if (o is GameObject) {
				((GameObject)o).Remove();
			} else if (o is Component && !o.destroyed) {
				o.destroyed = true;
				((Component)o).gameObject.components.Remove((Component)o);
			}
		}

		public static void DontDestroyOnLoad(Object o) {
			GameObject go = o is Component ? ((Component)o).gameObject : o as GameObject;
			if (go != null) go.transform.root.gameObject.kept = true;
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		bool active = true;
		public string tag = "Untagged";
		public readonly Transform transform;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get { return active && alive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Sends no OnEnable or OnDisable, which Unity does.
		/// </summary>
		public void SetActive(bool value) {
			active = value;
			if (!value) Engine.StopRoutines(this);
		}

		/// <summary>
		/// Calls no Awake or OnEnable and adds no components named by RequireComponent, unlike
		/// Unity.
		/// </summary>
		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public void SendMessage(string methodName, object value = null) {
			object[] args = value == null ? new object[0] : new object[] { value };
			if (!Engine.Send(this, methodName, args)) {
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		internal IEnumerable<GameObject> Tree() {
			yield return this;
			foreach (Transform child in transform.children.ToList()) {
				foreach (GameObject go in child.gameObject.Tree()) yield return go;
			}
		}

		internal void Remove() {
			if (destroyed) return;
			foreach (GameObject go in Tree().ToList()) {
				go.destroyed = true;
				Engine.objects.Remove(go);
			}
			transform.parent = null;
		}

		// Copies this object, its components and children; the copy joins the scene.
		internal GameObject Copy(Transform parent, string copyName) {
			GameObject copy = new GameObject(copyName);
			copy.tag = tag;
			copy.active = active;
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localEulerAngles = transform.localEulerAngles;
			copy.transform.localScale = transform.localScale;
			foreach (Component c in components.Where(c => !(c is Transform))) {
				// A shallow MemberwiseClone: fields that point into the original's hierarchy still
				// point there, while Unity redirects them to the copy.
				Component clone = c.Clone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			foreach (Transform child in transform.children) {
				child.gameObject.Copy(copy.transform, child.gameObject.name);
			}
			return copy;
		}

		public static GameObject Find(string name) {
			// A name with '/' is matched whole, where Unity reads it as a path down the hierarchy.
			return Engine.objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			return Engine.objects.FirstOrDefault(go => go.tag == tag && go.activeInHierarchy);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		internal override bool alive { get { return !destroyed && gameObject != null && gameObject.alive; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		public Component[] GetComponentsInChildren(Type type) {
			return gameObject.Tree().Where(go => go.activeInHierarchy)
				.SelectMany(go => go.components).Where(type.IsInstanceOfType).ToArray();
		}

		public void SendMessage(string methodName, object value = null) {
			gameObject.SendMessage(methodName, value);
		}

		internal virtual Component Clone() {
			return (Component)MemberwiseClone();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;

		public bool isActiveAndEnabled { get { return enabled && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		internal override Component Clone() {
			MonoBehaviour copy = (MonoBehaviour)base.Clone();
			copy.started = false;
			return copy;
		}

		public void StartCoroutine(IEnumerator routine) {
			Engine.StartRoutine(this, routine);
		}

		public void StartCoroutine(string methodName) {
			Engine.Call(this, methodName, new object[0]);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Engine.invokes.Add(new Engine.Repeat { owner = this, method = methodName, next = Engine.time + time, rate = repeatRate });
		}

		public static void print(object message) {
			Debug.Log(message);
		}
	}

	public sealed class Transform : Component {
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition;
		Vector3 localEuler;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 worldPosition = position, worldEuler = eulerAngles;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = worldPosition;
				eulerAngles = worldEuler;
			}
		}

		public void SetParent(Transform p) {
			parent = p;
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) {
			return children[index];
		}

		public Transform FindChild(string childName) {
			return children.FirstOrDefault(c => c.name == childName);
		}

		public Vector3 position {
			// Adds only the parent's position, leaving out the parent's rotation and scale, which
			// Unity applies.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Vector3 localEulerAngles {
			get { return localEuler; }
			set { localEuler = new Vector3(Angle(value.x), Angle(value.y), Angle(value.z)); }
		}

		public Vector3 eulerAngles {
			// Adds Euler angles axis by axis, which matches Unity's composed rotation only when
			// the rotations share one axis.
			get { return parentTransform == null ? localEuler : Sum(parentTransform.eulerAngles, localEuler); }
			set { localEulerAngles = parentTransform == null ? value : value - parentTransform.eulerAngles; }
		}

		public Quaternion rotation {
			get { return Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z); }
			set { eulerAngles = value.eulerAngles; }
		}

		public Vector3 forward {
			get {
				double x = eulerAngles.x * Math.PI / 180, y = eulerAngles.y * Math.PI / 180;
				return new Vector3((float)(Math.Sin(y) * Math.Cos(x)), (float)-Math.Sin(x), (float)(Math.Cos(y) * Math.Cos(x)));
			}
		}

		public void LookAt(Transform target) {
			Vector3 d = target.position - position;
			double flat = Math.Sqrt(d.x * d.x + d.z * d.z);
			eulerAngles = new Vector3((float)(Math.Atan2(-d.y, flat) * 180 / Math.PI), (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI), 0);
		}

		static Vector3 Sum(Vector3 a, Vector3 b) {
			return new Vector3(Angle(a.x + b.x), Angle(a.y + b.y), Angle(a.z + b.z));
		}

		static float Angle(float degrees) {
			float a = degrees % 360f;
			return a < 0 ? a + 360f : a;
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class RequireComponent : Attribute {
		public RequireComponent(Type type) {
		}
	}
}
