/*
 * Forwards collision enter, stay and exit and trigger enter to obj as MyOn-prefixed messages. A
 * target without the method ignores them, and obj has no fallback, so it must be assigned.
 */
using UnityEngine;

public class CollisionSends_CS : MonoBehaviour {

	public GameObject obj = null;

	void Start () {
	}

	void OnCollisionEnter (Collision collision) {
		obj.SendMessage ("MyOnCollisionEnter", collision, SendMessageOptions.DontRequireReceiver);
	}

	void OnCollisionStay (Collision collision) {
		obj.SendMessage ("MyOnCollisionStay", collision, SendMessageOptions.DontRequireReceiver);
	}

	void OnCollisionExit (Collision collision) {
		obj.SendMessage ("MyOnCollisionExit", collision, SendMessageOptions.DontRequireReceiver);
	}

	void OnTriggerEnter (Collider other) {
		obj.SendMessage ("MyOnTriggerEnter", other, SendMessageOptions.DontRequireReceiver);
	}
}
