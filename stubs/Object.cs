// Stands in for the Unity engine: objects, components, the hierarchy and coroutines.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object {
		public virtual string name { get; set; }
		internal bool destroyed;

		// A destroyed object counts as null, as in Unity.
		public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
		public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => base.Equals(o);
		public override int GetHashCode() => base.GetHashCode();

		public static void Destroy(Object o) => Host.pendingDestroy.Add(o);
		public static void DestroyImmediate(Object o) => Host.Kill(o);
		public static void DontDestroyOnLoad(Object o) => ((o as Component)?.gameObject ?? (GameObject)o).keep = true;

		public static T[] FindObjectsOfType<T>() where T : Object =>
			Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.Prepend<Object>(g)).OfType<T>().ToArray();

		// Clones the object with its children and components; fields that point into the
		// original's hierarchy point into the clone's.
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
			var map = new Dictionary<Object, Object>();
			GameObject clone = Clone(original, map);
			foreach (Component k in map.Values.OfType<Component>()) {
				for (System.Type t = k.GetType(); t != typeof(Object); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (f.GetValue(k) is Object v && map.TryGetValue(v, out Object n)) {
							f.SetValue(k, n);
						}
					}
				}
			}
			clone.transform.parent = null;
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}

		static GameObject Clone(GameObject o, Dictionary<Object, Object> map) {
			var g = new GameObject(o.name) { tag = o.tag };
			g.SetActive(o.activeSelf);
			map[o] = g;
			g.components = o.components.Select(c => (Component)(map[c] = (Object)c.MemberwiseClone())).ToList();
			// Awake and Start come on the host's next Frame, not during Instantiate as in Unity,
			// which wakes an active clone before Instantiate returns.
			g.components.OfType<Behaviour>().ToList().ForEach(b => b.awoken = b.started = false);
			g.transform = (Transform)map[o.transform];
			g.transform.children = o.transform.children.Select(c => Clone(c.gameObject, map).transform).ToList();
			return g;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform;
		internal bool keep;
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			Host.objects.Add(this);
			transform = AddComponent<Transform>();
		}

		public bool activeInHierarchy => !destroyed && activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// This only sets the flag. Unity calls Awake at once when an object first becomes active,
		/// while here Awake waits for the next Frame.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }

		public T AddComponent<T>() where T : Component, new() {
			T c = new T { gameObject = this };
			components.Add(c);
			return c;
		}
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T[] GetComponentsInChildren<T>() =>
			components.OfType<T>().Concat(transform.children.SelectMany(t => t.gameObject.GetComponentsInChildren<T>())).ToArray();
		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

		/// <summary>
		/// The options are ignored, so a missing receiver is never reported; Unity logs an error
		/// for RequireReceiver.
		/// </summary>
		public void SendMessage(string methodName, SendMessageOptions options) => Host.Send(this, methodName);

		public static GameObject Find(string name) => Host.objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
		public void SendMessage(string methodName, SendMessageOptions options) => gameObject.SendMessage(methodName, options);
	}

	// Only translation passes down the hierarchy; rotation and scale stay local.
	public class Transform : Component {
		Transform _parent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Vector3 position {
			get => _parent ? _parent.position + localPosition : localPosition;
			set => localPosition = _parent ? value - _parent.position : value;
		}
		public Quaternion rotation { get => localRotation; set => localRotation = value; }
		public Transform root => _parent ? _parent.root : this;

		// Keeps the world position, as Unity does.
		public Transform parent {
			get => _parent;
			set {
				Vector3 p = position;
				_parent?.children.Remove(this);
				_parent = value;
				_parent?.children.Add(this);
				position = p;
			}
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
		internal bool awoken, started;
		public bool isActiveAndEnabled => !destroyed && enabled && gameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour {
		// Runs the named method to its first yield at once; the host resumes it each frame.
		public void StartCoroutine(string methodName) {
			var c = new Coroutine { owner = this, routine = (IEnumerator)Host.Method(GetType(), methodName).Invoke(this, null) };
			Host.coroutines.Add(c);
			c.Step();
		}
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// A running coroutine: stops with its object, resumes next frame or once its wait is over.
	class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		float resumeAt;
		int lastFrame = -1;

		internal void Step() {
			if (!owner || !owner.gameObject.activeInHierarchy) {
				Host.coroutines.Remove(this);
			} else if (lastFrame != Host.frame && Time.time >= resumeAt - .001f) {
				lastFrame = Host.frame;
				if (!routine.MoveNext()) {
					Host.coroutines.Remove(this);
				} else {
					resumeAt = routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
				}
			}
		}
	}
}
