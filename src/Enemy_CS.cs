/*
 * Drives a pooled enemy that chases the player. Update holds its horizontal velocity along its
 * forward axis and sets a speed sound parameter. MyUpdate, started by ResetObj, runs every 0.1 s
 * and turns the enemy toward the player unless a Building blocks the line. The enemy returns
 * itself to Pooling_CS when it falls below y -1 or strays over 50 units from the player. It also
 * returns when DestroyByPlayer runs, which first spawns an explosion and unregisters it from its
 * EnemiesController_CS.
 */
using UnityEngine;

public class Enemy_CS : MonoBehaviour {

	private Rigidbody rigidBody = null;

	private float rotationSpeed = 6.0f;
	private float speed = 3.0f;
	private float rotationForce = 4.0f;

	public Transform raycastTarget = null;
	private Transform player = null;
	private PlayerController_CS playerController = null;
	private Transform myTransform = null;
	public Transform playerDirection = null;
	private EnemiesController_CS enemiesController = null;

	public string soundName = string.Empty;
	public string soundStopName = string.Empty;
	public string soundDestroyName = string.Empty;
	public string soundSpeedName = string.Empty;

	/// <summary>
	/// Multiplies speed in Update: 1 gives 3 units per second, 2 gives 6.
	/// </summary>
	private float difficult = 1.0f;

	void Start () {
		rigidBody = GetComponent <Rigidbody> ();

		myTransform = transform;

		CheckPlayer ();
		ResetObj ();
	}

	public void SetDifficult (float val_rec) {
		difficult = val_rec;
	}

	/// <summary>
	/// Finds the object named Player only while no player is cached. After that, each call just
	/// checks the distance and height limits.
	/// </summary>
	void CheckPlayer () {
		if (player == null) {
			GameObject playerObj = GameObject.Find ("Player");
			if (playerObj != null) {
				player = playerObj.transform;
				playerController = player.GetComponent <PlayerController_CS> ();
			}
		}

		if (player != null && myTransform != null) {
			// When the enemy is out of range, the repeating MyUpdate is cancelled before the
			// object goes back to the pool, so a pooled instance stops steering.
			if ((player.position - myTransform.position).magnitude > 50.0f || transform.position.y < -1.0f) {
				if (IsInvoking ("MyUpdate")) {
					CancelInvoke ("MyUpdate");
				}
				Pooling_CS.Instance.PushReusableObj (gameObject);
			}
		}
	}

	public void ResetObj () {
		// Start and the spawner both call ResetObj, and this check stops a second repeating
		// MyUpdate from starting. The random 0.1–0.3 s first delay staggers enemies spawned
		// together.
		if (IsInvoking ("MyUpdate") == false) {
			float val = Random.Range (0.1f, 0.3f);
			InvokeRepeating ("MyUpdate", val, 0.1f);
		}
	}

	void MyUpdate () {
		CheckPlayer ();

		if (playerController != null) {
			// raycast
			RaycastHit hitInfo;
			Vector3 rayDir = (raycastTarget.position - myTransform.position).normalized;
			// The ray reaches only as far as raycastTarget. A Building hit skips steering for this
			// tick, while any other hit, or no hit, steers.
			if (Physics.Raycast (myTransform.position, rayDir, out hitInfo, (raycastTarget.position - myTransform.position).magnitude)) {
				if (hitInfo.collider.gameObject.tag == "Building") {
				} else {
					playerDirection.LookAt (player);
					// Aims the helper at the player and uses the y component of its local
					// rotation, scaled by rotationForce and mass, as an instant yaw change. For a
					// pure 90° yaw, y is about 0.707, giving 2.83 times mass.
					rigidBody.AddRelativeTorque (new Vector3 (0, playerDirection.localRotation.y * rotationForce, 0.0f) * rigidBody.mass, ForceMode.VelocityChange);
				}
			} else {
				playerDirection.LookAt (player);
				rigidBody.AddRelativeTorque (new Vector3 (0, playerDirection.localRotation.y * rotationForce, 0.0f) * rigidBody.mass, ForceMode.VelocityChange);
			}
		}
	}

	public void SetEnemiesController (EnemiesController_CS enemiesControllerRec) {
		enemiesController = enemiesControllerRec;
	}

	/// <summary>
	/// Spawns a pooled explosion at this position with this enemy's destroy sound, leaves the
	/// controller's list, then returns to the pool.
	/// </summary>
	public void DestroyByPlayer () {
		// Explosion
		GameObject particlesObj;
		particlesObj = Pooling_CS.Instance.GetReusableObj ("Enemies/EnemyParticlesExplosion_1");
		particlesObj.transform.position = transform.position;
		particlesObj.transform.localRotation = Quaternion.identity;

		BuildingsPartilesCollision_CS particlesScript = particlesObj.GetComponent <BuildingsPartilesCollision_CS> ();
		particlesObj.SetActive (true);

		particlesScript.SetSoundName (soundDestroyName);

		particlesScript.Set ();



		if (enemiesController != null) {
			enemiesController.RemoveEnemy (this);
		}

		Pooling_CS.Instance.PushReusableObj (gameObject);
	}

	void Update () {
		if (gameObject.activeInHierarchy) {
			Vector3 vel = transform.forward * speed * difficult;
			rigidBody.velocity = new Vector3 (vel.x, rigidBody.velocity.y, vel.z);

			// The normalized velocity's magnitude is 0 at rest and 1 when moving. That gives 320
			// standing still, and 1000 clamped to 500 in motion.
			float soundSpeed = ( (rigidBody.velocity.normalized.magnitude * 680.0f) + 320.0f);
			if (soundSpeed > 500.0f) {
				soundSpeed = 500.0f;
			}
			// The parameter is set only when both the loop sound and the speed parameter names are
			// filled in.
			if (soundName != string.Empty && soundSpeedName != string.Empty) {
				WwiseController_CS.Instance.SetRTPCValue (soundSpeedName, soundSpeed, gameObject);
			}

			if (transform.position.y < -1.0f) {
				if (IsInvoking ("MyUpdate")) {
					CancelInvoke ("MyUpdate");
				}
				Pooling_CS.Instance.PushReusableObj (gameObject);
			}
		}
	}

	/// <summary>
	/// Pairs with OnEnable, so the loop sound lasts as long as the object is active out of the
	/// pool.
	/// </summary>
	void OnDisable () {
		if (soundStopName != string.Empty && gameObject != null) {
			WwiseController_CS.Instance.PostEvent (soundStopName, gameObject);
		}
	}

	void OnEnable () {
		if (soundName != string.Empty) {
			WwiseController_CS.Instance.PostEvent (soundName, gameObject);
		}
	}
}
