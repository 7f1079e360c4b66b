// Stand-in for Unity's UnityEngine namespace, not Unity itself: only the members that src/ calls, doing what
// the scripts rely on. No renderer; no physics beyond bodies moved by their velocity and box triggers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool dying, destroyed;
		public virtual string name { get; set; }

		public static implicit operator bool (Object o) {
			return o != null && !o.destroyed;
		}

		// As in Unity, an object goes at the end of the frame.
		public static void Destroy (Object o) {
			if (o && !o.dying) {
				o.dying = true;
				Host.doomed.Add (o);
			}
		}

		public static void DontDestroyOnLoad (GameObject o) {
			o.kept = true;
		}

		// A copy in the scene: its components' public fields are copied, as Unity's serializer does.
		public static T Instantiate<T> (T original) where T : Object {
			// Only the components of the source object itself are copied; Unity's Instantiate also
			// copies the child objects under it.
			GameObject source = original as GameObject ?? (original as Component).gameObject;
			GameObject copy = new GameObject (source.name + "(Clone)");
			foreach (Component c in source.components) {
				Component k = c is Transform ? copy.transform : copy.AddComponent (c.GetType ());
				foreach (FieldInfo f in c.GetType ().GetFields ())
					f.SetValue (k, f.GetValue (c));
			}
			return original is GameObject ? copy as T : copy.components[source.components.IndexOf (original as Component)] as T;
		}

		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object {
			T copy = Instantiate (original);
			(copy as GameObject ?? (copy as Component).gameObject).transform.position = position;
			return copy;
		}

		public static T[] FindObjectsOfType<T> () where T : Object {
			return Host.Live ().SelectMany (g => g.components).OfType<T> ().ToArray ();
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal bool kept, active = true;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Host.objects.Add (this);
		}

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value) {
			active = value;
		}

		public T AddComponent<T> () where T : Component {
			return (T)AddComponent (typeof (T));
		}

		// A script's public array field starts empty, as Unity's serializer leaves it.
		public Component AddComponent (Type type) {
			// No Awake or OnEnable is sent here, unlike Unity, which calls Awake as the component
			// is added; the host sends only Start, before the script's first Update.
			Component c = (Component)Activator.CreateInstance (type);
			c.gameObject = this;
			foreach (FieldInfo f in type.GetFields ())
				if (f.FieldType.IsArray && f.GetValue (c) == null)
					f.SetValue (c, Array.CreateInstance (f.FieldType.GetElementType (), 0));
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		/// <summary>
		/// Children are not destroyed with their parent here; in Unity, destroying a GameObject
		/// also destroys its children.
		/// </summary>
		internal void Gone () {
			destroyed = true;
			foreach (Component c in components)
				c.destroyed = true;
			Host.objects.Remove (this);
		}

		// Active objects only, oldest first.
		public static GameObject Find (string name) {
			return Host.Live ().FirstOrDefault (g => g.name == name);
		}

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return Host.Live ().Where (g => g.tag == tag).ToArray ();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}
	}

	// Positions are world positions; a parent only holds its children.
	public class Transform : Component {
		public Vector3 position, eulerAngles, localScale = new Vector3 (1, 1, 1);
		internal List<Transform> children = new List<Transform> ();
		Transform parentTransform;

		public Transform parent {
			get { return parentTransform; }
			// Setting null throws a NullReferenceException here, whereas Unity takes null as
			// making the transform a root; the old parent also keeps this child in its list.
			set { parentTransform = value; value.children.Add (this); }
		}

		public void Translate (Vector3 translation) {
			position += translation;
		}

		public void Rotate (Vector3 eulers) {
			eulerAngles += eulers;
		}

		public Transform FindChild (string name) {
			return children.FirstOrDefault (c => c.name == name);
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;
		List<Coroutine> routines = new List<Coroutine> ();

		// Runs up to the first yield, as in Unity.
		public Coroutine StartCoroutine (IEnumerator routine) {
			Coroutine c = new Coroutine { routine = routine };
			routines.Add (c);
			Step (c);
			return c;
		}

		public void StopAllCoroutines () {
			routines.Clear ();
		}

		void Step (Coroutine c) {
			c.frame = Host.frame;
			if (!c.routine.MoveNext ()) {
				routines.Remove (c);
				return;
			}
			WaitForSeconds wait = c.routine.Current as WaitForSeconds;
			c.wake = Host.time + (wait == null ? 0 : wait.seconds);
		}

		internal void Resume () {
			foreach (Coroutine c in routines.ToArray ())
				if (routines.Contains (c) && c.frame < Host.frame && Host.time + 0.0001 >= c.wake)
					Step (c);
		}

		// Calls Start, Update and the like where the script has them.
		internal void Send (string message, params object[] args) {
			MethodInfo m = GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null)
				m.Invoke (this, args);
		}
	}

	public class Coroutine {
		internal IEnumerator routine;
		internal double wake;
		internal int frame;
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public enum ForceMode { Impulse }

	public class Rigidbody : Component {
		public Vector3 velocity, angularVelocity;

		/// <summary>
		/// The mode and the mass are ignored and the force is added to the velocity as it stands,
		/// which matches Unity's Impulse mode only at its default mass of 1.
		/// </summary>
		public void AddForce (Vector3 force, ForceMode mode) {
			velocity += force;
		}
	}

	// A box of its object's localScale around its position.
	public class Collider : Component {
		internal List<Collider> touching = new List<Collider> ();

		internal bool Overlaps (Collider other) {
			Vector3 d = transform.position - other.transform.position;
			Vector3 size = (transform.localScale + other.transform.localScale) / 2;
			return Mathf.Abs (d.x) < size.x && Mathf.Abs (d.y) < size.y && Mathf.Abs (d.z) < size.z;
		}
	}

	public class Renderer : Component {
		public Material material = new Material ();
	}

	public class Material {
		public Color color;
	}

	// time: seconds since it was made; the wave front is time * startSpeed from its centre.
	public class ParticleSystem : Component {
		public float startSpeed, startLifetime, time;
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static readonly Vector3 zero = new Vector3 (0, 0, 0), right = new Vector3 (1, 0, 0), left = new Vector3 (-1, 0, 0),
			forward = new Vector3 (0, 0, 1), back = new Vector3 (0, 0, -1);

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float f) { return new Vector3 (a.x * f, a.y * f, a.z * f); }
		public static Vector3 operator * (float f, Vector3 a) { return a * f; }
		public static Vector3 operator / (Vector3 a, float f) { return new Vector3 (a.x / f, a.y / f, a.z / f); }
		/// <summary>
		/// Exact comparison, unlike Unity's ==, which also counts vectors within a tiny distance of
		/// each other as equal.
		/// </summary>
		public static bool operator == (Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
		public static bool operator != (Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals (object o) { return o is Vector3 && this == (Vector3)o; }
		public override int GetHashCode () { return x.GetHashCode () ^ y.GetHashCode () ^ z.GetHashCode (); }

		public static float Distance (Vector3 a, Vector3 b) {
			Vector3 d = a - b;
			return Mathf.Sqrt (d.x * d.x + d.y * d.y + d.z * d.z);
		}
	}

	// Rotations are not kept.
	public struct Quaternion {
		public Quaternion (float x, float y, float z, float w) {
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b) {
			this.r = r;
			this.g = g;
			this.b = b;
			a = 1;
		}
	}

	public static class Mathf {
		public static float Abs (float f) { return Math.Abs (f); }
		public static float Sqrt (float f) { return (float)Math.Sqrt (f); }
		public static float Pow (float f, float p) { return (float)Math.Pow (f, p); }
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
	}

	public enum KeyCode { RightArrow, LeftArrow, UpArrow, DownArrow, W, A, S, D, Return, KeypadEnter, Mouse0, Escape }

	public static class Input {
		internal static HashSet<KeyCode> held = new HashSet<KeyCode> ();

		public static bool GetKey (KeyCode key) {
			return held.Contains (key);
		}
	}

	public static class Application {
		// A folder that the host sets.
		public static string persistentDataPath = "";

		// No browser here: the URL goes to the console.
		public static void OpenURL (string url) {
			Console.WriteLine ("OpenURL: " + url);
		}
	}

	public static class Screen {
		public static bool lockCursor;
	}
}
