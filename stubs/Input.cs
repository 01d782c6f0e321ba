// Stand-in for the Unity engine (UnityEngine), not Unity itself: keyboard, mouse, touch and tilt
// input. The start and the tests set it (SetKey, SetMouseButton, mousePosition, touches); a key or
// button change shows in GetKeyDown/Up and GetMouseButtonDown/Up for the next frame only.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { Return, A, D, UpArrow, DownArrow, RightArrow, LeftArrow }

	public enum TouchPhase { Began, Moved, Ended }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
		public Vector2 deltaPosition;
	}

	public static class Input
	{
		static HashSet<KeyCode> held, down, up;
		static bool button, buttonDown, buttonUp;
		// Screen pixels from the bottom-left corner.
		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];
		public static Vector3 acceleration;

		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetMouseButton(int b) { return button; }
		public static bool GetMouseButtonDown(int b) { return buttonDown; }
		public static bool GetMouseButtonUp(int b) { return buttonUp; }

		public static void SetKey(KeyCode key, bool pressed)
		{
			if (pressed ? held.Add(key) : held.Remove(key)) (pressed ? down : up).Add(key);
		}

		public static void SetMouseButton(bool pressed)
		{
			if (pressed == button) return;
			button = pressed;
			buttonDown |= pressed;
			buttonUp |= !pressed;
		}

		internal static void Clear()
		{
			held = new HashSet<KeyCode>();
			down = new HashSet<KeyCode>();
			up = new HashSet<KeyCode>();
			button = false;
			touches = new Touch[0];
			EndFrame();
		}

		internal static void EndFrame()
		{
			down.Clear();
			up.Clear();
			buttonDown = buttonUp = false;
		}
	}
}
