// Stands in for the Unity engine: the host part (what Unity's player does around the scripts),
// then the engine's static services. The program that starts the game fills the scene table,
// sets the input and runs the frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Host {
		// Host part: scene name to the builder that creates its objects.
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		// Host part: the input of the next frame; pressed holds buttons and keys pressed in it.
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static HashSet<string> pressed = new HashSet<string>();
		// Host part: set by Application.Quit.
		public static bool quit;

		internal static int frame;
		internal static string levelToLoad;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> pendingDestroy = new List<Object>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		// Host part: runs one frame, then any destroys and level load it asked for.
		public static void Frame() {
			frame++;
			// What was made or activated since the last frame wakes and starts first, after the
			// builder or caller has set its fields; the flags are set as each message is sent.
			Each("Awake", b => !b.awoken && b.gameObject.activeInHierarchy && (b.awoken = true));
			Each("Start", b => !b.started && b.isActiveAndEnabled && (b.started = true));
			Each("FixedUpdate");
			Contacts();
			Each("Update");
			foreach (Coroutine c in coroutines.ToArray()) {
				c.Step();
			}
			Each("LateUpdate");
			Each("OnGUI");
			pendingDestroy.ToList().ForEach(Kill);
			pendingDestroy.Clear();
			if (levelToLoad != null) {
				objects.Where(g => !g.transform.root.gameObject.keep).ToList().ForEach(Kill);
				string level = levelToLoad;
				levelToLoad = null;
				scenes[level]();
				Application.loadedLevelName = level;
			}
			pressed.Clear();
		}

		static void Each(string message, Func<Behaviour, bool> when = null) {
			foreach (GameObject g in objects.ToArray()) {
				foreach (Behaviour b in g.components.OfType<Behaviour>().ToArray()) {
					if (when != null ? when(b) : b.started && b.isActiveAndEnabled) {
						Call(b, message);
					}
				}
			}
		}

		// Sends trigger enter and exit to both objects of each pair of colliders, one at least a
		// trigger, whose boxes began or stopped overlapping.
		static void Contacts() {
			Collider2D[] cs = Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled).ToArray();
			var now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < cs.Length; i++) {
				for (int j = i + 1; j < cs.Length; j++) {
					Vector3 d = cs[i].transform.position - cs[j].transform.position;
					if ((cs[i].isTrigger || cs[j].isTrigger) && Mathf.Abs(d.x) * 2 < cs[i].size.x + cs[j].size.x && Mathf.Abs(d.y) * 2 < cs[i].size.y + cs[j].size.y) {
						now.Add((cs[i], cs[j]));
					}
				}
			}
			foreach (var (a, b) in now.Except(touching)) {
				Send(a.gameObject, "OnTriggerEnter2D", b);
				Send(b.gameObject, "OnTriggerEnter2D", a);
			}
			foreach (var (a, b) in touching.Except(now)) {
				Send(a.gameObject, "OnTriggerExit2D", b);
				Send(b.gameObject, "OnTriggerExit2D", a);
			}
			touching = now;
		}

		internal static void Send(GameObject g, string message, params object[] args) {
			if (g.activeInHierarchy) {
				g.components.ToList().ForEach(c => Call(c, message, args));
			}
		}

		static void Call(Component c, string message, params object[] args) {
			Method(c.GetType(), message)?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		internal static MethodInfo Method(Type type, string name) {
			if (!methods.TryGetValue((type, name), out MethodInfo m)) {
				methods[(type, name)] = m = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			}
			return m;
		}

		internal static void Kill(Object o) {
			if (o is Component c) {
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			GameObject g = (GameObject)o;
			g.transform.children.ToList().ForEach(t => Kill(t.gameObject));
			g.transform.parent?.children.Remove(g.transform);
			g.destroyed = true;
			g.components.ForEach(k => k.destroyed = true);
			objects.Remove(g);
		}
	}

	public static class Time {
		public static float deltaTime => .02f;
		public static float fixedDeltaTime => .02f;
		public static float time => Host.frame * .02f;
	}

	public enum KeyCode { Escape, F }

	public static class Input {
		public static float GetAxis(string axisName) => Host.axes.GetValueOrDefault(axisName);
		public static bool GetButtonDown(string buttonName) => Host.pressed.Contains(buttonName);
		public static bool GetKeyDown(KeyCode key) => Host.pressed.Contains(key.ToString());
	}

	public static class Application {
		public static string loadedLevelName = string.Empty;
		public static void LoadLevel(string name) { Host.levelToLoad = name; }
		public static void Quit() { Host.quit = true; }
	}

	public struct Resolution {
		public int width, height;
	}

	public static class Screen {
		public static bool fullScreen;
		public static int width = 1024, height = 768;
		// The desktop's resolution.
		public static Resolution currentResolution => new Resolution { width = 1920, height = 1080 };
		public static void SetResolution(int width, int height, bool fullscreen) {
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}

	public static class Cursor {
		public static bool visible = true;
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key) => ints.GetValueOrDefault(key);
		public static void SetInt(string key, int value) { ints[key] = value; }
	}

	public class TextAsset : Object {
		public string text;
	}

	public static class Resources {
		// Reads Resources/<path>.* beside the program.
		public static Object Load(string path) {
			string file = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources"), path + ".*")[0];
			return new TextAsset { name = path, text = File.ReadAllText(file) };
		}
	}
}
