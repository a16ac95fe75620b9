// Stand-in for UnityEngine.Resources: assets the player registers under their paths, blank placeholders for missing art.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Resources {
		static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();
		static readonly Dictionary<string, Object> placeholders = new Dictionary<string, Object>();
		static readonly HashSet<string> missing = new HashSet<string>();

		static string Key (string path) {
			return (path ?? string.Empty).ToLowerInvariant();
		}

		internal static void Register (string path, Object asset) {
			registered[Key(path)] = asset;
		}

		internal static void Reset () {
			registered.Clear();
			placeholders.Clear();
			missing.Clear();
		}

		public static Object Load (string path) {
			return Load(path, typeof(Object));
		}

		public static Object Load (string path, Type systemTypeInstance) {
			Type type = systemTypeInstance ?? typeof(Object);
			Object asset;
			if (registered.TryGetValue(Key(path), out asset)) {
				Object fit = Fit(asset, type);
				if (fit != null) {
					return fit;
				}
			}
			if (type == typeof(Object)) {
				if (missing.Add(Key(path))) {
					Engine.Log("resources: nothing at " + path);
				}
				return null;
			}
			string cacheKey = Key(path) + "\n" + type.FullName;
			Object placeholder;
			if (placeholders.TryGetValue(cacheKey, out placeholder) && placeholder != null) {
				return placeholder;
			}
			placeholder = Placeholder(path, type);
			if (placeholder != null) {
				placeholders[cacheKey] = placeholder;
				Engine.Log("resources: placeholder for " + path + " (" + type.Name + ")");
			}
			return placeholder;
		}

		// Assets here hold nothing beyond the references to them, so there is nothing to free.
		public static void UnloadUnusedAssets () {
		}

		// The asset itself when it is of the asked type; a prefab asked for as a component type gives that component.
		static Object Fit (Object asset, Type type) {
			if (asset == null) {
				return null;
			}
			if (type.IsInstanceOfType(asset)) {
				return asset;
			}
			GameObject go = asset as GameObject;
			if (go != null && typeof(Component).IsAssignableFrom(type)) {
				return go.GetComponent(type);
			}
			Component component = asset as Component;
			if (component != null && type == typeof(GameObject)) {
				return component.gameObject;
			}
			return null;
		}

		static string NameOf (string path) {
			int slash = path.LastIndexOf('/');
			return slash < 0 ? path : path.Substring(slash + 1);
		}

		// A placeholder GameObject (or one carrying the asked component) is taken out of the scene as an asset, never woken.
		static Object Placeholder (string path, Type type) {
			string name = NameOf(path);
			if (type == typeof(GameObject)) {
				return Engine.Asset(new GameObject(name));
			}
			if (typeof(Component).IsAssignableFrom(type)) {
				return type.IsAbstract ? null : Engine.Asset(new GameObject(name)).AddComponent(type);
			}
			if (typeof(Object).IsAssignableFrom(type) && !type.IsAbstract) {
				Object instance = (Object)Activator.CreateInstance(type, true);
				instance.name = name;
				return instance;
			}
			return null;
		}
	}
}
