// Stand-in for the Unity engine (not Unity itself): Transform, the position, rotation, scale and hierarchy of a GameObject.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform m_parent;
		internal readonly List<Transform> m_children = new List<Transform>();
		internal Vector3 m_localPosition = new Vector3(0f, 0f, 0f);
		internal Quaternion m_localRotation = new Quaternion(0f, 0f, 0f, 1f);
		internal Vector3 m_localScale = new Vector3(1f, 1f, 1f);

		internal Transform()
		{
		}

		// Hierarchy

		public Transform parent
		{
			get { return m_parent; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			if (ReferenceEquals(newParent, m_parent))
				return;
			for (Transform t = newParent; t != null; t = t.m_parent)
				if (ReferenceEquals(t, this))
					return;
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 scale = lossyScale;
			Runtime.ChangeActivation(m_gameObject, () =>
			{
				if (m_parent != null)
					m_parent.m_children.Remove(this);
				m_parent = newParent;
				if (newParent != null)
					newParent.m_children.Add(this);
			});
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = m_parent == null ? new Vector3(1f, 1f, 1f) : m_parent.lossyScale;
				// The kept scale is found by dividing, axis by axis, through the simplified
				// lossyScale below. Under rotated, non-uniformly scaled parents it can therefore
				// differ from the scale Unity keeps.
				m_localScale = TMath.InvScale(scale, ps);
			}
		}

		public Transform root
		{
			get
			{
				Transform t = this;
				while (t.m_parent != null)
					t = t.m_parent;
				return t;
			}
		}

		public int childCount
		{
			get { return m_children.Count; }
		}

		public int GetChildCount()
		{
			return m_children.Count;
		}

		public Transform GetChild(int index)
		{
			if (index < 0 || index >= m_children.Count)
				throw new UnityException("Transform child out of bounds");
			return m_children[index];
		}

		public Transform Find(string name)
		{
			if (name == null)
				return null;
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				if (part.Length == 0)
					continue;
				Transform next = null;
				foreach (Transform child in t.m_children)
				{
					if (!child.m_destroyed && child.m_gameObject.m_name == part)
					{
						next = child;
						break;
					}
				}
				if (next == null)
					return null;
				t = next;
			}
			return t;
		}

		public Transform FindChild(string name)
		{
			return Find(name);
		}

		public IEnumerator GetEnumerator()
		{
			return m_children.ToArray().GetEnumerator();
		}

		// Local values

		public Vector3 localPosition
		{
			get { return m_localPosition; }
			set { m_localPosition = value; }
		}

		public Quaternion localRotation
		{
			get { return m_localRotation; }
			set { m_localRotation = TMath.Normalize(value); }
		}

		public Vector3 localScale
		{
			get { return m_localScale; }
			set { m_localScale = value; }
		}

		public Vector3 localEulerAngles
		{
			get { return TMath.ToEuler(m_localRotation); }
			set { m_localRotation = TMath.Euler(value); }
		}

		// World values

		public Vector3 position
		{
			get { return m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
			set { m_localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return m_parent == null ? m_localRotation : TMath.Normalize(TMath.Mul(m_parent.rotation, m_localRotation)); }
			set
			{
				Quaternion q = TMath.Normalize(value);
				m_localRotation = m_parent == null ? q : TMath.Normalize(TMath.Mul(TMath.Inverse(m_parent.rotation), q));
			}
		}

		public Vector3 lossyScale
		{
			// The scales are multiplied per axis and rotations are left out. The result matches
			// Unity only when no ancestor is rotated relative to its child under non-uniform
			// scale, since Unity derives lossyScale from the full world matrix.
			get { return m_parent == null ? m_localScale : TMath.Scale(m_parent.lossyScale, m_localScale); }
		}

		public Vector3 forward
		{
			get { return TMath.Rotate(rotation, TMath.V(0f, 0f, 1f)); }
			set { rotation = TMath.LookRotation(value, TMath.V(0f, 1f, 0f)); }
		}

		public Vector3 right
		{
			get { return TMath.Rotate(rotation, TMath.V(1f, 0f, 0f)); }
			set { rotation = TMath.FromToRotation(TMath.V(1f, 0f, 0f), value); }
		}

		public Vector3 up
		{
			get { return TMath.Rotate(rotation, TMath.V(0f, 1f, 0f)); }
			set { rotation = TMath.FromToRotation(TMath.V(0f, 1f, 0f), value); }
		}

		// Conversions

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 local = TMath.Add(m_localPosition, TMath.Rotate(m_localRotation, TMath.Scale(m_localScale, p)));
			return m_parent == null ? local : m_parent.TransformPoint(local);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 local = m_parent == null ? p : m_parent.InverseTransformPoint(p);
			return TMath.InvScale(TMath.Rotate(TMath.Inverse(m_localRotation), TMath.Sub(local, m_localPosition)), m_localScale);
		}

		public Vector3 TransformDirection(Vector3 d)
		{
			return TMath.Rotate(rotation, d);
		}

		public Matrix4x4 localToWorldMatrix
		{
			get
			{
				Vector3 o = TransformPoint(TMath.V(0f, 0f, 0f));
				Vector3 ax = TMath.Sub(TransformPoint(TMath.V(1f, 0f, 0f)), o);
				Vector3 ay = TMath.Sub(TransformPoint(TMath.V(0f, 1f, 0f)), o);
				Vector3 az = TMath.Sub(TransformPoint(TMath.V(0f, 0f, 1f)), o);
				return MakeMatrix(ax, ay, az, o);
			}
		}

		static Matrix4x4 MakeMatrix(Vector3 c0, Vector3 c1, Vector3 c2, Vector3 c3)
		{
			Matrix4x4 m = new Matrix4x4();
			m.m00 = c0.x; m.m10 = c0.y; m.m20 = c0.z; m.m30 = 0f;
			m.m01 = c1.x; m.m11 = c1.y; m.m21 = c1.z; m.m31 = 0f;
			m.m02 = c2.x; m.m12 = c2.y; m.m22 = c2.z; m.m32 = 0f;
			m.m03 = c3.x; m.m13 = c3.y; m.m23 = c3.z; m.m33 = 1f;
			return m;
		}

		// Moving

		public void Translate(Vector3 translation, Space relativeTo)
		{
			if (relativeTo == Space.World)
				position = TMath.Add(position, translation);
			else
				position = TMath.Add(position, TransformDirection(translation));
		}

		public void Translate(float x, float y, float z)
		{
			Translate(TMath.V(x, y, z), Space.Self);
		}

		public void Translate(float x, float y, float z, Space relativeTo)
		{
			Translate(TMath.V(x, y, z), relativeTo);
		}

		public void Rotate(Vector3 eulerAngles)
		{
			Rotate(eulerAngles, Space.Self);
		}

		public void Rotate(Vector3 eulerAngles, Space relativeTo)
		{
			Quaternion q = TMath.Euler(eulerAngles);
			if (relativeTo == Space.Self)
				localRotation = TMath.Mul(m_localRotation, q);
			else
				rotation = TMath.Mul(q, rotation);
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			Rotate(TMath.V(xAngle, yAngle, zAngle), Space.Self);
		}

		public void Rotate(Vector3 axis, float angle)
		{
			Rotate(axis, angle, Space.Self);
		}

		public void Rotate(Vector3 axis, float angle, Space relativeTo)
		{
			if (relativeTo == Space.Self)
				localRotation = TMath.Mul(m_localRotation, TMath.AngleAxis(angle, axis));
			else
				rotation = TMath.Mul(TMath.AngleAxis(angle, axis), rotation);
		}

		public void LookAt(Transform target)
		{
			if (target != null)
				LookAt(target.position, TMath.V(0f, 1f, 0f));
		}

		public void LookAt(Vector3 worldPosition)
		{
			LookAt(worldPosition, TMath.V(0f, 1f, 0f));
		}

		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 dir = TMath.Sub(worldPosition, position);
			if (TMath.Length(dir) < 1e-6f)
				return;
			rotation = TMath.LookRotation(dir, worldUp);
		}
	}
}
