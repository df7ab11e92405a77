/*
 * Keeps inactive objects by name for reuse, as a scene-surviving singleton. GetReusableObj returns
 * the last object pushed under that name, unparented; otherwise it loads the prefab at that path
 * and instantiates it inactive, or logs and returns null if the prefab is missing. PushReusableObj
 * deactivates the object, parents it under the pool and files it once under its current name.
 * Because lookup goes by name, an object must keep its path as its name to be found again.
 */
using UnityEngine;
using System.Collections.Generic;

public class Pooling_CS : MonoBehaviour {

	private Dictionary <string, List <GameObject>> pool = new Dictionary <string, List <GameObject>> ();

	public static Pooling_CS instance = null;

	public static Pooling_CS Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType (typeof (Pooling_CS)) as Pooling_CS;

				if (instance != null) {
					DontDestroyOnLoad (instance.gameObject);
				}
			}
			return instance;
		}
	}

	void Awake () {
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad (this);
		} else {
			if (this != instance) {
				Destroy (gameObject);
			}
		}
	}

	public GameObject GetReusableObj (string nameRec) {
		List <GameObject> waiting;
		if (pool.TryGetValue (nameRec, out waiting) && waiting.Count > 0) {
			GameObject obj = waiting [waiting.Count - 1];
			waiting.RemoveAt (waiting.Count - 1);
			obj.transform.parent = null;
			obj.name = nameRec;
			return obj;
		}
		return GetAnObj (nameRec);
	}

	public GameObject GetAnObj (string nameRec) {
		Object prefab = Resources.Load (nameRec);
		if (prefab == null) {
			Debug.Log ("No prefab: " + nameRec);
			return null;
		}
		GameObject obj = Instantiate (prefab) as GameObject;
		obj.name = nameRec;
		obj.SetActive (false);
		return obj;
	}

	public void PushReusableObj (GameObject objRec) {
		if (objRec == null) {
			return;
		}
		objRec.SetActive (false);
		objRec.transform.parent = transform;

		List <GameObject> waiting;
		if (!pool.TryGetValue (objRec.name, out waiting)) {
			waiting = new List <GameObject> ();
			pool.Add (objRec.name, waiting);
		}
		if (!waiting.Contains (objRec)) {
			waiting.Add (objRec);
		}
	}
}
