// A plain stand-in for the Unity engine, which is not rebuilt: only the members that the scripts call,
// doing the least work that lets them run. example/ does Unity's part.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class Object {
		public string name;
		public static implicit operator bool (Object o) => o != null;
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component> ();
		public Transform transform;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
		}
		public T AddComponent<T> () where T : Component, new() {
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}
		public T GetComponent<T> () => (T)(object)components.Find (c => c is T);
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	public class MonoBehaviour : Component {}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		public Vector3 TransformPoint (float x, float y, float z) => position + rotation * new Vector3 (x, y, z);
		public void LookAt (Transform target, Vector3 worldUp) {
			Vector3 forward = (target.position - position).normalized;
			Vector3 right = Vector3.Cross (worldUp, forward).normalized;
			rotation = new Quaternion { right = right, up = Vector3.Cross (forward, right), forward = forward };
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero => new Vector3 (0f, 0f, 0f);
		public static Vector3 left => new Vector3 (-1f, 0f, 0f);
		public static Vector3 right => new Vector3 (1f, 0f, 0f);
		public static Vector3 up => new Vector3 (0f, 1f, 0f);
		public float this[int i] => i == 0 ? x : i == 1 ? y : z;
		public float magnitude => (float)Math.Sqrt (x * x + y * y + z * z);
		/// <summary>
		/// A zero vector gives NaN here, where Unity returns zero.
		/// </summary>
		public Vector3 normalized => this * (1f / magnitude);

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp (t, 0f, 1f);
		public static Vector3 Cross (Vector3 a, Vector3 b) => new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
	}

	public struct Vector2 {
		public float x, y;
		public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y, 0f);
	}

	// Kept as the three axes that it turns x, y and z onto.
	public struct Quaternion {
		public Vector3 right, up, forward;
		public static Quaternion identity => new Quaternion { right = Vector3.right, up = Vector3.up, forward = new Vector3 (0f, 0f, 1f) };
		public static Vector3 operator * (Quaternion q, Vector3 v) => q.right * v.x + q.up * v.y + q.forward * v.z;
	}

	public class Rigidbody : Component {
		/// <summary>
		/// Nothing here moves the object or adds gravity, unlike Unity's physics.
		/// </summary>
		public Vector3 velocity;
		public float mass = 1f;
		/// <summary>
		/// Unlike Unity, which applies a force at the next physics step, velocity changes at once
		/// by force times Time.deltaTime over mass.
		/// </summary>
		public void AddRelativeForce (Vector3 force) => velocity = velocity + transform.rotation * force * (Time.deltaTime / mass);
	}

	public struct Ray {
		public Vector3 origin, direction;
	}

	public struct RaycastHit {}

	// A box of the given size around its object's position.
	public class Collider : Component {
		public Vector3 size = new Vector3 (1f, 1f, 1f);
		public bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance) {
			// hitInfo stays empty, unlike Unity, which fills in point and distance; the box also
			// ignores rotation.
			hitInfo = new RaycastHit ();
			float near = 0f, far = maxDistance; // where the ray has no direction, a and b are infinite
			for (int i = 0; i < 3; i++) {
				float from = ray.origin[i] - transform.position[i], half = size[i] / 2f, a = (-half - from) / ray.direction[i], b = (half - from) / ray.direction[i];
				near = Math.Max (near, Math.Min (a, b));
				far = Math.Min (far, Math.Max (a, b));
			}
			return near <= far;
		}
	}

	// The screen is the plane z = 0 of the scene, and a press looks straight along z.
	public class Camera : Component {
		public static Camera main;
		/// <summary>
		/// Unity builds this ray from the camera's place and projection; this ignores the camera.
		/// </summary>
		public Ray ScreenPointToRay (Vector3 position) => new Ray { origin = new Vector3 (position.x, position.y, 0f), direction = new Vector3 (0f, 0f, 1f) };
	}

	public class AudioClip : Object {}

	public class AudioSource : Component {
		public AudioClip clip;
		public bool isPlaying;
		public void Play () => isPlaying = true;
		public void Stop () => isPlaying = false;
	}

	public class TextMesh : Component {
		public string text;
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Held in memory only, unlike Unity's saved prefs; ints and floats share one store here.
		/// </summary>
		private static readonly Dictionary<string, float> prefs = new Dictionary<string, float> ();
		public static void SetFloat (string key, float value) => prefs[key] = value;
		public static float GetFloat (string key) => prefs.GetValueOrDefault (key);
		public static void SetInt (string key, int value) => prefs[key] = value;
		public static int GetInt (string key) => (int)GetFloat (key);
	}

	public static class Time { public static float deltaTime; }
	public static class Mathf { public static int FloorToInt (float f) => (int)Math.Floor (f); }
	public static class Debug { public static void Log (object message) { Console.WriteLine (message); } }
	public static class Screen { public static int sleepTimeout; }
	public static class SleepTimeout { public const int NeverSleep = -1; }

	public enum TouchPhase { Began, Stationary, Ended }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	// Set by whoever does Unity's part.
	public static class Input {
		public static Touch[] touches = new Touch[0];
		public static bool mouseButtonDown, mouseButton, mouseButtonUp;
		public static Vector3 mousePosition;

		public static int touchCount => touches.Length;
		public static Touch GetTouch (int index) => touches[index];
		public static bool GetMouseButtonDown (int button) => button == 0 && mouseButtonDown;
		public static bool GetMouseButton (int button) => button == 0 && mouseButton;
		public static bool GetMouseButtonUp (int button) => button == 0 && mouseButtonUp;
	}

	// No Android player: a call is written out.
	public class AndroidJavaObject : IDisposable {
		private readonly string className;
		public AndroidJavaObject (string className) => this.className = className;

		public T GetStatic<T> (string fieldName) => (T)(object)new AndroidJavaObject (className + "." + fieldName);
		public void CallStatic (string methodName, params object[] args) => Console.WriteLine ("Android: " + className + "." + methodName + " ()");
		public void Dispose () {}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass (string className) : base (className) {}
	}
}
