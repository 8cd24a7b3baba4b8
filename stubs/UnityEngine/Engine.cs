// Stand-in for the Unity engine: the player loop (scene loading, messages, Awake, Start, Update,
// coroutines, invokes, moving rigidbodies and sphere triggers), and the static services the scripts
// call. host/ registers the scenes and steps the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {

		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static List<GameObject> objects = new List<GameObject>();
		public static bool quit;

		internal static List<Component> components = new List<Component>();
		internal static List<Routine> routines = new List<Routine>();
		internal static bool building;

		private static string levelToLoad;
		private static int frame;
		private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		private static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		internal class Routine {

			public MonoBehaviour owner;
			public IEnumerator steps;
			public string invoke;
			public float wait;
			public int frame;
		}

		/// <summary>
		/// Runs one frame: Starts, Updates, coroutines and invokes, physics, then a pending scene load.
		/// </summary>
		public static void Step (float frameTime) {

			frame++;

			Time.deltaTime = frameTime * Time.timeScale;
			Time.timeSinceLevelLoad += Time.deltaTime;

			foreach (Component item in components.ToArray()) {

				if (item.awoken && !item.started && item.gameObject.activeInHierarchy) {

					item.started = true;

					Call(item, "Start", new object[0]);
				}
			}

			foreach (Component item in components.ToArray()) {

				if (item.started && item.gameObject.activeInHierarchy) {

					Call(item, "Update", new object[0]);
				}
			}

			foreach (Routine item in routines.ToArray()) {

				if (item.frame != frame && (item.wait -= Time.deltaTime) <= 0f && !Advance(item)) {

					routines.Remove(item);
				}
			}

			Physics();

			Input.keysDown = Input.keysUp = new KeyCode[0];
			Input.touches = new Touch[0];

			if (levelToLoad != null) {

				Load(levelToLoad);
			}
		}

		internal static void LoadLevel (string name) {

			if (scenes.ContainsKey(name)) {

				levelToLoad = name;

			} else {

				Debug.Log("Error: Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
			}
		}

		/// <summary>
		/// Drops the old scene, builds the new one, then wakes each active component in creation order.
		/// </summary>
		private static void Load (string name) {

			levelToLoad = null;

			objects.Clear();
			components.Clear();
			routines.Clear();
			touching.Clear();

			Application.loadedLevelName = name;
			Time.timeSinceLevelLoad = 0f;

			building = true;

			scenes[name]();

			building = false;

			foreach (Component item in components.ToArray()) {

				if (!item.awoken && item.gameObject.activeInHierarchy) {

					item.awoken = true;

					Call(item, "Awake", new object[0]);
				}
			}
		}

		internal static void Awaken (GameObject item) {

			if (!item.activeInHierarchy) {

				return;
			}

			foreach (Component component in item.components) {

				if (!component.awoken) {

					component.awoken = true;

					Call(component, "Awake", new object[0]);
				}
			}

			foreach (Transform child in item.transform) {

				Awaken(child.gameObject);
			}
		}

		/// <summary>
		/// Calls the method of that name and number of parameters, private ones too, if the component
		/// has it.
		/// </summary>
		private static bool Call (Component item, string name, object[] args, bool coroutine = false) {

			var key = (item.GetType(), name, args.Length);

			if (!methods.TryGetValue(key, out MethodInfo method)) {

				method = item.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);

				methods[key] = method;
			}

			if (method == null) {

				return false;
			}

			object result = method.Invoke(item, args);

			if (coroutine) {

				Routine routine = new Routine { owner = (MonoBehaviour) item, steps = (IEnumerator) result, frame = frame };

				if (Advance(routine)) {

					routines.Add(routine);
				}
			}

			return true;
		}

		internal static void Send (GameObject target, string name, object[] args, bool upwards) {

			bool received = false;

			for (GameObject item = target; item != null; item = upwards && item.transform.parent != null ? item.transform.parent.gameObject : null) {

				foreach (Component component in item.components.ToArray()) {

					received |= Call(component, name, args);
				}
			}

			if (!received) {

				Debug.Log("Error: SendMessage " + name + " has no receiver!");
			}
		}

		internal static void StartCoroutine (MonoBehaviour owner, string name, object[] args) {

			if (!Call(owner, name, args, true)) {

				Debug.Log("Error: Coroutine '" + name + "' couldn't be started!");
			}
		}

		internal static void Invoke (MonoBehaviour owner, string name, float time) {

			routines.Add(new Routine { owner = owner, invoke = name, steps = Delayed(owner, name, time), frame = frame, wait = time });
		}

		private static IEnumerator Delayed (MonoBehaviour owner, string name, float time) {

			Call(owner, name, new object[0]);

			yield break;
		}

		/// <summary>
		/// Runs a coroutine to its next yield, and sets how long it waits there.
		/// </summary>
		private static bool Advance (Routine item) {

			if (!item.steps.MoveNext()) {

				return false;
			}

			WaitForSeconds delay = item.steps.Current as WaitForSeconds;

			item.wait = delay == null ? 0f : delay.seconds;

			return true;
		}

		/// <summary>
		/// Moves each active rigidbody, then sends OnTriggerEnter to both sides of every pair of spheres,
		/// one a trigger, that begin to overlap.
		/// </summary>
		private static void Physics () {

			foreach (Rigidbody body in components.OfType<Rigidbody>().ToArray()) {

				if (body.gameObject.activeInHierarchy) {

					body.transform.position += body.velocity * Time.deltaTime;
				}
			}

			Collider[] colliders = components.OfType<Collider>().Where(item => item.gameObject.activeInHierarchy).ToArray();

			for (int a = 0; a < colliders.Length; a++) {

				for (int b = a + 1; b < colliders.Length; b++) {

					Collider one = colliders[a];
					Collider other = colliders[b];

					bool overlap = (one.isTrigger || other.isTrigger) && (one.transform.position - other.transform.position).magnitude < one.radius + other.radius;

					if (!overlap) {

						touching.Remove((one, other));

					} else if (touching.Add((one, other))) {

						Send(one.gameObject, "OnTriggerEnter", new object[] { other });
						Send(other.gameObject, "OnTriggerEnter", new object[] { one });
					}
				}
			}
		}

		private static void Send (GameObject target, string name, object[] args) {

			foreach (Component component in target.components.ToArray()) {

				Call(component, name, args);
			}
		}
	}

	public static class Application {

		public static string loadedLevelName;

		/// <summary>
		/// Takes effect at the end of the current frame.
		/// </summary>
		public static void LoadLevel (string name) {

			Engine.LoadLevel(name);
		}

		/// <summary>
		/// Prints the address: the stand-in opens no browser.
		/// </summary>
		public static void OpenURL (string url) {

			Debug.Log("OpenURL " + url);
		}

		public static void Quit () {

			Debug.Log("Quit");

			Engine.quit = true;
		}
	}

	public static class Time {

		public static float deltaTime;
		public static float timeScale = 1f;
		public static float timeSinceLevelLoad;
	}

	public static class AudioListener {

		public static bool pause;
	}

	public enum KeyCode { Escape }

	public enum TouchPhase { Moved }

	public struct Touch {

		public TouchPhase phase;
		public Vector2 position;
		public Vector2 deltaPosition;
	}

	/// <summary>
	/// host/ sets the keys and touches of one frame; Engine.Step clears them.
	/// </summary>
	public static class Input {

		public static KeyCode[] keysDown = new KeyCode[0];
		public static KeyCode[] keysUp = new KeyCode[0];
		public static Touch[] touches = new Touch[0];

		public static int touchCount {

			get { return touches.Length; }
		}

		public static bool GetKeyDown (KeyCode key) {

			return keysDown.Contains(key);
		}

		public static bool GetKeyUp (KeyCode key) {

			return keysUp.Contains(key);
		}

		public static Touch GetTouch (int index) {

			return touches[index];
		}
	}

	public static class Debug {

		public static void Log (object message) {

			Console.WriteLine(message);
		}
	}

	public static class Random {

		private static System.Random random = new System.Random();

		public static float Range (float min, float max) {

			return min + (float) random.NextDouble() * (max - min);
		}
	}

	/// <summary>
	/// Kept in a file, a key and a value a line, so that it lasts between starts of the game. The file
	/// is PLAYERPREFS_FILE, or playerprefs.txt in the working folder.
	/// </summary>
	public static class PlayerPrefs {

		private static string path {

			get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt"; }
		}

		private static Dictionary<string, string> Read () {

			if (!File.Exists(path)) {

				return new Dictionary<string, string>();
			}

			return File.ReadAllLines(path).Select(line => line.Split('\t')).ToDictionary(pair => pair[0], pair => pair[1]);
		}

		private static void Write (string key, string value) {

			Dictionary<string, string> prefs = Read();

			prefs[key] = value;

			File.WriteAllLines(path, prefs.Select(pair => pair.Key + "\t" + pair.Value));
		}

		public static bool HasKey (string key) {

			return Read().ContainsKey(key);
		}

		public static int GetInt (string key) {

			int value;

			int.TryParse(GetString(key), out value);

			return value;
		}

		public static string GetString (string key) {

			string value;

			return Read().TryGetValue(key, out value) ? value : "";
		}

		public static void SetInt (string key, int value) {

			Write(key, value.ToString());
		}

		public static void SetString (string key, string value) {

			Write(key, value);
		}
	}
}
