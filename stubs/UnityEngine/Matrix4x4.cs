// Stand-in for UnityEngine.Matrix4x4: 4x4 transform and projection matrices (mRowColumn, column vectors, as Unity).
using System;

namespace UnityEngine;

public struct Matrix4x4 {
	public float m00, m10, m20, m30;
	public float m01, m11, m21, m31;
	public float m02, m12, m22, m32;
	public float m03, m13, m23, m33;

	public static Matrix4x4 identity {
		get {
			Matrix4x4 m = new Matrix4x4();
			m.m00 = m.m11 = m.m22 = m.m33 = 1f;
			return m;
		}
	}

	public static Vector4 operator *(Matrix4x4 m, Vector4 v) {
		return new Vector4(
			m.m00 * v.x + m.m01 * v.y + m.m02 * v.z + m.m03 * v.w,
			m.m10 * v.x + m.m11 * v.y + m.m12 * v.z + m.m13 * v.w,
			m.m20 * v.x + m.m21 * v.y + m.m22 * v.z + m.m23 * v.w,
			m.m30 * v.x + m.m31 * v.y + m.m32 * v.z + m.m33 * v.w);
	}

	// The point transformed, divided by the resulting w (projections included).
	public Vector3 MultiplyPoint(Vector3 v) {
		Vector4 p = this * new Vector4(v.x, v.y, v.z, 1f);
		float w = 1f / p.w;
		return new Vector3(p.x * w, p.y * w, p.z * w);
	}

	// OpenGL's projection, as Unity: camera space looks down -z; near maps to z -1, far to +1.
	public static Matrix4x4 Perspective(float fov, float aspect, float zNear, float zFar) {
		float f = 1f / (float)Math.Tan(fov * Mathf.Deg2Rad * 0.5f);
		Matrix4x4 m = new Matrix4x4();
		m.m00 = f / aspect;
		m.m11 = f;
		m.m22 = (zFar + zNear) / (zNear - zFar);
		m.m23 = 2f * zFar * zNear / (zNear - zFar);
		m.m32 = -1f;
		return m;
	}
}
