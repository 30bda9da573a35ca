// Stand-in for the Unity engine (its version 4 API), written for this game and not a copy of the engine: only the
// members that src/ calls, plus the few host-side calls that player/ needs (levels, input, frames, what is drawn).
// A small frame loop at 60 frames a second with boxes that fall and touch: not a renderer or a physics engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero => new Vector2 (0, 0);
		public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y);
		public static implicit operator Vector2 (Vector3 v) => new Vector2 (v.x, v.y);
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 left => new Vector3 (-1, 0);
		public static Vector3 up => new Vector3 (0, 1);
		public static Vector3 operator * (Vector3 v, float f) => new Vector3 (v.x * f, v.y * f, v.z * f);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => a + b * -1;
	}

	/// <summary>A turn in the plane only: z is the angle in degrees, as the game turns its sprites about z alone.</summary>
	public struct Quaternion {
		public float z;
		public static Quaternion identity => new Quaternion ();
		public static Quaternion Euler (Vector3 angles) => new Quaternion { z = angles.z };
		public static Quaternion Slerp (Quaternion a, Quaternion b, float t) => new Quaternion { z = a.z + (((b.z - a.z) % 360 + 540) % 360 - 180) * Math.Clamp (t, 0, 1) };
	}

	public static class Time {
		public const float deltaTime = 1 / 60f;
		public static int frameCount;
		public static float time => frameCount * deltaTime;
	}

	public static class Random {
		static System.Random source = new System.Random ();
		public static int Range (int min, int max) => source.Next (min, max);
	}

	public static class Debug {
		public static void Log (object message) => Console.WriteLine (message);
	}

	/// <summary>Kept in a small file of key=value lines, so the values outlive the run.</summary>
	public static class PlayerPrefs {
		public static string path = "playerprefs.txt";
		static Dictionary<string, string> read () => File.Exists (path) ? File.ReadLines (path).Select (l => l.Split ('=', 2)).ToDictionary (p => p [0], p => p [1]) : new Dictionary<string, string> ();
		public static int GetInt (string key, int value) => read ().TryGetValue (key, out var v) ? int.Parse (v) : value;
		public static void SetInt (string key, int value) {
			var all = read ();
			all [key] = value.ToString ();
			File.WriteAllLines (path, all.Select (p => p.Key + "=" + p.Value));
		}
	}

	public class Object {
		public string name;
		internal bool destroyed;
		public static implicit operator bool (Object o) => !ReferenceEquals (o, null) && !o.destroyed;

		public static void Destroy (Object o) {
			if (o is GameObject g) {
				g.transform.parent = null;
				g.remove ();
			} else if (o is Component c) {
				c.gameObject.components.Remove (c);
				c.destroyed = true;
			}
		}

		/// <summary>Copies a GameObject with its components and children, then wakes the copies' scripts.</summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			var g = ((GameObject) original).copy ();
			g.name += "(Clone)";
			g.transform.position = position;
			g.transform.rotation = rotation;
			foreach (var b in Application.scripts (g.tree ())) b.call ("Awake");
			return g;
		}
	}

	public sealed class GameObject : Object {
		/// <summary>Host side: every object of the loaded level.</summary>
		public static List<GameObject> all = new List<GameObject> ();
		public List<Component> components = new List<Component> ();
		public readonly Transform transform;
		public bool activeSelf = true;

		public GameObject (string name) {
			this.name = name;
			transform = add (new Transform ());
			all.Add (this);
		}

		T add<T> (T c) where T : Component {
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public T AddComponent<T> () where T : Component, new() => add (new T ());
		public T GetComponent<T> () where T : Component => components.OfType<T> ().FirstOrDefault ();
		public static GameObject Find (string name) => all.FirstOrDefault (g => g.name == name && g.activeInHierarchy);
		public void SetActive (bool value) => activeSelf = value;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D> ();
		public AudioSource audio => GetComponent<AudioSource> ();
		public GUIText guiText => GetComponent<GUIText> ();

		public void SendMessage (string method, object value) {
			foreach (var b in components.OfType<MonoBehaviour> ().ToList ()) b.call (method, value);
		}

		/// <summary>This object and its children, depth first.</summary>
		public IEnumerable<GameObject> tree () => transform.children.SelectMany (c => c.gameObject.tree ()).Prepend (this);

		internal void remove () {
			foreach (var g in tree ().ToList ()) {
				g.destroyed = true;
				g.components.ForEach (c => c.destroyed = true);
				all.Remove (g);
			}
		}

		internal GameObject copy () {
			var g = new GameObject (name) { activeSelf = activeSelf };
			foreach (var c in components.Where (c => !(c is Transform))) g.add (c.copy ());
			g.transform.position = transform.position;
			g.transform.localScale = transform.localScale;
			g.transform.rotation = transform.rotation;
			foreach (var c in transform.children) c.gameObject.copy ().transform.parent = g.transform;
			return g;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public Camera camera => gameObject.GetComponent<Camera> ();
		public AudioSource audio => gameObject.audio;
		public T GetComponent<T> () where T : Component => gameObject.GetComponent<T> ();
		internal virtual Component copy () => (Component) MemberwiseClone ();
	}

	/// <summary>Holds its world position; its children move with it, and a new parent keeps the world position.</summary>
	public sealed class Transform : Component {
		Vector3 at;
		Transform holder;
		internal List<Transform> children = new List<Transform> ();
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Quaternion rotation;

		public Vector3 position {
			get => at;
			set {
				foreach (var c in children) c.position += value - at;
				at = value;
			}
		}

		public Transform parent {
			get => holder;
			set {
				holder?.children.Remove (this);
				holder = value;
				holder?.children.Add (this);
			}
		}

		public int childCount => children.Count;
		public Transform GetChild (int index) => children [index];
		public Transform FindChild (string name) => children.FirstOrDefault (c => c.gameObject.name == name);
		public void Translate (Vector3 translation) => position += translation;
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		List<(string name, float due, float rate)> invokes = new List<(string, float, float)> ();
		List<(string name, IEnumerator routine, float due)> routines = new List<(string, IEnumerator, float)> ();
		internal bool started;

		public void Invoke (string name, float delay) => InvokeRepeating (name, delay, 0);
		public void InvokeRepeating (string name, float delay, float rate) => invokes.Add ((name, Time.time + delay, rate));
		public void CancelInvoke () => invokes.Clear ();
		public void StartCoroutine (string name) => resume (name, (IEnumerator) call (name));
		public void StopCoroutine (string name) => routines.RemoveAll (r => r.name == name);

		void resume (string name, IEnumerator routine) {
			if (routine.MoveNext ()) routines.Add ((name, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}

		/// <summary>Runs the Invokes and coroutines that are due.</summary>
		internal void tick () {
			foreach (var v in invokes.ToList ())
				if (this && v.due <= Time.time + 0.001f && invokes.Remove (v)) {
					if (v.rate > 0) invokes.Add ((v.name, v.due + v.rate, v.rate));
					call (v.name);
				}
			foreach (var r in routines.ToList ())
				if (this && r.due <= Time.time + 0.001f && routines.Remove (r)) resume (r.name, r.routine);
		}

		/// <summary>Calls this script's method of that name, as Unity sends its messages, if it has one.</summary>
		internal object call (string method, params object [] args) {
			var m = GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try {
				return m?.Invoke (this, m.GetParameters ().Length == 0 ? null : args);
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Throw (e.InnerException);
				return null;
			}
		}

		internal override Component copy () {
			var m = (MonoBehaviour) base.copy ();
			m.invokes = new List<(string, float, float)> ();
			m.routines = new List<(string, IEnumerator, float)> ();
			return m;
		}
	}

	public class WaitForSeconds {
		public readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class Sprite : Object {
		/// <summary>Host side: a blank placeholder that only has a name.</summary>
		public Sprite (string name) { this.name = name; }
	}

	public class AudioClip : Object { }
	public class Animator : Behaviour { }

	public class SpriteRenderer : Behaviour {
		public Sprite sprite;
	}

	public class GUIText : Behaviour {
		public string text;
	}

	public class AudioSource : Behaviour {
		public void Play () => Console.WriteLine ("sound: " + gameObject.name);
	}

	/// <summary>An orthographic camera over a fixed screen of 480 by 800 pixels, 12.8 units high.</summary>
	public class Camera : Behaviour {
		public const float width = 480, height = 800, pixelsperunit = 62.5f;
		public Vector3 ScreenToWorldPoint (Vector3 p) => transform.position + new Vector3 (p.x - width / 2, p.y - height / 2) * (1 / pixelsperunit);
		public Vector3 WorldToScreenPoint (Vector3 p) => (p - transform.position) * pixelsperunit + new Vector3 (width / 2, height / 2);
	}

	public class Collision2D {
		public Collider2D collider;
	}

	public struct RaycastHit2D {
		public Collider2D collider;
	}

	/// <summary>Its box is its object's position and localScale.</summary>
	public class Collider2D : Behaviour {
		public bool isTrigger;

		internal bool covers (Vector3 p, float w = 0, float h = 0) {
			var c = transform.position;
			var s = transform.localScale;
			return Math.Abs (p.x - c.x) < (Math.Abs (s.x) + w) / 2 && Math.Abs (p.y - c.y) < (Math.Abs (s.y) + h) / 2;
		}

		internal static IEnumerable<Collider2D> live () => GameObject.all.Where (g => g.activeInHierarchy).SelectMany (g => g.components.OfType<Collider2D> ()).Where (c => c.enabled).ToList ();
	}

	public class BoxCollider2D : Collider2D { }

	public static class Physics2D {
		public static RaycastHit2D Raycast (Vector2 origin, Vector2 direction) => new RaycastHit2D { collider = Collider2D.live ().FirstOrDefault (c => c.covers (origin)) };
	}

	/// <summary>A body that is not kinematic falls and moves; a box that starts to overlap another gets the enter message.</summary>
	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float gravityScale = 1;
		public bool isKinematic;
		HashSet<Collider2D> touching = new HashSet<Collider2D> ();

		internal static void step () {
			var bodies = GameObject.all.Where (g => g.activeInHierarchy).Select (g => g.rigidbody2D).Where (b => b && !b.isKinematic).ToList ();
			foreach (var b in bodies) {
				b.velocity.y -= 9.81f * b.gravityScale * Time.deltaTime;
				b.transform.position += (Vector3) b.velocity * Time.deltaTime;
			}
			foreach (var b in bodies) {
				var box = b.GetComponent<Collider2D> ();
				if (!box || !box.enabled) continue;
				var now = Collider2D.live ().Where (c => c.gameObject != b.gameObject && c.covers (b.transform.position, b.transform.localScale.x, b.transform.localScale.y)).ToList ();
				foreach (var c in now.Except (b.touching)) {
					if (box.isTrigger || c.isTrigger) {
						b.gameObject.SendMessage ("OnTriggerEnter2D", c);
					} else {
						b.velocity = Vector2.zero;
						b.gameObject.SendMessage ("OnCollisionEnter2D", new Collision2D { collider = c });
					}
				}
				b.touching = new HashSet<Collider2D> (now);
			}
		}
	}

	public enum TouchPhase { Began, Ended }

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
	}

	public enum KeyCode { None, Escape, Space }

	public static class Input {
		/// <summary>Host side: this frame's touches, and the key let go in this frame.</summary>
		public static Touch [] touches = new Touch [0];
		public static KeyCode released;
		public static int touchCount => touches.Length;
		public static bool GetKeyUp (KeyCode key) => key == released;
	}

	public static class Application {
		public static int targetFrameRate, loadedLevel;
		/// <summary>Host side: the levels' names and the builders that make their objects, and whether Quit was called.</summary>
		public static string [] levelnames;
		public static Action [] levels;
		public static bool quit;
		static int next = -1;

		public static string loadedLevelName => levelnames [loadedLevel];
		public static void LoadLevel (int index) => next = index;
		public static void Quit () => quit = true;

		/// <summary>Host side: every object goes, the level is built, and its scripts wake.</summary>
		public static void load (int index) {
			foreach (var g in GameObject.all.ToList ()) g.remove ();
			next = -1;
			loadedLevel = index;
			levels [index] ();
			foreach (var b in scripts ()) b.call ("Awake");
		}

		internal static List<MonoBehaviour> scripts (IEnumerable<GameObject> objects = null) => (objects ?? GameObject.all.Where (g => g.activeInHierarchy)).SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToList ();

		/// <summary>Host side: one frame of physics, Start, Update, due Invokes and coroutines, then a level that was asked for.</summary>
		public static void frame () {
			Rigidbody2D.step ();
			foreach (var b in scripts ().Where (b => !b.started)) {
				b.started = true;
				b.call ("Start");
			}
			foreach (var b in scripts ()) if (b) b.call ("Update");
			foreach (var b in scripts ()) b.tick ();
			Time.frameCount++;
			if (next >= 0) load (next);
		}
	}
}
