// Stand-in for UnityEngine.Object: names, destroyed objects acting as null, Destroy, Instantiate (deep copy of a GameObject tree) and FindObjectsOfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine {

	public class Object {

		string objectName = "";
		internal bool destroyed;

		public string name {
			get { return GetName(); }
			set { SetName(value); }
		}

		internal virtual string GetName() {
			return objectName;
		}

		internal virtual void SetName(string value) {
			objectName = value ?? "";
		}

		internal static bool IsNull(Object o) {
			return ReferenceEquals(o, null) || o.destroyed;
		}

		public static bool operator ==(Object a, Object b) {
			bool aNull = IsNull(a), bNull = IsNull(b);
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public static implicit operator bool(Object o) {
			return !IsNull(o);
		}

		public override string ToString() {
			return name + " (" + GetType().FullName + ")";
		}

		// Takes effect at the end of the frame.
		public static void Destroy(Object obj) {
			Engine.DestroyLater(obj);
		}

		public static Object Instantiate(Object original) {
			return Clone(original, false, Vector3.zero, Quaternion.identity);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			return Clone(original, true, position, rotation);
		}

		// Every scene object (or component of one) active in hierarchy of that type, in an array of that element type.
		public static Object[] FindObjectsOfType(Type type) {
			List<Object> found = new List<Object>();
			foreach (GameObject go in Engine.SceneObjects) {
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.components) {
					if (type.IsInstanceOfType(c)) found.Add(c);
				}
			}
			Array result = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
			return (Object[])result;
		}

		public static T[] FindObjectsOfType<T>() where T : Object {
			return (T[])FindObjectsOfType(typeof(T));
		}

		// --- Instantiate ---

		static Object Clone(Object original, bool placed, Vector3 position, Quaternion rotation) {
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject sourceRoot = original as GameObject;
			Component sourceComponent = original as Component;
			if (sourceComponent is not null) sourceRoot = sourceComponent.gameObject;
			if (ReferenceEquals(sourceRoot, null)) {
				Object copy = (Object)original.MemberwiseClone();
				copy.destroyed = false;
				copy.name = original.name + "(Clone)";
				return copy;
			}

			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<GameObject> sources = new List<GameObject>();
			sourceRoot.CollectTree(sources);
			List<GameObject> copies = new List<GameObject>();
			foreach (GameObject source in sources) {
				GameObject copy = new GameObject(source.name, false);
				copy.tag = source.tag;
				copy.selfActive = source.selfActive;
				map[source] = copy;
				map[source.transform] = copy.transform;
				Transform st = source.transform, ct = copy.transform;
				ct.lp = st.lp;
				ct.lr = st.lr;
				ct.ls = st.ls;
				if (!ReferenceEquals(source, sourceRoot)) ct.Attach(((Transform)map[st.parentT]));
				foreach (Component c in source.components) {
					if (c is Transform) continue;
					Component cc = NewComponent(c.GetType());
					cc.go = copy;
					copy.components.Add(cc);
					map[c] = cc;
				}
				copies.Add(copy);
			}
			foreach (KeyValuePair<Object, Object> pair in map) {
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
			}

			GameObject root = copies[0];
			root.name = sourceRoot.name + "(Clone)";
			Transform rt = root.transform;
			if (placed) {
				rt.lp = position;
				rt.lr = rotation;
			} else {
				rt.lp = sourceRoot.transform.position;
				rt.lr = sourceRoot.transform.rotation;
			}
			foreach (GameObject copy in copies) Engine.Register(copy);
			Engine.WakeCreated(root);
			if (sourceComponent is not null) return map[sourceComponent];
			return root;
		}

		internal static Component NewComponent(Type type) {
			try {
				return (Component)Activator.CreateInstance(type, true);
			} catch (MissingMethodException) {
				return (Component)RuntimeHelpers.GetUninitializedObject(type);
			}
		}

		static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();

		// Instance fields declared below the engine's bookkeeping classes, plus Behaviour.enabled.
		static List<FieldInfo> CopiedFields(Type type) {
			List<FieldInfo> fields;
			if (fieldCache.TryGetValue(type, out fields)) return fields;
			fields = new List<FieldInfo>();
			// Private fields are copied too, so a clone keeps state that Unity's Instantiate,
			// which copies only serialized fields, would not carry over.
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType) {
				fields.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
			}
			fieldCache[type] = fields;
			return fields;
		}

		static void CopyFields(Object source, Object copy, Dictionary<Object, Object> map) {
			foreach (FieldInfo f in CopiedFields(source.GetType())) {
				f.SetValue(copy, Remap(f.GetValue(source), map));
			}
			Behaviour sb = source as Behaviour;
			if (sb != null) ((Behaviour)copy).enabledFlag = sb.enabledFlag;
		}

		static object Remap(object value, Dictionary<Object, Object> map) {
			if (value == null) return null;
			Object o = value as Object;
			if (!ReferenceEquals(o, null)) {
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			Array array = value as Array;
			if (array != null) {
				Array copy = (Array)array.Clone();
				if (!array.GetType().GetElementType().IsValueType && array.Rank == 1) {
					for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				}
				return copy;
			}
			Type type = value.GetType();
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
				IList list = (IList)value;
				IList copy = (IList)Activator.CreateInstance(type, list.Count);
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			return value;
		}
	}
}
