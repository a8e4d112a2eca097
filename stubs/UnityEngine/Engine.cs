// Stand-in for the Unity engine: the frame loop, scene loading, time, keys and the application. The
// host hands Engine its scenes, loads the first one and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		/// <summary>
		/// The scenes by name: each builds its objects as they would stand in the scene.
		/// </summary>
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static bool quit;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static int frame;
		internal static float time;
		internal static bool loading;
		internal static string pending;

		/// <summary>
		/// Destroys every object not kept with DontDestroyOnLoad, then makes the scene's objects and
		/// wakes them once all are made.
		/// </summary>
		public static void Load(string scene) {
			foreach (GameObject g in objects.ToArray()) {
				if (!g.kept) {
					g.Destroy();
					objects.Remove(g);
				}
			}
			Debug.Log("Loaded scene " + scene);
			int first = objects.Count;
			loading = true;
			Scenes[scene]();
			loading = false;
			foreach (GameObject g in objects.GetRange(first, objects.Count - first))
				foreach (Component c in g.components.ToArray()) Wake(c);
		}

		public static void Frame() {
			frame++;
			time += Time.deltaTime;
			foreach (GameObject g in objects.ToArray()) {
				foreach (Component c in g.components.ToArray()) {
					MonoBehaviour b = c as MonoBehaviour;
					if (!b) continue;
					if (!b.started) {
						b.started = true;
						Call(b, "Start");
					}
					Call(b, "Update");
				}
			}
			foreach (Coroutine c in coroutines.ToArray()) c.Step();
			coroutines.RemoveAll(c => c.done);
			if (pending != null) {
				string scene = pending;
				pending = null;
				Load(scene);
			}
		}

		public static void Run(float seconds) {
			for (int i = 0; i < Math.Round(seconds / Time.deltaTime) && !quit; i++) Frame();
		}

		/// <summary>
		/// Ends the world, kept objects too, and drops the PlayerPrefs not saved, as a restart does.
		/// </summary>
		public static void Reset() {
			foreach (GameObject g in objects) g.Destroy();
			objects.Clear();
			coroutines.Clear();
			pending = null;
			quit = false;
			PlayerPrefs.values = null;
		}

		internal static void Wake(Component c) {
			if (c is MonoBehaviour) {
				Call(c, "Awake");
				Call(c, "OnEnable");
			}
		}

		internal static object Call(object target, string method) {
			MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return m != null ? m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null) : null;
		}
	}

	public class Coroutine {
		internal readonly MonoBehaviour owner;
		internal string methodName;
		readonly IEnumerator routine;
		internal bool done;
		Func<bool> ready = () => true;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) {
			this.owner = owner;
			this.routine = routine;
		}

		internal void Step() {
			if (!owner) done = true;
			if (done || !ready()) return;
			if (!routine.MoveNext()) {
				done = true;
				return;
			}
			object wait = routine.Current;
			int frame = Engine.frame;
			if (wait is WaitForSeconds) {
				float end = Engine.time + ((WaitForSeconds)wait).seconds;
				ready = () => Engine.time >= end - 1e-4f;
			}
			else if (wait is Coroutine) ready = () => ((Coroutine)wait).done;
			else if (wait is WWW) ready = () => ((WWW)wait).isDone;
			else ready = () => Engine.frame > frame;
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time {
		public static float deltaTime { get { return 1f / 60f; } }
		public static float realtimeSinceStartup { get { return Engine.time; } }
	}

	public enum KeyCode { Escape }

	public static class Input {
		static readonly Dictionary<KeyCode, int> released = new Dictionary<KeyCode, int>();

		public static bool GetKeyUp(KeyCode key) {
			int frame;
			return released.TryGetValue(key, out frame) && frame == Engine.frame;
		}

		/// <summary>
		/// The host releases the key; GetKeyUp answers true in the next frame.
		/// </summary>
		public static void Release(KeyCode key) { released[key] = Engine.frame + 1; }
	}

	public static class Application {
		public static void LoadLevel(string name) {
			if (!Engine.Scenes.ContainsKey(name)) throw new ArgumentException("No scene named " + name);
			Engine.pending = name;
		}

		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }

		public static void Quit() {
			Debug.Log("Quit");
			PlayerPrefs.Save();
			Engine.quit = true;
		}
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}
}
