// Stand-in for the Unity engine (not Unity itself): Rect, a 2D rectangle (x, y is its minimum corner).
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Rect
	{
		float m_x;
		float m_y;
		float m_width;
		float m_height;

		public Rect(float x, float y, float width, float height)
		{
			m_x = x;
			m_y = y;
			m_width = width;
			m_height = height;
		}

		public static Rect MinMaxRect(float xmin, float ymin, float xmax, float ymax)
		{
			return new Rect(xmin, ymin, xmax - xmin, ymax - ymin);
		}

		public float x { get { return m_x; } set { m_x = value; } }
		public float y { get { return m_y; } set { m_y = value; } }
		public float width { get { return m_width; } set { m_width = value; } }
		public float height { get { return m_height; } set { m_height = value; } }

		/// <summary>
		/// With a negative width, xMin and xMax give the smaller and larger edge. Unity returns x
		/// and x + width as stored, so Contains and Overlaps differ from Unity for such rects.
		/// </summary>
		public float xMin
		{
			get { return Math.Min(m_x, m_x + m_width); }
			set { float old = xMax; m_x = value; m_width = old - m_x; }
		}

		public float yMin
		{
			get { return Math.Min(m_y, m_y + m_height); }
			set { float old = yMax; m_y = value; m_height = old - m_y; }
		}

		public float xMax
		{
			get { return Math.Max(m_x, m_x + m_width); }
			set { m_width = value - m_x; }
		}

		public float yMax
		{
			get { return Math.Max(m_y, m_y + m_height); }
			set { m_height = value - m_y; }
		}

		/// True when the point is inside: minimum edges included, maximum edges excluded.
		public bool Contains(Vector2 point)
		{
			return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
		}

		public bool Contains(Vector3 point)
		{
			return Contains(new Vector2(point.x, point.y));
		}

		public bool Overlaps(Rect other)
		{
			return other.xMax > xMin && other.xMin < xMax && other.yMax > yMin && other.yMin < yMax;
		}

		public static bool operator ==(Rect a, Rect b)
		{
			return a.m_x == b.m_x && a.m_y == b.m_y && a.m_width == b.m_width && a.m_height == b.m_height;
		}

		public static bool operator !=(Rect a, Rect b) { return !(a == b); }
		public override bool Equals(object other) { return other is Rect && this == (Rect)other; }
		public override int GetHashCode() { return m_x.GetHashCode() ^ (m_width.GetHashCode() << 2) ^ (m_y.GetHashCode() >> 2) ^ (m_height.GetHashCode() >> 1); }
		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", m_x, m_y, m_width, m_height);
		}
	}
}
