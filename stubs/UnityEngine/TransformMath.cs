// Stand-in for the Unity engine (not Unity itself): the rotation arithmetic the Transform needs (internal).
using System;

namespace UnityEngine
{
	internal static class TMath
	{
		const double Deg = 180.0 / Math.PI;
		const double Rad = Math.PI / 180.0;

		public static Vector3 V(float x, float y, float z)
		{
			return new Vector3(x, y, z);
		}

		public static Vector3 Add(Vector3 a, Vector3 b) { return V(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 Sub(Vector3 a, Vector3 b) { return V(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 Mul(Vector3 a, float s) { return V(a.x * s, a.y * s, a.z * s); }
		public static Vector3 Scale(Vector3 a, Vector3 b) { return V(a.x * b.x, a.y * b.y, a.z * b.z); }
		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static float Length(Vector3 a) { return (float)Math.Sqrt(Dot(a, a)); }

		public static Vector3 InvScale(Vector3 a, Vector3 s)
		{
			return V(s.x == 0f ? 0f : a.x / s.x, s.y == 0f ? 0f : a.y / s.y, s.z == 0f ? 0f : a.z / s.z);
		}

		public static Vector3 Cross(Vector3 a, Vector3 b)
		{
			return V(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		public static Vector3 Normalize(Vector3 a)
		{
			float l = Length(a);
			// Vectors shorter than 1e-6 become zero here. Unity's Vector3.Normalize uses a 1e-5
			// threshold, so very short vectors can differ.
			return l > 1e-6f ? Mul(a, 1f / l) : V(0f, 0f, 0f);
		}

		public static Quaternion Identity
		{
			get { return new Quaternion(0f, 0f, 0f, 1f); }
		}

		public static Quaternion Mul(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 Rotate(Quaternion q, Vector3 v)
		{
			// v + 2w(u x v) + 2 u x (u x v)
			Vector3 u = V(q.x, q.y, q.z);
			Vector3 t = Mul(Cross(u, v), 2f);
			return Add(Add(v, Mul(t, q.w)), Cross(u, t));
		}

		public static Quaternion Inverse(Quaternion q)
		{
			float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
			if (n < 1e-12f)
				return Identity;
			return new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
		}

		public static Quaternion Normalize(Quaternion q)
		{
			float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			if (n < 1e-6f)
				return Identity;
			return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
		}

		public static Quaternion AngleAxis(float degrees, Vector3 axis)
		{
			Vector3 n = Normalize(axis);
			double half = degrees * Rad * 0.5;
			float s = (float)Math.Sin(half);
			return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(half));
		}

		// Unity's order: z first, then x, then y (q = Y * X * Z).
		public static Quaternion Euler(Vector3 e)
		{
			Quaternion qy = AngleAxis(e.y, V(0f, 1f, 0f));
			Quaternion qx = AngleAxis(e.x, V(1f, 0f, 0f));
			Quaternion qz = AngleAxis(e.z, V(0f, 0f, 1f));
			return Mul(Mul(qy, qx), qz);
		}

		public static Vector3 ToEuler(Quaternion q)
		{
			q = Normalize(q);
			double x = q.x, y = q.y, z = q.z, w = q.w;
			double m00 = 1 - 2 * (y * y + z * z);
			double m02 = 2 * (x * z + w * y);
			double m10 = 2 * (x * y + w * z);
			double m11 = 1 - 2 * (x * x + z * z);
			double m12 = 2 * (y * z - w * x);
			double m20 = 2 * (x * z - w * y);
			double m22 = 1 - 2 * (x * x + y * y);
			double ex, ey, ez;
			if (m12 < 0.99999 && m12 > -0.99999)
			{
				ex = Math.Asin(-m12);
				ey = Math.Atan2(m02, m22);
				ez = Math.Atan2(m10, m11);
			}
			else
			{
				ex = m12 < 0 ? Math.PI / 2 : -Math.PI / 2;
				ey = Math.Atan2(-m20, m00);
				ez = 0;
			}
			return V(Wrap(ex * Deg), Wrap(ey * Deg), Wrap(ez * Deg));
		}

		static float Wrap(double degrees)
		{
			double d = degrees % 360.0;
			if (d < 0)
				d += 360.0;
			if (d >= 359.9999)
				d = 0;
			return (float)(d + 0.0);
		}

		public static Quaternion FromMatrix(Vector3 right, Vector3 up, Vector3 forward)
		{
			double m00 = right.x, m01 = up.x, m02 = forward.x;
			double m10 = right.y, m11 = up.y, m12 = forward.y;
			double m20 = right.z, m21 = up.z, m22 = forward.z;
			double trace = m00 + m11 + m22;
			double qx, qy, qz, qw;
			if (trace > 0)
			{
				double s = Math.Sqrt(trace + 1.0) * 2;
				qw = 0.25 * s;
				qx = (m21 - m12) / s;
				qy = (m02 - m20) / s;
				qz = (m10 - m01) / s;
			}
			else if (m00 > m11 && m00 > m22)
			{
				double s = Math.Sqrt(1.0 + m00 - m11 - m22) * 2;
				qw = (m21 - m12) / s;
				qx = 0.25 * s;
				qy = (m01 + m10) / s;
				qz = (m02 + m20) / s;
			}
			else if (m11 > m22)
			{
				double s = Math.Sqrt(1.0 + m11 - m00 - m22) * 2;
				qw = (m02 - m20) / s;
				qx = (m01 + m10) / s;
				qy = 0.25 * s;
				qz = (m12 + m21) / s;
			}
			else
			{
				double s = Math.Sqrt(1.0 + m22 - m00 - m11) * 2;
				qw = (m10 - m01) / s;
				qx = (m02 + m20) / s;
				qy = (m12 + m21) / s;
				qz = 0.25 * s;
			}
			return Normalize(new Quaternion((float)qx, (float)qy, (float)qz, (float)qw));
		}

		public static Quaternion LookRotation(Vector3 forward, Vector3 up)
		{
			Vector3 f = Normalize(forward);
			// A zero forward vector silently gives the identity here. Unity's
			// Quaternion.LookRotation also returns the identity, but it logs that the look
			// rotation viewing vector is zero.
			if (Length(f) < 0.5f)
				return Identity;
			Vector3 r = Normalize(Cross(up, f));
			if (Length(r) < 0.5f)
			{
				r = Normalize(Cross(V(0f, 0f, 1f), f));
				if (Length(r) < 0.5f)
					r = Normalize(Cross(V(1f, 0f, 0f), f));
			}
			Vector3 u = Cross(f, r);
			return FromMatrix(r, u, f);
		}

		public static Quaternion FromToRotation(Vector3 from, Vector3 to)
		{
			Vector3 a = Normalize(from);
			Vector3 b = Normalize(to);
			float d = Dot(a, b);
			if (d > 0.999999f)
				return Identity;
			if (d < -0.999999f)
			{
				Vector3 axis = Cross(V(1f, 0f, 0f), a);
				if (Length(axis) < 1e-3f)
					axis = Cross(V(0f, 1f, 0f), a);
				return AngleAxis(180f, axis);
			}
			Vector3 c = Cross(a, b);
			return Normalize(new Quaternion(c.x, c.y, c.z, 1f + d));
		}
	}
}
