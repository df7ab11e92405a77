/*
 * A Unity component for a destructible building. Player hits tint it red step by step, and a turbo
 * hit or the fifth normal hit swaps the intact model for pooled debris. Start snapshots each
 * rotating rigidbody's constraints and local pose. Broken and BrokenExt then free those bodies,
 * and ResetObj restores them so the pooled building can be reused. Broken also spawns a safe for
 * "Bellagio"-tagged objects or random pickups and enemies otherwise, while BrokenExt spawns
 * nothing. MyOnCollisionEnter is not a Unity message name, so it runs only when another script
 * calls it.
 */
using UnityEngine;

public class BuildingManager_CS : MonoBehaviour {
	public GameObject building;
	public MeshRenderer modelMeshRender;
	/// <summary>
	/// Bodies held by their constraints and a ConstantForce while the building stands. The code
	/// fetches each one's ConstantForce and parent without null checks, so every entry needs both.
	/// </summary>
	public Rigidbody[] rotationObjs;
	/// <summary>
	/// These three arrays are parallel to rotationObjs: entry i holds body i's constraints, local
	/// position and local Euler angles as first captured.
	/// </summary>
	private RigidbodyConstraints[] rotationObjsConstraints;
	private Vector3[] rotationObjsPos;
	private Vector3[] rotationObjsRot;
	private ConstantForce[] rotationObjsRotForce;
	/// <summary>
	/// collisionNum counts non-turbo player hits since the last ResetObj. Reaching collisionMax
	/// breaks the building.
	/// </summary>
	private int collisionNum = 0, collisionMax = 5;
	/// <summary>
	/// Amount removed from the green and blue channels per hit.
	/// </summary>
	private float redAddStep;
	/// <summary>
	/// Pool key for the debris object placed where the building stood.
	/// </summary>
	public string debrisName = "Buildings/BuildingsDebris_1";
	public Scrape_CS scrape;
	public string soundCollision = "building_impact";
	/// <summary>
	/// Pool keys for enemies that SpawnAfterDestroy picks from at random.
	/// </summary>
	private string[] enemiesName;

	// Use this for initialization
	void Start () {
		// With collisionMax 5 this is 0.2, so hits one to four leave green and blue at 0.8, 0.6,
		// 0.4 and 0.2.
		redAddStep = 1.0f / collisionMax;
		enemiesName = new string[3]{"Enemies/Enemies_2/EnemyGinger_1","Enemies/Enemies_2/EnemySnowman_1","Enemies/Enemies_2/EnemyZombie_1"};

		if (rotationObjs.Length > 0) {
			// The snapshot is taken only while the arrays are empty. Whichever of Start or
			// ResetObj runs first captures the pose, and the other keeps that capture instead of
			// recording a displaced one.
			if(rotationObjsPos == null || rotationObjsPos.Length == 0) {
				rotationObjsConstraints = new RigidbodyConstraints[rotationObjs.Length];
				rotationObjsPos = new Vector3[rotationObjs.Length];
				rotationObjsRot = new Vector3[rotationObjs.Length];
				rotationObjsRotForce = new ConstantForce[rotationObjs.Length];
				for (int i = 0; i < rotationObjs.Length; i++) {
					rotationObjsConstraints [i] = rotationObjs [i].constraints;
					rotationObjsPos [i] = rotationObjs [i].transform.localPosition;
					rotationObjsRot [i] = rotationObjs [i].transform.localEulerAngles;
					// Each body's own object receives StartSound. DontRequireReceiver makes
					// objects without a handler a no-op rather than an error.
					rotationObjs [i].gameObject.SendMessage ("StartSound", SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}
	
	/// <summary>
	/// Returns a broken or damaged building to its intact state: hit count zero, white tint, bodies
	/// back at their snapshot pose with their force on, model active.
	/// </summary>
	public void ResetObj () {
		collisionNum = 0;
		modelMeshRender.material.color = Color.white;
		if (rotationObjs.Length > 0) {
			// This is the same one-time capture as in Start, for the case where ResetObj runs
			// before Start.
			if(rotationObjsPos == null || rotationObjsPos.Length == 0) {
				rotationObjsConstraints = new RigidbodyConstraints[rotationObjs.Length];
				rotationObjsPos = new Vector3[rotationObjs.Length];
				rotationObjsRot = new Vector3[rotationObjs.Length];
				rotationObjsRotForce = new ConstantForce[rotationObjs.Length];
				for (int i = 0; i < rotationObjs.Length; i++) {
					rotationObjsConstraints [i] = rotationObjs [i].constraints;
					rotationObjsPos [i] = rotationObjs [i].transform.localPosition;
					rotationObjsRot [i] = rotationObjs [i].transform.localEulerAngles;
				}
			}
		}
		// Restoring the constraints re-locks the bodies that Broken set to None. The parent
		// receives ResetObj so it can undo its own SetObj handling.
		for (int i = 0; i < rotationObjs.Length; i++) {
			rotationObjs [i].constraints = rotationObjsConstraints [i];
			rotationObjs [i].transform.localPosition = rotationObjsPos [i];
			rotationObjs [i].transform.localEulerAngles = rotationObjsRot [i];
			rotationObjs [i].GetComponent<ConstantForce> ().enabled =true;
			rotationObjs [i].transform.parent.gameObject.SendMessage ("ResetObj", SendMessageOptions.DontRequireReceiver);
			rotationObjs [i].gameObject.SendMessage ("StartSound", SendMessageOptions.DontRequireReceiver);
		}
		// The model is re-enabled last. Its active state is the flag Broken and BrokenExt test, so
		// the building is breakable again only after this line.
		building.SetActive (true);
	}

	/// <summary>
	/// Breaks the building like Broken but spawns no rewards or enemies.
	/// </summary>
	public void BrokenExt () {
		// An inactive model means the building is already broken. Repeat calls do nothing until
		// ResetObj runs.
		if (building.activeInHierarchy) {
			building.SetActive (false);
			GameObject obj = Pooling_CS.Instance.GetReusableObj (debrisName);
			// The debris is parented to this object with identity local transform and unit scale,
			// so it sits exactly where the building was.
			obj.transform.parent = transform;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localRotation = Quaternion.identity;
			obj.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
			Debris_CS debris = obj.GetComponent<Debris_CS>();
			obj.SetActive (true);
			// Set runs after SetActive, so the debris is already active when it initialises.
			debris.Set ();
			
			// Turning off the force and clearing all constraints leaves each body free to fall
			// under physics. Its parent gets SetObj, and its sound is stopped.
			for (int i = 0; i < rotationObjs.Length; i++) {
				rotationObjs [i].GetComponent<ConstantForce> ().enabled =false;
				rotationObjs [i].constraints = RigidbodyConstraints.None;
				rotationObjs [i].transform.parent.gameObject.SendMessage ("SetObj", SendMessageOptions.DontRequireReceiver);
				rotationObjs [i].gameObject.SendMessage ("StopSound", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	/// <summary>
	/// Breaks the building and places debris. It then spawns either the safe powerup for
	/// "Bellagio"-tagged objects or random pickups and enemies through SpawnAfterDestroy.
	/// </summary>
	public void Broken () {
		if (building.activeInHierarchy) {
			building.SetActive (false);
			GameObject obj = Pooling_CS.Instance.GetReusableObj (debrisName);
			obj.transform.parent = transform;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localRotation = Quaternion.identity;
			obj.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
			Debris_CS debris = obj.GetComponent<Debris_CS>();
			obj.SetActive (true);
			debris.Set ();
			
			// Bellagio-tagged buildings spawn only the safe, so they never spawn enemies or coins.
			if(this.gameObject.tag == "Bellagio") {
				GameObject objBellagio = Pooling_CS.Instance.GetReusableObj ("Powerups/BellagioSafe");
				objBellagio.transform.parent = transform;
				objBellagio.transform.localPosition = Vector3.zero;
				objBellagio.transform.localRotation = Quaternion.identity;
				objBellagio.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
				// The safe is reset before it is activated. If it has no PowerupManager_CS, the
				// reset is skipped.
				PowerupManager_CS powerup = objBellagio.GetComponent<PowerupManager_CS>();
				if(powerup != null) {
					powerup.ResetObj();
				}
				objBellagio.SetActive (true);
			}
			else {
				SpawnAfterDestroy();
			}
			
			// Releases the rotating bodies the same way as in BrokenExt.
			for (int i = 0; i < rotationObjs.Length; i++) {
				rotationObjs [i].GetComponent<ConstantForce> ().enabled =false;
				rotationObjs [i].constraints = RigidbodyConstraints.None;
				rotationObjs [i].transform.parent.gameObject.SendMessage ("SetObj", SendMessageOptions.DontRequireReceiver);
				rotationObjs [i].gameObject.SendMessage ("StopSound", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	/// <summary>
	/// Sends StartSound to every body whenever this component is disabled, including after Broken
	/// has sent StopSound.
	/// </summary>
	void OnDisable () {
		for (int i = 0; i < rotationObjs.Length; i++) {
			rotationObjs [i].gameObject.SendMessage ("StartSound", SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Spawns pooled objects around this building's world position at ground height 0. Every spawn
	/// is detached from any parent, activated and sent ResetObj.
	/// </summary>
	void SpawnAfterDestroy(){
		if(this.gameObject.tag == "TreeChristmas") {
			float value = Random.value;
			float posAdd = 0.55f, posDevAdd = 0.15f;
			float posX = 0f, posZ = 0f;
			string coinName = "Powerups/Coin_1";
			// Christmas trees always drop five coins. Four sit at the diagonal corners 0.55 from
			// centre and one at the centre, each jittered by up to ±0.15 on x and z.
			GameObject objCoin1 = Pooling_CS.Instance.GetReusableObj (coinName);
			posX = Random.Range (-posDevAdd, posDevAdd);
			posZ = Random.Range (-posDevAdd, posDevAdd);
			objCoin1.transform.position = new Vector3 (transform.position.x + posAdd + posX, 0.0f, transform.position.z + posAdd + posZ);
			// Detaching after the world position is set keeps the coin at that spot, independent
			// of this building.
			objCoin1.transform.parent = null;
			objCoin1.SetActive (true);
			objCoin1.SendMessage ("ResetObj", SendMessageOptions.DontRequireReceiver);
			
			GameObject objCoin2 = Pooling_CS.Instance.GetReusableObj (coinName);
			posX = Random.Range (-posDevAdd, posDevAdd);
			posZ = Random.Range (-posDevAdd, posDevAdd);
			objCoin2.transform.position = new Vector3 (transform.position.x - posAdd + posX, 0.0f, transform.position.z - posAdd + posZ);
			objCoin2.transform.parent = null;
			objCoin2.SetActive (true);
			objCoin2.SendMessage ("ResetObj", SendMessageOptions.DontRequireReceiver);
			
			GameObject objCoin3 = Pooling_CS.Instance.GetReusableObj (coinName);
			posX = Random.Range (-posDevAdd, posDevAdd);
			posZ = Random.Range (-posDevAdd, posDevAdd);
			objCoin3.transform.position = new Vector3 (transform.position.x + posAdd + posX, 0.0f, transform.position.z - posAdd + posZ);
			objCoin3.transform.parent = null;
			objCoin3.SetActive (true);
			objCoin3.SendMessage ("ResetObj", SendMessageOptions.DontRequireReceiver);
			
			GameObject objCoin4 = Pooling_CS.Instance.GetReusableObj (coinName);
			posX = Random.Range (-posDevAdd, posDevAdd);
			posZ = Random.Range (-posDevAdd, posDevAdd);
			objCoin4.transform.position = new Vector3 (transform.position.x - posAdd + posX, 0.0f, transform.position.z + posAdd + posZ);
			objCoin4.transform.parent = null;
			objCoin4.SetActive (true);
			objCoin4.SendMessage ("ResetObj", SendMessageOptions.DontRequireReceiver);
			
			GameObject objCoin5 = Pooling_CS.Instance.GetReusableObj (coinName);
			posX = Random.Range (-posDevAdd, posDevAdd);
			posZ = Random.Range (-posDevAdd, posDevAdd);
			objCoin5.transform.position = new Vector3 (transform.position.x + posX, 0.0f, transform.position.z + posZ);
			objCoin5.transform.parent = null;
			objCoin5.SetActive (true);
			objCoin5.SendMessage ("ResetObj", SendMessageOptions.DontRequireReceiver);
		}
		else {
			float value = Random.value;
			float posAdd = 0.55f, posDevAdd = 0.15f;
			float posX = 0f, posZ = 0f;
			// One roll picks the drop. Below 0.15 gives a TNT box (15%), below 0.7 one coin (55%),
			// below 0.85 two coins (15%), below 0.95 four coins (10%), and the rest five coins
			// (5%). For example, 0.9 drops four corner coins.
			if(value < 0.15f) {
				string tntBoxName = "Powerups/TntBox_1";
				GameObject objTntBox1 = Pooling_CS.Instance.GetReusableObj (tntBoxName);
				posX = Random.Range (-posDevAdd, posDevAdd);
				posZ = Random.Range (-posDevAdd, posDevAdd);
				objTntBox1.transform.position = new Vector3 (transform.position.x + posX, 0.0f, transform.position.z + posZ);
				objTntBox1.transform.parent = null;
				objTntBox1.SetActive (true);
				objTntBox1.SendMessage ("ResetObj", SendMessageOptions.DontRequireReceiver);
			}
			else if(value < 0.7f) {
				string coinName = "Powerups/Coin_1";
				GameObject objCoin1 = Pooling_CS.Instance.GetReusableObj (coinName);
				posX = Random.Range (-posDevAdd, posDevAdd);
				posZ = Random.Range (-posDevAdd, posDevAdd);
				objCoin1.transform.position = new Vector3 (transform.position.x + posX, 0.0f, transform.position.z + posZ);
				objCoin1.transform.parent = null;
				objCoin1.SetActive (true);
				objCoin1.SendMessage ("ResetObj", SendMessageOptions.DontRequireReceiver);
			}
			else if(value < 0.85f) {
				string coinName = "Powerups/Coin_1";
				GameObject objCoin1 = Pooling_CS.Instance.GetReusableObj (coinName);
				posX = Random.Range (-posDevAdd, posDevAdd);
				posZ = Random.Range (-posDevAdd, posDevAdd);
				// The two coins are placed 0.55 either side of centre along x only.
				objCoin1.transform.position = new Vector3 (transform.position.x + posAdd + posX, 0.0f, transform.position.z + posZ);
				objCoin1.transform.parent = null;
				objCoin1.SetActive (true);
				objCoin1.SendMessage ("ResetObj", SendMessageOptions.DontRequireReceiver);
				
				GameObject objCoin2 = Pooling_CS.Instance.GetReusableObj (coinName);
				posX = Random.Range (-posDevAdd, posDevAdd);
				posZ = Random.Range (-posDevAdd, posDevAdd);
				objCoin2.transform.position = new Vector3 (transform.position.x - posAdd + posX, 0.0f, transform.position.z + posZ);
				objCoin2.transform.parent = null;
				objCoin2.SetActive (true);
				objCoin2.SendMessage ("ResetObj", SendMessageOptions.DontRequireReceiver);
			}
			else if(value < 0.95f) {
				string coinName = "Powerups/Coin_1";
				GameObject objCoin1 = Pooling_CS.Instance.GetReusableObj (coinName);
				posX = Random.Range (-posDevAdd, posDevAdd);
				posZ = Random.Range (-posDevAdd, posDevAdd);
				objCoin1.transform.position = new Vector3 (transform.position.x + posAdd + posX, 0.0f, transform.position.z + posAdd + posZ);
				objCoin1.transform.parent = null;
				objCoin1.SetActive (true);
				objCoin1.SendMessage ("ResetObj", SendMessageOptions.DontRequireReceiver);
				
				GameObject objCoin2 = Pooling_CS.Instance.GetReusableObj (coinName);
				posX = Random.Range (-posDevAdd, posDevAdd);
				posZ = Random.Range (-posDevAdd, posDevAdd);
				objCoin2.transform.position = new Vector3 (transform.position.x - posAdd + posX, 0.0f, transform.position.z - posAdd + posZ);
				objCoin2.transform.parent = null;
				objCoin2.SetActive (true);
				objCoin2.SendMessage ("ResetObj", SendMessageOptions.DontRequireReceiver);
				
				GameObject objCoin3 = Pooling_CS.Instance.GetReusableObj (coinName);
				posX = Random.Range (-posDevAdd, posDevAdd);
				posZ = Random.Range (-posDevAdd, posDevAdd);
				objCoin3.transform.position = new Vector3 (transform.position.x + posAdd + posX, 0.0f, transform.position.z - posAdd + posZ);
				objCoin3.transform.parent = null;
				objCoin3.SetActive (true);
				objCoin3.SendMessage ("ResetObj", SendMessageOptions.DontRequireReceiver);
				
				GameObject objCoin4 = Pooling_CS.Instance.GetReusableObj (coinName);
				posX = Random.Range (-posDevAdd, posDevAdd);
				posZ = Random.Range (-posDevAdd, posDevAdd);
				objCoin4.transform.position = new Vector3 (transform.position.x - posAdd + posX, 0.0f, transform.position.z + posAdd + posZ);
				objCoin4.transform.parent = null;
				objCoin4.SetActive (true);
				objCoin4.SendMessage ("ResetObj", SendMessageOptions.DontRequireReceiver);
			}
			else {
				string coinName = "Powerups/Coin_1";
				GameObject objCoin1 = Pooling_CS.Instance.GetReusableObj (coinName);
				posX = Random.Range (-posDevAdd, posDevAdd);
				posZ = Random.Range (-posDevAdd, posDevAdd);
				objCoin1.transform.position = new Vector3 (transform.position.x + posAdd + posX, 0.0f, transform.position.z + posAdd + posZ);
				objCoin1.transform.parent = null;
				objCoin1.SetActive (true);
				objCoin1.SendMessage ("ResetObj", SendMessageOptions.DontRequireReceiver);
				
				GameObject objCoin2 = Pooling_CS.Instance.GetReusableObj (coinName);
				posX = Random.Range (-posDevAdd, posDevAdd);
				posZ = Random.Range (-posDevAdd, posDevAdd);
				objCoin2.transform.position = new Vector3 (transform.position.x - posAdd + posX, 0.0f, transform.position.z - posAdd + posZ);
				objCoin2.transform.parent = null;
				objCoin2.SetActive (true);
				objCoin2.SendMessage ("ResetObj", SendMessageOptions.DontRequireReceiver);
				
				GameObject objCoin3 = Pooling_CS.Instance.GetReusableObj (coinName);
				posX = Random.Range (-posDevAdd, posDevAdd);
				posZ = Random.Range (-posDevAdd, posDevAdd);
				objCoin3.transform.position = new Vector3 (transform.position.x + posAdd + posX, 0.0f, transform.position.z - posAdd + posZ);
				objCoin3.transform.parent = null;
				objCoin3.SetActive (true);
				objCoin3.SendMessage ("ResetObj", SendMessageOptions.DontRequireReceiver);
				
				GameObject objCoin4 = Pooling_CS.Instance.GetReusableObj (coinName);
				posX = Random.Range (-posDevAdd, posDevAdd);
				posZ = Random.Range (-posDevAdd, posDevAdd);
				objCoin4.transform.position = new Vector3 (transform.position.x - posAdd + posX, 0.0f, transform.position.z + posAdd + posZ);
				objCoin4.transform.parent = null;
				objCoin4.SetActive (true);
				objCoin4.SendMessage ("ResetObj", SendMessageOptions.DontRequireReceiver);
				
				GameObject objCoin5 = Pooling_CS.Instance.GetReusableObj (coinName);
				posX = Random.Range (-posDevAdd, posDevAdd);
				posZ = Random.Range (-posDevAdd, posDevAdd);
				objCoin5.transform.position = new Vector3 (transform.position.x + posX, 0.0f, transform.position.z + posZ);
				objCoin5.transform.parent = null;
				objCoin5.SetActive (true);
				objCoin5.SendMessage ("ResetObj", SendMessageOptions.DontRequireReceiver);
			}
			
			// The integer overload of Random.Range excludes its maximum, so zero to three enemies
			// spawn. Enemies appear only in this non-tree branch.
			int spawnEnemyNum = Random.Range(0, 4);
			for(int i=0;i<spawnEnemyNum;i++) {
				// Again exclusive, so the index is 0, 1 or 2 for the three names.
				int ranIdx = Random.Range(0, enemiesName.Length);
				string enemyName = enemiesName[ranIdx];
				GameObject objEnemy = Pooling_CS.Instance.GetReusableObj (enemyName);
				// Enemies scatter up to 1.5 from the centre on x and z. The float overload of
				// Random.Range includes both ends.
				objEnemy.transform.position = new Vector3 (transform.position.x + Random.Range(-1.5f, 1.5f), 0.0f, transform.position.z + Random.Range(-1.5f, 1.5f));
				objEnemy.transform.parent = null;
				objEnemy.SetActive (true);
				objEnemy.SendMessage ("ResetObj", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	/// <summary>
	/// Handles a collision forwarded from elsewhere. Only colliders tagged "Player" count, and each
	/// such hit posts the impact sound before anything else happens.
	/// </summary>
	public void MyOnCollisionEnter(Collision collision) {
		if (collision.collider.tag == "Player") {
			WwiseController_CS.Instance.PostEvent (soundCollision, gameObject);
			bool turbo = false;
			PlayerController_CS playerScript;
			// The player script is found by the object name "Player", not through the collider. If
			// that object or its script is missing, the hit plays the sound but does no damage.
			GameObject player = GameObject.Find ("Player");
			if(player != null) {
				playerScript = player.GetComponent<PlayerController_CS>();
				if(playerScript != null) {
					turbo = playerScript.IsTurbo();
					// A turbo hit breaks the building at once, whatever the hit count.
					if(turbo) {
						playerScript.BuildingBroken();
						Broken ();
					}
					else {
						// With collisionMax 5, the fifth normal hit breaks the building. Hits one
						// to four only tint it and spawn impact particles.
						collisionNum++;
						if(collisionNum >= collisionMax) {
							playerScript.BuildingBroken();
							Broken();
						}
						else {
							float redAdd = 0.0f;
							// For example, after three hits this gives 1 - 0.2 × 3 = 0.4, so the
							// tint becomes (1, 0.4, 0.4).
							redAdd = 1 - (redAddStep * collisionNum);
							modelMeshRender.material.color = new Color(1.0f, redAdd, redAdd);
							// Particles appear at the first contact point, parented to the
							// building with identity local rotation. Hits with no contact points
							// tint the building without particles.
							if(collision.contacts.Length > 0) {
								ContactPoint contact = collision.contacts[0];
								GameObject obj = Pooling_CS.Instance.GetReusableObj ("Buildings/BuildingsPartilesCollision_1");
								obj.transform.parent = transform;
								obj.transform.position = contact.point;
								obj.transform.localRotation = Quaternion.identity;
								obj.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
								BuildingsPartilesCollision_CS trailPartile = obj.GetComponent<BuildingsPartilesCollision_CS>();
								obj.SetActive (true);
								// Set runs after activation, matching the order used for debris.
								trailPartile.Set ();
							}
						}
					}
				}
			}
		}
	}
}
