/*
 * One shop entry. Its position among its siblings sets both its x position (index times the
 * spacing, so index 2 with spacing 300 gives x 600) and the index it reports when clicked. It
 * counts as unlocked once its store name has a positive PlayerPrefs value; Unlock stores 1 and
 * saves. The price is kept only as set.
 */
using UnityEngine;

public class MyScrollElement_CS : MonoBehaviour {

	public string characterName = string.Empty;
	public string storeName = string.Empty;
	public bool unlocked = false;

	private string price = string.Empty;
	private MyScrollManager_CS manager;

	// debugModeRec unlocks nothing: a locked character stays locked until the store sells it
	public void SetElement (float distRec, MyScrollManager_CS managerRec, bool debugModeRec) {
		manager = managerRec;
		int index = transform.GetSiblingIndex ();
		transform.localPosition = new Vector3 (index * distRec, transform.localPosition.y, transform.localPosition.z);
		CheckLock ();
	}

	public void OnClick () {
		manager.OnClick (transform.GetSiblingIndex ());
	}

	public void Unlock () {
		unlocked = true;
		PlayerPrefs.SetInt (storeName, 1);
		PlayerPrefs.Save ();
	}

	public void CheckLock () {
		if (PlayerPrefs.GetInt (storeName) > 0) {
			unlocked = true;
		}
	}

	public bool IsUnlocked () {
		return unlocked;
	}

	public void SetPrice (string priceRec) {
		price = priceRec;
	}

	public string GetPrice () {
		return price;
	}

	public string GetName () {
		return characterName;
	}

	public string GetStoreName () {
		return storeName;
	}
}
