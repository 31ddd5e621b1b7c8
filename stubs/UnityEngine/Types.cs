// Stand-in for the Unity engine: value types, enums and the plain components the scripts use.
// Animator keeps what is set on it so that it can be read back; the device's Java side only logs.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public struct Vector3 {
		/// <summary>
		/// No == operator is declared, unlike Unity, whose Vector3 == counts nearly equal vectors
		/// as equal.
		/// </summary>
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }

		public override string ToString() {
			return "(" + x.ToString("0.0") + ", " + y.ToString("0.0") + ", " + z.ToString("0.0") + ")";
		}
	}

	// Holds a rotation as Euler angles, which is all the scripts read or write.
	public struct Quaternion {
		public Vector3 eulerAngles;

		public static Quaternion identity { get { return new Quaternion(); } }

		public static Quaternion Euler(float x, float y, float z) {
			return new Quaternion { eulerAngles = new Vector3(x, y, z) };
		}
	}

	public enum KeyCode { None, Escape }
	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }

	public class Texture2D : Object {
	}

	public class AudioSource : Behaviour {
		/// <summary>
		/// isPlaying is a writable public field here, where Unity's is a read-only property.
		/// </summary>
		public bool isPlaying;

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
	}

	public class Light : Behaviour {
		public float intensity = 1;
	}

	public class TextMesh : Component {
		public string text = "";
	}

	public class Animator : Behaviour {
		readonly Dictionary<string, object> values = new Dictionary<string, object>();

		T Get<T>(string key) {
			object v;
			return values.TryGetValue(key, out v) ? (T)v : default(T);
		}

		public void SetFloat(string name, float value) { values[name] = value; }
		public float GetFloat(string name) { return Get<float>(name); }
		public void SetBool(string name, bool value) { values[name] = value; }
		public bool GetBool(string name) { return Get<bool>(name); }
		public void SetIKPositionWeight(AvatarIKGoal goal, float value) { values[goal + " position weight"] = value; }
		public float GetIKPositionWeight(AvatarIKGoal goal) { return Get<float>(goal + " position weight"); }
		public void SetIKRotationWeight(AvatarIKGoal goal, float value) { values[goal + " rotation weight"] = value; }
		public float GetIKRotationWeight(AvatarIKGoal goal) { return Get<float>(goal + " rotation weight"); }
		public void SetIKPosition(AvatarIKGoal goal, Vector3 value) { values[goal + " position"] = value; }
		public Vector3 GetIKPosition(AvatarIKGoal goal) { return Get<Vector3>(goal + " position"); }
		public void SetIKRotation(AvatarIKGoal goal, Quaternion value) { values[goal + " rotation"] = value; }
		public Quaternion GetIKRotation(AvatarIKGoal goal) { return Get<Quaternion>(goal + " rotation"); }
	}

	public class AndroidJavaObject {
		protected readonly string className;

		public AndroidJavaObject(string className) {
			this.className = className;
		}

		public void Call(string methodName, params object[] args) {
			Debug.Log("java: " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className) {
		}

		public T CallStatic<T>(string methodName, params object[] args) {
			Call(methodName, args);
			// Unity gives back what the Java method returns; this stub gives default(T), or for
			// AndroidJavaObject a new object named after this class.
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className) : default(T);
		}
	}
}
