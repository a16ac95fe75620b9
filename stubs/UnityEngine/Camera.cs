// Stand-in for UnityEngine.Camera: a plain projection from its transform, nothing rendered.
using System;

namespace UnityEngine {
	public class Camera : Behaviour {
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public bool orthographic;
		public float orthographicSize = 5f;
		bool customProjection;
		Matrix4x4 projection;

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public Matrix4x4 projectionMatrix {
			get { return customProjection ? projection : DefaultProjection(); }
			set { projection = value; customProjection = true; }
		}

		public void ResetProjectionMatrix () {
			customProjection = false;
		}

		Matrix4x4 DefaultProjection () {
			if (!orthographic) {
				return Matrix4x4.Perspective(fieldOfView, aspect, nearClipPlane, farClipPlane);
			}
			Matrix4x4 m = Matrix4x4.identity;
			float depth = farClipPlane - nearClipPlane;
			m.m00 = 1f / (orthographicSize * aspect);
			m.m11 = 1f / orthographicSize;
			m.m22 = -2f / depth;
			m.m23 = -(farClipPlane + nearClipPlane) / depth;
			return m;
		}

		// The first enabled camera on an active object tagged MainCamera.
		public static Camera main {
			get {
				foreach (GameObject go in Engine.SceneObjects) {
					if (go != null && go.activeInHierarchy && go.tag == "MainCamera") {
						Camera camera = go.GetComponent<Camera>();
						if (camera != null && camera.enabled) {
							return camera;
						}
					}
				}
				return null;
			}
		}

		// Screen x, y in pixels from the bottom left; z the distance along the camera's forward.
		public Vector3 WorldToScreenPoint (Vector3 position) {
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			Vector3 ndc = projectionMatrix.MultiplyPoint(new Vector3(local.x, local.y, -local.z));
			return new Vector3((ndc.x + 1f) * 0.5f * Screen.width, (ndc.y + 1f) * 0.5f * Screen.height, local.z);
		}

		// The point at distance z along the forward that projects onto screen x, y.
		public Vector3 ScreenToWorldPoint (Vector3 position) {
			Matrix4x4 p = projectionMatrix;
			float nx = position.x / Screen.width * 2f - 1f;
			float ny = position.y / Screen.height * 2f - 1f;
			float vz = -position.z;
			// Solve P * (vx, vy, vz, 1) = w * (nx, ny, ., 1) for vx, vy.
			float a = p.m00 - nx * p.m30, b = p.m01 - nx * p.m31;
			float c = p.m10 - ny * p.m30, d = p.m11 - ny * p.m31;
			float e = nx * (p.m32 * vz + p.m33) - (p.m02 * vz + p.m03);
			float f = ny * (p.m32 * vz + p.m33) - (p.m12 * vz + p.m13);
			float det = a * d - b * c;
			float vx = Math.Abs(det) < 1e-12f ? 0f : (e * d - b * f) / det;
			float vy = Math.Abs(det) < 1e-12f ? 0f : (a * f - e * c) / det;
			return transform.position + transform.rotation * new Vector3(vx, vy, position.z);
		}
	}
}
