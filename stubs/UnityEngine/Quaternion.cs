// Stand-in for UnityEngine's Quaternion: rotations, built from Euler angles in Unity's order
// (z, then x, then y) and applied to vectors and to each other.
using System;

namespace UnityEngine
{
	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			Vector3 n = axis.normalized;
			double h = angle * Mathf.Deg2Rad / 2;
			float s = (float)Math.Sin(h);
			return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(h));
		}

		public static Quaternion Euler(float x, float y, float z)
		{
			return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
		}

		public static Quaternion Euler(Vector3 euler) { return Euler(euler.x, euler.y, euler.z); }

		public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		public Vector3 eulerAngles
		{
			get
			{
				double X = x, Y = y, Z = z, W = w, sx = Math.Clamp(2 * (W * X - Y * Z), -1.0, 1.0), ay, az = 0;
				if (Math.Abs(sx) < 0.999999)
				{
					ay = Math.Atan2(2 * (X * Z + W * Y), 1 - 2 * (X * X + Y * Y));
					az = Math.Atan2(2 * (X * Y + W * Z), 1 - 2 * (X * X + Z * Z));
				}
				else ay = Math.Atan2(2 * (W * Y - X * Z), 1 - 2 * (Y * Y + Z * Z));
				return new Vector3(Angle(Math.Asin(sx)), Angle(ay), Angle(az));
			}
			set { this = Euler(value); }
		}

		static float Angle(double rad)
		{
			float d = (float)(rad * Mathf.Rad2Deg) % 360f;
			if (d < 0) d += 360f;
			return Math.Abs(d - 360f) < 1e-4f || Math.Abs(d) < 1e-4f ? 0f : d;
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
			return new Vector3(r.x, r.y, r.z);
		}
	}
}
