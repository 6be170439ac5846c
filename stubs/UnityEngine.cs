// Stand-in for the Unity engine, which is not here: only the members the game calls, doing their work
// plainly. The host drives it through Engine (frames, keys, the mouse button).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public static List<GameObject> roots = new List<GameObject>();
		public static double time;
		public static bool quit, MouseButton;
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static List<MonoBehaviour.Call> calls = new List<MonoBehaviour.Call>();

		public static void Frame (float seconds) {
			time += seconds;
			foreach (MonoBehaviour b in Behaviours()) {
				if (!b.started) {
					b.started = true;
					// Start is the first message here; Unity sends Awake and OnEnable before it,
					// which this stub never does.
					b.gameObject.Send(b, "Start");
				}
			}
			foreach (MonoBehaviour b in Behaviours()) {
				b.gameObject.Send(b, "Update");
			}
			foreach (MonoBehaviour.Call c in calls.ToArray()) {
				if (c.due <= time + 1e-6 && calls.Remove(c)) {
					c.step();
				}
			}
			keys.Clear();
		}

		public static void Press (KeyCode key) {
			keys.Add(key);
		}

		public static void Clear () {
			roots.Clear();
			calls.Clear();
			keys.Clear();
			quit = false;
		}

		public static IEnumerable<GameObject> All (IEnumerable<GameObject> list) {
			return list.SelectMany(g => new[] { g }.Concat(All(g.transform.children.Select(t => t.gameObject))));
		}

		static List<MonoBehaviour> Behaviours () {
			return All(roots.ToArray()).Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
		}
	}

	public class Object {
		public string name;

		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation, Transform parent = null) {
			GameObject g = original.Clone();
			g.transform.position = position;
			g.transform.SetParent(parent);
			return g;
		}

		/// <summary>
		/// Takes effect at once here, while Unity destroys the object only after the current
		/// frame's updates.
		/// </summary>
		public static void Destroy (GameObject g) {
			g.transform.SetParent(null);
			Engine.roots.Remove(g);
		}

		public static T FindObjectOfType<T> () {
			return (T)(object)FindObjectOfType(typeof(T));
		}

		public static Object FindObjectOfType (Type type) {
			return Engine.All(Engine.roots).Where(g => g.activeInHierarchy).SelectMany(g => g.components).FirstOrDefault(c => type.IsInstanceOfType(c));
		}
	}

	public class GameObject : Object {
		public Transform transform;
		public bool activeSelf = true;
		internal List<Component> components = new List<Component>();

		public GameObject (string name, params Type[] components) {
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.roots.Add(this);
			foreach (Type t in components) {
				Add((Component)Activator.CreateInstance(t));
			}
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Turning an object on sends no OnEnable here, though Unity would send it.
		/// </summary>
		public void SetActive (bool value) {
			bool was = activeInHierarchy;
			activeSelf = value;
			if (was && !value) {
				foreach (GameObject g in Engine.All(new[] { this })) {
					g.SendMessage("OnDisable");
				}
			}
		}

		public T GetComponent<T> () {
			return components.OfType<T>().FirstOrDefault();
		}

		void Add (Component c) {
			c.gameObject = this;
			c.name = name;
			components.Add(c);
		}

		/// <summary>
		/// Reaches every MonoBehaviour, even on an inactive object, and ignores a missing method.
		/// Unity sends nothing to inactive objects and by default reports a message with no
		/// receiver as an error.
		/// </summary>
		public void SendMessage (string method) {
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray()) {
				Send(b, method);
			}
		}

		internal void Send (object target, string method) {
			target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, null);
		}

		internal GameObject Clone () {
			GameObject g = new GameObject(name + "(Clone)");
			g.activeSelf = activeSelf;
			g.transform.localScale = transform.localScale;
			foreach (Component c in components) {
				// Fields are copied as they are, arrays aside, so a reference to an object inside
				// the original still points there. Unity's Instantiate redirects such references
				// to the matching part of the copy.
				Component copy = (Component)c.MemberwiseCopy();
				foreach (FieldInfo f in copy.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
					if (f.GetValue(copy) is Array a) {
						f.SetValue(copy, a.Clone());
					}
				}
				if (copy is MonoBehaviour b) {
					b.started = false;
				}
				g.Add(copy);
			}
			foreach (Transform child in transform.children) {
				GameObject cg = child.gameObject.Clone();
				cg.transform.position = child.position;
				cg.transform.SetParent(g.transform);
			}
			return g;
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T> () {
			return gameObject.GetComponent<T>();
		}

		internal object MemberwiseCopy () {
			return MemberwiseClone();
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 eulerAngles;
		public Transform parent;
		internal List<Transform> children = new List<Transform>();

		public int childCount {
			get { return children.Count; }
		}

		public Transform GetChild (int index) {
			return children[index];
		}

		public void SetParent (Transform p) {
			if (parent != null) {
				parent.children.Remove(this);
			}
			Engine.roots.Remove(gameObject);
			parent = p;
			if (p == null) {
				Engine.roots.Add(gameObject);
			} else {
				p.children.Add(this);
			}
		}

		public void Rotate (float x, float y, float z) {
			eulerAngles = eulerAngles + new Vector3(x, y, z);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		internal class Call {
			public double due;
			public Action step;
		}

		public void StartCoroutine (IEnumerator routine) {
			if (routine.MoveNext()) {
				WaitForSeconds w = routine.Current as WaitForSeconds;
				Engine.calls.Add(new Call { due = Engine.time + (w == null ? 1e-5 : w.seconds), step = () => StartCoroutine(routine) });
			}
		}

		public void Invoke (string method, float seconds) {
			Engine.calls.Add(new Call { due = Engine.time + seconds, step = () => gameObject.Send(this, method) });
		}

		public static void print (object message) {
			Debug.Log(message);
		}
	}

	public class WaitForSeconds {
		public float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public static Vector3 zero = new Vector3(0, 0, 0);

		public Vector3 (float x, float y, float z = 0) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator * (Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 operator / (Vector3 a, float d) {
			return new Vector3(a.x / d, a.y / d, a.z / d);
		}
	}

	public struct Vector2 {
		public float x, y;

		public static implicit operator Vector2 (Vector3 v) {
			return new Vector2 { x = v.x, y = v.y };
		}

		public static float Distance (Vector2 a, Vector2 b) {
			return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
		}
	}

	public struct Quaternion {
		public static Quaternion identity;
	}

	public struct Color {
		public float r, g, b;
		public static Color white = new Color(1, 1, 1), black = new Color(0, 0, 0);

		public Color (float r, float g, float b) {
			this.r = r;
			this.g = g;
			this.b = b;
		}
	}

	public static class Mathf {
		public static float Max (float a, float b) {
			return Math.Max(a, b);
		}
	}

	public static class Random {
		static System.Random random = new System.Random();

		public static int Range (int min, int max) {
			return random.Next(min, max);
		}

		public static float Range (float min, float max) {
			return min + (float)random.NextDouble() * (max - min);
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine(message);
		}
	}

	public static class PlayerPrefs {
		static string file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
		static Dictionary<string, int> prefs = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();

		public static int GetInt (string key) {
			return prefs.GetValueOrDefault(key);
		}

		public static void SetInt (string key, int value) {
			prefs[key] = value;
			File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
		}

		public static void DeleteAll () {
			prefs.Clear();
			File.Delete(file);
		}
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application {
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string persistentDataPath = AppContext.BaseDirectory;

		public static void Quit () {
			Engine.quit = true;
		}

		public static void OpenURL (string url) {
			Console.WriteLine("open " + url);
		}
	}

	public enum KeyCode { Escape, H, I }

	public static class Input {
		public static bool GetKeyDown (KeyCode key) {
			return Engine.keys.Contains(key);
		}

		/// <summary>
		/// The button number is ignored: any value reads the one MouseButton flag.
		/// </summary>
		public static bool GetMouseButton (int button) {
			return Engine.MouseButton;
		}
	}

	public class Animator : Behaviour {
		public Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public string state;

		public bool GetBool (string key) {
			return bools.GetValueOrDefault(key);
		}

		public void SetBool (string key, bool value) {
			bools[key] = value;
		}

		/// <summary>
		/// Only the state name is kept; no animation or animation event runs, unlike Unity.
		/// </summary>
		public void Play (string name) {
			state = name;
		}
	}

	public class CircleCollider2D : Behaviour {
	}

	public class LineRenderer : Behaviour {
		public Vector3[] positions = new Vector3[2];

		public void SetPosition (int index, Vector3 position) {
			positions[index] = position;
		}
	}

	public class Camera : Behaviour {
		public float orthographicSize = 5, aspect = 9f / 16;
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public void PlayOneShot (AudioClip clip) {
			Console.WriteLine("sound " + clip.name);
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
		public Color color;
	}

	public class Image : Behaviour {
		public Color color;
	}
}
