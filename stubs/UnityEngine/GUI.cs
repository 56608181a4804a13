// Stand-in for Unity 4's immediate GUI (GUI.Window, GUILayout, GUIStyle). Nothing is drawn:
// a window runs its contents, labels record their text for the frame, and a button reports a
// press that the host queued with Host.PressGuiButton.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[Serializable]
	public class GUIStyle
	{
		public int fontSize;
		public static GUIStyle none { get { return new GUIStyle(); } }
	}

	public sealed class GUILayoutOption { }

	public static class GUI
	{
		public delegate void WindowFunction(int id);
		/// <summary>The labels drawn in the last OnGUI pass, in order.</summary>
		public static readonly List<string> labels = new List<string>();
		internal static int pressedButton = -1;
		internal static int buttonCount;

		internal static void BeginFrame() { labels.Clear(); buttonCount = 0; }
		internal static void Reset() { BeginFrame(); pressedButton = -1; }

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style)
		{
			func(id);
			return clientRect;
		}
	}

	public static class GUILayout
	{
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
		public static GUILayoutOption MaxWidth(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption MaxHeight(float height) { return new GUILayoutOption(); }
		public static Vector2 BeginScrollView(Vector2 scrollPosition, GUIStyle style, params GUILayoutOption[] options) { return scrollPosition; }
		public static void EndScrollView() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void Space(float pixels) { }
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { GUI.labels.Add(text); }
		public static bool Button(Texture image, GUIStyle style, params GUILayoutOption[] options)
		{
			return GUI.buttonCount++ == GUI.pressedButton;
		}
	}
}
