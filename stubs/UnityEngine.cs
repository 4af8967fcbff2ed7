// Stand-in for the Unity engine (UnityEngine): objects, components, frames of a fixed 0.02 s,
// coroutines, Invoke, 2D triggers, PlayerPrefs in a file, Resources, audio and logging. Only what
// the scripts and the example call; Engine is the stand-in's own frame runner.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;
		public static implicit operator bool (Object o) { return o != null && !o.destroyed; }
		public static GameObject Instantiate (GameObject original) { return original.Clone ("(Clone)"); }
		public static void Destroy (Object o) { Engine.doomed.Add (o); }
		public static void DestroyImmediate (Object o) { Engine.Kill (o); }
		/// <summary>
		/// Does nothing; Unity keeps such an object alive across scene loads.
		/// </summary>
		public static void DontDestroyOnLoad (Object o) { }
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component> ();
		public Transform transform;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public GameObject (string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.objects.Add (this);
		}
		/// <summary>
		/// Only sets the flag; Unity runs OnEnable, and Awake on first activation, at once, while
		/// here a newly active script wakes on the next Step.
		/// </summary>
		public void SetActive (bool value) { activeSelf = value; }
		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }
		public T[] GetComponents<T> () { return components.OfType<T> ().ToArray (); }
		public T AddComponent<T> () where T : Component, new() {
			T c = new T { gameObject = this };
			components.Add (c);
			return c;
		}
		/// <summary>
		/// Returns the earliest created object of that name even if it is inactive; Unity's Find
		/// returns only active objects.
		/// </summary>
		public static GameObject Find (string name) { return Engine.objects.FirstOrDefault (o => o.name == name); }

		internal GameObject Clone (string suffix) {
			GameObject go = new GameObject (name + suffix) { tag = tag, activeSelf = activeSelf };
			go.transform.localPosition = transform.localPosition;
			go.transform.localScale = transform.localScale;
			foreach (Component c in components) {
				// A shallow copy: fields that point into the original's tree keep pointing there,
				// whereas Unity's Instantiate repoints them to the copied objects.
				Component copy = c.Copy ();
				copy.gameObject = go;
				go.components.Add (copy);
			}
			foreach (Transform child in transform)
				child.gameObject.Clone ("").transform.SetParent (go.transform);
			return go;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
		internal Component Copy () { return (Component)MemberwiseClone (); }
	}

	public class Transform : Component, IEnumerable {
		internal List<Transform> children = new List<Transform> ();
		public Transform parent;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public int childCount { get { return children.Count; } }
		public Transform GetChild (int i) { return children [i]; }
		public void SetParent (Transform p) {
			if (parent != null) parent.children.Remove (this);
			parent = p;
			if (p != null) p.children.Add (this);
		}
		public IEnumerator GetEnumerator () { return children.ToList ().GetEnumerator (); }
		/// <summary>
		/// Sums local positions up the parents, ignoring the scale and rotation that Unity's world
		/// position applies.
		/// </summary>
		internal Vector3 position { get { return parent == null ? localPosition : parent.position + localPosition; } }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public void StartCoroutine (IEnumerator routine) { Engine.Resume (new Engine.Routine { owner = this, it = routine }); }
		public void StartCoroutine (string method) {
			IEnumerator it = (IEnumerator)GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke (this, null);
			Engine.Resume (new Engine.Routine { owner = this, it = it, method = method });
		}
		public void StopCoroutine (string method) { Engine.routines.RemoveAll (r => r.owner == this && r.method == method); }
		public void StopAllCoroutines () { Engine.routines.RemoveAll (r => r.owner == this); }
		public void Invoke (string method, float time) { InvokeRepeating (method, time, 0); }
		public void InvokeRepeating (string method, float time, float rate) {
			Engine.timers.Add (new Engine.Routine { owner = this, method = method, due = Time.time + time, rate = rate });
		}
		public void CancelInvoke () { Engine.timers.RemoveAll (t => t.owner == this); }
	}

	public class WaitForSeconds {
		public float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class HideInInspector : Attribute { }
	public class Sprite : Object { }
	public class AudioClip : Object { }

	public class AudioSource : Component {
		public AudioClip clip;
		public void Play () { PlayOneShot (clip); }
		public void PlayOneShot (AudioClip c) { Console.WriteLine ("sound " + c.name); }
	}

	public class Collider2D : Behaviour {
		public Vector2 size;
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
	}

	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }
	}

	public static class Time {
		internal static int frame;
		/// <summary>
		/// Every frame is 0.02 s; in Unity, deltaTime varies with the real frame time.
		/// </summary>
		public static float deltaTime { get { return 0.02f; } }
		public static float time { get { return frame * 0.02f; } }
	}

	public static class Mathf {
		public static int Clamp (int value, int min, int max) { return Math.Max (min, Math.Min (max, value)); }
		public static float Round (float f) { return (float)Math.Round (f); }
	}

	public static class Random {
		static System.Random rng = new System.Random ();
		public static float Range (float min, float max) { return min + (float)rng.NextDouble () * (max - min); }
		public static int Range (int min, int max) { return rng.Next (min, max); }
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine (message); }
	}

	public static class Application {
		public static string identifier = "";
		public static void OpenURL (string url) { Console.WriteLine ("open " + url); }
	}

	public static class Resources {
		public static T[] LoadAll<T> (string path) where T : Object {
			string dir = Path.Combine (AppContext.BaseDirectory, "Resources", path);
			return Directory.GetFiles (dir).OrderBy (f => f, StringComparer.Ordinal)
				.Select (f => (T)(Object)new Sprite { name = Path.GetFileNameWithoutExtension (f) }).ToArray ();
		}
	}

	/// <summary>Kept in a text file in the working directory, a "key value" line each.</summary>
	public static class PlayerPrefs {
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, string> prefs;
		static Dictionary<string, string> all {
			get {
				if (prefs == null)
					prefs = File.Exists (file) ? File.ReadAllLines (file).Select (l => l.Split (' ', 2)).ToDictionary (p => p [0], p => p [1]) : new Dictionary<string, string> ();
				return prefs;
			}
		}
		public static string GetString (string key) { return all.TryGetValue (key, out string v) ? v : ""; }
		public static int GetInt (string key) { int.TryParse (GetString (key), out int v); return v; }
		public static void SetInt (string key, int value) { SetString (key, value.ToString ()); }
		public static void SetString (string key, string value) { all [key] = value; Save (); }
		public static void DeleteAll () { all.Clear (); Save (); }
		/// <summary>
		/// Writes the file on each Set, whereas Unity keeps changes in memory until
		/// PlayerPrefs.Save or quit.
		/// </summary>
		static void Save () { File.WriteAllLines (file, prefs.Select (p => p.Key + " " + p.Value)); }
	}

	/// <summary>The stand-in's frame runner: what the engine's player loop does.</summary>
	public static class Engine {
		public class Routine { public MonoBehaviour owner; public IEnumerator it; public string method; public float due, rate; }
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<Object> doomed = new List<Object> ();
		internal static List<Routine> routines = new List<Routine> ();
		internal static List<Routine> timers = new List<Routine> ();
		static HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour> (), started = new HashSet<MonoBehaviour> ();
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)> ();

		/// <summary>Destroys every object and timer: what a relaunch leaves behind.</summary>
		public static void Reset () {
			objects.ToList ().ForEach (Kill);
			objects.Clear (); doomed.Clear (); routines.Clear (); timers.Clear (); awoken.Clear (); started.Clear (); touching.Clear ();
			Time.frame = 0;
		}

		public static void Run (float seconds) {
			for (int i = (int)Math.Round (seconds / Time.deltaTime); i > 0; i--)
				Step ();
		}

		public static void Step () {
			Time.frame++;
			List<MonoBehaviour> live = objects.Where (o => o.activeInHierarchy).SelectMany (o => o.GetComponents<MonoBehaviour> ()).ToList ();
			foreach (MonoBehaviour b in live)
				if (awoken.Add (b)) Call (b, "Awake");
			live.RemoveAll (b => !b.enabled);
			foreach (MonoBehaviour b in live)
				if (started.Add (b)) Call (b, "Start");
			foreach (MonoBehaviour b in live) Call (b, "FixedUpdate");
			Triggers ();
			foreach (MonoBehaviour b in live) Call (b, "Update");
			foreach (Routine r in routines.ToList ())
				if (r.due <= Time.time + 0.001f && r.owner && r.owner.gameObject.activeInHierarchy) Resume (r);
			foreach (Routine t in timers.ToList ()) {
				if (t.due > Time.time + 0.001f) continue;
				if (t.rate > 0 && t.owner) t.due += t.rate; else timers.Remove (t);
				if (t.owner) Call (t.owner, t.method);
			}
			foreach (Object o in doomed.ToList ()) Kill (o);
			doomed.Clear ();
		}

		internal static void Resume (Routine r) {
			routines.Remove (r);
			Guard (() => {
				if (!r.it.MoveNext ()) return;
				r.due = Time.time + (r.it.Current is WaitForSeconds w ? w.seconds : 0);
				routines.Add (r);
			});
		}

		static void Triggers () {
			List<Collider2D> all = objects.Where (o => o.activeInHierarchy).SelectMany (o => o.GetComponents<Collider2D> ()).Where (c => c.enabled).ToList ();
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)> ();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++) {
					Collider2D a = all [i], b = all [j];
					Vector3 pa = a.transform.position, pb = b.transform.position;
					if (Math.Abs (pa.x - pb.x) * 2 >= a.size.x + b.size.x || Math.Abs (pa.y - pb.y) * 2 >= a.size.y + b.size.y) continue;
					now.Add ((a, b));
					if (touching.Contains ((a, b))) continue;
					// Any two enabled colliders with overlapping boxes trigger each other, with no
					// Rigidbody2D or isTrigger needed as in Unity.
					foreach (MonoBehaviour m in a.gameObject.GetComponents<MonoBehaviour> ()) Call (m, "OnTriggerEnter2D", b);
					foreach (MonoBehaviour m in b.gameObject.GetComponents<MonoBehaviour> ()) Call (m, "OnTriggerEnter2D", a);
				}
			touching = now;
		}

		static void Call (MonoBehaviour b, string method, params object[] args) {
			MethodInfo m = b.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) Guard (() => m.Invoke (b, args.Length == 0 ? null : args));
		}

		/// <summary>Runs a script callback; an exception is printed, as the engine's console does.</summary>
		public static void Guard (Action a) {
			try { a (); } catch (Exception e) {
				Exception x = e is TargetInvocationException t ? t.InnerException : e;
				Console.WriteLine (x.GetType ().Name + ": " + x.Message);
			}
		}

		internal static void Kill (Object o) {
			GameObject go = (GameObject)o;
			foreach (Transform child in go.transform) Kill (child.gameObject);
			go.transform.SetParent (null);
			go.destroyed = true;
			go.components.ForEach (x => x.destroyed = true);
			objects.Remove (go);
		}
	}
}
