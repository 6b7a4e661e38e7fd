// Stands in for UnityEngine.Quaternion (real math; Unity's left-handed axes, Euler order Z, X, Y).
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		public static Quaternion Euler(float x, float y, float z)
		{
			float h = Mathf.Deg2Rad * 0.5f, cx = Mathf.Cos(x * h), sx = Mathf.Sin(x * h), cy = Mathf.Cos(y * h), sy = Mathf.Sin(y * h), cz = Mathf.Cos(z * h), sz = Mathf.Sin(z * h);
			return new Quaternion(cy * sx * cz + sy * cx * sz, sy * cx * cz - cy * sx * sz, cy * cx * sz - sy * sx * cz, cy * cx * cz + sy * sx * sz);
		}
		public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);

		public Vector3 eulerAngles
		{
			get
			{
				float m12 = 2 * (y * z - w * x), m02 = 2 * (x * z + w * y), m22 = 1 - 2 * (x * x + y * y), m10 = 2 * (x * y + w * z), m11 = 1 - 2 * (x * x + z * z);
				float ex = (float)Math.Asin(Mathf.Clamp(-m12, -1f, 1f)), ey, ez;
				if (Math.Abs(m12) < 0.99999f) { ey = Mathf.Atan2(m02, m22); ez = Mathf.Atan2(m10, m11); }
				else { ey = Mathf.Atan2(-2 * (x * z - w * y), 1 - 2 * (y * y + z * z)); ez = 0f; }
				return new Vector3(Mathf.Repeat(ex * Mathf.Rad2Deg, 360f), Mathf.Repeat(ey * Mathf.Rad2Deg, 360f), Mathf.Repeat(ez * Mathf.Rad2Deg, 360f));
			}
			set { this = Euler(value); }
		}

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			var n = axis.normalized; float h = angle * Mathf.Deg2Rad * 0.5f, s = Mathf.Sin(h);
			return new Quaternion(n.x * s, n.y * s, n.z * s, Mathf.Cos(h));
		}

		public static Quaternion FromToRotation(Vector3 from, Vector3 to)
		{
			var axis = Vector3.Cross(from, to);
			if (axis.sqrMagnitude < 1e-10f)
			{
				if (Vector3.Dot(from, to) >= 0f) return identity;
				axis = Vector3.Cross(from, Vector3.right);
				if (axis.sqrMagnitude < 1e-10f) axis = Vector3.Cross(from, Vector3.up);
				return AngleAxis(180f, axis);
			}
			return AngleAxis(Vector3.Angle(from, to), axis);
		}

		public static Quaternion LookRotation(Vector3 forward) => LookRotation(forward, Vector3.up);
		public static Quaternion LookRotation(Vector3 forward, Vector3 up)
		{
			var f = forward.normalized;
			// A zero forward returns identity silently here; Unity also returns identity but logs
			// that the look rotation viewing vector is zero.
			if (f == Vector3.zero) return identity;
			var r = Vector3.Cross(up, f).normalized;
			if (r == Vector3.zero) return FromToRotation(Vector3.forward, f);
			var u = Vector3.Cross(f, r);
			float m00 = r.x, m10 = r.y, m20 = r.z, m01 = u.x, m11 = u.y, m21 = u.z, m02 = f.x, m12 = f.y, m22 = f.z, tr = m00 + m11 + m22, s;
			if (tr > 0) { s = Mathf.Sqrt(tr + 1) * 2; return new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s); }
			if (m00 > m11 && m00 > m22) { s = Mathf.Sqrt(1 + m00 - m11 - m22) * 2; return new Quaternion(0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s); }
			if (m11 > m22) { s = Mathf.Sqrt(1 + m11 - m00 - m22) * 2; return new Quaternion((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s); }
			s = Mathf.Sqrt(1 + m22 - m00 - m11) * 2; return new Quaternion((m02 + m20) / s, (m12 + m21) / s, 0.25f * s, (m10 - m01) / s);
		}

		public static float Dot(Quaternion a, Quaternion b) => a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
		public static Quaternion Inverse(Quaternion q) { var n = Dot(q, q); return n > 0 ? new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n) : identity; }
		static Quaternion Norm(Quaternion q) { var m = Mathf.Sqrt(Dot(q, q)); return m > 1e-6f ? new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m) : identity; }

		public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01(t); if (Dot(a, b) < 0) b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
			return Norm(new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t));
		}
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01(t); float d = Dot(a, b);
			if (d < 0) { b = new Quaternion(-b.x, -b.y, -b.z, -b.w); d = -d; }
			if (d > 0.9995f) return Lerp(a, b, t);
			float th = (float)Math.Acos(d), s = Mathf.Sin(th), wa = Mathf.Sin((1 - t) * th) / s, wb = Mathf.Sin(t * th) / s;
			return new Quaternion(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb);
		}
		/// <summary>
		/// Unity returns 0 once the absolute dot product passes 0.999999, the same cut its == uses.
		/// This stub has no such cut, so two quaternions that compare equal can still give a small
		/// angle. For example, a dot of 0.9999995 gives acos of about 0.00098 rad, doubled to about
		/// 0.11 degrees.
		/// </summary>
		public static float Angle(Quaternion a, Quaternion b) => (float)Math.Acos(Math.Min(Math.Abs(Dot(a, b)), 1f)) * 2f * Mathf.Rad2Deg;

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			var u = new Vector3(q.x, q.y, q.z); var t = 2f * Vector3.Cross(u, v);
			return v + q.w * t + Vector3.Cross(u, t);
		}
		public static bool operator ==(Quaternion a, Quaternion b) => Dot(a, b) > 0.999999f;
		public static bool operator !=(Quaternion a, Quaternion b) => !(a == b);
		public override bool Equals(object o) => o is Quaternion q && x == q.x && y == q.y && z == q.z && w == q.w;
		public override int GetHashCode() => HashCode.Combine(x, y, z, w);
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w);
	}
}
