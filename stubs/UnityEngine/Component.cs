// Stand-in for UnityEngine.Component, Behaviour, MonoBehaviour, RequireComponent and SendMessageOptions: parts attached to a GameObject, scripts and their coroutines.
using System;
using System.Collections;

namespace UnityEngine {

	public enum SendMessageOptions {
		RequireReceiver = 0,
		DontRequireReceiver = 1
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute {
		public Type m_Type0;
		public Type m_Type1;
		public Type m_Type2;

		public RequireComponent(Type requiredComponent) {
			m_Type0 = requiredComponent;
		}

		public RequireComponent(Type requiredComponent, Type requiredComponent2) {
			m_Type0 = requiredComponent;
			m_Type1 = requiredComponent2;
		}

		public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) {
			m_Type0 = requiredComponent;
			m_Type1 = requiredComponent2;
			m_Type2 = requiredComponent3;
		}
	}

	public class Component : Object {

		internal GameObject go;
		internal bool awoken;

		internal override string GetName() {
			return go is null ? base.GetName() : go.name;
		}

		internal override void SetName(string value) {
			if (go is null) base.SetName(value);
			else go.name = value;
		}

		public GameObject gameObject {
			get { return go; }
		}

		public Transform transform {
			get { return go.transform; }
		}

		public string tag {
			get { return go.tag; }
			set { go.tag = value; }
		}

		public Renderer renderer {
			get { return go.renderer; }
		}

		public Animation animation {
			get { return go.animation; }
		}

		public Component GetComponent(Type type) {
			return go.GetComponent(type);
		}

		public T GetComponent<T>() {
			return go.GetComponent<T>();
		}

		public T[] GetComponents<T>() {
			return go.GetComponents<T>();
		}

		public T GetComponentInChildren<T>() {
			return go.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>() {
			return go.GetComponentsInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive) {
			return go.GetComponentsInChildren<T>(includeInactive);
		}

		public void SendMessage(string methodName) {
			go.SendMessage(methodName);
		}

		public void SendMessage(string methodName, object value) {
			go.SendMessage(methodName, value);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options) {
			go.SendMessage(methodName, value, options);
		}
	}

	public class Behaviour : Component {

		internal bool enabledFlag = true;

		public bool enabled {
			get { return enabledFlag; }
			set {
				if (enabledFlag == value) return;
				enabledFlag = value;
				Engine.EnabledChanged(this);
			}
		}
	}

	/// <summary>
	/// Unlike Unity's MonoBehaviour, this stub has no StopCoroutine, Invoke or CancelInvoke.
	/// StopAllCoroutines is the only way a script can end its coroutines early.
	/// </summary>
	public class MonoBehaviour : Behaviour {

		internal bool started;

		// Runs the first step at once; the rest as the frames go.
		public Coroutine StartCoroutine(IEnumerator routine) {
			return Engine.StartCoroutine(this, routine);
		}

		// A method of this behaviour returning IEnumerator and taking nothing.
		public Coroutine StartCoroutine(string methodName) {
			// Only a method taking no parameter is found here. Unity's overload that passes one
			// value to the named method is missing.
			System.Reflection.MethodInfo m = Engine.CoroutineMethod(GetType(), methodName);
			if (m == null) {
				Engine.Log("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return Engine.StartCoroutine(this, (IEnumerator)m.Invoke(this, null));
		}

		public void StopAllCoroutines() {
			Engine.StopCoroutines(this);
		}

		public static void print(object message) {
			Debug.Log(message);
		}
	}
}
