// Stand-in for UnityEngine.Vector3: 3D vectors in Unity's left-handed space (Y up, Z forward, X right).
using System;
using System.Globalization;

namespace UnityEngine;

public struct Vector3 {
	public const float kEpsilon = 1E-05f;

	public float x;
	public float y;
	public float z;

	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public Vector3(float x, float y) { this.x = x; this.y = y; this.z = 0f; }

	public float this[int index] {
		get {
			switch (index) {
				case 0: return x;
				case 1: return y;
				case 2: return z;
				default: throw new IndexOutOfRangeException("Invalid Vector3 index!");
			}
		}
		set {
			switch (index) {
				case 0: x = value; break;
				case 1: y = value; break;
				case 2: z = value; break;
				default: throw new IndexOutOfRangeException("Invalid Vector3 index!");
			}
		}
	}

	public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
	public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
	public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
	public static Vector3 down { get { return new Vector3(0f, -1f, 0f); } }
	public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
	public static Vector3 back { get { return new Vector3(0f, 0f, -1f); } }
	public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }
	public static Vector3 left { get { return new Vector3(-1f, 0f, 0f); } }

	public float sqrMagnitude { get { return x * x + y * y + z * z; } }
	public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

	// Vectors shorter than 1e-5 normalize to zero, as in Unity.
	public Vector3 normalized {
		get {
			float m = magnitude;
			return m > kEpsilon ? this / m : zero;
		}
	}

	public void Normalize() { this = normalized; }

	public void Scale(Vector3 scale) { x *= scale.x; y *= scale.y; z *= scale.z; }

	public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }

	public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }

	// Left-handed: Cross(up, forward) is right.
	public static Vector3 Cross(Vector3 a, Vector3 b) {
		return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
	}

	public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }

	// t clamped to 0..1.
	public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
		t = Mathf.Clamp01(t);
		return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
	}

	// Turns a towards b along the great circle while the length goes linearly from |a| to |b|; t clamped.
	public static Vector3 Slerp(Vector3 a, Vector3 b, float t) {
		t = Mathf.Clamp01(t);
		float la = a.magnitude, lb = b.magnitude;
		if (la < kEpsilon || lb < kEpsilon) return Lerp(a, b, t);
		Vector3 da = a / la, db = b / lb;
		float length = la + (lb - la) * t;
		double dot = Math.Max(-1.0, Math.Min(1.0, (double)Dot(da, db)));
		double angle = Math.Acos(dot);
		if (angle < 1E-05) return Lerp(da, db, t).normalized * length;
		if (Math.PI - angle < 1E-05) {
			// Opposite directions: any axis across them will do.
			Vector3 axis = Cross(da, Math.Abs(da.x) < 0.9f ? right : up).normalized;
			return Quaternion.AngleAxis((float)(angle * t) * Mathf.Rad2Deg, axis) * da * length;
		}
		double s = Math.Sin(angle);
		float wa = (float)(Math.Sin((1 - t) * angle) / s), wb = (float)(Math.Sin(t * angle) / s);
		return (da * wa + db * wb).normalized * length;
	}

	public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
	public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	public static Vector3 operator *(float d, Vector3 a) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

	// Approximate, as Unity: the difference is under about 1e-5 long.
	public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 9.99999944E-11f; }
	public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }

	public override bool Equals(object other) {
		if (!(other is Vector3)) return false;
		Vector3 v = (Vector3)other;
		return x.Equals(v.x) && y.Equals(v.y) && z.Equals(v.z);
	}

	public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2); }

	public override string ToString() {
		return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
	}
}
