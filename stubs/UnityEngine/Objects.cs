// Stand-in for the Unity engine (4.x API), not Unity: objects, components and the Transform
// hierarchy, with only the members that the game's scripts call. Host.cs runs them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }

		// Clones a GameObject (given as itself or one of its components) with its children and
		// its components' field values; the clone is named "(Clone)" as in Unity.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject clone = Copy(source);
			clone.name = source.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			Host.Awake(clone);
			return original is GameObject ? clone : clone.GetComponent(original.GetType());
		}

		static GameObject Copy(GameObject source) {
			GameObject go = new GameObject(source.name) { tag = source.tag, layer = source.layer, self = source.self };
			Transform from = source.transform, to = go.transform;
			to.localPosition = from.localPosition;
			to.localEulerAngles = from.localEulerAngles;
			to.localScale = from.localScale;
			to.rotation = from.rotation;
			foreach (Component c in source.components.Where(c => c != from)) {
				Component copy = (Component)c.MemberwiseClone();
				copy.gameObject = go;
				if (copy is MonoBehaviour b) b.awoken = b.started = false;
				go.components.Add(copy);
			}
			foreach (Transform child in from.children.ToList()) Copy(child.gameObject).transform.SetParent(to, false);
			return go;
		}

		// Removed at the end of the frame.
		public static void Destroy(Object obj) {
			Host.destroyed.Add(obj);
		}

		public static void DestroyObject(Object obj) {
			Destroy(obj);
		}

		public static void DontDestroyOnLoad(Object obj) {
			(obj as GameObject ?? ((Component)obj).gameObject).keep = true;
		}

		public override string ToString() {
			return name;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		public Transform transform;
		internal bool self = true, keep, inScene = true;
		internal List<Component> components = new List<Component>();

		public GameObject() : this("New Game Object") {
		}

		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Host.objects.Add(this);
		}

		public bool activeSelf {
			get { return self; }
		}

		public bool activeInHierarchy {
			get { return self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			self = value;
			if (value && inScene) Host.Awake(this);
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		public Component GetComponent(Type type) {
			return components.FirstOrDefault(type.IsInstanceOfType);
		}

		public T[] GetComponents<T>() {
			return components.OfType<T>().ToArray();
		}

		// Active children only, this object included, as Unity does by default.
		public T[] GetComponentsInChildren<T>() {
			if (!activeInHierarchy) return new T[0];
			return GetComponents<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
		}

		// Also for classes whose constructor is private, as the engine creates them.
		public T AddComponent<T>() where T : Component {
			T c = (T)Activator.CreateInstance(typeof(T), true);
			c.gameObject = this;
			components.Add(c);
			if (inScene) Host.Awake(this);
			return c;
		}

		public bool CompareTag(string tag) {
			return this.tag == tag;
		}

		// Reaches public and private methods of every component, as Unity's SendMessage does.
		public void SendMessage(string methodName, object value = null) {
			if (!activeInHierarchy) return;
			foreach (MonoBehaviour b in GetComponents<MonoBehaviour>()) Host.Call(b, methodName, value);
		}

		// By name, or by a "Parent/Child" path; active objects only.
		public static GameObject Find(string name) {
			return Find(name, false);
		}

		internal static GameObject Find(string path, bool inactive) {
			string[] parts = path.Split('/');
			return Host.objects.FirstOrDefault(o => (inactive || o.activeInHierarchy) && o.Matches(parts, parts.Length - 1));
		}

		bool Matches(string[] parts, int i) {
			if (name != parts[i]) return false;
			if (i == 0) return true;
			return transform.parent != null && transform.parent.gameObject.Matches(parts, i - 1);
		}

		public Rigidbody rigidbody {
			get { return GetComponent<Rigidbody>(); }
		}

		public Animation animation {
			get { return GetComponent<Animation>(); }
		}

		public Collider2D collider2D {
			get { return GetComponent<Collider2D>(); }
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public string tag {
			get { return gameObject.tag; }
		}

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		public bool CompareTag(string tag) {
			return gameObject.CompareTag(tag);
		}

		public Rigidbody rigidbody {
			get { return gameObject.rigidbody; }
		}

		public Animation animation {
			get { return gameObject.animation; }
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public Coroutine StartCoroutine(System.Collections.IEnumerator routine) {
			return Host.StartCoroutine(this, routine);
		}

		public Coroutine StartCoroutine(string methodName) {
			return StartCoroutine((System.Collections.IEnumerator)Host.Call(this, methodName, null));
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Host.invokes.Add(new Host.Repeat { owner = this, method = methodName, next = Host.now + time, rate = repeatRate });
		}

		public void CancelInvoke(string methodName) {
			Host.invokes.RemoveAll(r => r.owner == this && r.method == methodName);
		}
	}

	// World position is the parent's plus the local one: rotation and scale are kept, not applied.
	public class Transform : Component {
		public Vector3 localPosition, localEulerAngles, localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;
		internal List<Transform> children = new List<Transform>();
		Transform mParent;

		public Vector3 position {
			get { return mParent == null ? localPosition : mParent.position + localPosition; }
			set { localPosition = mParent == null ? value : value - mParent.position; }
		}

		// Keeps the world position, as Unity does.
		public Transform parent {
			get { return mParent; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform value, bool keepWorld) {
			Vector3 world = position;
			if (mParent != null) mParent.children.Remove(this);
			mParent = value;
			if (value != null) value.children.Add(this);
			if (keepWorld) position = world;
		}

		public Transform FindChild(string name) {
			return children.FirstOrDefault(c => c.name == name);
		}

		public void Rotate(Vector3 axis, float angle) {
			localEulerAngles = localEulerAngles + axis * angle;
		}
	}
}
