/*
 * Relays collision and trigger events from this collider to parentObj, which defaults to the
 * direct parent. They are sent by SendMessage as MyOnCollisionEnter, MyOnCollisionStay or
 * MyOnTriggerEnter, and a receiver without that method is skipped.
 */
using UnityEngine;

public class ChildCollider_CS : MonoBehaviour {

	public GameObject parentObj = null;
    
	void Start () {
		if (parentObj == null) {
			parentObj = transform.parent.gameObject;
		}
	}

	void OnCollisionEnter (Collision collision) {
		if (parentObj == null) {
			parentObj = transform.parent.gameObject;
		}
		parentObj.SendMessage ("MyOnCollisionEnter", collision, SendMessageOptions.DontRequireReceiver);
	}

	void OnCollisionStay (Collision collision) {
		if (parentObj == null) {
			parentObj = transform.parent.gameObject;
		}
		parentObj.SendMessage ("MyOnCollisionStay", collision, SendMessageOptions.DontRequireReceiver);
	}
	
	void OnTriggerEnter (Collider other) {
		if (parentObj == null) {
			parentObj = transform.parent.gameObject;
		}
		parentObj.SendMessage ("MyOnTriggerEnter", other, SendMessageOptions.DontRequireReceiver);
	}
}
