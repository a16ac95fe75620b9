// Stand-in for UnityEngine.YieldInstruction, WaitForSeconds, Coroutine and AsyncOperation: what a coroutine may wait on.
using System.Collections;

namespace UnityEngine {

	public class YieldInstruction {
	}

	// Waits that much game time (Time.time).
	public sealed class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	// A running coroutine; yielding it waits until it ends.
	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal int lastFrame;
		internal float resumeAt;
		internal Coroutine waitFor;

		internal Coroutine() {
		}
	}

	// Returned by loading operations; yielding it waits a frame.
	public class AsyncOperation : YieldInstruction {
	}
}
