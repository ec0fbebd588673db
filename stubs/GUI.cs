// Stand-in for the Unity engine's immediate-mode GUI: nothing is drawn; each label is kept as
// text, with the area it was laid out in (inside its groups), for the host to read after the
// frame. A view whose layout Begin and End calls don't match logs the engine's error.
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
		/// <summary>
		/// The screen corners of the open groups, and how many layout areas and scroll views are open.
		/// </summary>
		internal static Stack<Vector2> groups = new Stack<Vector2>();
		internal static int layoutGroups;

		internal static Vector2 Origin() { return groups.Count > 0 ? groups.Peek() : Vector2.zero; }
		public static void BeginGroup(Rect position) { groups.Push(new Vector2(Origin().x + position.x, Origin().y + position.y)); }
		public static void EndGroup() { groups.Pop(); }
		public static void EndScrollView() { }

		/// <summary>
		/// After a script's OnGUI: every layout Begin must have had its End.
		/// </summary>
		internal static void EndView(MonoBehaviour script) {
			if(layoutGroups != 0) Debug.LogError("GUI Error: Invalid GUILayout state in " + script.GetType().Name + " view. Verify that all layout Begin/End calls match");
			layoutGroups = 0;
			groups.Clear();
		}
	}

	public static class GUILayout {
		public static void BeginArea(Rect screenRect) {
			Vector2 origin = GUI.Origin();
			GUI.area = new Rect(origin.x + screenRect.x, origin.y + screenRect.y, screenRect.width, screenRect.height);
			GUI.layoutGroups++;
		}
		public static void EndArea() { GUI.layoutGroups--; }
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { GUI.layoutGroups++; return scrollPosition; }
		public static void EndScrollView() { GUI.layoutGroups--; }
		public static GUILayoutOption MaxHeight(float maxHeight) { return new GUILayoutOption(); }
		public static GUILayoutOption ExpandHeight(bool expand) { return new GUILayoutOption(); }
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { GUI.drawn.Add(GUI.area + " " + text); }
	}
}
