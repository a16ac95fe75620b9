// Stand-in for UnityEngine.Input (with Touch, TouchPhase, KeyCode, DeviceOrientation): what the player feeds through Engine for the frame.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public enum TouchPhase {
		Began = 0,
		Moved = 1,
		Stationary = 2,
		Ended = 3,
		Canceled = 4
	}

	public enum DeviceOrientation {
		Unknown = 0,
		Portrait = 1,
		PortraitUpsideDown = 2,
		LandscapeLeft = 3,
		LandscapeRight = 4,
		FaceUp = 5,
		FaceDown = 6
	}

	public enum KeyCode {
		None = 0,
		Backspace = 8,
		Tab = 9,
		Return = 13,
		Escape = 27,
		Space = 32,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		F1 = 282,
		F2 = 283,
		Menu = 319,
		Mouse0 = 323
	}

	public struct Touch {
		int id;
		Vector2 pos;
		TouchPhase ph;

		internal Touch (int fingerId, Vector2 position, TouchPhase phase) {
			id = fingerId;
			pos = position;
			ph = phase;
		}

		public int fingerId { get { return id; } }
		public Vector2 position { get { return pos; } }
		public TouchPhase phase { get { return ph; } }
	}

	public static class Input {
		static List<Touch> Touches () {
			List<Touch> touches = new List<Touch>();
			Vector2 centre = new Vector2(Screen.width / 2f, Screen.height / 2f);
			if (Engine.Tapped) {
				touches.Add(new Touch(touches.Count, centre, TouchPhase.Ended));
			}
			if (Engine.Holding) {
				touches.Add(new Touch(touches.Count, centre, TouchPhase.Moved));
			}
			return touches;
		}

		public static int touchCount { get { return Touches().Count; } }

		public static Touch GetTouch (int index) {
			List<Touch> touches = Touches();
			if (index < 0 || index >= touches.Count) {
				throw new ArgumentException("Index out of bounds.");
			}
			return touches[index];
		}

		// Every tap and hold happens at the centre of the screen, so the pointer is there.
		public static Vector3 mousePosition { get { return new Vector3(Screen.width / 2f, Screen.height / 2f, 0f); } }

		public static bool GetMouseButtonUp (int button) {
			return button == 0 && Engine.Tapped;
		}

		public static bool GetKeyDown (KeyCode key) {
			return Engine.KeysDown.Contains(key);
		}

		/// <summary>
		/// An axis name with no entry in Engine.Axes gives 0 in this stub, unlike Unity, which
		/// throws an ArgumentException for an axis that is not set up.
		/// </summary>
		public static float GetAxis (string axisName) {
			float value;
			return Engine.Axes != null && Engine.Axes.TryGetValue(axisName, out value) ? value : 0f;
		}

		public static Vector3 acceleration { get { return Engine.Acceleration; } }

		public static DeviceOrientation deviceOrientation { get { return Engine.Orientation; } }
	}
}
