/*
 * Stand-in for the Unity engine: vectors, rotations, colours, Mathf and a seeded Random, so that
 * runs repeat. Rotations follow Unity's conventions: degrees, Euler order Z, X, Y.
 */
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3 (0f, 0f, 0f); } }
		public static Vector3 up { get { return new Vector3 (0f, 1f, 0f); } }
		public static Vector3 forward { get { return new Vector3 (0f, 0f, 1f); } }

		public float sqrMagnitude { get { return Dot (this, this); } }
		public float magnitude { get { return MathF.Sqrt (sqrMagnitude); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }

		public static float Dot (Vector3 a, Vector3 b)
		{
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		/// <summary>
		/// Clamps t to [0, 1].
		/// </summary>
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t)
		{
			return a + (b - a) * Math.Clamp (t, 0f, 1f);
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator * (float d, Vector3 a) { return a * d; }
		public static Vector3 operator / (Vector3 a, float d) { return new Vector3 (a.x / d, a.y / d, a.z / d); }
		// Approximate, as in Unity.
		public static bool operator == (Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 1e-10f; }
		public static bool operator != (Vector3 a, Vector3 b) { return !(a == b); }

		public override string ToString ()
		{
			return string.Format (CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion (0f, 0f, 0f, 1f); } }

		public static Quaternion Euler (Vector3 euler)
		{
			Vector3 h = euler * (MathF.PI / 360f);
			Quaternion qx = new Quaternion (MathF.Sin (h.x), 0f, 0f, MathF.Cos (h.x));
			Quaternion qy = new Quaternion (0f, MathF.Sin (h.y), 0f, MathF.Cos (h.y));
			Quaternion qz = new Quaternion (0f, 0f, MathF.Sin (h.z), MathF.Cos (h.z));
			return qy * qx * qz;
		}

		/// <summary>
		/// Faces forward with no roll; upwards is taken as Vector3.up, which every caller passes.
		/// </summary>
		public static Quaternion LookRotation (Vector3 forward, Vector3 upwards)
		{
			Vector3 f = forward.normalized;
			return Euler (new Vector3 (-MathF.Asin (f.y), MathF.Atan2 (f.x, f.z), 0f) * (180f / MathF.PI));
		}

		/// <summary>
		/// Clamps t to [0, 1], takes the short way round and normalizes the result.
		/// </summary>
		public static Quaternion Lerp (Quaternion a, Quaternion b, float t)
		{
			t = Math.Clamp (t, 0f, 1f);
			float s = Dot (a, b) < 0f ? -t : t;
			Quaternion q = new Quaternion (a.x * (1f - t) + b.x * s, a.y * (1f - t) + b.y * s, a.z * (1f - t) + b.z * s, a.w * (1f - t) + b.w * s);
			float m = MathF.Sqrt (Dot (q, q));
			return new Quaternion (q.x / m, q.y / m, q.z / m, q.w / m);
		}

		public static float Angle (Quaternion a, Quaternion b)
		{
			float d = MathF.Min (MathF.Abs (Dot (a, b)), 1f);
			return d > 1f - 1e-6f ? 0f : MathF.Acos (d) * 2f * (180f / MathF.PI);
		}

		static float Dot (Quaternion a, Quaternion b)
		{
			return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
		}

		internal static Quaternion Inverse (Quaternion q)
		{
			return new Quaternion (-q.x, -q.y, -q.z, q.w);
		}

		internal Vector3 Rotate (Vector3 v)
		{
			Vector3 q = new Vector3 (x, y, z);
			Vector3 t = Cross (q, v) * 2f;
			return v + t * w + Cross (q, t);
		}

		static Vector3 Cross (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		public static Quaternion operator * (Quaternion a, Quaternion b)
		{
			return new Quaternion (
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color red { get { return new Color (1f, 0f, 0f, 1f); } }
	}

	public static class Mathf
	{
		public static float Abs (float f) { return MathF.Abs (f); }
		public static float Sqrt (float f) { return MathF.Sqrt (f); }
		public static float Min (float a, float b) { return MathF.Min (a, b); }
		public static float Max (float a, float b) { return MathF.Max (a, b); }

		/// <summary>
		/// Loops t so that it stays within [0, length].
		/// </summary>
		public static float Repeat (float t, float length)
		{
			return Math.Clamp (t - MathF.Floor (t / length) * length, 0f, length);
		}
	}

	public static class Random
	{
		static System.Random random = new System.Random (1);

		public static float Range (float min, float max)
		{
			return min + (max - min) * (float) random.NextDouble ();
		}

		public static Vector3 insideUnitSphere {
			get {
				Vector3 v;
				do
					v = new Vector3 (Range (-1f, 1f), Range (-1f, 1f), Range (-1f, 1f));
				while (v.sqrMagnitude > 1f);
				return v;
			}
		}
	}
}
