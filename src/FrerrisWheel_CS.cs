/*
 * Breaks a ferris wheel on its first hit by a Player or Enemy collider. The wheel body turns
 * non-kinematic so physics takes over, the base hides, and pooled debris appears at this object's
 * origin. ResetObj restores a kinematic, upright wheel.
 */
using UnityEngine;

public class FrerrisWheel_CS : MonoBehaviour {

	public Transform ferrisWheel = null;
	public Rigidbody ferrisWheelBody = null;
	public Transform ferrisBase = null;
	public string particlesPrefabName = null;

	private bool broken = false;

	void Start () {
	}

	void Update () {
	}

	public void ResetObj () {
		broken = false;
		ferrisWheelBody.isKinematic = true;
		ferrisBase.gameObject.SetActive (true);
		ferrisWheel.localPosition = Vector3.zero;
		ferrisWheel.localRotation = Quaternion.identity;
	}

	public void MyOnCollisionEnter (Collision collision) {
		if (collision.collider.tag == "Player" || collision.collider.tag == "Enemy") {
			if (broken == false) {
				broken = true;
				ferrisWheelBody.isKinematic = false;
				ferrisBase.gameObject.SetActive (false);

				GameObject particlesObj;
				particlesObj = Pooling_CS.Instance.GetReusableObj (particlesPrefabName);
				// Parenting comes first, so the position, rotation and scale below are relative to
				// this object.
				particlesObj.transform.parent = transform;
				particlesObj.transform.localPosition = Vector3.zero;
				particlesObj.transform.localRotation = Quaternion.identity;
				particlesObj.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
				Debris_CS particlesObjScript = particlesObj.GetComponent <Debris_CS> ();
				particlesObj.SetActive (true);

				particlesObjScript.Set ();
			}
		}
	}
}
