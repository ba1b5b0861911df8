// Stand-in for the Unity engine (not Unity itself): Physics queries (ray, sphere and line casts, overlaps) and the trigger/collision messages of each fixed step.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics
	{
		// Raycast

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			return Cast(ray.origin, ray.direction, distance, 0f, layerMask, out hitInfo);
		}

		// SphereCast

		public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float distance, int layerMask)
		{
			return Cast(ray.origin, ray.direction, distance, radius, layerMask, out hitInfo);
		}

		// Linecast

		public static bool Linecast(Vector3 start, Vector3 end, int layerMask)
		{
			RaycastHit hit;
			return Linecast(start, end, out hit, layerMask);
		}

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
		{
			Vector3 d = end - start;
			return Cast(start, d, d.magnitude, 0f, layerMask, out hitInfo);
		}

		// Overlaps

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			List<Collider> found = new List<Collider>();
			foreach (Collider c in ActiveColliders())
				if ((layerMask & (1 << c.m_gameObject.layer)) != 0 && SphereOverlaps(c, position, radius))
					found.Add(c);
			return found.ToArray();
		}

		// Shapes

		internal static List<Collider> ActiveColliders()
		{
			List<Collider> list = new List<Collider>();
			foreach (GameObject go in Runtime.SceneObjects())
			{
				if (!go.activeInHierarchy)
					continue;
				foreach (Component c in go.m_components)
					if (c is Collider col && col.enabled && !col.m_destroyed)
						list.Add(col);
			}
			return list;
		}

		static bool Cast(Vector3 origin, Vector3 direction, float distance, float radius, int layerMask, out RaycastHit hitInfo)
		{
			hitInfo = default(RaycastHit);
			bool found = false;
			float best = float.PositiveInfinity;
			Vector3 dir = direction.normalized;
			if (dir.sqrMagnitude < 0.5f)
				return false;
			foreach (Collider c in ActiveColliders())
			{
				if ((layerMask & (1 << c.m_gameObject.layer)) == 0)
					continue;
				RaycastHit h;
				if (RaycastOne(c, origin, dir, distance, radius, out h) && h.m_distance < best)
				{
					best = h.m_distance;
					hitInfo = h;
					found = true;
				}
			}
			return found;
		}

		// A ray (unit direction), or a sphere of the given radius swept along it, against one collider. Shapes the ray starts inside are not hit.
		internal static bool RaycastOne(Collider c, Vector3 origin, Vector3 dir, float maxDistance, float radius, out RaycastHit hit)
		{
			hit = default(RaycastHit);
			dir = dir.normalized;
			Vector3 center;
			float r;
			if (c.IsSphere(out center, out r))
			{
				float R = r + radius;
				Vector3 oc = origin - center;
				float b = Vector3.Dot(oc, dir);
				float cc = Vector3.Dot(oc, oc) - R * R;
				if (cc <= 0f)
					return false;
				float disc = b * b - cc;
				if (disc < 0f)
					return false;
				float t = -b - (float)Math.Sqrt(disc);
				if (t < 0f || t > maxDistance)
					return false;
				Vector3 normal = (origin + dir * t - center).normalized;
				hit.m_distance = t;
				hit.m_normal = normal;
				hit.m_point = origin + dir * t - normal * radius;
				hit.m_collider = c;
				return true;
			}
			Vector3 bc, bs;
			c.LocalBox(out bc, out bs);
			Transform tr = c.transform;
			Vector3 ls = tr.lossyScale;
			Vector3 lo = tr.InverseTransformPoint(origin);
			Vector3 ld = tr.InverseTransformPoint(origin + dir) - lo;
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			int axis = -1;
			float sign = 1f;
			for (int i = 0; i < 3; i++)
			{
				float s = Math.Abs(ls[i]);
				// For a sphere cast the box is grown by the radius along each axis, so its edges
				// and corners stay square. Unity sweeps a true sphere, which meets those rounded
				// regions later or misses them near the corners.
				float half = Math.Abs(bs[i]) * 0.5f + (s > 1e-6f ? radius / s : 0f);
				float lo_i = bc[i] - half, hi_i = bc[i] + half;
				if (Math.Abs(ld[i]) < 1e-9f)
				{
					if (lo[i] < lo_i || lo[i] > hi_i)
						return false;
					continue;
				}
				float t1 = (lo_i - lo[i]) / ld[i];
				float t2 = (hi_i - lo[i]) / ld[i];
				float enterSign = -1f;
				if (t1 > t2)
				{
					float tmp = t1; t1 = t2; t2 = tmp;
					enterSign = 1f;
				}
				if (t1 > tmin)
				{
					tmin = t1;
					axis = i;
					sign = enterSign;
				}
				if (t2 < tmax)
					tmax = t2;
				if (tmin > tmax)
					return false;
			}
			if (axis < 0 || tmin < 0f || tmin > maxDistance)
				return false;
			Vector3 localNormal = new Vector3(0f, 0f, 0f);
			localNormal[axis] = sign;
			Vector3 worldNormal = tr.TransformDirection(localNormal).normalized;
			hit.m_distance = tmin;
			hit.m_normal = worldNormal;
			hit.m_point = origin + dir * tmin - worldNormal * radius;
			hit.m_collider = c;
			return true;
		}

		internal static bool SphereOverlaps(Collider c, Vector3 position, float radius)
		{
			Vector3 center;
			float r;
			if (c.IsSphere(out center, out r))
				return (position - center).sqrMagnitude <= (r + radius) * (r + radius);
			Vector3 closest = ClosestPointOnBox(c, position);
			return (closest - position).sqrMagnitude <= radius * radius;
		}

		static Vector3 ClosestPointOnBox(Collider c, Vector3 point)
		{
			Vector3 bc, bs;
			c.LocalBox(out bc, out bs);
			Transform tr = c.transform;
			Vector3 local = tr.InverseTransformPoint(point);
			for (int i = 0; i < 3; i++)
			{
				float half = Math.Abs(bs[i]) * 0.5f;
				local[i] = Mathf.Clamp(local[i], bc[i] - half, bc[i] + half);
			}
			return tr.TransformPoint(local);
		}

		internal static Vector3 ClosestPoint(Collider c, Vector3 point)
		{
			Vector3 center;
			float r;
			if (c.IsSphere(out center, out r))
			{
				Vector3 d = point - center;
				return d.magnitude <= r ? point : center + d.normalized * r;
			}
			return ClosestPointOnBox(c, point);
		}

		static void WorldBox(Collider c, out Vector3 center, out Vector3[] axes, out Vector3 half)
		{
			Vector3 bc, bs;
			c.LocalBox(out bc, out bs);
			Transform tr = c.transform;
			Vector3 ls = tr.lossyScale;
			center = tr.TransformPoint(bc);
			axes = new Vector3[] { tr.TransformDirection(Vector3.right), tr.TransformDirection(Vector3.up), tr.TransformDirection(Vector3.forward) };
			half = new Vector3(Math.Abs(bs.x * ls.x) * 0.5f, Math.Abs(bs.y * ls.y) * 0.5f, Math.Abs(bs.z * ls.z) * 0.5f);
		}

		internal static bool Overlap(Collider a, Collider b)
		{
			Vector3 ca, cb;
			float ra, rb;
			bool sa = a.IsSphere(out ca, out ra);
			bool sb = b.IsSphere(out cb, out rb);
			if (sa)
				return SphereOverlaps(b, ca, ra);
			if (sb)
				return SphereOverlaps(a, cb, rb);
			Vector3 pa, pb, ha, hb;
			Vector3[] A, B;
			WorldBox(a, out pa, out A, out ha);
			WorldBox(b, out pb, out B, out hb);
			Vector3 t = pb - pa;
			List<Vector3> tests = new List<Vector3>(15);
			tests.AddRange(A);
			tests.AddRange(B);
			for (int i = 0; i < 3; i++)
				for (int j = 0; j < 3; j++)
				{
					Vector3 x = Vector3.Cross(A[i], B[j]);
					if (x.sqrMagnitude > 1e-8f)
						tests.Add(x.normalized);
				}
			foreach (Vector3 L in tests)
			{
				float projA = ha.x * Math.Abs(Vector3.Dot(A[0], L)) + ha.y * Math.Abs(Vector3.Dot(A[1], L)) + ha.z * Math.Abs(Vector3.Dot(A[2], L));
				float projB = hb.x * Math.Abs(Vector3.Dot(B[0], L)) + hb.y * Math.Abs(Vector3.Dot(B[1], L)) + hb.z * Math.Abs(Vector3.Dot(B[2], L));
				if (Math.Abs(Vector3.Dot(t, L)) > projA + projB + 1e-5f)
					return false;
			}
			return true;
		}

		// The fixed step: enter/stay/exit messages for overlapping pairs where one side has a Rigidbody.

		sealed class Pair
		{
			public Collider a;
			public Collider b;
			public bool trigger;
		}

		static Dictionary<long, Pair> s_pairs = new Dictionary<long, Pair>();
		static readonly HashSet<long> s_ignored = new HashSet<long>();

		static long PairKey(Collider a, Collider b)
		{
			int x = a.m_id, y = b.m_id;
			if (x > y)
			{
				int t = x; x = y; y = t;
			}
			return ((long)x << 32) | (uint)y;
		}

		internal static void Reset()
		{
			s_pairs = new Dictionary<long, Pair>();
			s_ignored.Clear();
		}

		/// <summary>
		/// A pair only needs one side with a Rigidbody whose detectCollisions is set, and
		/// isKinematic is never checked. So two kinematic bodies, or a kinematic body and a static
		/// collider, get OnCollision messages here, which Unity does not send for those pairs.
		/// </summary>
		internal static void Step()
		{
			List<Collider> all = ActiveColliders();
			int n = all.Count;
			Rigidbody[] bodies = new Rigidbody[n];
			Bounds[] boxes = new Bounds[n];
			List<int> bodied = new List<int>();
			for (int i = 0; i < n; i++)
			{
				Rigidbody rb = all[i].attachedRigidbody;
				bodies[i] = rb != null && rb.detectCollisions ? rb : null;
				boxes[i] = all[i].bounds;
				if (bodies[i] != null)
					bodied.Add(i);
			}
			Dictionary<long, Pair> now = new Dictionary<long, Pair>();
			foreach (int i in bodied)
			{
				for (int j = 0; j < n; j++)
				{
					if (j == i || (bodies[j] != null && j < i))
						continue;
					if (ReferenceEquals(bodies[i], bodies[j]))
						continue;
					if (!boxes[i].Intersects(boxes[j]))
						continue;
					Collider a = all[i], b = all[j];
					long key = PairKey(a, b);
					if (s_ignored.Contains(key) || !Overlap(a, b))
						continue;
					now[key] = new Pair { a = a, b = b, trigger = a.isTrigger || b.isTrigger };
				}
			}
			Dictionary<long, Pair> before = s_pairs;
			s_pairs = now;
			foreach (KeyValuePair<long, Pair> kv in now)
			{
				Pair p = kv.Value;
				Pair old;
				bool stay = before.TryGetValue(kv.Key, out old) && old.trigger == p.trigger;
				if (!Object.Alive(p.a) || !Object.Alive(p.b))
					continue;
				if (p.trigger)
					SendTrigger(p.a, p.b, stay ? "OnTriggerStay" : "OnTriggerEnter");
				else
					SendCollision(p.a, p.b, stay ? "OnCollisionStay" : "OnCollisionEnter");
			}
			foreach (KeyValuePair<long, Pair> kv in before)
			{
				if (now.ContainsKey(kv.Key))
					continue;
				Pair p = kv.Value;
				// A side that was destroyed, deactivated or disabled is just dropped.
				if (!Live(p.a) || !Live(p.b))
					continue;
				if (p.trigger)
					SendTrigger(p.a, p.b, "OnTriggerExit");
				else
					SendCollision(p.a, p.b, "OnCollisionExit");
			}
		}

		static bool Live(Collider c)
		{
			return Object.Alive(c) && c.enabled && c.m_gameObject.activeInHierarchy;
		}

		static void SendTrigger(Collider a, Collider b, string message)
		{
			SendTo(a, message, b);
			if (Live(a) && Live(b))
				SendTo(b, message, a);
		}

		static void SendCollision(Collider a, Collider b, string message)
		{
			SendTo(a, message, MakeCollision(a, b));
			if (Live(a) && Live(b))
				SendTo(b, message, MakeCollision(b, a));
		}

		static void SendTo(Collider self, string message, object arg)
		{
			if (!Live(self))
				return;
			GameObject go = self.m_gameObject;
			Runtime.SendToObject(go, message, arg);
			Rigidbody rb = self.attachedRigidbody;
			if (rb != null && !ReferenceEquals(rb.m_gameObject, go))
				Runtime.SendToObject(rb.m_gameObject, message, arg);
		}

		/// <summary>
		/// The Collision holds a single contact: the point on the other collider nearest this
		/// collider's bounds centre. The normal and velocities worked out below are never stored on
		/// it, while Unity reports the solver's real contacts and relative velocity.
		/// </summary>
		static Collision MakeCollision(Collider self, Collider other)
		{
			Vector3 selfCenter = self.bounds.center;
			Vector3 point = ClosestPoint(other, selfCenter);
			Vector3 normal = selfCenter - other.bounds.center;
			normal = normal.sqrMagnitude > 1e-8f ? normal.normalized : Vector3.up;
			Rigidbody rs = self.attachedRigidbody, ro = other.attachedRigidbody;
			Vector3 vs = rs != null ? rs.velocity : Vector3.zero;
			Vector3 vo = ro != null ? ro.velocity : Vector3.zero;
			Collision c = new Collision();
			c.m_collider = other;
			c.m_contacts = new ContactPoint[] { new ContactPoint { m_point = point, m_otherCollider = other } };
			return c;
		}
	}
}
