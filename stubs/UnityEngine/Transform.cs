// Stand-in for UnityEngine.Transform (Unity engine): the hierarchy and positions. A world
// position is the parent's position plus the local one; rotation and scale are kept, not composed.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component, IEnumerable {
		internal readonly List<Transform> children = new List<Transform>();
		private Transform parentTransform;

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent {
			get { return parentTransform; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform newParent) { SetParent(newParent, true); }

		public void SetParent(Transform newParent, bool worldPositionStays) {
			Vector3 world = position;
			bool wasActive = gameObject.activeInHierarchy;
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = newParent;
			if (newParent != null) newParent.children.Add(this);
			if (worldPositionStays) position = world;
			if (wasActive != gameObject.activeInHierarchy) Engine.ActiveChanged(gameObject, !wasActive);
		}

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }
		public Vector3 eulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return eulerAngles; } set { eulerAngles = value; } }
		public Vector3 lossyScale { get { return localScale; } }
		public Vector3 forward { get { return localRotation * Vector3.forward; } }
		public Vector3 right { get { return localRotation * Vector3.right; } }
		public Vector3 up { get { return localRotation * Vector3.up; } }

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public Transform Find(string path) {
			Transform current = this;
			foreach (string part in path.Split('/')) {
				Transform next = null;
				foreach (Transform child in current.children) if (child.name == part) { next = child; break; }
				if (next == null) return null;
				current = next;
			}
			return current;
		}

		public Transform FindChild(string path) { return Find(path); }

		/// <summary>Rotation and scale are not composed by this stand-in: points are only moved.</summary>
		public Vector3 InverseTransformPoint(Vector3 point) { return point - position; }
		/// <summary>
		/// Unity turns the direction by the inverse rotation; here it comes back unchanged.
		/// </summary>
		public Vector3 InverseTransformDirection(Vector3 direction) { return direction; }

		public void SetSiblingIndex(int index) {
			if (parentTransform == null) return;
			parentTransform.children.Remove(this);
			parentTransform.children.Insert(Mathf.Clamp(index, 0, parentTransform.children.Count), this);
		}

		/// <summary>
		/// Unity moves along the object's own rotated axes by default; this adds the offset to
		/// localPosition unrotated.
		/// </summary>
		public void Translate(Vector3 translation) { localPosition += translation; }
		public void Translate(float x, float y, float z) { localPosition += new Vector3(x, y, z); }
		/// <summary>
		/// Adds Euler angles, so combined turns can differ from Unity, which composes rotations in
		/// local space.
		/// </summary>
		public void Rotate(Vector3 euler) { eulerAngles += euler; }
		public void Rotate(float x, float y, float z) { eulerAngles += new Vector3(x, y, z); }
		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 worldPosition) { localRotation = Quaternion.LookRotation(worldPosition - position); }

		public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }
	}
}
