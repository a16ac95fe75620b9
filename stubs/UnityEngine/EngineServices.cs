// Stand-in for the Unity runtime's services, its part of Engine: input fed by the player, registered resources, the prefs file, and the per-frame time, animation and input upkeep.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public static partial class Engine {
		static bool tapped;
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static string prefsFile;

		// A finger on the screen while true: touchCount 1, phase Moved, at the screen centre.
		public static bool Holding;
		public static Vector3 Acceleration;
		public static DeviceOrientation Orientation = DeviceOrientation.LandscapeLeft;
		public static Dictionary<string, float> Axes = new Dictionary<string, float>();
		public static string DataPath;

		internal static bool Tapped { get { return tapped; } }
		internal static HashSet<KeyCode> KeysDown { get { return keysDown; } }

		// A touch that ends during the next frame (touch phase Ended, mouse button 0 up).
		public static void Tap () {
			tapped = true;
		}

		// That key down during the next frame.
		public static void Key (KeyCode key) {
			keysDown.Add(key);
		}

		public static void RegisterResource (string path, Object asset) {
			Resources.Register(path, asset);
		}

		public static GameObject Prefab (string path, GameObject root) {
			RegisterResource(path, Asset(root));
			return root;
		}

		// Reads the preferences file if it exists and remembers it for SavePrefs.
		public static void LoadPrefs (string file) {
			prefsFile = file;
			if (File.Exists(file)) {
				PlayerPrefs.Read(file);
			} else {
				PlayerPrefs.DeleteAll();
			}
		}

		public static void SavePrefs () {
			if (prefsFile != null) {
				PlayerPrefs.Write(prefsFile);
			}
		}

		static partial void ResetServices () {
			Time.Reset();
			tapped = false;
			keysDown.Clear();
			Holding = false;
			Acceleration = Vector3.zero;
			Orientation = DeviceOrientation.LandscapeLeft;
			Axes = Axes ?? new Dictionary<string, float>();
			Axes.Clear();
			PlayerPrefs.DeleteAll();
			prefsFile = null;
			Resources.Reset();
			Shader.Reset();
			Screen.orientation = ScreenOrientation.LandscapeLeft;
			QualitySettings.Reset();
			Random.seed = 0;
		}

		static partial void FrameStart () {
			Time.Advance();
			Animation.TickAll(Time.deltaTime);
		}

		static partial void FrameEnd () {
			tapped = false;
			keysDown.Clear();
		}
	}
}
