// Stand-in for UnityEngine.Screen, ScreenOrientation and QualitySettings: a 960x640 landscape phone screen.
namespace UnityEngine {
	public enum ScreenOrientation {
		Unknown = 0,
		Portrait = 1,
		PortraitUpsideDown = 2,
		LandscapeLeft = 3,
		LandscapeRight = 4,
		AutoRotation = 5
	}

	public static class Screen {
		public static int width { get { return 960; } }
		public static int height { get { return 640; } }
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
	}

	public static class QualitySettings {
		static readonly string[] names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
		internal const int DefaultLevel = 3;
		static int level = DefaultLevel;

		public static int GetQualityLevel () {
			return level;
		}

		/// <summary>
		/// applyExpensiveChanges is ignored here.
		/// </summary>
		public static void SetQualityLevel (int index, bool applyExpensiveChanges) {
			index = index < 0 ? 0 : index >= names.Length ? names.Length - 1 : index;
			if (index != level) {
				level = index;
				Engine.Log("quality: " + index + " (" + names[index] + ")");
			}
		}

		internal static void Reset () {
			level = DefaultLevel;
		}
	}
}
