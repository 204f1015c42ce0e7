// Stand-in for Unity 4's Vector3, Quaternion, Mathf, Random and Ray: only the members the scripts
// call. Vector3 == is approximate, as in Unity.
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		internal static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		internal float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public void Normalize()
		{
			float m = magnitude;
			if (m > 1e-5f) this = this / m; else this = zero;
		}

		internal static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

		public static bool operator ==(Vector3 a, Vector3 b)
		{
			Vector3 d = a - b;
			return d.x * d.x + d.y * d.y + d.z * d.z < 9.99999944E-11f;
		}

		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }

		public override string ToString() { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00})", x, y, z); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		internal static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		static Quaternion Axis(float degrees, float ax, float ay, float az)
		{
			double half = degrees * Math.PI / 360.0;
			float s = (float)Math.Sin(half);
			return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
		}

		/// <summary>Turns about z, then x, then y, as Unity does.</summary>
		public static Quaternion Euler(float x, float y, float z)
		{
			return Axis(y, 0, 1, 0) * Axis(x, 1, 0, 0) * Axis(z, 0, 0, 1);
		}

		/// <summary>
		/// Unity 4 prints a Vector3 with one decimal per axis, but this stub prints two decimals,
		/// so logged positions differ from the player's output.
		/// </summary>
		internal static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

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

	public static class Mathf
	{
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static int Min(int a, int b) { return Math.Min(a, b); }
		public static int Max(int a, int b) { return Math.Max(a, b); }
	}

	public static class Random
	{
		internal static System.Random generator = new System.Random();

		/// <summary>The maximum is excluded.</summary>
		public static int Range(int min, int max) { return generator.Next(min, max); }

		/// <summary>
		/// NextDouble stays below 1, so this stub never returns max itself, while Unity's float
		/// Range can return max.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider;
	}
}
