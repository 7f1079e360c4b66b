// Stand-in for the Unity player's part, not Unity itself: the frame loop, scene loads, held keys and prefabs.
// The start (example/) and the tests build each scene's objects in Scenes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public static class Host {
		public static Dictionary<string, Action> Scenes = new Dictionary<string, Action> ();
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<Object> doomed = new List<Object> ();
		internal static string scene = "", next;
		internal static double time;
		internal static int frame;

		internal static IEnumerable<GameObject> Live () {
			return objects.Where (g => g.activeInHierarchy);
		}

		// An object outside the scene, for a prefab field: it gets no calls and nothing finds it.
		public static GameObject Prefab (string name) {
			GameObject g = new GameObject (name);
			objects.Remove (g);
			return g;
		}

		public static void Hold (KeyCode key) {
			Input.held.Add (key);
		}

		public static void Release (KeyCode key) {
			Input.held.Remove (key);
		}

		// The game starts afresh in the first scene, which gets no OnLevelWasLoaded, as in Unity.
		public static void Start (string name) {
			objects.Clear ();
			doomed.Clear ();
			Input.held.Clear ();
			Build (name);
		}

		static void Build (string name) {
			next = null;
			scene = name;
			Time.timeSinceLevelLoad = 0;
			Scenes[name] ();
		}

		static void Load (string name) {
			foreach (GameObject g in objects.Where (g => !g.kept).ToArray ())
				g.Gone ();
			Build (name);
			// Level is the scene's place among the keys of Scenes, not a build index as in Unity.
			int level = Scenes.Keys.ToList ().IndexOf (name);
			foreach (MonoBehaviour m in Object.FindObjectsOfType<MonoBehaviour> ())
				m.Send ("OnLevelWasLoaded", level);
		}

		// Start before a script's first Update, Update, coroutines, particles, bodies and triggers, destroys, a scene load.
		public static void Frame (float deltaTime) {
			frame++;
			time += deltaTime;
			Time.deltaTime = deltaTime;
			Time.timeSinceLevelLoad += deltaTime;
			MonoBehaviour[] scripts = Object.FindObjectsOfType<MonoBehaviour> ();
			foreach (MonoBehaviour m in scripts)
				if (!m.started) {
					m.started = true;
					m.Send ("Start");
				}
			foreach (MonoBehaviour m in scripts)
				if (!m.gameObject.dying && m.gameObject.activeInHierarchy)
					m.Send ("Update");
			foreach (MonoBehaviour m in scripts)
				m.Resume ();
			foreach (ParticleSystem p in Object.FindObjectsOfType<ParticleSystem> ())
				p.time += deltaTime;
			foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody> ()) {
				body.transform.position += body.velocity * deltaTime;
				Collider c = body.GetComponent<Collider> ();
				if (c)
					foreach (Collider other in Object.FindObjectsOfType<Collider> ().Where (o => o != c))
						if (!c.Overlaps (other))
							c.touching.Remove (other);
						else if (!c.touching.Contains (other)) {
							c.touching.Add (other);
							Enter (c, other);
							Enter (other, c);
						}
			}
			foreach (Object o in doomed)
				if (o is GameObject)
					((GameObject)o).Gone ();
				else {
					o.destroyed = true;
					((Component)o).gameObject.components.Remove ((Component)o);
				}
			doomed.Clear ();
			if (next != null)
				Load (next);
		}

		static void Enter (Collider c, Collider other) {
			foreach (MonoBehaviour m in c.gameObject.components.OfType<MonoBehaviour> ().ToArray ())
				m.Send ("OnTriggerEnter", other);
		}
	}
}
