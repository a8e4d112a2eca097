// Stand-in for the Unity engine: objects, components and coroutines, run frame by frame by Engine
// with no rendering.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		public virtual string name { get; set; }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		// As in the engine, a destroyed object equals null.
		public static bool operator ==(Object a, Object b) { return a ? ReferenceEquals(a, b) : !b; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static void DontDestroyOnLoad(Object o) {
			Component c = o as Component;
			(c ? c.gameObject : (GameObject)o).kept = true;
		}

		public static Object FindObjectOfType(Type type) {
			foreach (GameObject g in Engine.objects)
				foreach (Component c in g.components)
					if (type.IsInstanceOfType(c)) return c;
			return null;
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		public readonly Transform transform;

		public GameObject(string name) {
			this.name = name;
			Engine.objects.Add(this);
			transform = AddComponent<Transform>();
		}

		public T AddComponent<T>() where T : Component, new() { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type) {
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (!GetComponent(r.type)) AddComponent(r.type);
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			// Made while a scene loads, it wakes with the rest of the scene; made later, at once.
			if (!Engine.loading) Engine.Wake(c);
			return c;
		}

		public Component GetComponent(Type type) {
			foreach (Component c in components)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		/// <summary>
		/// A name without a slash matches only a root object here, whereas Unity looks for that
		/// name anywhere in the hierarchy; every path is resolved from a root.
		/// </summary>
		public static GameObject Find(string path) {
			string[] names = path.TrimStart('/').Split(new[] { '/' }, 2);
			foreach (GameObject g in Engine.objects) {
				if (g.transform.parent == null && g.name == names[0]) {
					Transform t = names.Length > 1 ? g.transform.Find(names[1]) : g.transform;
					if (t) return t.gameObject;
				}
			}
			return null;
		}

		/// <summary>
		/// Only OnDisable runs here; Unity also calls OnDestroy on each MonoBehaviour.
		/// </summary>
		internal void Destroy() {
			foreach (Component c in components) {
				if (c is MonoBehaviour) Engine.Call(c, "OnDisable");
				c.destroyed = true;
			}
			destroyed = true;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		public T[] GetComponentsInChildren<T>() where T : Component {
			List<T> found = new List<T>();
			foreach (Component c in gameObject.components)
				if (c is T) found.Add((T)c);
			foreach (Transform child in transform.children) found.AddRange(child.GetComponentsInChildren<T>());
			return found.ToArray();
		}
	}

	public class Transform : Component {
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation;

		public Transform parent {
			get { return parentTransform; }
			set {
				// Unity keeps the world position by default when the parent changes; here
				// localPosition stays as it was.
				if (parentTransform) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value) value.children.Add(this);
			}
		}

		public Transform Find(string path) {
			string[] names = path.Split(new[] { '/' }, 2);
			foreach (Transform child in children)
				if (child.name == names[0]) return names.Length > 1 ? child.Find(names[1]) : child;
			return null;
		}

		public void Translate(float x, float y, float z) {
			localPosition = new Vector3(localPosition.x + x, localPosition.y + y, localPosition.z + z);
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) {
			Coroutine c = new Coroutine(this, routine);
			c.Step();
			if (!c.done) Engine.coroutines.Add(c);
			return c;
		}

		public Coroutine StartCoroutine(string methodName) {
			Coroutine c = StartCoroutine((IEnumerator)Engine.Call(this, methodName));
			c.methodName = methodName;
			return c;
		}

		/// <summary>
		/// Stops only the coroutines started by this name, as in the engine.
		/// </summary>
		public void StopCoroutine(string methodName) {
			foreach (Coroutine c in Engine.coroutines)
				if (c.owner == this && c.methodName == methodName) c.done = true;
		}

		public void StopAllCoroutines() {
			foreach (Coroutine c in Engine.coroutines)
				if (c.owner == this) c.done = true;
		}
	}

	public class Renderer : Component {
		public bool enabled = true;
	}

	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
	}

	public class AudioSource : Component {
		public bool mute;
		/// <summary>
		/// Stays true once Play is called, and nothing sets it back; in Unity it turns false when
		/// the clip ends.
		/// </summary>
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
	}

	public class Texture2D : Object {
	}

	public class SerializeField : Attribute {
	}

	public class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) {
		}
	}

	public class RequireComponent : Attribute {
		public readonly Type type;
		public RequireComponent(Type type) { this.type = type; }
	}
}
