/*
 * Counts buildings broken since StartGame and reports each new total to missions, when missions is
 * set.
 */
using UnityEngine;

public class PlayerController_CS : MonoBehaviour {

	public bool turbo = false;
	public Missions_CS missions;

	private int buildingsBroken = 0;

	public bool IsTurbo () {
		return turbo;
	}

	public void StartGame () {
		buildingsBroken = 0;
	}

	public void BuildingBroken () {
		buildingsBroken++;
		if (missions != null) {
			missions.SetBuildingsDestroyed (buildingsBroken);
		}
	}
}
