// Stand-in for UnityEngine.Application (with RuntimePlatform): scene loading, quitting and the data folder, through Engine.
namespace UnityEngine {
	public enum RuntimePlatform {
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11
	}

	public static class Application {
		public static void LoadLevel (string name) {
			Engine.RequestScene(name);
		}

		public static void Quit () {
			Engine.QuitRequested = true;
			Engine.Log("application: quit");
		}

		public static string dataPath { get { return Engine.DataPath; } }

		// The game is built for Android phones.
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
	}
}
