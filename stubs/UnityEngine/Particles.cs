// Stand-in for UnityEngine.ParticleSystem and the legacy ParticleEmitter: settings and play state, no particles drawn.
namespace UnityEngine {
	public class ParticleSystem : Component {
		bool playing;

		public float startSize = 1f;

		public bool isPlaying { get { return playing && gameObject.activeInHierarchy; } }

		public void Play () {
			playing = true;
		}

		public void Stop () {
			playing = false;
		}
	}

	public class ParticleEmitter : Component {
		public float minSize = 0.1f;
		public float maxSize = 0.1f;
		public bool emit = true;
	}
}
