/*
 * Makes a pooled TNT object explode once when the Player touches it, reported through a forwarded
 * collision or trigger message. It hides the child, plays any assigned particles and posts an
 * explosion sound. ResetObj re-arms it and returns it to the pool after 5–8 seconds.
 */
using UnityEngine;

public class TntManager_CS : MonoBehaviour {

	public GameObject childObj = null;
	public ParticleSystem particles_1 = null;
	public ParticleSystem particles_2 = null;

	private bool brokenFlag = false;
	private string soundName = "building_explosion";

	void Start () {
	}

	public void ResetObj () {

		if (particles_1 != null) {
			particles_1.Stop ();
		}
		if (particles_2 != null) {
			particles_2.Stop ();
		}

		childObj.SetActive (true);
		childObj.transform.localPosition = Vector3.zero;
		childObj.transform.localRotation = Quaternion.identity;
		brokenFlag = false;

		// Cancelling first means a repeated reset replaces the pending removal instead of
		// scheduling a second one.
		if (IsInvoking ("AutoRemoveObj")) {
			CancelInvoke ("AutoRemoveObj");
		}
		Invoke ("AutoRemoveObj", Random.Range (5.0f, 8.0f));
	}

	void AutoRemoveObj () {
		Pooling_CS.Instance.PushReusableObj (gameObject);
	}

	public void MyOnCollisionEnter (Collision collision) {
		// brokenFlag is shared with MyOnTriggerEnter, so whichever message arrives first causes
		// the only explosion until the next reset.
		if (collision.collider.tag == "Player" && brokenFlag == false) {
			childObj.SetActive (false);
			brokenFlag = true;

			if (particles_1 != null) {
				particles_1.Play ();
			}
			if (particles_2 != null) {
				particles_2.Play ();
			}
			WwiseController_CS.Instance.PostEvent (soundName, gameObject);
		}
	}

	public void MyOnTriggerEnter (Collider collision) {
		if (collision.tag == "Player" && brokenFlag == false) {
			childObj.SetActive (false);
			brokenFlag = true;

			if (particles_1 != null) {
				particles_1.Play ();
			}
			if (particles_2 != null) {
				particles_2.Play ();
			}
			WwiseController_CS.Instance.PostEvent (soundName, gameObject);
		}
	}
}
