// Stand-in for the Unity engine (not Unity itself): Collision and ContactPoint, what OnCollisionEnter/Stay/Exit receive.
namespace UnityEngine
{
	public struct ContactPoint
	{
		internal Vector3 m_point;
		internal Collider m_otherCollider;

		public Vector3 point { get { return m_point; } }
		public Collider otherCollider { get { return m_otherCollider; } }
	}

	public class Collision
	{
		internal Collider m_collider;
		internal ContactPoint[] m_contacts;

		public Collider collider { get { return m_collider; } }
		/// <summary>
		/// Gives the collider's object even when a rigidbody is attached, unlike Unity, which gives
		/// the rigidbody's.
		/// </summary>
		public GameObject gameObject { get { return m_collider == null ? null : m_collider.gameObject; } }
		public Transform transform { get { return m_collider == null ? null : m_collider.transform; } }
		public ContactPoint[] contacts { get { return m_contacts; } }
	}
}
