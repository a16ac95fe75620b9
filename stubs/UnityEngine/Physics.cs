// Stand-in for UnityEngine.Physics (with Collider, Ray, RaycastHit): ray casts against the spheres of collider stand-ins in the scene.
using System;

namespace UnityEngine {
	public struct Ray {
		Vector3 from;
		Vector3 dir;

		public Ray (Vector3 origin, Vector3 direction) {
			from = origin;
			dir = direction.normalized;
		}

		public Vector3 origin { get { return from; } set { from = value; } }
		public Vector3 direction { get { return dir; } set { dir = value.normalized; } }

		public Vector3 GetPoint (float distance) {
			return from + dir * distance;
		}

		public override string ToString () {
			return "Origin: " + from + ", Dir: " + dir;
		}
	}

	public struct RaycastHit {
		public Vector3 point;
		public float distance;
		public Collider collider;

		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	// A sphere around center (in the object's own space) of radius scaled by the object's largest scale axis.
	public class Collider : Component {
		public bool enabled = true;
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;

		internal Vector3 WorldCentre () {
			return transform.TransformPoint(center);
		}

		internal float WorldRadius () {
			Vector3 scale = new Vector3(1f, 1f, 1f);
			for (Transform t = transform; t != null; t = t.parent) {
				scale = Vector3.Scale(scale, t.localScale);
			}
			return radius * Math.Max(Math.Abs(scale.x), Math.Max(Math.Abs(scale.y), Math.Abs(scale.z)));
		}
	}

	public static class Physics {
		public static bool Raycast (Ray ray, out RaycastHit hitInfo) {
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (GameObject go in Engine.SceneObjects) {
				if (go == null || !go.activeInHierarchy) {
					continue;
				}
				foreach (Collider collider in go.GetComponents<Collider>()) {
					float distance;
					if (collider.enabled && Enters(ray, collider, out distance) && (!found || distance < hitInfo.distance)) {
						found = true;
						hitInfo.collider = collider;
						hitInfo.distance = distance;
						hitInfo.point = ray.GetPoint(distance);
					}
				}
			}
			return found;
		}

		public static bool Raycast (Vector3 origin, Vector3 direction) {
			RaycastHit hit;
			return Raycast(new Ray(origin, direction), out hit);
		}

		// Where the ray enters the collider's sphere, in front of its origin (a ray starting inside hits nothing, as in Unity).
		static bool Enters (Ray ray, Collider collider, out float distance) {
			distance = 0f;
			Vector3 toCentre = collider.WorldCentre() - ray.origin;
			float radius = collider.WorldRadius();
			float along = Vector3.Dot(toCentre, ray.direction);
			float offSquared = Vector3.Dot(toCentre, toCentre) - along * along;
			if (offSquared > radius * radius) {
				return false;
			}
			distance = along - (float)Math.Sqrt(radius * radius - offSquared);
			return distance >= 0f;
		}
	}
}
