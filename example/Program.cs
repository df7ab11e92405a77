// The game's start: builds the scene (GameScene), then plays as a person would while the host does Unity's part:
// a second in the menu, a click on the free character, then a run straight ahead that smashes the buildings on
// its way.
using System.Linq;
using UnityEngine;

public static class Program {
	const float runSeconds = 20f, tick = 0.1f;

	public static int Main () {
		Random.InitState (7);
		GameScene s = GameScene.Build ();
		Host.Run (1f);
		Debug.Log ("Menu: " + s.blocksController.blocksActive.Count + " home-view blocks around the player");

		Debug.Log ("Click on the selected character, " + s.shop.GetStoreName (0));
		s.shop.OnClick (0);
		var run = new Vector3 (0f, 0f, 6f);
		int broken = 0;
		for (float t = 0f; t < runSeconds; t += tick) {
			BuildingManager_CS building = Nearest (s.player.transform.position);
			if (building != null) {
				// The building stops the player until it breaks.
				s.playerBody.velocity = Vector3.zero;
				Host.Contact (building.GetComponentInChildren<BuildingCollider_CS> ().gameObject, "OnCollisionEnter", s.playerCollider, s.player.transform.position);
				if (building.building.activeInHierarchy)
					Debug.Log ("Hit " + building.name + ": tint " + building.modelMeshRender.material.color);
				else {
					broken++;
					Debug.Log ("Broken " + building.name + ": " + FindActive<PowerupManager_CS> () + " powerups, " + FindActive<TntManager_CS> () + " TNT, " + FindActive<Enemy_CS> () + " enemies around");
				}
			} else
				s.playerBody.velocity = run;
			Host.Run (tick);
		}
		Debug.Log ("Run over: " + s.hud.metersInGameText.text + " in " + runSeconds + " s, " + s.blocksController.blocksActive.Count + " blocks active, " + broken + " buildings broken");
		return 0;
	}

	// The intact building within reach of the player, if any.
	static BuildingManager_CS Nearest (Vector3 position) {
		return Object.FindObjectsOfType<BuildingManager_CS> ()
			.Where (b => b.tag != "TreeChristmas" && b.building.activeInHierarchy)
			.FirstOrDefault (b => (b.transform.position - position).magnitude < 1.5f);
	}

	static int FindActive<T> () where T : Object {
		return Object.FindObjectsOfType<T> ().Length;
	}
}
