/*
 * ResetObj restarts a random 5 to 8 second timer, after which the powerup returns to the pool.
 */
using UnityEngine;

public class PowerupManager_CS : MonoBehaviour {

	public void ResetObj () {
		if (IsInvoking ("AutoRemoveObj")) {
			CancelInvoke ("AutoRemoveObj");
		}
		Invoke ("AutoRemoveObj", Random.Range (5.0f, 8.0f));
	}

	void AutoRemoveObj () {
		Pooling_CS.Instance.PushReusableObj (gameObject);
	}
}
