// Stand-in for the Unity engine (not Unity itself): Input (mouse, touches, tilt, axes, buttons, keys), Touch, TouchPhase.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Stationary = 2,
		Ended = 3,
		Canceled = 4
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public float deltaTime;
		public int tapCount;
		public TouchPhase phase;
	}

	/// Read by the game; everything here is set by the host through UnityHost.InputFeed.
	public static class Input
	{
		internal static Vector3 s_mousePosition;
		internal static readonly bool[] s_mouseHeld = new bool[3];
		internal static readonly bool[] s_mouseDown = new bool[3];
		internal static readonly bool[] s_mouseUp = new bool[3];
		internal static readonly List<Touch> s_touches = new List<Touch>();
		internal static Vector3 s_acceleration = new Vector3(0f, 0f, -1f);
		internal static readonly Dictionary<string, float> s_axes = new Dictionary<string, float>(StringComparer.OrdinalIgnoreCase);
		internal static readonly HashSet<KeyCode> s_keysHeld = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> s_keysDown = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> s_keysUp = new HashSet<KeyCode>();
		internal static readonly HashSet<string> s_buttonsHeld = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		internal static readonly HashSet<string> s_buttonsDown = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		internal static readonly HashSet<string> s_buttonsUp = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

		/// Pointer position in screen pixels, origin bottom-left. While OnGUI handles a queued mouse
		/// event, it is that event's position, so a press, drag and release fed in one frame still
		/// read as three places.
		public static Vector3 mousePosition
		{
			get
			{
				Event e = Event.s_current;
				if (e != null && e.m_fromQueue && e.IsMouse)
					return e.m_screenPosition;
				return s_mousePosition;
			}
		}

		public static int touchCount
		{
			get { return s_touches.Count; }
		}

		/// Device tilt in g; lying flat face up reads (0, 0, -1).
		public static Vector3 acceleration
		{
			get { return s_acceleration; }
		}

		/// The value the host set for the axis ("Horizontal", "Vertical"...), clamped to -1..1; 0 if never set.
		public static float GetAxis(string axisName)
		{
			float v;
			if (s_axes.TryGetValue(axisName, out v))
				return Mathf.Clamp(v, -1f, 1f);
			if (!KnownAxis(axisName))
				throw new ArgumentException("Input Axis " + axisName + " is not setup.");
			return 0f;
		}

		static bool KnownAxis(string name)
		{
			switch (name.ToLowerInvariant())
			{
				case "horizontal":
				case "vertical":
				case "mouse x":
				case "mouse y":
				case "mouse scrollwheel":
				case "fire1":
				case "fire2":
				case "fire3":
				case "jump":
				case "submit":
				case "cancel":
					return true;
				default:
					return false;
			}
		}

		public static bool GetButtonDown(string buttonName)
		{
			if (s_buttonsDown.Contains(buttonName)) return true;
			foreach (KeyCode k in KeysOfButton(buttonName))
				if (s_keysDown.Contains(k)) return true;
			return false;
		}

		static KeyCode[] KeysOfButton(string name)
		{
			switch (name.ToLowerInvariant())
			{
				case "jump": return new KeyCode[] { KeyCode.Space };
				case "fire1": return new KeyCode[] { KeyCode.LeftControl, KeyCode.Mouse0 };
				case "fire2": return new KeyCode[] { KeyCode.LeftAlt, KeyCode.Mouse1 };
				case "fire3": return new KeyCode[] { KeyCode.LeftShift, KeyCode.Mouse2 };
				case "submit": return new KeyCode[] { KeyCode.Return, KeyCode.KeypadEnter };
				case "cancel": return new KeyCode[] { KeyCode.Escape };
				default:
					if (!KnownAxis(name))
						throw new ArgumentException("Input Button " + name + " is not setup.");
					return new KeyCode[0];
			}
		}

		public static bool GetKeyDown(KeyCode key) { return s_keysDown.Contains(key); }
		public static bool GetKeyUp(string name) { return s_keysUp.Contains(KeyCodeNames.Parse(name)); }

		internal static void Reset()
		{
			s_mousePosition = Vector3.zero;
			for (int i = 0; i < 3; i++)
			{
				s_mouseHeld[i] = false;
				s_mouseDown[i] = false;
				s_mouseUp[i] = false;
			}
			s_touches.Clear();
			s_acceleration = new Vector3(0f, 0f, -1f);
			s_axes.Clear();
			s_keysHeld.Clear();
			s_keysDown.Clear();
			s_keysUp.Clear();
			s_buttonsHeld.Clear();
			s_buttonsDown.Clear();
			s_buttonsUp.Clear();
		}
	}
}
