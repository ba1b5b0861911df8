// Stand-in for the Unity engine (not Unity itself): InputFeed, the host's side of Input and Event (what the player does).
using System.Collections.Generic;
using UnityEngine;

namespace UnityHost
{
	/// Positions are screen pixels with the origin at the bottom left, like Input.mousePosition.
	/// Everything fed lasts until EndFrame(), which the frame loop calls after each frame.
	public static class InputFeed
	{
		// Mouse (button 0 unless given); each also queues the matching OnGUI event.

		public static void MouseDown(float x, float y)
		{
			MouseDown(x, y, 0);
		}

		public static void MouseDown(float x, float y, int button)
		{
			Vector3 p, delta;
			MovePointer(x, y, out p, out delta);
			if (button >= 0 && button < 3)
			{
				Input.s_mouseHeld[button] = true;
				Input.s_mouseDown[button] = true;
			}
			QueueMouse(EventType.MouseDown, p, delta, button);
		}

		/// Moves the pointer: a MouseDrag event while a button is held, else MouseMove.
		public static void MouseMove(float x, float y)
		{
			Vector3 p, delta;
			MovePointer(x, y, out p, out delta);
			int held = -1;
			for (int i = 0; i < 3; i++)
			{
				if (Input.s_mouseHeld[i])
				{
					held = i;
					break;
				}
			}
			QueueMouse(held >= 0 ? EventType.MouseDrag : EventType.MouseMove, p, delta, held >= 0 ? held : 0);
		}

		public static void MouseUp(float x, float y)
		{
			MouseUp(x, y, 0);
		}

		public static void MouseUp(float x, float y, int button)
		{
			Vector3 p, delta;
			MovePointer(x, y, out p, out delta);
			if (button >= 0 && button < 3)
			{
				Input.s_mouseHeld[button] = false;
				Input.s_mouseUp[button] = true;
			}
			QueueMouse(EventType.MouseUp, p, delta, button);
		}

		/// Puts the pointer at x, y; delta is how far it moved.
		static void MovePointer(float x, float y, out Vector3 p, out Vector3 delta)
		{
			p = new Vector3(x, y, 0f);
			delta = p - Input.s_mousePosition;
			Input.s_mousePosition = p;
		}

		/// A click: press and release at one place (both events in this frame).
		public static void Click(float x, float y)
		{
			MouseDown(x, y, 0);
			MouseUp(x, y, 0);
		}

		// Fingers. Finger 0 also acts as the mouse, as on the phone: Began presses, Moved drags,
		// Ended/Canceled releases.

		public static void Touch(int fingerId, float x, float y, TouchPhase phase)
		{
			Vector2 p = new Vector2(x, y);
			int index = -1;
			for (int i = 0; i < Input.s_touches.Count; i++)
			{
				if (Input.s_touches[i].fingerId == fingerId)
				{
					index = i;
					break;
				}
			}
			UnityEngine.Touch t = index >= 0 ? Input.s_touches[index] : new UnityEngine.Touch();
			t.fingerId = fingerId;
			t.deltaPosition = index >= 0 && phase != TouchPhase.Began ? p - t.position : Vector2.zero;
			t.position = p;
			t.phase = phase;
			t.deltaTime = Time.deltaTime;
			if (phase == TouchPhase.Began)
				t.tapCount = 1;
			if (index >= 0)
				Input.s_touches[index] = t;
			else
				Input.s_touches.Add(t);
			if (fingerId != 0)
				return;
			switch (phase)
			{
				case TouchPhase.Began:
					MouseDown(x, y, 0);
					break;
				case TouchPhase.Moved:
					MouseMove(x, y);
					break;
				case TouchPhase.Ended:
				case TouchPhase.Canceled:
					MouseUp(x, y, 0);
					break;
			}
		}

		/// A tap of finger 0: Began and Ended in this frame (touchCount is 1 for this frame).
		public static void Tap(float x, float y)
		{
			Touch(0, x, y, TouchPhase.Began);
			Touch(0, x, y, TouchPhase.Ended);
		}

		// Keys; each also queues a KeyDown/KeyUp event.

		/// A key press and release in this frame: GetKeyDown and GetKeyUp are both true for it.
		public static void Key(KeyCode key)
		{
			KeyDown(key);
			KeyUp(key);
		}

		public static void KeyDown(KeyCode key)
		{
			Input.s_keysHeld.Add(key);
			Input.s_keysDown.Add(key);
			QueueKey(EventType.KeyDown, key);
		}

		public static void KeyUp(KeyCode key)
		{
			Input.s_keysHeld.Remove(key);
			Input.s_keysUp.Add(key);
			QueueKey(EventType.KeyUp, key);
		}

		// Device and axes; these stay until changed.

		/// Accelerometer reading in g (flat, face up: 0, 0, -1; tilting right makes x positive).
		public static void Tilt(Vector3 acceleration)
		{
			Input.s_acceleration = acceleration;
		}

		/// Ends the frame's one-frame input: Down/Up flags cleared, ended touches removed,
		/// the rest become Stationary.
		public static void EndFrame()
		{
			for (int i = 0; i < 3; i++)
			{
				Input.s_mouseDown[i] = false;
				Input.s_mouseUp[i] = false;
			}
			Input.s_keysDown.Clear();
			Input.s_keysUp.Clear();
			Input.s_buttonsDown.Clear();
			Input.s_buttonsUp.Clear();
			for (int i = Input.s_touches.Count - 1; i >= 0; i--)
			{
				UnityEngine.Touch t = Input.s_touches[i];
				if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
				{
					Input.s_touches.RemoveAt(i);
					continue;
				}
				t.phase = TouchPhase.Stationary;
				t.deltaPosition = Vector2.zero;
				Input.s_touches[i] = t;
			}
		}

		static void QueueMouse(EventType type, Vector3 screen, Vector3 delta, int button)
		{
			Event e = new Event();
			e.type = type;
			e.button = button;
			e.m_mouse = true;
			e.m_screenPosition = screen;
			e.mousePosition = new Vector2(screen.x, Screen.height - screen.y);
			e.delta = new Vector2(delta.x, -delta.y);
			e.clickCount = type == EventType.MouseDown || type == EventType.MouseUp ? 1 : 0;
			Event.Enqueue(e);
		}

		static void QueueKey(EventType type, KeyCode key)
		{
			Event e = new Event();
			e.type = type;
			e.keyCode = key;
			if (key >= KeyCode.A && key <= KeyCode.Z || key >= KeyCode.Alpha0 && key <= KeyCode.Alpha9 || key == KeyCode.Space)
				e.character = (char)(int)key;
			Event.Enqueue(e);
		}
	}
}
