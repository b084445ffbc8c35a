// Stand-in for Unity's engine (UnityEngine is not on this machine): immediate-mode OnGUI. Labels and boxes are
// recorded for the host to show; a button returns true in the frame after the host presses a button with its text.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Styles hold nothing and every style argument below is ignored, where Unity uses a style for
	/// fonts, colours and spacing.
	/// </summary>
	public class GUIStyle { }
	public sealed class GUILayoutOption { }

	public class Event
	{
		public EventType type = EventType.Repaint;
		public KeyCode keyCode;
		public Vector2 mousePosition;
		public bool shift, control;
		public void Use() { type = EventType.Used; }
		public static Event current { get; internal set; }
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);
		static HashSet<string> pressed = new HashSet<string>(), pressing = new HashSet<string>();
		// What the last frame's OnGUI drew: its labels, boxes and buttons, in order.
		public static List<string> Drawn = new List<string>();
		static List<string> drawing = new List<string>();

		internal static void ResetState() { pressed.Clear(); pressing.Clear(); Drawn.Clear(); drawing.Clear(); Event.current = new Event(); }
		internal static void Press(string text) { pressed.Add(text); }
		internal static void BeginFrame()
		{
			pressing = pressed;
			pressed = new HashSet<string>();
			drawing = new List<string>();
			Event e = new Event();
			if(Input.guiKey != KeyCode.None) { e.type = EventType.KeyDown; e.keyCode = Input.guiKey; }
			Event.current = e;
		}
		internal static void EndFrame()
		{
			Drawn = drawing;
			// A press no button took this frame waits for the next.
			foreach(string p in pressing) pressed.Add(p);
			pressing = new HashSet<string>();
		}
		internal static void Record(string kind, string text) { drawing.Add(kind + ": " + text); }
		internal static bool Clicked(string text)
		{
			Record("button", text);
			if(text != null && pressing.Remove(text)) return true;
			return false;
		}

		public static void Label(Rect r, string text) { Record("label", text); }
		public static void Label(Rect r, string text, GUIStyle style) { Record("label", text); }
		public static void Label(Rect r, Texture image) { }
		public static void Box(Rect r, string text) { Record("box", text); }
		public static void Box(Rect r, string text, GUIStyle style) { Record("box", text); }
		public static void Box(Rect r, Texture image) { Record("box", image != null ? image.name : ""); }
		public static bool Button(Rect r, string text) { return Clicked(text); }
		public static bool Button(Rect r, string text, GUIStyle style) { return Clicked(text); }
		public static bool Button(Rect r, Texture image) { return Clicked(image != null ? image.name : ""); }
		public static bool Toggle(Rect r, bool value, string text) { return Clicked(text) ? !value : value; }
		/// <summary>
		/// Unlike Unity's slider, this one never moves: it returns value as given, whatever top and
		/// bottom are.
		/// </summary>
		public static float VerticalSlider(Rect r, float value, float top, float bottom) { return value; }
		/// <summary>
		/// The window function runs at once and the rect comes back as given, where Unity returns
		/// the moved rect of a window dragged with GUI.DragWindow.
		/// </summary>
		public static Rect Window(int id, Rect r, WindowFunction func, string title) { Record("window", title); func(id); return r; }
	}

	public static class GUILayout
	{
		public static GUILayoutOption MaxWidth(float w) { return new GUILayoutOption(); }
		public static void Label(string text, params GUILayoutOption[] options) { GUI.Record("label", text); }
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { GUI.Record("label", text); }
		public static void Label(Texture image, params GUILayoutOption[] options) { }
		public static void Box(string text, params GUILayoutOption[] options) { GUI.Record("box", text); }
		public static void Box(Texture image, params GUILayoutOption[] options) { GUI.Record("box", image != null ? image.name : ""); }
		public static void Box(string text, GUIStyle style, params GUILayoutOption[] options) { GUI.Record("box", text); }
		public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Clicked(text); }
		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { return GUI.Clicked(text); }
		public static bool Button(Texture image, params GUILayoutOption[] options) { return GUI.Clicked(image != null ? image.name : ""); }
		public static bool Toggle(bool value, string text, params GUILayoutOption[] options) { return GUI.Clicked(text) ? !value : value; }
		public static void BeginArea(Rect r) { }
		public static void BeginArea(Rect r, string text) { }
		public static void BeginArea(Rect r, GUIStyle style) { }
		public static void EndArea() { }
		public static void Space(float pixels) { }
		public static Rect Window(int id, Rect r, GUI.WindowFunction func, string text, params GUILayoutOption[] options) { return GUI.Window(id, r, func, text); }
	}

}
