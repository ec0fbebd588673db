// Stand-in for the Unity engine's immediate-mode GUI: nothing is drawn; each label is kept as
// text, with the area it was laid out in, for the host to read after the frame.
using System.Collections.Generic;

namespace UnityEngine {
	public class GUIStyle {
	}

	public class GUISkin {
		public GUIStyle scrollView = new GUIStyle();
	}

	public class GUILayoutOption {
	}

	public static class GUI {
		public static GUISkin skin = new GUISkin();

		/// <summary>
		/// What the labels of the last frame drew, each with its area.
		/// </summary>
		public static List<string> drawn = new List<string>();
		internal static Rect area;

		public static void BeginGroup(Rect position) { }
		public static void EndGroup() { }
		public static void EndScrollView() { }
	}

	public static class GUILayout {
		public static void BeginArea(Rect screenRect) { GUI.area = screenRect; }
		public static void EndArea() { }
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
		public static GUILayoutOption MaxHeight(float maxHeight) { return new GUILayoutOption(); }
		public static GUILayoutOption ExpandHeight(bool expand) { return new GUILayoutOption(); }
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { GUI.drawn.Add(GUI.area + " " + text); }
	}
}
