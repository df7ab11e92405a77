/*
 * Destroys foodObj when a collider tagged Player enters this trigger.
 */
using UnityEngine;

public class Food_CS : MonoBehaviour {

	public GameObject foodObj = null;
    
	void Start () {
	}

	void OnTriggerEnter (Collider other) {
		if (other.tag == "Player") {
			Destroy (foodObj);
		}
	}
}
