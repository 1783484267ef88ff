// Stand-in for Unity's maths types (UnityEngine): vectors, quaternions in Unity's Z-X-Y Euler order,
// colours and Mathf, with the members that the game's scripts call.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Equals is approximate here, like ==, within a distance of 1e-5, whereas Unity's Equals
	/// compares the three components exactly.
	/// </summary>
	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero => new Vector2 (0, 0);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero => new Vector3 (0, 0, 0);
		public static Vector3 one => new Vector3 (1, 1, 1);
		public static Vector3 up => new Vector3 (0, 1, 0);
		public static Vector3 right => new Vector3 (1, 0, 0);

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
		public static Vector3 operator / (Vector3 a, float d) => new Vector3 (a.x / d, a.y / d, a.z / d);
		/// <summary>Approximate, as in Unity.</summary>
		public static bool operator == (Vector3 a, Vector3 b) => Distance (a, b) < 1e-5f;
		public static bool operator != (Vector3 a, Vector3 b) => !(a == b);
		public override bool Equals (object other) => other is Vector3 v && this == v;
		public override int GetHashCode () => (x, y, z).GetHashCode ();
		public override string ToString () => $"({x:F2}, {y:F2}, {z:F2})";

		public static float Distance (Vector3 a, Vector3 b) =>
			(float)Math.Sqrt ((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01 (t);
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion (0, 0, 0, 1);

		/// <summary>Z, then X, then Y, in degrees.</summary>
		public static Quaternion Euler (float x, float y, float z)
		{
			double r = Math.PI / 360;
			double cx = Math.Cos (x * r), sx = Math.Sin (x * r), cy = Math.Cos (y * r), sy = Math.Sin (y * r);
			double cz = Math.Cos (z * r), sz = Math.Sin (z * r);
			return new Quaternion ((float)(cy * sx * cz + sy * cx * sz), (float)(sy * cx * cz - cy * sx * sz),
				(float)(cy * cx * sz - sy * sx * cz), (float)(cy * cx * cz + sy * sx * sz));
		}

		/// <summary>Degrees in 0..360.</summary>
		public Vector3 eulerAngles
		{
			get
			{
				double sinX = Math.Clamp (2.0 * (w * x - y * z), -1, 1);
				return new Vector3 (Degrees (Math.Asin (sinX)),
					Degrees (Math.Atan2 (2.0 * (x * z + w * y), 1 - 2.0 * (x * x + y * y))),
					Degrees (Math.Atan2 (2.0 * (x * y + w * z), 1 - 2.0 * (x * x + z * z))));
			}
			set => this = Euler (value.x, value.y, value.z);
		}

		static float Degrees (double radians)
		{
			// Each angle is rounded to four decimal places, which Unity does not do, so an angle
			// of 89.99999 reads back as 90 here.
			double d = Math.Round (radians * 180 / Math.PI, 4);
			return (float)(d < 0 ? d + 360 : d);
		}

		/// <summary>Clamped, the short way round, normalised.</summary>
		public static Quaternion Lerp (Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01 (t);
			float s = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0 ? -t : t;
			var q = new Quaternion (a.x * (1 - t) + b.x * s, a.y * (1 - t) + b.y * s, a.z * (1 - t) + b.z * s, a.w * (1 - t) + b.w * s);
			float n = (float)Math.Sqrt (q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion (q.x / n, q.y / n, q.z / n, q.w / n);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			var u = new Vector3 (q.x, q.y, q.z);
			Vector3 t = Cross (u, v) * 2;
			return v + t * q.w + Cross (u, t);
		}

		static Vector3 Cross (Vector3 a, Vector3 b) => new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public override string ToString () => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
	}

	public static class Mathf
	{
		public static float Clamp (float value, float min, float max) => Math.Clamp (value, min, max);
		public static float Clamp01 (float value) => Math.Clamp (value, 0, 1);
		public static float Lerp (float a, float b, float t) => a + (b - a) * Clamp01 (t);
		public static int RoundToInt (float f) => (int)Math.Round (f);
		public static int Max (int a, int b) => Math.Max (a, b);
	}
}
