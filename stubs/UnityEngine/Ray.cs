// Stand-in for the Unity engine (not Unity itself): Ray and RaycastHit.
namespace UnityEngine
{
	public struct Ray
	{
		Vector3 m_origin;
		Vector3 m_direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			m_origin = origin;
			m_direction = direction.normalized;
		}

		public Vector3 origin
		{
			get { return m_origin; }
			set { m_origin = value; }
		}

		public Vector3 direction
		{
			get { return m_direction; }
			set { m_direction = value.normalized; }
		}

		public override string ToString()
		{
			return "Origin: " + m_origin + ", Dir: " + m_direction;
		}
	}

	public struct RaycastHit
	{
		/// <summary>
		/// point, normal and distance are internal here, unlike Unity, where they are public.
		/// </summary>
		internal Vector3 m_point;
		internal Vector3 m_normal;
		internal float m_distance;
		internal Collider m_collider;

		public Collider collider { get { return m_collider; } }
		public Transform transform { get { return m_collider == null ? null : m_collider.transform; } }
	}
}
