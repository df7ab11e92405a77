/*
 * Plays every debris particle system, then three seconds later hides the object, unparents it and
 * returns it to the pool.
 */
using UnityEngine;

public class Debris_CS : MonoBehaviour {

	public ParticleSystem[] particles = new ParticleSystem[0];

	public void Set () {
		for (int i = 0; i < particles.Length; i++) {
			particles [i].Play ();
		}
		Invoke ("ResetLocal", 3.0f);
	}

	void ResetLocal () {
		gameObject.SetActive (false);
		transform.parent = null;
		Pooling_CS.Instance.PushReusableObj (gameObject);
	}
}
