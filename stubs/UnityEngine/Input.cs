// Stand-in for UnityEngine.Input and Touch; not the real Unity engine. Fed by the host through
// EngineHost.Pointer/Key; each Step takes the new state and derives the button edges. Touch 0 mirrors
// the mouse while it is pressed (and in the frame it is released), as Unity does on a phone.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Touch
	{
		public Vector2 position { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	public static class Input
	{
		internal static Vector3 nextPosition;
		internal static bool nextPressed;
		internal static HashSet<KeyCode> nextKeys = new HashSet<KeyCode>();

		static Vector3 position, lastPosition;
		static bool pressed, wasPressed;
		static HashSet<KeyCode> keys = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get { return position; } }

		public static bool GetMouseButton(int button) { return button == 0 && pressed; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && pressed && !wasPressed; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !pressed && wasPressed; }

		public static int touchCount { get { return pressed || wasPressed ? 1 : 0; } }

		public static Touch GetTouch(int index)
		{
			if (index < 0 || index >= touchCount) throw new ArgumentException("Index out of bounds.");
			var delta = new Vector2(position.x - lastPosition.x, position.y - lastPosition.y);
			TouchPhase phase;
			if (!wasPressed) phase = TouchPhase.Began;
			else if (!pressed) phase = TouchPhase.Ended;
			else if (delta.x != 0f || delta.y != 0f) phase = TouchPhase.Moved;
			else phase = TouchPhase.Stationary;
			return new Touch
			{
				position = new Vector2(position.x, position.y),
				phase = phase
			};
		}

		/// <summary>A key the host sent is held, and pressed down, during the next frame only.</summary>
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }

		// The frame loop: takes the state the host set for this frame.
		internal static void NextFrame()
		{
			lastPosition = position;
			wasPressed = pressed;
			position = nextPosition;
			pressed = nextPressed;
			keys = nextKeys;
			nextKeys = new HashSet<KeyCode>();
		}

		internal static void Clear()
		{
			nextPosition = position = lastPosition = new Vector3(0f, 0f, 0f);
			nextPressed = pressed = wasPressed = false;
			nextKeys = new HashSet<KeyCode>();
			keys = new HashSet<KeyCode>();
		}
	}
}
