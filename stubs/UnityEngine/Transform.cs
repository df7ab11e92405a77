// Stand-in for UnityEngine's Transform and RectTransform: a local position, rotation and scale under a parent;
// world rotation and position compose the parent's with the local ones (scale is left out of positions).
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component {
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		// Setting the parent keeps the world position and rotation, as Unity.
		public Transform parent {
			get { return parentTransform; }
			set {
				bool was = gameObject.activeInHierarchy;
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				Attach (value);
				position = worldPosition;
				rotation = worldRotation;
				if (gameObject.inScene && was != gameObject.activeInHierarchy)
					gameObject.Activate (!was);
			}
		}

		internal void Attach (Transform value) {
			if (parentTransform != null)
				parentTransform.children.Remove (this);
			parentTransform = value;
			if (value != null)
				value.children.Add (this);
		}

		public Vector3 position {
			get { return parent == null ? localPosition : parent.rotation * localPosition + parent.position; }
			set { localPosition = parent == null ? value : Quaternion.Inverse (parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse (parent.rotation) * value; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler (value); }
		}

		public Vector3 localEulerAngles {
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler (value); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public void LookAt (Transform target) {
			rotation = Quaternion.LookRotation (target.position - position);
		}

		public int GetSiblingIndex () {
			return parent == null ? 0 : parent.children.IndexOf (this);
		}
	}

	public class RectTransform : Transform {
		public Vector2 sizeDelta;
	}
}
