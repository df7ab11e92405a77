// Stand-in for UnityEngine's value types: Vector2, Vector3, Quaternion (Euler angles in Unity's Z, X, Y order),
// Color and Mathf.
using System;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) { this.x = x; this.y = y; }

		public static Vector2 zero { get { return new Vector2 (0f, 0f); } }
		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y); } }

		public static Vector2 operator - (Vector2 a, Vector2 b) { return new Vector2 (a.x - b.x, a.y - b.y); }
		public override string ToString () { return "(" + x.ToString ("F2") + ", " + y.ToString ("F2") + ")"; }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3 (0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3 (1f, 1f, 1f); } }
		public static Vector3 up { get { return new Vector3 (0f, 1f, 0f); } }
		public static Vector3 forward { get { return new Vector3 (0f, 0f, 1f); } }

		public float magnitude { get { return (float)Math.Sqrt (Dot (this, this)); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }

		public static float Dot (Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 Cross (Vector3 a, Vector3 b) { return new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator - (Vector3 a) { return new Vector3 (-a.x, -a.y, -a.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator * (float d, Vector3 a) { return a * d; }
		public static Vector3 operator / (Vector3 a, float d) { return new Vector3 (a.x / d, a.y / d, a.z / d); }
		public static bool operator == (Vector3 a, Vector3 b) { Vector3 d = a - b; return Dot (d, d) < 1e-10f; }
		public static bool operator != (Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals (object other) { return other is Vector3 v && this == v; }
		public override int GetHashCode () { return x.GetHashCode () ^ y.GetHashCode () << 2 ^ z.GetHashCode () >> 2; }
		public override string ToString () { return "(" + x.ToString ("F2") + ", " + y.ToString ("F2") + ", " + z.ToString ("F2") + ")"; }
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion (0f, 0f, 0f, 1f); } }

		static Quaternion Axis (float degrees, float ax, float ay, float az) {
			double half = degrees * Math.PI / 360.0;
			float s = (float)Math.Sin (half);
			return new Quaternion (ax * s, ay * s, az * s, (float)Math.Cos (half));
		}

		// Z first, then X, then Y, as Unity.
		public static Quaternion Euler (float x, float y, float z) {
			return Axis (y, 0f, 1f, 0f) * Axis (x, 1f, 0f, 0f) * Axis (z, 0f, 0f, 1f);
		}

		public static Quaternion Euler (Vector3 euler) { return Euler (euler.x, euler.y, euler.z); }

		public Vector3 eulerAngles {
			get {
				double sinX = Math.Clamp (2.0 * (w * x - y * z), -1.0, 1.0);
				double ex = Math.Asin (sinX), ey, ez = 0.0;
				if (Math.Abs (sinX) < 0.9999) {
					ey = Math.Atan2 (2.0 * (x * z + w * y), 1.0 - 2.0 * (x * x + y * y));
					ez = Math.Atan2 (2.0 * (x * y + w * z), 1.0 - 2.0 * (x * x + z * z));
				} else
					ey = Math.Atan2 (-2.0 * (x * z - w * y), 1.0 - 2.0 * (y * y + z * z));
				return new Vector3 (Degrees (ex), Degrees (ey), Degrees (ez));
			}
		}

		static float Degrees (double radians) {
			double d = radians * 180.0 / Math.PI;
			return (float)(d < 0 ? d + 360.0 : d);
		}

		public static Quaternion Inverse (Quaternion q) { return new Quaternion (-q.x, -q.y, -q.z, q.w); }

		public static Quaternion LookRotation (Vector3 forward) {
			Vector3 f = forward.normalized;
			Vector3 r = Vector3.Cross (Vector3.up, f).normalized;
			// When forward points straight up or down, its cross product with up is zero, so
			// identity is returned here. Unity still turns to face such a direction.
			if (f == Vector3.zero || r == Vector3.zero)
				return identity;
			Vector3 u = Vector3.Cross (f, r);
			float trace = r.x + u.y + f.z;
			if (trace > 0f) {
				float s = (float)Math.Sqrt (trace + 1f) * 2f;
				return new Quaternion ((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, 0.25f * s);
			}
			if (r.x > u.y && r.x > f.z) {
				float s = (float)Math.Sqrt (1f + r.x - u.y - f.z) * 2f;
				return new Quaternion (0.25f * s, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
			}
			if (u.y > f.z) {
				float s = (float)Math.Sqrt (1f + u.y - r.x - f.z) * 2f;
				return new Quaternion ((u.x + r.y) / s, 0.25f * s, (f.y + u.z) / s, (f.x - r.z) / s);
			}
			float t = (float)Math.Sqrt (1f + f.z - r.x - u.y) * 2f;
			return new Quaternion ((f.x + r.z) / t, (f.y + u.z) / t, 0.25f * t, (r.y - u.x) / t);
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion (
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v) {
			var axis = new Vector3 (q.x, q.y, q.z);
			Vector3 t = 2f * Vector3.Cross (axis, v);
			return v + q.w * t + Vector3.Cross (axis, t);
		}

		public override string ToString () { return "(" + x.ToString ("F3") + ", " + y.ToString ("F3") + ", " + z.ToString ("F3") + ", " + w.ToString ("F3") + ")"; }
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color (float r, float g, float b) : this (r, g, b, 1f) {}

		public static Color white { get { return new Color (1f, 1f, 1f); } }
		public static Color black { get { return new Color (0f, 0f, 0f); } }

		public static bool operator == (Color p, Color q) {
			return Math.Abs (p.r - q.r) < 1e-5f && Math.Abs (p.g - q.g) < 1e-5f && Math.Abs (p.b - q.b) < 1e-5f && Math.Abs (p.a - q.a) < 1e-5f;
		}
		public static bool operator != (Color p, Color q) { return !(p == q); }
		public override bool Equals (object other) { return other is Color c && this == c; }
		public override int GetHashCode () { return r.GetHashCode () ^ g.GetHashCode () << 2 ^ b.GetHashCode () >> 2 ^ a.GetHashCode () >> 1; }
		public override string ToString () { return "RGBA(" + r.ToString ("F3") + ", " + g.ToString ("F3") + ", " + b.ToString ("F3") + ", " + a.ToString ("F3") + ")"; }
	}

	public static class Mathf {
		public static float Abs (float f) { return Math.Abs (f); }
	}
}
