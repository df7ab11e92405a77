/*
 * Keeps enemies near this spawner topped up from the pool. StartSpawning runs Spawning after one
 * second and then every five seconds, until StopSpawning or destruction.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemiesController_CS : MonoBehaviour {

	private int difficult = 0;

	private List <Enemy_CS> enemies = new List <Enemy_CS> ();

	private int maxEnemiesStart = 3;
	private int maxEnemies = 3;
	public string[] enemiesNames;

	void Start () {
	}

	void Update () {
	}

	public void SetDifficult (int difficultRec) {
		difficult = difficultRec;
	}

	public void StartSpawning () {
		InvokeRepeating ("Spawning", 1.0f, 5.0f);
	}
	
	public void StopSpawning () {
		if (IsInvoking ("Spawning")) {
			CancelInvoke ("Spawning");
		}
	}

	void Spawning () {

		maxEnemies = maxEnemiesStart + difficult;
		// Drops destroyed or deactivated entries, so an enemy returned to the pool frees its slot.
		// For example, difficulty 2 gives 3 + 2 = 5 slots.
		enemies.RemoveAll (listed => listed == null || !listed.gameObject.activeInHierarchy);
		while (enemies.Count < maxEnemies) {
			// Each new enemy uses a prefab name picked at random from enemiesNames.
			GameObject obj = Pooling_CS.Instance.GetReusableObj (enemiesNames [Random.Range (0, enemiesNames.Length)]);
			// When the pool returns nothing, filling stops and the gap waits for the next run.
			if (obj == null) {
				break;
			}
			obj.transform.position = transform.position;
			obj.transform.localRotation = Quaternion.identity;
			Enemy_CS enemy = obj.GetComponent <Enemy_CS> ();
			enemy.SetEnemiesController (this);
			enemy.SetDifficult (difficult);
			obj.SetActive (true);
			enemy.ResetObj ();
			enemies.Add (enemy);
		}
	}

	public void RemoveEnemy (Enemy_CS enemyRec) {
		enemies.Remove (enemyRec);
	}

	void OnDestroy () {
		if (IsInvoking ("Spawning")) {
			CancelInvoke ("Spawning");
		}
	}
}
