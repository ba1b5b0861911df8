// Stand-in for the Unity engine (not Unity itself): GUI (immediate-mode controls) and GUIUtility; drawing is recorded, not rendered.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public static class GUI
	{
		static GUISkin s_defaultSkin;
		static GUISkin s_skin;
		static Color s_color = Color.white;
		static int s_depth;
		static bool s_enabled = true;
		static Matrix4x4 s_matrix = Matrix4x4.identity;
		static Event s_seenEvent;

		/// What the last Repaint pass drew, one line a control, in call order, rects in screen
		/// pixels (origin top-left): "Button [x,y,w,h] text", "Label [..] text",
		/// "Texture [..] name", "Box [..] text", "TextArea [..] text". A control with no text
		/// names its image or its style's background in brackets: "Button [..] (Offline_off)".
		public static readonly List<string> LastDrawn = new List<string>();

		/// Called by the frame loop when a Repaint pass starts: forgets the last drawing.
		public static void BeginRepaint()
		{
			LastDrawn.Clear();
			BeginOnGUI();
		}

		/// Puts the per-call state back to its defaults (skin, colours, matrix, enabled, groups);
		/// the frame loop may call it before each script's OnGUI, as the engine does. It also
		/// happens by itself whenever Event.current changes.
		public static void BeginOnGUI()
		{
			s_skin = null;
			s_color = Color.white;
			s_enabled = true;
			s_matrix = Matrix4x4.identity;
			s_containers.Clear();
			s_seenEvent = Event.s_current;
		}

		static void Sync()
		{
			if (!ReferenceEquals(s_seenEvent, Event.s_current))
				BeginOnGUI();
		}

		public static GUISkin skin
		{
			get
			{
				Sync();
				if (Object.Alive(s_skin))
					return s_skin;
				if (s_defaultSkin == null)
				{
					s_defaultSkin = new GUISkin();
					s_defaultSkin.name = "GameSkin";
				}
				return s_defaultSkin;
			}
			set
			{
				Sync();
				s_skin = value;
			}
		}

		public static Color color { get { Sync(); return s_color; } set { Sync(); s_color = value; } }
		public static int depth { get { return s_depth; } set { s_depth = value; } }
		public static Matrix4x4 matrix { get { Sync(); return s_matrix; } set { Sync(); s_matrix = value; } }
		public static bool changed;

		// Groups and scroll views: each shifts the origin of the rects inside it and clips them.

		struct Container
		{
			public Vector2 origin;
			public Rect clip;
			public bool scroll;
		}

		static readonly List<Container> s_containers = new List<Container>();

		static Vector2 Origin
		{
			get { return s_containers.Count == 0 ? Vector2.zero : s_containers[s_containers.Count - 1].origin; }
		}

		static Rect Clip
		{
			get { return s_containers.Count == 0 ? new Rect(-1e7f, -1e7f, 2e7f, 2e7f) : s_containers[s_containers.Count - 1].clip; }
		}

		static Rect Intersect(Rect a, Rect b)
		{
			float x0 = Math.Max(a.xMin, b.xMin), y0 = Math.Max(a.yMin, b.yMin);
			float x1 = Math.Min(a.xMax, b.xMax), y1 = Math.Min(a.yMax, b.yMax);
			return Rect.MinMaxRect(x0, y0, Math.Max(x0, x1), Math.Max(y0, y1));
		}

		/// The rect in the unscaled GUI space of the whole screen (groups applied, matrix not).
		static Rect Absolute(Rect r)
		{
			Vector2 o = Origin;
			return new Rect(r.x + o.x, r.y + o.y, r.width, r.height);
		}

		/// The rect on the screen: groups and GUI.matrix applied (bounding box of its corners).
		static Rect OnScreen(Rect r)
		{
			Rect a = Absolute(r);
			Vector3 p0 = s_matrix.MultiplyPoint3x4(new Vector3(a.xMin, a.yMin, 0f));
			Vector3 p1 = s_matrix.MultiplyPoint3x4(new Vector3(a.xMax, a.yMin, 0f));
			Vector3 p2 = s_matrix.MultiplyPoint3x4(new Vector3(a.xMin, a.yMax, 0f));
			Vector3 p3 = s_matrix.MultiplyPoint3x4(new Vector3(a.xMax, a.yMax, 0f));
			float x0 = Math.Min(Math.Min(p0.x, p1.x), Math.Min(p2.x, p3.x));
			float x1 = Math.Max(Math.Max(p0.x, p1.x), Math.Max(p2.x, p3.x));
			float y0 = Math.Min(Math.Min(p0.y, p1.y), Math.Min(p2.y, p3.y));
			float y1 = Math.Max(Math.Max(p0.y, p1.y), Math.Max(p2.y, p3.y));
			return Rect.MinMaxRect(x0, y0, x1, y1);
		}

		/// Is the current event's pointer inside the rect (and inside the groups around it)?
		static bool Hit(Rect r)
		{
			Event e = Event.s_current;
			if (e == null)
				return false;
			Vector3 local = s_matrix.inverse.MultiplyPoint3x4(new Vector3(e.mousePosition.x, e.mousePosition.y, 0f));
			Vector2 p = new Vector2(local.x, local.y);
			return Clip.Contains(p) && Absolute(r).Contains(p);
		}

		static bool Shown(Rect r)
		{
			if (s_color.a <= 0f)
				return false;
			Rect a = Absolute(r);
			return Clip.Overlaps(a) || a.width == 0f || a.height == 0f;
		}

		static void Record(string kind, Rect position, string text)
		{
			Rect s = OnScreen(position);
			LastDrawn.Add(string.Format(CultureInfo.InvariantCulture, "{0} [{1},{2},{3},{4}] {5}", kind,
				Mathf.RoundToInt(s.x), Mathf.RoundToInt(s.y), Mathf.RoundToInt(s.width), Mathf.RoundToInt(s.height), text));
		}

		static string Describe(GUIContent content, GUIStyle style)
		{
			if (content != null && !string.IsNullOrEmpty(content.text))
				return content.text;
			if (content != null && content.image != null)
				return "(" + content.image.name + ")";
			if (style != null && style.normal != null && style.normal.background != null)
				return "(" + style.normal.background.name + ")";
			return "";
		}

		static bool IsRepaint
		{
			get { return Event.s_current != null && Event.s_current.type == EventType.Repaint; }
		}

		static bool DoButton(Rect position, GUIContent content, GUIStyle style)
		{
			Sync();
			Event e = Event.s_current;
			if (e == null)
				return false;
			if (e.type == EventType.Repaint)
			{
				if (Shown(position))
					Record("Button", position, Describe(content, style ?? skin.button));
				return false;
			}
			if (e.type == EventType.MouseUp && e.button == 0 && s_enabled && Hit(position))
			{
				e.Use();
				changed = true;
				return true;
			}
			return false;
		}

		static void DoLabel(string kind, Rect position, GUIContent content, GUIStyle style)
		{
			Sync();
			if (IsRepaint && Shown(position))
				Record(kind, position, Describe(content, style));
		}

		// Button: true when a mouse-up lands inside it.

		public static bool Button(Rect position, string text) { return DoButton(position, new GUIContent(text), null); }
		public static bool Button(Rect position, string text, GUIStyle style) { return DoButton(position, new GUIContent(text), style); }

		public static void Label(Rect position, string text, GUIStyle style) { DoLabel("Label", position, new GUIContent(text), style); }

		// Text fields show their text; typing into them is not fed, so they return it unchanged.

		public static string TextArea(Rect position, string text, GUIStyle style) { DoLabel("TextArea", position, new GUIContent(text), style); return text; }

		public static void DrawTexture(Rect position, Texture image) { DrawTexture(position, image, ScaleMode.StretchToFill, true, 0f); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { DrawTexture(position, image, scaleMode, true, 0f); }

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect)
		{
			Sync();
			if (!IsRepaint)
				return;
			if (image == null)
			{
				Debug.LogError("Texture is null");
				return;
			}
			if (Shown(position))
				Record("Texture", position, image.name);
		}

		// Groups and scroll views.

		public static void EndGroup()
		{
			Sync();
			if (s_containers.Count > 0)
				s_containers.RemoveAt(s_containers.Count - 1);
		}

		/// Content drawn until EndScrollView is placed at position minus the scroll offset and
		/// clipped to position. Mouse-wheel events inside scroll it; the offset stays within the view.
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			return BeginScrollView(position, scrollPosition, viewRect, false, false);
		}

		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical)
		{
			Sync();
			Event e = Event.s_current;
			if (e != null && e.type == EventType.ScrollWheel && Hit(position))
			{
				scrollPosition += e.delta * 20f;
				e.Use();
			}
			float maxX = Math.Max(0f, viewRect.width - position.width);
			float maxY = Math.Max(0f, viewRect.height - position.height);
			scrollPosition.x = Mathf.Clamp(scrollPosition.x, 0f, maxX);
			scrollPosition.y = Mathf.Clamp(scrollPosition.y, 0f, maxY);
			Rect a = Absolute(position);
			Container c = new Container();
			c.origin = new Vector2(a.x - scrollPosition.x - viewRect.x, a.y - scrollPosition.y - viewRect.y);
			c.clip = Intersect(Clip, a);
			c.scroll = true;
			s_containers.Add(c);
			return scrollPosition;
		}

		public static void EndScrollView()
		{
			EndGroup();
		}
	}

	public static class GUIUtility
	{
		/// Scales what follows around a point of the screen (changes GUI.matrix).
		public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint)
		{
			Vector3 pivot = new Vector3(pivotPoint.x, pivotPoint.y, 0f);
			GUI.matrix = Matrix4x4.TRS(pivot, Quaternion.identity, new Vector3(scale.x, scale.y, 1f))
				* Matrix4x4.TRS(-pivot, Quaternion.identity, Vector3.one) * GUI.matrix;
		}
	}
}
