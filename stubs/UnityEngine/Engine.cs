// Stand-in for the Unity runtime itself (the native player loop): the scene, the frame loop, scripts' life cycle and coroutines, scene loading; driven by the console player.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;

namespace UnityEngine {

	public static partial class Engine {

		// Every line the engine prints goes through Log.
		public static Action<string> Output = Console.WriteLine;

		// Builds the named scene's objects; false if there is no such scene.
		public static Func<string, bool> SceneLoader;

		public static string SceneName;

		// Seconds of game time per frame.
		public static float Step = 0.02f;

		public static bool QuitRequested;

		static readonly List<GameObject> scene = new List<GameObject>();
		static readonly List<Object> pendingDestroys = new List<Object>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static string pendingScene;
		static int buildDepth;
		static int wakingDepth;
		static bool inFrame;
		static int frameNo;

		static partial void ResetServices();
		static partial void FrameStart();
		static partial void FrameEnd();

		public static void Log(string line) {
			if (Output != null) Output(line);
		}

		// Every GameObject in the scene, active or not, in creation order (a snapshot).
		public static IEnumerable<GameObject> SceneObjects {
			get {
				List<GameObject> list = new List<GameObject>(scene.Count);
				foreach (GameObject go in scene) {
					if (go.inScene && !go.destroyed) list.Add(go);
				}
				return list.ToArray();
			}
		}

		// Live scene objects without a snapshot, for look-ups that change nothing.
		internal static IEnumerable<GameObject> Live() {
			for (int i = 0; i < scene.Count; i++) {
				GameObject go = scene[i];
				if (go.inScene && !go.destroyed) yield return go;
			}
		}

		// --- Scene ---

		public static void Reset() {
			DestroyAllNow();
			pendingScene = null;
			SceneName = null;
			QuitRequested = false;
			buildDepth = 0;
			wakingDepth = 0;
			inFrame = false;
			frameNo = 0;
			ResetServices();
		}

		// Runs build with Awake deferred; then wakes what it made that is active in hierarchy.
		public static void Build(Action build) {
			buildDepth++;
			try {
				build();
			} finally {
				buildDepth--;
			}
			if (buildDepth > 0) return;
			wakingDepth++;
			try {
				foreach (GameObject go in SceneObjects) {
					if (LiveActive(go)) WakeObject(go);
				}
			} finally {
				wakingDepth--;
			}
			if (!inFrame && wakingDepth == 0 && pendingScene != null) {
				string next = pendingScene;
				pendingScene = null;
				LoadScene(next);
			}
		}

		// Takes root and its subtree out of the scene: never found, updated or woken; Instantiate copies it in.
		public static GameObject Asset(GameObject root) {
			List<KeyValuePair<GameObject, bool>> before = ActivityBefore(root);
			root.transform.Detach();
			foreach (KeyValuePair<GameObject, bool> pair in before) {
				pair.Key.inScene = false;
				pair.Key.isAsset = true;
			}
			scene.RemoveAll(go => !go.inScene);
			ActivityAfter(before);
			return root;
		}

		public static void LoadScene(string name) {
			// Unlike a Unity scene load, nothing survives here: every scene object is destroyed
			// and every coroutine ends. Unity keeps objects marked with DontDestroyOnLoad; this
			// makes no such exception.
			DestroyAllNow();
			pendingScene = null;
			SceneName = name;
			Build(() => {
				bool built = SceneLoader != null && SceneLoader(name);
				Log(built ? "scene: " + name : "scene: " + name + " (not built)");
			});
		}

		// Application.LoadLevel: at the end of the current frame, or at once outside a frame.
		public static void RequestScene(string name) {
			if (inFrame || buildDepth > 0 || wakingDepth > 0) pendingScene = name;
			else LoadScene(name);
		}

		internal static void Register(GameObject go) {
			if (go.inScene) return;
			go.inScene = true;
			go.isAsset = false;
			scene.Add(go);
		}

		// A subtree given a parent follows the parent into or out of the scene.
		internal static void MoveToSceneOf(GameObject go, GameObject parent) {
			if (go.inScene == parent.inScene || (!parent.inScene && !parent.isAsset)) return;
			List<GameObject> tree = new List<GameObject>();
			go.CollectTree(tree);
			foreach (GameObject node in tree) {
				if (parent.inScene) {
					Register(node);
				} else {
					node.inScene = false;
					node.isAsset = true;
				}
			}
			if (!parent.inScene) scene.RemoveAll(g => !g.inScene);
		}

		static bool LiveActive(GameObject go) {
			return go.inScene && !go.destroyed && go.activeInHierarchy;
		}

		// --- Frames ---

		public static void Frame() {
			if (inFrame) throw new InvalidOperationException("Engine.Frame called inside a frame");
			inFrame = true;
			frameNo++;
			try {
				FrameStart();
				StartPending();
				// Unlike Unity, FixedUpdate runs exactly once per frame rather than on its own
				// fixed timestep. The loop also sends no physics messages and no OnGUI, and
				// renders nothing.
				SendToAll("FixedUpdate");
				SendToAll("Update");
				StepCoroutines();
				SendToAll("LateUpdate");
				ProcessDestroys();
				FrameEnd();
			} finally {
				inFrame = false;
			}
			if (pendingScene != null) {
				string next = pendingScene;
				pendingScene = null;
				LoadScene(next);
			}
		}

		// Frames until that much game time has passed (at least one frame).
		public static void Run(float seconds) {
			float elapsed = 0f;
			do {
				float before = Time.time;
				Frame();
				float passed = Time.time - before;
				elapsed += passed > 0f ? passed : Math.Max(Step, 0.001f);
			} while (elapsed + 1e-4f < seconds && !QuitRequested);
		}

		// Start, once, for enabled behaviours on active objects that have not started.
		static void StartPending() {
			for (int pass = 0; pass < 16; pass++) {
				bool any = false;
				foreach (GameObject go in SceneObjects) {
					foreach (Component c in go.components.ToArray()) {
						MonoBehaviour mb = c as MonoBehaviour;
						if (mb is null || mb.started || !mb.awoken || mb.destroyed || !mb.enabledFlag || !LiveActive(go)) continue;
						mb.started = true;
						any = true;
						CallMessage(mb, "Start");
					}
				}
				if (!any) break;
			}
		}

		static void SendToAll(string message) {
			foreach (GameObject go in SceneObjects) {
				foreach (Component c in go.components.ToArray()) {
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb is null || !mb.started || mb.destroyed || !mb.enabledFlag || !LiveActive(go)) continue;
					CallMessage(mb, message);
				}
			}
		}

		// --- Life cycle ---

		static void WakeObject(GameObject go) {
			foreach (Component c in go.components.ToArray()) {
				if (!c.awoken && !c.destroyed && LiveActive(go)) Wake(c);
			}
		}

		static void Wake(Component c) {
			c.awoken = true;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb is null) return;
			CallMessage(mb, "Awake");
			if (mb.enabledFlag && !mb.destroyed && LiveActive(mb.go)) CallMessage(mb, "OnEnable");
		}

		// After Instantiate: the copy wakes at once (at the end of Build inside one).
		internal static void WakeCreated(GameObject root) {
			// Unity's Instantiate runs Awake before it returns. Here a copy made inside Build
			// wakes only when the outermost Build ends.
			if (buildDepth > 0) return;
			List<GameObject> tree = new List<GameObject>();
			root.CollectTree(tree);
			foreach (GameObject go in tree) {
				if (LiveActive(go)) WakeObject(go);
			}
		}

		// After AddComponent: the component wakes at once on an active scene object outside Build.
		internal static void WakeAdded(Component c) {
			// As with Instantiate, Unity's AddComponent runs Awake before returning. Inside Build,
			// this waits for the end of the outermost Build.
			if (buildDepth == 0 && LiveActive(c.go)) Wake(c);
		}

		// Whether each object of the subtree is live and active, before a change.
		internal static List<KeyValuePair<GameObject, bool>> ActivityBefore(GameObject root) {
			List<GameObject> tree = new List<GameObject>();
			root.CollectTree(tree);
			List<KeyValuePair<GameObject, bool>> list = new List<KeyValuePair<GameObject, bool>>(tree.Count);
			foreach (GameObject go in tree) list.Add(new KeyValuePair<GameObject, bool>(go, LiveActive(go)));
			return list;
		}

		// After the change: objects that became active wake (or get OnEnable); those that stopped get OnDisable and lose their coroutines.
		internal static void ActivityAfter(List<KeyValuePair<GameObject, bool>> before) {
			foreach (KeyValuePair<GameObject, bool> pair in before) {
				GameObject go = pair.Key;
				bool now = LiveActive(go);
				if (now == pair.Value) continue;
				foreach (Component c in go.components.ToArray()) {
					if (c.destroyed) continue;
					MonoBehaviour mb = c as MonoBehaviour;
					if (now) {
						if (!c.awoken) {
							if (buildDepth == 0 && LiveActive(go)) Wake(c);
						} else if (mb is not null && mb.enabledFlag && LiveActive(go)) {
							CallMessage(mb, "OnEnable");
						}
					} else if (mb is not null) {
						if (mb.awoken && mb.enabledFlag) CallMessage(mb, "OnDisable");
						StopCoroutines(mb);
					}
				}
			}
		}

		internal static void EnabledChanged(Behaviour b) {
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb is null || !mb.awoken || mb.destroyed || !LiveActive(mb.go)) return;
			CallMessage(mb, mb.enabledFlag ? "OnEnable" : "OnDisable");
		}

		// --- Destroy ---

		internal static void DestroyLater(Object obj) {
			if (Object.IsNull(obj)) return;
			GameObject go = obj as GameObject;
			Component c = obj as Component;
			if ((go is not null && go.isAsset) || (c is not null && c.go.isAsset)) {
				Log("Destroying assets is not permitted to avoid data loss.");
				return;
			}
			if (obj is Transform) {
				Log("Can't destroy Transform component of '" + obj.name + "'. Destroy the game object instead.");
				return;
			}
			if (!pendingDestroys.Contains(obj)) pendingDestroys.Add(obj);
		}

		static void ProcessDestroys() {
			for (int pass = 0; pass < 16 && pendingDestroys.Count > 0; pass++) {
				Object[] batch = pendingDestroys.ToArray();
				pendingDestroys.Clear();
				foreach (Object obj in batch) DestroyNow(obj);
			}
			scene.RemoveAll(go => go.destroyed || !go.inScene);
		}

		static void DestroyNow(Object obj) {
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			Component component = obj as Component;
			if (go is not null) {
				List<GameObject> tree = new List<GameObject>();
				go.CollectTree(tree);
				foreach (GameObject node in tree) {
					bool live = LiveActive(node);
					foreach (Component c in node.components.ToArray()) GoodBye(c as MonoBehaviour, live);
				}
				go.transform.Detach();
				foreach (GameObject node in tree) {
					node.destroyed = true;
					node.inScene = false;
					foreach (Component c in node.components) {
						c.destroyed = true;
						StopCoroutines(c as MonoBehaviour);
					}
				}
			} else if (component is not null) {
				GoodBye(component as MonoBehaviour, LiveActive(component.go));
				component.go.components.Remove(component);
				component.destroyed = true;
				StopCoroutines(component as MonoBehaviour);
			} else {
				obj.destroyed = true;
			}
		}

		static void GoodBye(MonoBehaviour mb, bool live) {
			if (mb is null || !mb.awoken || mb.destroyed) return;
			if (live && mb.enabledFlag) CallMessage(mb, "OnDisable");
			CallMessage(mb, "OnDestroy");
		}

		// Everything in the scene, at once.
		static void DestroyAllNow() {
			for (int pass = 0; pass < 16 && scene.Count > 0; pass++) {
				GameObject[] all = scene.ToArray();
				scene.Clear();
				foreach (GameObject go in all) {
					if (!go.destroyed && go.transform.parentT is null) DestroyNow(go);
				}
				foreach (GameObject go in all) {
					if (!go.destroyed) DestroyNow(go);
				}
			}
			pendingDestroys.Clear();
			foreach (Coroutine c in coroutines) c.done = true;
			coroutines.Clear();
		}

		// --- Coroutines ---

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			if (routine == null) return null;
			if (owner.destroyed || !LiveActive(owner.go)) {
				Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine();
			c.owner = owner;
			c.routine = routine;
			coroutines.Add(c);
			StepCoroutine(c);
			return c;
		}

		static void StepCoroutine(Coroutine c) {
			c.lastFrame = frameNo;
			c.waitFor = null;
			c.resumeAt = float.MinValue;
			bool more;
			try {
				more = c.routine.MoveNext();
			} catch (Exception e) {
				LogException(e);
				more = false;
			}
			if (!more || c.done) {
				c.done = true;
				coroutines.Remove(c);
				return;
			}
			object current = c.routine.Current;
			WaitForSeconds wait = current as WaitForSeconds;
			// Only WaitForSeconds and a Coroutine hold a routine back. Anything else yielded, null
			// included, resumes on the next frame, whereas Unity holds a yielded WWW until its
			// download finishes.
			if (wait != null) c.resumeAt = Time.time + wait.seconds;
			else c.waitFor = current as Coroutine;
		}

		static void StepCoroutines() {
			foreach (Coroutine c in coroutines.ToArray()) {
				if (c.done) continue;
				if (c.owner.destroyed || !LiveActive(c.owner.go)) {
					c.done = true;
					coroutines.Remove(c);
					continue;
				}
				if (c.lastFrame == frameNo) continue;
				if (c.waitFor != null && !c.waitFor.done) continue;
				if (Time.time + 1e-4f < c.resumeAt) continue;
				StepCoroutine(c);
			}
		}

		internal static void StopCoroutines(MonoBehaviour owner) {
			if (owner is null) return;
			foreach (Coroutine c in coroutines) {
				if (ReferenceEquals(c.owner, owner)) c.done = true;
			}
			coroutines.RemoveAll(c => c.done);
		}

		// --- Messages ---

		const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> messages = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		static readonly Dictionary<Type, Dictionary<string, List<MethodInfo>>> receivers = new Dictionary<Type, Dictionary<string, List<MethodInfo>>>();

		// The script's own parameterless method of that name (any visibility, in its class chain).
		static MethodInfo Message(Type type, string name) {
			Dictionary<string, MethodInfo> byName;
			if (!messages.TryGetValue(type, out byName)) messages[type] = byName = new Dictionary<string, MethodInfo>();
			MethodInfo m;
			if (byName.TryGetValue(name, out m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
				m = t.GetMethod(name, Declared, null, Type.EmptyTypes, null);
			}
			byName[name] = m;
			return m;
		}

		internal static MethodInfo CoroutineMethod(Type type, string name) {
			MethodInfo m = Message(type, name);
			return m != null && typeof(IEnumerator).IsAssignableFrom(m.ReturnType) ? m : null;
		}

		// Every method of that name taking at most one parameter, in the class chain, overrides counted once.
		internal static List<MethodInfo> Receivers(Type type, string name) {
			Dictionary<string, List<MethodInfo>> byName;
			if (!receivers.TryGetValue(type, out byName)) receivers[type] = byName = new Dictionary<string, List<MethodInfo>>();
			List<MethodInfo> list;
			if (byName.TryGetValue(name, out list)) return list;
			list = new List<MethodInfo>();
			HashSet<MethodInfo> seen = new HashSet<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(Declared)) {
					if (m.Name != name || m.GetParameters().Length > 1 || m.IsGenericMethodDefinition) continue;
					if (seen.Add(m.GetBaseDefinition())) list.Add(m);
				}
			}
			byName[name] = list;
			return list;
		}

		static void CallMessage(MonoBehaviour mb, string name) {
			MethodInfo m = Message(mb.GetType(), name);
			if (m != null) Call(mb, m, null);
		}

		// Calls a script's method as the engine does: an IEnumerator result runs as a coroutine, an exception is logged and the frame goes on.
		internal static void Call(MonoBehaviour mb, MethodInfo m, object[] args) {
			try {
				IEnumerator routine = m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args, null) as IEnumerator;
				if (routine != null) StartCoroutine(mb, routine);
			} catch (Exception e) {
				LogException(e);
			}
		}

		// "<ExceptionType>: <message>" and "  at <Type>.<Method>" of the script's innermost frame.
		internal static void LogException(Exception e) {
			while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			Log(e.GetType().Name + ": " + e.Message);
			// Unity logs the whole stack trace. Here only one "at" line follows: the first frame
			// outside this assembly and the system ones, or else the frame that threw.
			MethodBase first = null, script = null;
			foreach (StackFrame frame in new StackTrace(e, false).GetFrames()) {
				MethodBase m = frame.GetMethod();
				if (m == null || m.DeclaringType == null) continue;
				if (first == null) first = m;
				if (!IsEngineOrFramework(m.DeclaringType.Assembly)) {
					script = m;
					break;
				}
			}
			MethodBase at = script ?? first;
			if (at != null) Log("  at " + TypeName(at.DeclaringType) + "." + at.Name);
		}

		static bool IsEngineOrFramework(Assembly assembly) {
			if (assembly == typeof(Engine).Assembly) return true;
			string name = assembly.GetName().Name;
			return name == "System" || name.StartsWith("System.") || name.StartsWith("Microsoft.") || name == "mscorlib" || name == "netstandard";
		}

		static string TypeName(Type t) {
			if (t.DeclaringType != null) return TypeName(t.DeclaringType) + "+" + t.Name;
			return string.IsNullOrEmpty(t.Namespace) ? t.Name : t.Namespace + "." + t.Name;
		}
	}
}
