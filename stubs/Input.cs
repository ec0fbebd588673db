// Stand-in for the Unity engine's Input on a touch screen: the host sets fingers and axes; the
// mouse follows the first touch, as the engine does on a device.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input {
		static List<Touch> fingers = new List<Touch>();
		static Dictionary<string, float> axes = new Dictionary<string, float>();

		public static Touch[] touches { get { return fingers.ToArray(); } }
		public static int touchCount { get { return fingers.Count; } }

		/// <summary>
		/// A finger goes down at, or moves to, a screen point.
		/// </summary>
		public static void SetTouch(int fingerId, float x, float y) {
			int i = fingers.FindIndex(t => t.fingerId == fingerId);
			Touch touch = new Touch { fingerId = fingerId, position = new Vector2(x, y), phase = i < 0 ? TouchPhase.Began : TouchPhase.Moved };
			if(i < 0) fingers.Add(touch); else fingers[i] = touch;
		}

		/// <summary>
		/// The finger leaves the screen: its touch ends this frame and is gone the next.
		/// </summary>
		public static void Lift(int fingerId) {
			int i = fingers.FindIndex(t => t.fingerId == fingerId);
			if(i < 0) return;
			Touch touch = fingers[i];
			touch.phase = TouchPhase.Ended;
			fingers[i] = touch;
		}

		internal static void EndFrame() {
			fingers.RemoveAll(t => t.phase == TouchPhase.Ended);
			fingers = fingers.Select(t => { t.phase = TouchPhase.Stationary; return t; }).ToList();
		}

		/// <summary>
		/// No finger down and every axis at rest.
		/// </summary>
		public static void Reset() {
			fingers.Clear();
			axes.Clear();
		}

		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

		public static float GetAxis(string axisName) {
			float value;
			return axes.TryGetValue(axisName, out value) ? value : 0f;
		}

		public static bool GetMouseButtonDown(int button) {
			return button == 0 && fingers.Count > 0 && fingers[0].phase == TouchPhase.Began;
		}

		public static bool GetMouseButtonUp(int button) {
			return button == 0 && fingers.Count > 0 && fingers[0].phase == TouchPhase.Ended;
		}

		public static Vector3 mousePosition { get { return fingers.Count > 0 ? fingers[0].position : Vector2.zero; } }
	}
}
