// Stand-in for UnityEngine.Time: game time advanced by the engine stand-in's fixed step each frame.
namespace UnityEngine {
	public static class Time {
		static double now;
		static float scale = 1f;

		public static float time { get { return (float)now; } }
		public static float deltaTime { get { return Engine.Step * scale; } }
		public static float fixedDeltaTime { get { return Engine.Step; } }
		public static float timeScale {
			get { return scale; }
			set { scale = value < 0f ? 0f : value; }
		}

		internal static void Advance () {
			now += Engine.Step * scale;
		}

		internal static void Reset () {
			now = 0;
			scale = 1f;
		}
	}
}
