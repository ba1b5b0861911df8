// Stand-in for the Unity engine (not Unity itself): Event and EventType, the input and drawing events OnGUI handles.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum EventType
	{
		MouseDown = 0,
		MouseUp = 1,
		MouseMove = 2,
		MouseDrag = 3,
		KeyDown = 4,
		KeyUp = 5,
		ScrollWheel = 6,
		Repaint = 7,
		Layout = 8,
		Ignore = 11,
		Used = 12
	}

	public class Event
	{
		internal static Event s_current;
		internal static readonly List<Event> s_queue = new List<Event>();

		public EventType type;
		/// Pointer position in GUI coordinates: pixels, origin top-left, y down.
		public Vector2 mousePosition;
		public Vector2 delta;
		public int button;
		public KeyCode keyCode;
		public char character;
		public int clickCount;

		internal Vector3 m_screenPosition;
		internal bool m_fromQueue;
		internal bool m_mouse;

		public Event()
		{
		}

		/// The event OnGUI is handling now; set by the frame loop.
		public static Event current
		{
			get { return s_current; }
			set { s_current = value; }
		}

		public bool isKey
		{
			get { return type == EventType.KeyDown || type == EventType.KeyUp; }
		}

		internal bool IsMouse
		{
			get { return m_mouse; }
		}

		/// Marks the event as handled: later controls and scripts see EventType.Used.
		public void Use()
		{
			if (type == EventType.Repaint || type == EventType.Layout)
				return;
			type = EventType.Used;
		}

		/// The input events fed since the last call, in order; the frame loop calls this once a
		/// frame and runs OnGUI for each of them before its Repaint pass.
		public static List<Event> TakeQueued()
		{
			List<Event> taken = new List<Event>(s_queue);
			s_queue.Clear();
			return taken;
		}

		/// A Repaint or Layout event at the pointer's current place, for the frame loop's drawing passes.
		public static Event ForPass(EventType passType)
		{
			Event e = new Event();
			e.type = passType;
			e.m_screenPosition = Input.s_mousePosition;
			e.mousePosition = new Vector2(Input.s_mousePosition.x, Screen.height - Input.s_mousePosition.y);
			return e;
		}

		internal static void Enqueue(Event e)
		{
			e.m_fromQueue = true;
			s_queue.Add(e);
		}

		public override string ToString()
		{
			if (isKey)
				return "Event:" + type + " Character:" + (int)character + " Modifiers:None KeyCode:" + keyCode;
			return "Event:" + type + " " + mousePosition;
		}
	}
}
