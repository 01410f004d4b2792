// Stand-in for the game engine's input, written for this project. It is not the engine.
// The host feeds it (stand-in only: SetTouches, SetMouse, PressButton, PressKey) before a frame;
// the game reads it during that frame. "Fire1" is mouse button 0.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { Escape, F5, Q }

	public struct Touch
	{
		public Touch(int fingerId, TouchPhase phase, Vector2 position)
		{
			this.fingerId = fingerId;
			this.phase = phase;
			this.position = position;
		}

		public int fingerId { get; }
		public TouchPhase phase { get; }
		public Vector2 position { get; }
	}

	public static class Input
	{
		static Touch[] s_NextTouches = new Touch[0];
		static Touch[] s_Touches = new Touch[0];
		static bool s_NextMouse, s_Mouse, s_MousePrev;
		static readonly HashSet<KeyCode> s_NextKeys = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>();

		public static bool multiTouchEnabled { get; set; }

		public static Vector3 mousePosition { get; private set; }

		// Host side: what the next frame sees.
		public static void SetTouches(params Touch[] touches) { s_NextTouches = touches; }

		public static void SetMouse(Vector3 position, bool down)
		{
			mousePosition = position;
			s_NextMouse = down;
		}

		// A click: the button goes down in the next frame and up in the one after.
		public static void PressButton(string buttonName) { s_NextMouse = true; }

		public static void PressKey(KeyCode key) { s_NextKeys.Add(key); }

		internal static void BeginFrame()
		{
			s_Touches = s_NextTouches;
			s_NextTouches = new Touch[0];
			s_MousePrev = s_Mouse;
			s_Mouse = s_NextMouse;
			s_Keys.Clear();
			s_Keys.UnionWith(s_NextKeys);
			s_NextKeys.Clear();
		}

		internal static void EndFrame()
		{
			// A click lasts one frame unless the host holds the button.
			s_NextMouse = false;
		}

		public static int touchCount { get { return s_Touches.Length; } }

		public static Touch GetTouch(int index) { return s_Touches[index]; }

		public static bool GetMouseButton(int button) { return button == 0 && s_Mouse; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_Mouse && !s_MousePrev; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !s_Mouse && s_MousePrev; }

		public static bool GetButtonDown(string buttonName) { return buttonName == "Fire1" && GetMouseButtonDown(0); }
		public static bool GetButtonUp(string buttonName) { return buttonName == "Fire1" && GetMouseButtonUp(0); }

		public static bool GetKey(KeyCode key) { return s_Keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return s_Keys.Contains(key); }
	}
}
