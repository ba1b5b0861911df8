// Stand-in for the Unity engine (not Unity itself): colliders (box, sphere, mesh as a box) with world shapes for queries and overlaps.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.m_parent)
				{
					Rigidbody rb = t.m_gameObject.GetComponent<Rigidbody>();
					if (rb != null)
						return rb;
				}
				return null;
			}
		}

		public Bounds bounds
		{
			get
			{
				Vector3 c;
				float r;
				if (IsSphere(out c, out r))
					return new Bounds(c, new Vector3(r * 2f, r * 2f, r * 2f));
				Vector3 center, size;
				LocalBox(out center, out size);
				Bounds b = new Bounds(transform.TransformPoint(center), new Vector3(0f, 0f, 0f));
				for (int i = 0; i < 8; i++)
				{
					Vector3 corner = new Vector3(
						center.x + ((i & 1) == 0 ? -0.5f : 0.5f) * size.x,
						center.y + ((i & 2) == 0 ? -0.5f : 0.5f) * size.y,
						center.z + ((i & 4) == 0 ? -0.5f : 0.5f) * size.z);
					b.Encapsulate(transform.TransformPoint(corner));
				}
				return b;
			}
		}

		// The shape: a sphere in world space, or a box in the object's local space.
		internal bool IsSphere(out Vector3 worldCenter, out float worldRadius)
		{
			SphereCollider s = this as SphereCollider;
			if (s == null)
			{
				worldCenter = new Vector3(0f, 0f, 0f);
				worldRadius = 0f;
				return false;
			}
			worldCenter = transform.TransformPoint(s.center);
			Vector3 ls = transform.lossyScale;
			float m = System.Math.Max(System.Math.Abs(ls.x), System.Math.Max(System.Math.Abs(ls.y), System.Math.Abs(ls.z)));
			worldRadius = s.radius * m;
			return true;
		}

		internal virtual void LocalBox(out Vector3 center, out Vector3 size)
		{
			center = new Vector3(0f, 0f, 0f);
			size = new Vector3(1f, 1f, 1f);
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = new Vector3(0f, 0f, 0f);
		public Vector3 size = new Vector3(1f, 1f, 1f);

		internal override void LocalBox(out Vector3 c, out Vector3 s)
		{
			c = center;
			s = size;
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center = new Vector3(0f, 0f, 0f);
		public float radius = 0.5f;
	}

	// A mesh collider is taken as the unit box of its object (scaled by the transform).
	public class MeshCollider : Collider
	{
	}
}
