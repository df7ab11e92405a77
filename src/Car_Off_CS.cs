/*
 * Turns a car into a smoking, blackened wreck on its first hit by a collider tagged Player or
 * Enemy, which arrives through MyOnCollisionEnter, a message that relays such as ChildCollider_CS
 * send. ResetObj restores the car for reuse.
 */
using UnityEngine;

public class Car_Off_CS : MonoBehaviour {

	public MeshRenderer bodyRenderer = null;
	public ParticleSystem smokeParticle = null;
	public Transform childObj = null;

	private bool brokenFlag = false;
	private float destroyTime = 1.0f;
	private float destroyTimer = 0.0f;
	private bool onCollisionStay = false;
	private bool exploded = false;
	private string soundName = "car_impact";

	void Start () {
	}

	void Update () {
	}

	/// <summary>
	/// Shows the child again, clears the black tint and smoke, and puts the child back at the
	/// parent's origin. Clearing brokenFlag lets the next hit break the car again.
	/// </summary>
	public void ResetObj () {
		childObj.gameObject.SetActive (true);
		bodyRenderer.material.color = Color.white;
		smokeParticle.Stop ();
		childObj.localPosition = Vector3.zero;
		childObj.localRotation = Quaternion.identity;
		brokenFlag = false;
	}

	/// <summary>
	/// Hides the car body and places a pooled explosion effect where the child stood, under this
	/// car's parent rather than the car itself.
	/// </summary>
	void Explode () {
		childObj.gameObject.SetActive (false);

		GameObject particlesObj;
		particlesObj = Pooling_CS.Instance.GetReusableObj ("Enemies/EnemyParticlesExplosion_1");
		particlesObj.transform.position = childObj.position;
		particlesObj.transform.localRotation = Quaternion.identity;
		particlesObj.transform.parent = transform.parent;

		BuildingsPartilesCollision_CS particlesScript = particlesObj.GetComponent <BuildingsPartilesCollision_CS> ();
		particlesObj.SetActive (true);

		particlesScript.Set ();
	}

	public void MyOnCollisionEnter (Collision collision) {
		if (collision.collider.tag == "Player" || collision.collider.tag == "Enemy") {
			// brokenFlag limits breaking to once per reset, so later hits change nothing.
			if (brokenFlag == false) {
				brokenFlag = true;
				bodyRenderer.material.color = Color.black;
				smokeParticle.Play ();
				WwiseController_CS.Instance.PostEvent (soundName, gameObject);

				// Takes the first Rigidbody on this object or its children and sets its mass to 1,
				// so the same impact moves it further.
				Rigidbody rigidBody = this.gameObject.GetComponentInChildren <Rigidbody> ();
				rigidBody.mass = 1.0f;
			}
		}
	}

	public void MyOnCollisionStay (Collision collision) {
		if (collision.collider.tag == "Player") {
			onCollisionStay = true;
		}
	}
}
