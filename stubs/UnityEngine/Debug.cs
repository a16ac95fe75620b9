// Stand-in for UnityEngine.Debug: log lines go to the engine stand-in's output.
namespace UnityEngine {
	public static class Debug {
		public static void Log (object message) {
			Engine.Log(message?.ToString() ?? "Null");
		}

		// A line in the scene view: a console has no scene view, so nothing is drawn.
		public static void DrawLine (Vector3 start, Vector3 end, Color color, float duration) {
		}
	}
}
