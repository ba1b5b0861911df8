// Stand-in for the Unity engine (not Unity itself): Camera, perspective/orthographic projection between world, viewport and screen.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// Views along its transform's forward (z), up its y; no scale. Viewport (0,0) is the bottom
	/// left of its rect and (1,1) the top right; screen points are pixels from the bottom left;
	/// z of a viewport or screen point is the distance in front of the camera along its forward.
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float depth;
		/// Normalized viewport rect on the screen.
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		float m_aspect = -1f;

		/// The first enabled camera on an active object tagged "MainCamera".
		public static Camera main
		{
			get { return FindMain(); }
		}

		public static Camera mainCamera
		{
			get { return FindMain(); }
		}

		public static Camera[] allCameras
		{
			get
			{
				List<Camera> list = new List<Camera>();
				foreach (Object o in Object.FindObjectsOfType(typeof(Camera)))
				{
					Camera c = (Camera)o;
					if (c.enabled)
						list.Add(c);
				}
				list.Sort((a, b) => a.depth.CompareTo(b.depth));
				return list.ToArray();
			}
		}

		static Camera s_cachedMain;

		static bool IsMain(Camera c)
		{
			return Alive(c) && c.m_enabled && c.gameObject.activeInHierarchy && c.gameObject.CompareTag("MainCamera");
		}

		static Camera FindMain()
		{
			if (IsMain(s_cachedMain))
				return s_cachedMain;
			s_cachedMain = null;
			foreach (Object o in Object.FindObjectsOfType(typeof(Camera)))
			{
				Camera c = (Camera)o;
				if (IsMain(c))
				{
					s_cachedMain = c;
					break;
				}
			}
			return s_cachedMain;
		}

		/// Width over height of its pixel rect unless set.
		public float aspect
		{
			get
			{
				if (m_aspect > 0f)
					return m_aspect;
				Rect p = pixelRect;
				return p.height > 0f ? p.width / p.height : 1f;
			}
			set { m_aspect = value; }
		}

		public Rect pixelRect
		{
			get
			{
				float w = Screen.width, h = Screen.height;
				return new Rect(rect.x * w, rect.y * h, rect.width * w, rect.height * h);
			}
			set
			{
				float w = Screen.width, h = Screen.height;
				rect = new Rect(value.x / w, value.y / h, value.width / w, value.height / h);
			}
		}

		Vector3 Position { get { return transform.position; } }
		Quaternion Rotation { get { return transform.rotation; } }

		float TanHalf
		{
			get { return (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }
		}

		/// Point in camera space (x right, y up, z forward).
		Vector3 ToCamera(Vector3 world)
		{
			return Quaternion.Inverse(Rotation) * (world - Position);
		}

		Vector3 FromCamera(Vector3 local)
		{
			return Position + Rotation * local;
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 c = ToCamera(position);
			float halfH, halfW;
			if (orthographic)
			{
				halfH = orthographicSize;
			}
			else
			{
				float z = Math.Abs(c.z) < 1e-7f ? 1e-7f : c.z;
				halfH = z * TanHalf;
			}
			halfW = halfH * aspect;
			return new Vector3(0.5f + 0.5f * c.x / halfW, 0.5f + 0.5f * c.y / halfH, c.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float halfH = orthographic ? orthographicSize : position.z * TanHalf;
			float halfW = halfH * aspect;
			Vector3 c = new Vector3((position.x * 2f - 1f) * halfW, (position.y * 2f - 1f) * halfH, position.z);
			return FromCamera(c);
		}

		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			Rect p = pixelRect;
			return new Vector3((position.x - p.x) / p.width, (position.y - p.y) / p.height, position.z);
		}

		public Vector3 ViewportToScreenPoint(Vector3 position)
		{
			Rect p = pixelRect;
			return new Vector3(p.x + position.x * p.width, p.y + position.y * p.height, position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			return ViewportToScreenPoint(WorldToViewportPoint(position));
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return ViewportToWorldPoint(ScreenToViewportPoint(position));
		}

		/// The ray from the near plane through the viewport point (perspective: away from the
		/// camera's position; orthographic: along forward).
		public Ray ViewportPointToRay(Vector3 position)
		{
			Vector3 origin = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			Vector3 dir = orthographic ? Rotation * Vector3.forward : origin - Position;
			return new Ray(origin, dir);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return ViewportPointToRay(ScreenToViewportPoint(position));
		}

		/// Is the point inside what the camera sees (between near and far, inside its rect)?
		internal bool Sees(Vector3 world)
		{
			Vector3 v = WorldToViewportPoint(world);
			return v.z >= nearClipPlane && v.z <= farClipPlane && v.x >= 0f && v.x <= 1f && v.y >= 0f && v.y <= 1f;
		}

		/// Does any of the box lie in view (corners, centre, or the view's centre line through it)?
		internal bool Sees(Bounds b)
		{
			if (Sees(b.center))
				return true;
			Vector3 lo = b.min, hi = b.max;
			for (int i = 0; i < 8; i++)
			{
				Vector3 p = new Vector3((i & 1) == 0 ? lo.x : hi.x, (i & 2) == 0 ? lo.y : hi.y, (i & 4) == 0 ? lo.z : hi.z);
				if (Sees(p))
					return true;
			}
			float d;
			Ray r = ViewportPointToRay(new Vector3(0.5f, 0.5f, 0f));
			return b.IntersectRay(r.origin, r.direction, out d) && d <= farClipPlane;
		}
	}
}
