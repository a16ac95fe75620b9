// Stand-in for UnityEngine.AudioSource: play state only, no sound.
namespace UnityEngine {
	public class AudioSource : Behaviour {
		bool playing;

		// Plays until stopped (there is no clip to end); nothing plays while disabled or inactive.
		public bool isPlaying { get { return playing && enabled && gameObject.activeInHierarchy; } }

		public void Play () {
			playing = true;
		}

		public void Stop () {
			playing = false;
		}
	}
}
