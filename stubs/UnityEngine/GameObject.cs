// Stand-in for UnityEngine.GameObject: a named, tagged node of the scene holding a Transform and components, activation, messages and look-ups.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public sealed class GameObject : Object {

		internal readonly List<Component> components = new List<Component>();
		internal bool selfActive = true;
		internal bool inScene;
		internal bool isAsset;
		readonly Transform ownTransform;
		string ownTag = "Untagged";

		public GameObject() : this("New Game Object") {
		}

		public GameObject(string name) : this(name, true) {
		}

		internal GameObject(string name, bool register) {
			this.name = name;
			ownTransform = new Transform();
			ownTransform.go = this;
			components.Add(ownTransform);
			if (register) Engine.Register(this);
		}

		public Transform transform {
			get { return ownTransform; }
		}

		public GameObject gameObject {
			get { return this; }
		}

		public string tag {
			get { return ownTag; }
			// Any string is accepted as a tag in this stub, unlike Unity, which throws for a tag
			// that is not defined in the tag manager.
			set { ownTag = value; }
		}

		// --- Activation ---

		public bool activeSelf {
			get { return selfActive; }
		}

		public bool activeInHierarchy {
			get {
				for (Transform t = ownTransform; t is not null; t = t.parentT) {
					if (!t.go.selfActive) return false;
				}
				return true;
			}
		}

		public bool active {
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}

		public void SetActive(bool value) {
			if (selfActive == value) return;
			List<KeyValuePair<GameObject, bool>> before = Engine.ActivityBefore(this);
			selfActive = value;
			Engine.ActivityAfter(before);
		}

		public void SetActiveRecursively(bool state) {
			List<KeyValuePair<GameObject, bool>> before = Engine.ActivityBefore(this);
			foreach (KeyValuePair<GameObject, bool> pair in before) pair.Key.selfActive = state;
			Engine.ActivityAfter(before);
		}

		// This object and its descendants, parents first.
		internal void CollectTree(List<GameObject> into) {
			into.Add(this);
			foreach (Transform child in ownTransform.children) child.go.CollectTree(into);
		}

		// --- Components ---

		public Renderer renderer {
			get { return GetComponent<Renderer>(); }
		}

		public Animation animation {
			get { return GetComponent<Animation>(); }
		}

		public Camera camera {
			get { return GetComponent<Camera>(); }
		}

		public ParticleSystem particleSystem {
			get { return GetComponent<ParticleSystem>(); }
		}

		public Component GetComponent(Type type) {
			foreach (Component c in components) {
				if (type.IsInstanceOfType(c)) return c;
			}
			return null;
		}

		public T GetComponent<T>() {
			foreach (Component c in components) {
				if (c is T) return (T)(object)c;
			}
			return default(T);
		}

		public T[] GetComponents<T>() {
			List<T> found = new List<T>();
			foreach (Component c in components) {
				if (c is T) found.Add((T)(object)c);
			}
			return found.ToArray();
		}

		public T GetComponentInChildren<T>() {
			T[] found = GetComponentsInChildren<T>();
			return found.Length > 0 ? found[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>() {
			return GetComponentsInChildren<T>(false);
		}

		// Self and descendants, parents first; inactive objects (and what is under them) skipped unless asked for.
		public T[] GetComponentsInChildren<T>(bool includeInactive) {
			List<T> found = new List<T>();
			CollectComponents(found, includeInactive);
			return found.ToArray();
		}

		void CollectComponents<T>(List<T> found, bool includeInactive) {
			if (!includeInactive && !selfActive) return;
			foreach (Component c in components) {
				if (c is T) found.Add((T)(object)c);
			}
			foreach (Transform child in ownTransform.children) child.go.CollectComponents(found, includeInactive);
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type) {
			if (type == typeof(Transform)) return ownTransform;
			foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				foreach (Type needed in new Type[] { require.m_Type0, require.m_Type1, require.m_Type2 }) {
					if (needed != null && !needed.IsAbstract && GetComponent(needed) == null) AddComponent(needed);
				}
			}
			Component c = NewComponent(type);
			c.go = this;
			components.Add(c);
			Engine.WakeAdded(c);
			return c;
		}

		static readonly Dictionary<string, Type> typesByName = new Dictionary<string, Type>();

		// The component class of that name in any loaded assembly.
		public Component AddComponent(string className) {
			Type type;
			if (!typesByName.TryGetValue(className, out type)) {
				foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies()) {
					Type[] types;
					try {
						types = assembly.GetTypes();
					} catch (ReflectionTypeLoadException e) {
						types = e.Types;
					}
					foreach (Type t in types) {
						if (t != null && t.Name == className && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract) {
							if (type == null || typeof(MonoBehaviour).IsAssignableFrom(t)) type = t;
						}
					}
				}
				if (type != null) typesByName[className] = type;
			}
			if (type == null) {
				Engine.Log("AddComponent asking for invalid class name: " + className);
				return null;
			}
			return AddComponent(type);
		}

		// --- Messages ---

		public void SendMessage(string methodName) {
			SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value) {
			SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		// Every method of that name, on every behaviour, that takes nothing or one parameter the value fits.
		public void SendMessage(string methodName, object value, SendMessageOptions options) {
			if (destroyed || !activeInHierarchy) return;
			bool received = false;
			foreach (Component c in components.ToArray()) {
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb is null || mb.destroyed) continue;
				foreach (MethodInfo m in Engine.Receivers(mb.GetType(), methodName)) {
					ParameterInfo[] ps = m.GetParameters();
					object[] args;
					if (ps.Length == 0) {
						args = null;
					} else {
						Type pt = ps[0].ParameterType;
						bool fits = value == null ? (!pt.IsValueType || Nullable.GetUnderlyingType(pt) != null) : pt.IsInstanceOfType(value);
						if (!fits) continue;
						args = new object[] { value };
					}
					received = true;
					Engine.Call(mb, m, args);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver) {
				Engine.Log("SendMessage " + methodName + " has no receiver!");
			}
		}

		// --- Look-ups ---

		// An active object of that name; "A/B/C" is an object C whose parent is B whose parent is A ("/A/..." : A a root).
		public static GameObject Find(string name) {
			if (name == null) return null;
			bool rooted = name.StartsWith("/");
			string[] parts = (rooted ? name.Substring(1) : name).Split('/');
			foreach (GameObject go in Engine.SceneObjects) {
				if (!go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
				Transform t = go.transform;
				bool match = true;
				for (int i = parts.Length - 2; i >= 0 && match; i--) {
					t = t.parentT;
					match = t is not null && t.go.name == parts[i];
				}
				if (match && rooted && t.parentT is not null) match = false;
				if (match) return go;
			}
			return null;
		}

		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindWithTag(string tag) {
			foreach (GameObject go in Engine.SceneObjects) {
				if (go.activeInHierarchy && go.tag == tag) return go;
			}
			return null;
		}
	}
}
