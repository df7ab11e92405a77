/*
 * ResetObj reactivates the child and puts it back at the root's origin, unrotated.
 */
using UnityEngine;

public class UrbanFurniture_CS : MonoBehaviour {

	public Transform childObj = null;

	public void ResetObj () {
		childObj.gameObject.SetActive (true);
		childObj.localPosition = Vector3.zero;
		childObj.localRotation = Quaternion.identity;
	}
}
