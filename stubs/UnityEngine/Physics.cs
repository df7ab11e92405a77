// Stand-in for UnityEngine's physics, plain: bodies move by their velocity each physics step (Host); contacts are
// the host's to give; Raycast finds nothing, as no shapes are simulated.
namespace UnityEngine {
	public enum ForceMode { VelocityChange }

	public enum RigidbodyConstraints { None }

	public class Rigidbody : Component {
		public Vector3 velocity, angularVelocity;
		public float mass = 1f;
		public RigidbodyConstraints constraints;
		public bool isKinematic;

		public void AddRelativeTorque (Vector3 torque, ForceMode mode) {
			if (mode == ForceMode.VelocityChange)
				angularVelocity = angularVelocity + transform.rotation * torque;
		}
	}

	public class ConstantForce : Behaviour {}

	public class Collider : Component {
		public bool enabled = true;
	}

	public class BoxCollider : Collider {}

	public struct ContactPoint {
		public Vector3 point;
	}

	public class Collision {
		public Collider collider;
		public ContactPoint[] contacts;
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public static class Physics {
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = default (RaycastHit);
			return false;
		}
	}
}
