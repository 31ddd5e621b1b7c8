// Stand-in for the Unity engine: the host's frame loop (Engine, not part of Unity's API) and the
// static services the scripts call. Scenes are registered by name in build order with the code
// that builds them; each frame loads a pending level, then runs Start, Update, physics messages,
// OnAnimatorIK, coroutines and InvokeRepeating.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public double resumeAt;
			public int frame;
		}

		internal class Repeat {
			public MonoBehaviour owner;
			public string method;
			public double next;
			public float rate;
		}

		public static float frameLength = 1f / 64;
		public static readonly List<string> log = new List<string>();
		public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static readonly List<Repeat> invokes = new List<Repeat>();
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		internal static double time, levelStart;
		static int frame, pending = -1;

		// A fresh start: no scenes, objects, saved prefs or log, and default device settings.
		public static void Reset() {
			objects.Clear();
			routines.Clear();
			invokes.Clear();
			scenes.Clear();
			log.Clear();
			keysDown.Clear();
			keysUp.Clear();
			Physics.overlaps.Clear();
			PlayerPrefs.DeleteAll();
			time = levelStart = 0;
			pending = -1;
			Time.timeScale = 1;
			Application.platform = RuntimePlatform.LinuxPlayer;
			Application.internetReachability = NetworkReachability.NotReachable;
			Screen.width = 960;
			Screen.height = 640;
			Application.loadedLevel = -1;
			Application.loadedLevelName = null;
		}

		public static void AddScene(string name, Action build) {
			scenes.Add(new KeyValuePair<string, Action>(name, build));
		}

		internal static void Load(string name) {
			int index = scenes.FindIndex(s => s.Key == name);
			if (index < 0) throw new ArgumentException("Scene '" + name + "' is not in the build");
			pending = index;
		}

		internal static void Load(int index) {
			pending = index;
		}

		// Keeps a GameObject (with its children) out of the scene, as a prefab asset.
		public static GameObject Prefab(GameObject go) {
			foreach (GameObject part in go.Tree()) objects.Remove(part);
			return go;
		}

		public static void Run(float seconds) {
			Step((int)Math.Round(seconds / frameLength));
		}

		public static void Step(int frames = 1) {
			for (int i = 0; i < frames; i++) Frame();
		}

		// Sends a message, such as OnApplicationQuit, to every behaviour of the active objects.
		public static void Broadcast(string message, params object[] args) {
			foreach (GameObject go in objects.Where(o => o.activeInHierarchy).ToList()) Send(go, message, args);
		}

		static void Frame() {
			frame++;
			Time.deltaTime = frameLength * Time.timeScale;
			time += Time.deltaTime;
			if (pending >= 0) LoadPending();
			foreach (MonoBehaviour b in Behaviours()) {
				if (b && !b.started && b.isActiveAndEnabled) {
					b.started = true;
					Call(b, "Start", new object[0]);
				}
			}
			foreach (MonoBehaviour b in Behaviours()) {
				if (b && b.started && b.isActiveAndEnabled) Call(b, "Update", new object[0]);
			}
			Physics.Step();
			foreach (Animator animator in objects.SelectMany(o => o.components).OfType<Animator>().ToList()) {
				if (!animator || !animator.isActiveAndEnabled) continue;
				foreach (MonoBehaviour b in animator.gameObject.components.OfType<MonoBehaviour>().ToList()) {
					if (b.enabled) Call(b, "OnAnimatorIK", new object[] { 0 });
				}
			}
			foreach (Routine r in routines.ToList()) {
				if (!r.owner) {
					routines.Remove(r);
				} else if (r.frame < frame && time >= r.resumeAt - 1e-6) {
					Advance(r);
				}
			}
			foreach (Repeat r in invokes.ToList()) {
				if (!r.owner) {
					invokes.Remove(r);
				} else if (r.owner.gameObject.activeInHierarchy && time >= r.next - 1e-6) {
					r.next += r.rate;
					Call(r.owner, r.method, new object[0]);
				}
			}
			keysDown.Clear();
			keysUp.Clear();
		}

		static void LoadPending() {
			int index = pending;
			pending = -1;
			foreach (GameObject go in objects.ToList()) {
				if (!go.transform.root.gameObject.kept) go.Remove();
			}
			Physics.overlaps.Clear();
			levelStart = time;
			Application.loadedLevel = index;
			Application.loadedLevelName = scenes[index].Key;
			scenes[index].Value();
		}

		static List<MonoBehaviour> Behaviours() {
			return objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
		}

		internal static void StartRoutine(MonoBehaviour owner, IEnumerator body) {
			Routine r = new Routine { owner = owner, body = body };
			routines.Add(r);
			Advance(r);
		}

		static void Advance(Routine r) {
			if (!r.body.MoveNext()) {
				routines.Remove(r);
				return;
			}
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.resumeAt = time + (wait == null ? 0 : wait.seconds);
			r.frame = frame;
		}

		internal static void StopRoutines(GameObject go) {
			HashSet<GameObject> tree = new HashSet<GameObject>(go.Tree());
			routines.RemoveAll(r => tree.Contains(r.owner.gameObject));
		}

		// Delivers a message to the behaviours of one object; true when one of them has the method.
		internal static bool Send(GameObject go, string method, object[] args) {
			bool found = false;
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) {
				found |= Call(b, method, args);
			}
			return found;
		}

		// Calls a method by name, public or not, with the arguments or with none; an IEnumerator
		// result runs as a coroutine.
		internal static bool Call(MonoBehaviour b, string method, object[] args) {
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			for (Type t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType) {
				MethodInfo m = t.GetMethods(flags).FirstOrDefault(x => x.DeclaringType == t && x.Name == method
					&& (x.GetParameters().Length == args.Length || x.GetParameters().Length == 0));
				if (m == null) continue;
				object result = m.Invoke(b, m.GetParameters().Length == 0 ? null : args);
				if (result is IEnumerator) StartRoutine(b, (IEnumerator)result);
				return true;
			}
			return false;
		}
	}

	public sealed class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// Has no members here, while Unity's reports isDone and progress.
	/// </summary>
	public sealed class AsyncOperation {
	}

	public static class Application {
		public static int targetFrameRate;
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static NetworkReachability internetReachability;
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }

		public static void LoadLevel(string name) {
			Engine.Load(name);
		}

		public static void LoadLevel(int index) {
			Engine.Load(index);
		}

		/// <summary>
		/// Only logs the URL, while Unity opens it in the system browser.
		/// </summary>
		public static void OpenURL(string url) {
			Debug.Log("OpenURL " + url);
		}
	}

	public static class Time {
		public static float timeScale = 1;
		/// <summary>
		/// Always the fixed frameLength scaled by timeScale (1/64 s at scale 1), where Unity
		/// measures the real length of each frame.
		/// </summary>
		public static float deltaTime { get; internal set; }
		public static float timeSinceLevelLoad { get { return (float)(Engine.time - Engine.levelStart); } }
	}

	public static class Screen {
		public static int width = 960, height = 640;
	}

	public static class Input {
		public static bool GetKeyDown(KeyCode key) {
			return Engine.keysDown.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key) {
			return Engine.keysUp.Contains(key);
		}
	}

	// Saved settings, kept in memory for the run.
	public static class PlayerPrefs {
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0) {
			object v;
			return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}

		public static void SetInt(string key, int value) {
			values[key] = value;
		}

		public static string GetString(string key, string defaultValue = "") {
			object v;
			return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}

		public static void SetString(string key, string value) {
			values[key] = value;
		}

		/// <summary>
		/// Writes nothing: prefs live in memory and vanish with the process or Engine.Reset, unlike
		/// Unity, which stores them on disk.
		/// </summary>
		public static void Save() {
		}

		public static void DeleteAll() {
			values.Clear();
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Engine.log.Add("" + message);
			Console.WriteLine(message);
		}

		public static void LogError(object message) {
			Log("Error: " + message);
		}

		/// <summary>
		/// Draws nothing, where Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir) {
		}
	}

	// Finds assets shipped under src/Resources/ (embedded in the assembly) as prefabs.
	public static class Resources {
		static readonly Dictionary<string, GameObject> loaded = new Dictionary<string, GameObject>();

		/// <summary>
		/// Ignores type and the resource's content: any path found in the assembly gives one cached
		/// empty GameObject named after the last path segment, where Unity loads the asset itself.
		/// </summary>
		public static Object Load(string path, Type type) {
			if (!loaded.ContainsKey(path)) {
				if (typeof(Resources).Assembly.GetManifestResourceInfo("Resources/" + path) == null) return null;
				loaded[path] = Engine.Prefab(new GameObject(path.Substring(path.LastIndexOf('/') + 1)));
			}
			return loaded[path];
		}
	}
}
