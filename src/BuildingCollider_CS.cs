/*
 * Passes each collision that this object receives to the assigned building manager's
 * MyOnCollisionEnter.
 */
using UnityEngine;

#pragma warning disable 0168
public class BuildingCollider_CS : MonoBehaviour {

    public BuildingManager_CS buildingManager;

    // Use this for initialization
    void Start () {
	
	}
	
	void OnCollisionEnter(Collision collision) {
	    buildingManager.MyOnCollisionEnter(collision);	
	}
}
