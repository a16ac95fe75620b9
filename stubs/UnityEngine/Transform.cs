// Stand-in for UnityEngine.Transform: the hierarchy (parent, children) and local/world position, rotation and scale composed through the parents.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public class Transform : Component, IEnumerable {

		internal Vector3 lp = Vector3.zero;
		internal Quaternion lr = Quaternion.identity;
		internal Vector3 ls = Vector3.one;
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();

		internal Transform() {
		}

		// --- Hierarchy ---

		// Setting it keeps the world position, rotation and scale, as Unity does.
		public Transform parent {
			get { return parentT; }
			set { SetParent(value, true); }
		}

		/// <summary>
		/// Internal here, while Unity's SetParent(Transform, bool) is public.
		/// </summary>
		internal void SetParent(Transform value, bool worldPositionStays) {
			if (ReferenceEquals(value, parentT)) return;
			for (Transform t = value; t is not null; t = t.parentT) {
				if (ReferenceEquals(t, this)) {
					Engine.Log("Cannot make '" + name + "' a child of itself or of its own descendant.");
					return;
				}
			}
			Vector3 wp = position;
			Quaternion wr = rotation;
			Vector3 ws = lossyScale;
			List<KeyValuePair<GameObject, bool>> before = Engine.ActivityBefore(go);
			Detach();
			Attach(value);
			if (worldPositionStays) {
				position = wp;
				rotation = wr;
				Vector3 ps = parentT is null ? Vector3.one : parentT.lossyScale;
				ls = new Vector3(Divide(ws.x, ps.x), Divide(ws.y, ps.y), Divide(ws.z, ps.z));
			}
			if (value is not null) Engine.MoveToSceneOf(go, value.go);
			Engine.ActivityAfter(before);
		}

		internal void Attach(Transform value) {
			parentT = value;
			if (value is not null) value.children.Add(this);
		}

		internal void Detach() {
			if (parentT is not null) parentT.children.Remove(this);
			parentT = null;
		}

		public int childCount {
			get { return children.Count; }
		}

		public Transform GetChild(int index) {
			return children[index];
		}

		// Over a snapshot of the children, so the loop may move or destroy them.
		public IEnumerator GetEnumerator() {
			return children.ToArray().GetEnumerator();
		}

		// A direct child of that name (inactive ones too); "a/b" goes down a path.
		public Transform FindChild(string name) {
			Transform t = this;
			foreach (string part in name.Split('/')) {
				Transform next = null;
				foreach (Transform child in t.children) {
					if (child.name == part) {
						next = child;
						break;
					}
				}
				if (next is null) return null;
				t = next;
			}
			return t;
		}

		// --- Local values ---

		public Vector3 localPosition {
			get { return lp; }
			set { lp = value; }
		}

		public Quaternion localRotation {
			get { return lr; }
			set { lr = value; }
		}

		public Vector3 localScale {
			get { return ls; }
			set { ls = value; }
		}

		public Vector3 localEulerAngles {
			get { return lr.eulerAngles; }
			set { lr = Quaternion.Euler(value.x, value.y, value.z); }
		}

		// --- World values ---

		public Vector3 position {
			get { return parentT is null ? lp : parentT.TransformPoint(lp); }
			set { lp = parentT is null ? value : parentT.InverseTransformPoint(value); }
		}

		public Quaternion rotation {
			get { return parentT is null ? lr : parentT.rotation * lr; }
			set { lr = parentT is null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public Vector3 lossyScale {
			// Scales multiply axis by axis here, so under a rotated parent with unequal scale this
			// is not the skewed value Unity approximates.
			get { return parentT is null ? ls : Vector3.Scale(parentT.lossyScale, ls); }
		}

		public Vector3 forward {
			get { return rotation * Vector3.forward; }
		}

		public Vector3 up {
			get { return rotation * Vector3.up; }
		}

		public Vector3 right {
			get { return rotation * Vector3.right; }
		}

		public Vector3 TransformPoint(Vector3 point) {
			Vector3 p = lp + lr * Vector3.Scale(ls, point);
			return parentT is null ? p : parentT.TransformPoint(p);
		}

		public Vector3 InverseTransformPoint(Vector3 point) {
			Vector3 p = parentT is null ? point : parentT.InverseTransformPoint(point);
			Vector3 q = Quaternion.Inverse(lr) * (p - lp);
			return new Vector3(Divide(q.x, ls.x), Divide(q.y, ls.y), Divide(q.z, ls.z));
		}

		public Vector3 TransformDirection(Vector3 direction) {
			return rotation * direction;
		}

		public Vector3 InverseTransformDirection(Vector3 direction) {
			return Quaternion.Inverse(rotation) * direction;
		}

		static float Divide(float a, float b) {
			return b == 0f ? 0f : a / b;
		}

		// --- Moves ---

		public void Rotate(Vector3 eulerAngles) {
			Rotate(eulerAngles, Space.Self);
		}

		public void Rotate(Vector3 eulerAngles, Space relativeTo) {
			Quaternion q = Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z);
			if (relativeTo == Space.Self) lr = lr * q;
			else rotation = q * rotation;
		}

		public void LookAt(Transform target) {
			if (target is not null) LookAt(target.position);
		}

		public void LookAt(Vector3 worldPosition) {
			Vector3 direction = worldPosition - position;
			if (direction.magnitude < 1e-6f) return;
			rotation = Quaternion.LookRotation(direction);
		}
	}
}
