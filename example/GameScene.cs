// What the Unity editor would hold for the game, built in code: the prefabs that the game loads by path,
// registered with the host, and the scene's objects with their fields wired. Models and art are blank placeholders.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Handles to the built scene's objects and components, filled in by Build so that a driver can
/// read them and call into them.
/// </summary>
public class GameScene {
	public GameObject player;
	public Rigidbody playerBody;
	public Collider playerCollider;
	public PlayerController_CS playerController;
	public CameraManager_CS cameraManager;
	public GameController_CS gameController;
	public BlocksController_CS blocksController;
	public EnemiesController_CS enemiesController;
	public Missions_CS missions;
	public InGameUiContoller_CS hud;
	public MyScrollManager_CS shop;
	public InAppManager_CS store;
	public UnityAds_CS unityAds;
	public GoogleAds_CS googleAds;
	public GoogleAnalytics_CS analytics;
	public Share_CS share;

	/// <summary>
	/// Index 0 goes to city blocks and is tagged Building; index 1 goes to home-view blocks and is
	/// tagged Bellagio, as chosen in Block and Prefabs.
	/// </summary>
	static readonly string[] buildings = { "Buildings/Building_1", "Buildings/Bellagio_1" };

	// A new object under the parent, at the local position.
	public static GameObject Make (string name, Transform parent, Vector3 position, params System.Type[] types) {
		// The types become components when the object is constructed. The parent is set before
		// localPosition, so position is measured from the parent.
		var obj = new GameObject (name, types);
		obj.transform.parent = parent;
		obj.transform.localPosition = position;
		return obj;
	}

	/// <summary>
	/// Shorthand for a child at the parent's origin that carries one component T, returning that
	/// component rather than the object.
	/// </summary>
	public static T Child<T> (string name, Transform parent) where T : Component {
		return Make (name, parent, Vector3.zero, typeof (T)).GetComponent<T> ();
	}

	// An inactive root, so that no callback runs while it is built; Prefab registers it.
	static GameObject Root (string name, string tag, params System.Type[] types) {
		var obj = new GameObject (name);
		obj.SetActive (false);
		obj.tag = tag;
		foreach (System.Type type in types)
			obj.AddComponent (type);
		return obj;
	}

	/// <summary>
	/// Gives an effect its two particle children. Prefabs uses this same layout for the building
	/// collision effect and for both enemy effects.
	/// </summary>
	static void Particles (BuildingsPartilesCollision_CS effect) {
		effect.particles_1 = Child<ParticleSystem> ("Particles_1", effect.transform);
		effect.particles_2 = Child<ParticleSystem> ("Particles_2", effect.transform);
	}

	/// <summary>
	/// The root carries BuildingManager_CS. The Model child is both its renderer and its building
	/// object. The collider hangs under Model, is tagged Building and points back to the manager.
	/// Hiding Model therefore hides the collider too, and Program counts a building as broken once
	/// Model is no longer active in the hierarchy.
	/// </summary>
	static GameObject Building (string path, string tag) {
		GameObject obj = Root (path, tag, typeof (BuildingManager_CS));
		var manager = obj.GetComponent<BuildingManager_CS> ();
		manager.modelMeshRender = Child<MeshRenderer> ("Model", obj.transform);
		manager.building = manager.modelMeshRender.gameObject;
		// No rotating parts: an empty array, not null.
		manager.rotationObjs = new Rigidbody[0];
		var collider = Child<BuildingCollider_CS> ("Collider", manager.building.transform);
		collider.gameObject.AddComponent<BoxCollider> ();
		collider.gameObject.tag = "Building";
		collider.buildingManager = manager;
		return obj;
	}

	/// <summary>
	/// A car prefab tagged Car, with a body, a collider, a body renderer and smoke.
	/// </summary>
	static GameObject Car (string path) {
		GameObject obj = Root (path, "Car", typeof (Rigidbody), typeof (BoxCollider), typeof (Car_CS));
		var car = obj.GetComponent<Car_CS> ();
		car.bodyRenderer = Child<MeshRenderer> ("Body", obj.transform);
		car.smokeParticle = Child<ParticleSystem> ("Smoke", obj.transform);
		// Only the TruckTnt path gets a TntManager_CS with its TNT children and has tnt set true.
		if (path == "Cars/TruckTnt") {
			car.tnt = true;
			Tnt (obj.AddComponent<TntManager_CS> ());
		}
		return obj;
	}

	static void Tnt (TntManager_CS tnt) {
		tnt.childObj = Make ("Tnt", tnt.transform, Vector3.zero);
		tnt.particles_1 = Child<ParticleSystem> ("Particles_1", tnt.transform);
		tnt.particles_2 = Child<ParticleSystem> ("Particles_2", tnt.transform);
	}

	static GameObject Enemy (string path) {
		GameObject obj = Root (path, "Enemy", typeof (Rigidbody), typeof (BoxCollider), typeof (Enemy_CS));
		var enemy = obj.GetComponent<Enemy_CS> ();
		// The raycast target sits half a unit above the enemy's origin; PlayerDirection starts at
		// the origin.
		enemy.raycastTarget = Make ("RaycastTarget", obj.transform, new Vector3 (0f, 0.5f, 0f)).transform;
		enemy.playerDirection = Make ("PlayerDirection", obj.transform, Vector3.zero).transform;
		enemy.soundName = "enemy_on";
		enemy.soundStopName = "enemy_off";
		enemy.soundDestroyName = "enemy_explosion";
		return obj;
	}

	/// <summary>
	/// The Tree child is what UrbanFurniture_CS.ResetObj later reactivates and puts back at the
	/// root's origin, unrotated.
	/// </summary>
	static GameObject Tree (string path) {
		GameObject obj = Root (path, "Untagged", typeof (UrbanFurniture_CS));
		obj.GetComponent<UrbanFurniture_CS> ().childObj = Make ("Tree", obj.transform, Vector3.zero).transform;
		return obj;
	}

	/// <summary>
	/// Puts an ObjPlacer_CS at the given local spot in the block, with a child named after a prefab
	/// path. Every marker is made reusable.
	/// </summary>
	static void Marker (string path, Transform block, Vector3 position) {
		var placer = Make ("Marker", block, position, typeof (ObjPlacer_CS)).GetComponent<ObjPlacer_CS> ();
		placer.obj = Make (path, placer.transform, Vector3.zero);
		placer.reusable = true;
	}

	/// <summary>
	/// A block prefab laid out as follows: a building 10 units ahead, a car 3 to the left, and a
	/// tree 3 to the right and 5 behind. A city block (true) takes buildings[0] plus an enemy
	/// spawner; a home-view block takes buildings[1]. The block is registered under its path, and
	/// its Block_CS is returned for the controller's prefab lists.
	/// </summary>
	static Block_CS Block (string path, bool city) {
		GameObject obj = Root (path, "Untagged", typeof (Block_CS));
		Marker (city ? buildings [0] : buildings [1], obj.transform, new Vector3 (0f, 0f, 10f));
		Marker ("Cars/Car_1", obj.transform, new Vector3 (-3f, 0f, 0f));
		Marker ("UrbanFurniture/Tree_1", obj.transform, new Vector3 (3f, 0f, -5f));
		if (city)
			Make ("EnemySpawner", obj.transform, new Vector3 (5f, 0f, 5f), typeof (EnemySpawner_CS));
		Host.Prefab (path, obj);
		return obj.GetComponent<Block_CS> ();
	}

	/// <summary>
	/// Registers the prefabs the game loads by path. Several roots are named differently from the
	/// path they are registered under, for example Debris as Buildings/BuildingsDebris_1 and TntBox
	/// as Powerups/TntBox_1. The two Christmas trees reuse the building layout under the
	/// TreeChristmas tag.
	/// </summary>
	static void Prefabs () {
		foreach (string path in buildings)
			Host.Prefab (path, Building (path, path == buildings [1] ? "Bellagio" : "Building"));
		foreach (string path in new [] { "UrbanFurniture/TreeChristmas_1", "UrbanFurniture/TreeChristmas_2" })
			Host.Prefab (path, Building (path, "TreeChristmas"));
		GameObject debris = Root ("Debris", "Untagged", typeof (Debris_CS));
		debris.GetComponent<Debris_CS> ().particles = new [] { Child<ParticleSystem> ("Dust", debris.transform), Child<ParticleSystem> ("Bricks", debris.transform) };
		Host.Prefab ("Buildings/BuildingsDebris_1", debris);
		// The two enemy effects are built exactly like the building collision effect, with a
		// BuildingsPartilesCollision_CS and two particle children.
		foreach (string path in new [] { "Buildings/BuildingsPartilesCollision_1", "Enemies/EnemyParticlesCreation_1", "Enemies/EnemyParticlesExplosion_1" }) {
			GameObject effect = Root (path, "Untagged", typeof (BuildingsPartilesCollision_CS));
			Particles (effect.GetComponent<BuildingsPartilesCollision_CS> ());
			Host.Prefab (path, effect);
		}
		// Coin and safe are bare roots tagged Powerup, each with a box collider and a
		// PowerupManager_CS.
		foreach (string path in new [] { "Powerups/Coin_1", "Powerups/BellagioSafe" })
			Host.Prefab (path, Root (path, "Powerup", typeof (BoxCollider), typeof (PowerupManager_CS)));
		// Besides the TNT children, the box gets a Trigger child carrying ChildCollider_CS.
		GameObject box = Root ("TntBox", "Powerup", typeof (BoxCollider), typeof (TntManager_CS));
		Tnt (box.GetComponent<TntManager_CS> ());
		Child<ChildCollider_CS> ("Trigger", box.transform);
		Host.Prefab ("Powerups/TntBox_1", box);
		foreach (string path in new [] { "Enemies/Enemies_1/EnemyCar_1", "Enemies/Enemies_1/EnemyDalek", "Enemies/Enemies_2/EnemyGinger_1", "Enemies/Enemies_2/EnemySnowman_1", "Enemies/Enemies_2/EnemyZombie_1" })
			Host.Prefab (path, Enemy (path));
		foreach (string path in new [] { "Cars/Car_1", "Cars/Car_2", "Cars/Car_3", "Cars/Car_4", "Cars/Car_5", "Cars/TruckTnt" })
			Host.Prefab (path, Car (path));
		foreach (string path in new [] { "UrbanFurniture/Tree_1", "UrbanFurniture/Tree_2" })
			Host.Prefab (path, Tree (path));
	}

	// The prefabs and the scene, on a new host scene; the scene's objects wake when it is built, as on loading.
	public static GameScene Build () {
		Host.Clear ();
		// Prefabs are registered before any scene object exists; Block registers two more further
		// down.
		Prefabs ();
		var s = new GameScene ();
		var scene = new GameObject ("Scene");
		// Everything below is wired under this inactive root, which is only activated at the end
		// of Build.
		scene.SetActive (false);
		Transform root = scene.transform;

		Make ("Pooling", root, Vector3.zero, typeof (Pooling_CS));
		Make ("Wwise", root, Vector3.zero, typeof (WwiseController_CS));
		s.missions = Child<Missions_CS> ("Missions", root);

		// The player is tagged Player. playerCollider is its BoxCollider, fetched through the
		// Collider base type.
		s.player = Make ("Player", root, Vector3.zero, typeof (Rigidbody), typeof (BoxCollider), typeof (PlayerController_CS));
		s.player.tag = "Player";
		s.playerBody = s.player.GetComponent<Rigidbody> ();
		s.playerCollider = s.player.GetComponent<Collider> ();
		s.playerController = s.player.GetComponent<PlayerController_CS> ();
		s.playerController.missions = s.missions;
		// Two empty character children of the player. GameController_CS.SetCharacter activates
		// only the one at the chosen index and hides the other.
		GameObject[] characters = { Make ("Character_0", s.player.transform, Vector3.zero), Make ("Character_1", s.player.transform, Vector3.zero) };
		// As a child of the player, the enemies controller sits 12 units ahead of it and moves
		// with it. Its name list holds only the two Enemies_1 paths.
		s.enemiesController = Make ("EnemiesController", s.player.transform, new Vector3 (0f, 0f, 12f), typeof (EnemiesController_CS)).GetComponent<EnemiesController_CS> ();
		s.enemiesController.enemiesNames = new [] { "Enemies/Enemies_1/EnemyCar_1", "Enemies/Enemies_1/EnemyDalek" };

		// The camera starts 10 units up and 10 units back from the scene origin, and its manager
		// is given the player and the motion blur.
		GameObject camera = Make ("Main Camera", root, new Vector3 (0f, 10f, -10f), typeof (Camera), typeof (MotionBlur), typeof (CameraManager_CS));
		s.cameraManager = camera.GetComponent<CameraManager_CS> ();
		s.cameraManager.gameCamera = camera.GetComponent<Camera> ();
		s.cameraManager.gameCamera.orthographicSize = 1.5f;
		s.cameraManager.player = s.player.transform;
		s.cameraManager.playerController = s.playerController;
		s.cameraManager.effectMotionBlur = camera.GetComponent<MotionBlur> ();

		// BlocksController_CS lives on World, while the blocks themselves go under a separate
		// Blocks container.
		s.blocksController = Child<BlocksController_CS> ("World", root);
		s.blocksController.blocksContainer = Make ("Blocks", root, Vector3.zero).transform;
		// One city prefab and one home-view prefab are listed. A copy of the home-view block is
		// put into the container and marked active, so the menu opens with one block around the
		// player.
		s.blocksController.blocksPrefabs.Add (Block ("Blocks/City_1", true));
		s.blocksController.blocksHomeViewPrefabs.Add (Block ("Blocks/HomeView_1", false));
		Block_CS start = Object.Instantiate (s.blocksController.blocksHomeViewPrefabs [0]);
		start.transform.parent = s.blocksController.blocksContainer;
		s.blocksController.blocksActive.Add (start);

		// The HUD is built before the game controller because the controller receives it as
		// inGameUi.
		s.hud = Hud (root);
		s.gameController = Child<GameController_CS> ("GameController", root);
		s.gameController.player = s.player.transform;
		s.gameController.characters = characters;
		s.gameController.blocksController = s.blocksController;
		s.gameController.enemiesController = s.enemiesController;
		s.gameController.missions = s.missions;
		s.gameController.inGameUi = s.hud;

		// productIds holds only character_1, the store name that Shop gives its second element
		// (character_ plus index 1).
		s.store = Child<InAppManager_CS> ("InAppManager", root);
		s.store.productIds = new [] { "character_1" };
		// Built after the game controller, which the shop manager keeps a reference to.
		s.shop = Shop (root, s.gameController);
		s.unityAds = Child<UnityAds_CS> ("UnityAds", root);
		s.googleAds = Child<GoogleAds_CS> ("GoogleAds", root);
		s.analytics = Child<GoogleAnalytics_CS> ("GoogleAnalytics", root);
		s.analytics.bundleID = "com.example.game";
		s.analytics.appName = "Example";
		s.analytics.appVersion = "1.0";
		s.share = Child<Share_CS> ("Share", root);
		// Activation comes last, once every field above has been assigned.
		scene.SetActive (true);
		return s;
	}

	/// <summary>
	/// The canvas carries InGameUiContoller_CS. The Directional Light is made a child of the scene
	/// root, not of the canvas.
	/// </summary>
	static InGameUiContoller_CS Hud (Transform root) {
		Transform canvas = Make ("Canvas", root, Vector3.zero, typeof (RectTransform), typeof (Canvas)).transform;
		var hud = canvas.gameObject.AddComponent<InGameUiContoller_CS> ();
		hud.gameLight = Child<Light> ("Directional Light", root);
		hud.bloodImg = Make ("Blood", canvas, Vector3.zero, typeof (RectTransform), typeof (Image)).GetComponent<Image> ();
		hud.coinsInGameText = Make ("Coins", canvas, Vector3.zero, typeof (RectTransform), typeof (Text)).GetComponent<Text> ();
		hud.coinsMatchInGameText = Make ("CoinsMatch", canvas, Vector3.zero, typeof (RectTransform), typeof (Text)).GetComponent<Text> ();
		hud.metersInGameText = Make ("Meters", canvas, Vector3.zero, typeof (RectTransform), typeof (Text)).GetComponent<Text> ();
		// Seven head images, each created hidden.
		hud.heads = new Image[7];
		for (int i = 0; i < hud.heads.Length; i++) {
			hud.heads [i] = Make ("Head_" + i, canvas, Vector3.zero, typeof (RectTransform), typeof (Image)).GetComponent<Image> ();
			hud.heads [i].gameObject.SetActive (false);
		}
		return hud;
	}

	/// <summary>
	/// A ScrollRect whose content holds one MyScrollElement_CS per name. The manager component is
	/// added only after the elements exist, and then gets its name, price and arrow children.
	/// </summary>
	static MyScrollManager_CS Shop (Transform root, GameController_CS gameController) {
		GameObject obj = Make ("Shop", root, Vector3.zero, typeof (RectTransform), typeof (ScrollRect));
		var scroll = obj.GetComponent<ScrollRect> ();
		scroll.content = (RectTransform)Make ("Content", obj.transform, Vector3.zero, typeof (RectTransform)).transform;
		string[] names = { "HERO", "ROBOT" };
		for (int i = 0; i < names.Length; i++) {
			var element = Make ("Element_" + i, scroll.content, Vector3.zero, typeof (RectTransform), typeof (MyScrollElement_CS)).GetComponent<MyScrollElement_CS> ();
			element.characterName = names [i];
			// Here the sibling index equals i, which the element uses for its x position and for
			// the index it reports on click. Element 0 is HERO with store name character_0, and it
			// is the only one unlocked from the start.
			element.storeName = "character_" + i;
			element.unlocked = i == 0;
		}
		var shop = obj.AddComponent<MyScrollManager_CS> ();
		shop.gameController = gameController;
		shop.characterNameText = Make ("CharacterName", obj.transform, Vector3.zero, typeof (RectTransform), typeof (Text)).GetComponent<Text> ();
		shop.priceText = Make ("Price", obj.transform, Vector3.zero, typeof (RectTransform), typeof (Text)).GetComponent<Text> ();
		shop.playArrowImage = Make ("PlayArrow", obj.transform, Vector3.zero, typeof (RectTransform), typeof (Image));
		return shop;
	}
}
