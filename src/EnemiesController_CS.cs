using UnityEngine;
using System.Collections.Generic;

public class EnemiesController_CS : MonoBehaviour {

	private int difficult = 0;

	private List <Enemy_CS> enemies = new List <Enemy_CS> ();

	private int maxEnemiesStart = 3;
	private int maxEnemies = 3;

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

	}

	public void RemoveEnemy (Enemy_CS enemyRec) {
	}

	void OnDestroy () {
		if (IsInvoking ("Spawning")) {
			CancelInvoke ("Spawning");
		}
	}
}
