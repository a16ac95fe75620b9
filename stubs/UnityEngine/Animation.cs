// Stand-in for UnityEngine.Animation (with AnimationClip, AnimationEvent, WrapMode, Animator): clips play for their length and send their events.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public enum WrapMode {
		Default = 0,
		Once = 1,
		Loop = 2,
		PingPong = 4,
		ClampForever = 8
	}

	// A call made at a time of its clip: functionName with the one parameter set, or with none.
	public class AnimationEvent {
		public float time;
		public string functionName;
		int intValue;
		float floatValue;
		string stringValue;
		Object objectValue;
		object parameter;
		bool hasParameter;

		public int intParameter { get { return intValue; } set { intValue = value; Set(value); } }
		public float floatParameter { get { return floatValue; } set { floatValue = value; Set(value); } }
		public string stringParameter { get { return stringValue; } set { stringValue = value; Set(value); } }
		public Object objectReferenceParameter { get { return objectValue; } set { objectValue = value; Set(value); } }

		void Set (object value) {
			parameter = value;
			hasParameter = true;
		}

		internal void Send (GameObject target) {
			if (hasParameter) {
				target.SendMessage(functionName, parameter);
			} else {
				target.SendMessage(functionName);
			}
		}
	}

	public class AnimationClip : Object {
		public float length;
		internal AnimationEvent[] sorted = new AnimationEvent[0];

		public AnimationEvent[] events { get { return (AnimationEvent[])sorted.Clone(); } }
	}

	public class Animation : Behaviour {
		List<AnimationClip> clips = new List<AnimationClip>();
		AnimationClip current;
		float playTime;
		int nextEvent;
		bool playing;
		int plays;
		const float Slack = 1e-4f;

		public AnimationClip clip;
		public WrapMode wrapMode = WrapMode.Default;

		public bool isPlaying { get { return playing; } }

		// Stand-in only: the player gives each clip its name, length and events (sent in time order).
		public AnimationClip AddClip (string name, float length, params AnimationEvent[] events) {
			AnimationEvent[] sorted = (events ?? new AnimationEvent[0]).OrderBy(e => e.time).ToArray();
			AnimationClip added = new AnimationClip();
			added.name = name;
			added.length = length;
			added.sorted = sorted;
			clips.Add(added);
			if (clip == null) {
				clip = added;
			}
			return added;
		}

		public bool Play () {
			return Begin(clip);
		}

		public bool Play (string animation) {
			AnimationClip found = clips.Find(c => c.name == animation);
			if (found == null) {
				Engine.Log("animation: " + animation + " could not be played: no such clip on " + gameObject.name);
			}
			return Begin(found);
		}

		// As in Unity, playing the clip that is already playing goes on without rewinding.
		bool Begin (AnimationClip toPlay) {
			if (toPlay == null) {
				return false;
			}
			if (playing && current == toPlay) {
				return true;
			}
			current = toPlay;
			playTime = 0f;
			nextEvent = 0;
			playing = true;
			plays++;
			return true;
		}

		public void Stop () {
			playing = false;
			current = null;
			playTime = 0f;
			nextEvent = 0;
			plays++;
		}

		// Advances the playing clip by deltaTime, sending each event whose time has come, once per pass.
		internal void Tick (float deltaTime) {
			if (!playing || current == null) {
				return;
			}
			int play = plays;
			playTime += deltaTime;
			while (true) {
				AnimationEvent[] events = current.sorted;
				// A little slack, so that sums of the frame step reach the times they are meant to.
				float until = (playTime < current.length ? playTime : current.length) + Slack;
				while (nextEvent < events.Length && events[nextEvent].time <= until) {
					AnimationEvent e = events[nextEvent++];
					e.Send(gameObject);
					if (this == null || plays != play || !gameObject.activeInHierarchy) {
						return;
					}
				}
				if (playTime + Slack < current.length) {
					return;
				}
				if ((wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong) && current.length > 0f) {
					playTime -= current.length;
					nextEvent = 0;
				} else {
					Stop();
					return;
				}
			}
		}

		// The frame's tick: every playing animation on an active object in the scene.
		internal static void TickAll (float deltaTime) {
			foreach (GameObject go in Engine.SceneObjects) {
				if (go == null || !go.activeInHierarchy) {
					continue;
				}
				foreach (Animation animation in go.GetComponents<Animation>()) {
					if (animation.enabled && animation.playing) {
						animation.Tick(deltaTime);
					}
				}
			}
		}
	}

	public class Animator : Behaviour {
		Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool (string name, bool value) {
			bools[name] = value;
		}

		public bool GetBool (string name) {
			bool value;
			return bools.TryGetValue(name, out value) && value;
		}
	}
}
