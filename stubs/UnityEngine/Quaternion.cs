// Stand-in for UnityEngine.Quaternion: unit quaternions with Unity's conventions (left-handed, Euler order Z, X, Y).
using System;
using System.Globalization;

namespace UnityEngine;

public struct Quaternion {
	public const float kEpsilon = 1E-06f;

	public float x;
	public float y;
	public float z;
	public float w;

	public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

	public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

	public static Quaternion operator *(Quaternion l, Quaternion r) {
		return new Quaternion(
			l.w * r.x + l.x * r.w + l.y * r.z - l.z * r.y,
			l.w * r.y + l.y * r.w + l.z * r.x - l.x * r.z,
			l.w * r.z + l.z * r.w + l.x * r.y - l.y * r.x,
			l.w * r.w - l.x * r.x - l.y * r.y - l.z * r.z);
	}

	// Rotates the point (Unity's formula, which assumes a unit quaternion).
	public static Vector3 operator *(Quaternion q, Vector3 v) {
		float x2 = q.x * 2f, y2 = q.y * 2f, z2 = q.z * 2f;
		float xx = q.x * x2, yy = q.y * y2, zz = q.z * z2;
		float xy = q.x * y2, xz = q.x * z2, yz = q.y * z2;
		float wx = q.w * x2, wy = q.w * y2, wz = q.w * z2;
		return new Vector3(
			(1f - (yy + zz)) * v.x + (xy - wz) * v.y + (xz + wy) * v.z,
			(xy + wz) * v.x + (1f - (xx + zz)) * v.y + (yz - wx) * v.z,
			(xz - wy) * v.x + (yz + wx) * v.y + (1f - (xx + yy)) * v.z);
	}

	// Equal when they turn the same way, as Unity (q and -q included).
	public static bool operator ==(Quaternion a, Quaternion b) { return Math.Abs(Dot(a, b)) > 1f - kEpsilon; }
	public static bool operator !=(Quaternion a, Quaternion b) { return !(a == b); }

	public static float Dot(Quaternion a, Quaternion b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }

	public static Quaternion Inverse(Quaternion q) {
		float n = Dot(q, q);
		if (n <= 0f) return new Quaternion(-q.x, -q.y, -q.z, q.w);
		return new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
	}

	// A turn of angle degrees about axis (left-hand rule: 90 about up turns forward to right); identity for a zero axis.
	public static Quaternion AngleAxis(float angle, Vector3 axis) {
		float m = axis.magnitude;
		if (m < Vector3.kEpsilon) return identity;
		double half = angle * Mathf.Deg2Rad * 0.5;
		float s = (float)Math.Sin(half) / m;
		return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
	}

	// Rotates z degrees about Z, then x about X, then y about Y: qY * qX * qZ.
	public static Quaternion Euler(float x, float y, float z) {
		return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
	}

	public static Quaternion Euler(Vector3 euler) { return Euler(euler.x, euler.y, euler.z); }

	// The Euler angles (each 0..360) that Euler turns back into this rotation.
	public Vector3 eulerAngles {
		get {
			Quaternion q = Normalized(this);
			// Rows of the rotation matrix that Euler builds: m12 = -sin x.
			float m02 = 2f * (q.x * q.z + q.w * q.y), m22 = 1f - 2f * (q.x * q.x + q.y * q.y);
			float m10 = 2f * (q.x * q.y + q.w * q.z), m11 = 1f - 2f * (q.x * q.x + q.z * q.z);
			float m12 = 2f * (q.y * q.z - q.w * q.x);
			float m00 = 1f - 2f * (q.y * q.y + q.z * q.z), m20 = 2f * (q.x * q.z - q.w * q.y);
			double ex = Math.Asin(Math.Max(-1.0, Math.Min(1.0, -m12))), ey, ez;
			if (Math.Abs(m12) < 0.999999f) {
				ey = Math.Atan2(m02, m22);
				ez = Math.Atan2(m10, m11);
			} else {
				// Looking straight up or down: Y and Z turn about the same line; all of it goes to Y.
				ey = Math.Atan2(-m20, m00);
				ez = 0.0;
			}
			return new Vector3(Degrees(ex), Degrees(ey), Degrees(ez));
		}
		set { this = Euler(value); }
	}

	static float Degrees(double radians) {
		float d = (float)(radians * 180.0 / Math.PI);
		if (d == 0f) return 0f;
		if (d < 0f) d += 360f;
		if (d >= 360f) d -= 360f;
		return d;
	}

	// The rotation with the given forward (Z) and whose Y lies toward upwards.
	public static Quaternion LookRotation(Vector3 forward, Vector3 upwards) {
		Vector3 f = forward.normalized;
		if (f == Vector3.zero) return identity;
		Vector3 r = Vector3.Cross(upwards, f);
		if (r.magnitude < Vector3.kEpsilon) return FromToRotation(Vector3.forward, f);
		r.Normalize();
		Vector3 u = Vector3.Cross(f, r);
		return FromMatrix(r.x, u.x, f.x, r.y, u.y, f.y, r.z, u.z, f.z);
	}

	public static Quaternion LookRotation(Vector3 forward) { return LookRotation(forward, Vector3.up); }

	// The shortest turn taking direction from onto direction to.
	public static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection) {
		Vector3 a = fromDirection.normalized, b = toDirection.normalized;
		if (a == Vector3.zero || b == Vector3.zero) return identity;
		float d = Vector3.Dot(a, b);
		if (d < -0.999999f) {
			Vector3 axis = Vector3.Cross(a, Math.Abs(a.x) < 0.9f ? Vector3.right : Vector3.up);
			return AngleAxis(180f, axis);
		}
		Vector3 c = Vector3.Cross(a, b);
		return Normalized(new Quaternion(c.x, c.y, c.z, 1f + d));
	}

	// Spherical, the short way round, t clamped to 0..1.
	public static Quaternion Slerp(Quaternion a, Quaternion b, float t) {
		t = Mathf.Clamp01(t);
		a = Normalized(a);
		b = Normalized(b);
		float d = Dot(a, b);
		if (d < 0f) {
			b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
			d = -d;
		}
		float wa, wb;
		if (d > 0.9995f) {
			wa = 1f - t;
			wb = t;
		} else {
			double angle = Math.Acos(d), s = Math.Sin(angle);
			wa = (float)(Math.Sin((1 - t) * angle) / s);
			wb = (float)(Math.Sin(t * angle) / s);
		}
		return Normalized(new Quaternion(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb));
	}

	// Scaled to unit length (identity for zero); Transform keeps its rotations through this, as Unity does.
	internal static Quaternion Normalized(Quaternion q) {
		float n = (float)Math.Sqrt(Dot(q, q));
		if (n < kEpsilon) return identity;
		return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
	}

	// The rotation whose matrix has these rows.
	internal static Quaternion FromMatrix(float m00, float m01, float m02, float m10, float m11, float m12, float m20, float m21, float m22) {
		float trace = m00 + m11 + m22, s;
		Quaternion q;
		if (trace > 0f) {
			s = (float)Math.Sqrt(trace + 1f) * 2f;
			q = new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s);
		} else if (m00 > m11 && m00 > m22) {
			s = (float)Math.Sqrt(1f + m00 - m11 - m22) * 2f;
			q = new Quaternion(0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s);
		} else if (m11 > m22) {
			s = (float)Math.Sqrt(1f + m11 - m00 - m22) * 2f;
			q = new Quaternion((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s);
		} else {
			s = (float)Math.Sqrt(1f + m22 - m00 - m11) * 2f;
			q = new Quaternion((m02 + m20) / s, (m12 + m21) / s, 0.25f * s, (m10 - m01) / s);
		}
		return Normalized(q);
	}

	public override bool Equals(object other) {
		if (!(other is Quaternion)) return false;
		Quaternion q = (Quaternion)other;
		return x.Equals(q.x) && y.Equals(q.y) && z.Equals(q.z) && w.Equals(q.w);
	}

	public override int GetHashCode() {
		return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2) ^ (w.GetHashCode() >> 1);
	}

	public override string ToString() {
		return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w);
	}
}
