// Stand-in for the Unity engine (UnityEngine), not Unity itself: immediate-mode GUI without
// drawing. Each control of the frame's OnGUI pass is recorded in drawn (kind, style name, rect,
// text); a mouse press this frame is a click, taken by the first control it falls in.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture2D : Object
	{
		public int width, height;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Font : Object { }

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor;
	}

	public class GUIStyle
	{
		public string name;
		public GUIStyleState normal = new GUIStyleState();
		public TextAnchor alignment;
		public Font font;
		public int fontSize;
	}

	public class GUISkin : Object
	{
		public GUIStyle box, button, toggle;
	}

	public class GUIContent
	{
		public string text;
		public static GUIContent none { get { return new GUIContent(); } }
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		public static GUISkin skin;
		public static List<(string kind, string name, Rect rect, string text)> drawn;
		static Vector2 origin;
		static bool inWindow, clickInWindow, used;

		// Top-left origin, as GUI rects are.
		static Vector2 Pointer { get { return new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y); } }

		// A click inside last frame's window reaches only the window's controls.
		internal static void Begin()
		{
			clickInWindow = drawn.Exists(c => c.kind == "Window" && c.rect.Contains(Pointer));
			drawn = new List<(string, string, Rect, string)>();
			used = false;
		}

		static bool Control(string kind, Rect rect, object content, GUIStyle style, bool pressed)
		{
			rect.x += origin.x;
			rect.y += origin.y;
			if (style == null && skin != null) style = kind == "Toggle" ? skin.toggle : kind.EndsWith("Button") ? skin.button : skin.box;
			drawn.Add((kind, style == null ? kind.ToLower() : style.name, rect, content as string ?? (content as GUIContent)?.text));
			bool hit = pressed && !used && inWindow == clickInWindow && rect.Contains(Pointer);
			used |= hit;
			return hit;
		}

		public static void Box(Rect position, object content, GUIStyle style = null) { Control("Box", position, content, style, false); }

		public static void Label(Rect position, object content, GUIStyle style = null) { Control("Label", position, content, style, false); }

		public static bool Button(Rect position, object content, GUIStyle style = null)
		{
			return Control("Button", position, content, style, Input.GetMouseButtonDown(0));
		}

		public static bool RepeatButton(Rect position, object content, GUIStyle style = null)
		{
			return Control("RepeatButton", position, content, style, Input.GetMouseButton(0));
		}

		public static bool Toggle(Rect position, bool value, object content, GUIStyle style = null)
		{
			return Control("Toggle", position, content, style, Input.GetMouseButtonDown(0)) ? !value : value;
		}

		// The window function draws in coordinates relative to the window.
		public static Rect Window(int id, Rect clientRect, WindowFunction func, object content, GUIStyle style)
		{
			Control("Window", clientRect, content, style, false);
			origin = new Vector2(clientRect.x, clientRect.y);
			inWindow = true;
			func(id);
			inWindow = false;
			origin = Vector2.zero;
			return clientRect;
		}
	}
}
