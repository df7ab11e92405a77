/*
 * Tests of the street's breakable and moving objects (buildings, cars, parked cars, TNT, the
 * Ferris wheel, food, furniture, powerups and the flying car), driven by simulated contacts and
 * frames on the host. Pooled takes an object from Pooling_CS by prefab path, and Hit sends a
 * contact message to a target's object as if a given collider touched it. Several tests pin
 * UnityEngine.Random with fixed seeds just before a draw, so the asserted counts and delays come
 * out the same on every run.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StreetTests {
	/// <summary>
	/// Activates the pooled object and runs one frame, so its first-frame code has run before the
	/// test reads the component.
	/// </summary>
	static T Pooled<T> (string path) {
		var obj = Pooling_CS.Instance.GetReusableObj (path);
		obj.SetActive (true);
		Host.Run (Host.step);
		return obj.GetComponent<T> ();
	}

	/// <summary>
	/// The message defaults to OnCollisionEnter, and callers pass OnTriggerEnter or OnTriggerStay
	/// for triggers. The contact point is the origin.
	/// </summary>
	static void Hit (Component target, Collider by, string call = "OnCollisionEnter") {
		Host.Contact (target.gameObject, call, by, Vector3.zero);
	}

	[Fact]
	public void HitsTintABuildingTheFifthOrATurboBreaksIt () {
		TestScene.Build ();
		// mission 1, saved before the scene starts: destroy 2 buildings
		PlayerPrefs.SetInt ("mission_1", 5);
		PlayerPrefs.SetInt ("Mission_DestroyBuildings", 2);
		// The saved mission must be in PlayerPrefs before the scene is built, so the scene is
		// built a second time after TestScene.Build has cleared the saved values.
		GameScene s = GameScene.Build ();
		Host.Run (0.2f);
		s.shop.OnClick (0);
		var b = Object.FindObjectOfType<BuildingManager_CS> ();
		var wall = b.GetComponentInChildren<BuildingCollider_CS> ();
		// An enemy's hit leaves the building white: only the player's hits are asserted to tint
		// it.
		Hit (wall, Pooled<Collider> ("Enemies/Enemies_1/EnemyDalek"));
		Assert.Equal (Color.white, b.modelMeshRender.material.color);
		// The loop runs four times, with g at 0.8, 0.6, 0.4 and 0.2. Each player hit logs
		// building_impact and lowers green and blue by 0.2. The fifth hit, below the loop, breaks
		// the building.
		for (float g = 0.8f; g > 0.1f; g -= 0.2f) {
			Assert.Contains ("building_impact", TestScene.Log (() => Hit (wall, s.playerCollider)));
			Assert.Equal (new Color (1f, g, g), b.modelMeshRender.material.color);
		}
		Hit (wall, s.playerCollider);
		Assert.False (b.building.activeSelf);
		Host.Run (Host.step);
		// One broken building is not enough for the saved target of 2. The frame before this check
		// gives the missions a chance to count it.
		Assert.False (s.missions.IsMission_1_Passed ());
		// ResetObj clears the tint. After a single ordinary hit, a hit in turbo breaks the
		// building at once, and that second break passes the mission.
		b.ResetObj ();
		Assert.Equal (Color.white, b.modelMeshRender.material.color);
		Hit (wall, s.playerCollider);
		Assert.Equal (new Color (1f, 0.8f, 0.8f), b.modelMeshRender.material.color);
		s.playerController.turbo = true;
		Hit (wall, s.playerCollider);
		Assert.False (b.building.activeSelf);
		Host.Run (Host.step);
		Assert.True (s.missions.IsMission_1_Passed ());
	}

	[Fact]
	public void BrokenDropsByBandAndKind () {
		TestScene.Build ();
		string[] names = { "Powerups/Tnt", "Powerups/Coin", "Enemies/Enemies_2", "Powerups/Bell" };
		// Counts the objects whose names start with each prefix, seeds Random, breaks the object
		// (optionally calling BrokenExt first) and returns the count differences joined by commas,
		// in the order of names.
		string Drops (string path, int seed, bool ext = false) {
			var b = Pooled<BuildingManager_CS> (path);
			int[] Count () => names.Select (n => Object.FindObjectsOfType<Transform> ().Count (t => t.name.StartsWith (n))).ToArray ();
			int[] before = Count ();
			Random.InitState (seed);
			if (ext)
				b.BrokenExt ();
			b.Broken ();
			return string.Join (",", Count ().Select ((n, i) => n - before [i]));
		}
		// "boxes,coins,enemies:seed", first draws near band edges
		foreach (string c in new [] { "1,0,2:41", "0,1,2:21", "0,2,2:50", "0,4,3:389", "0,5,0:10" })
			Assert.Equal (c.Substring (0, 5) + ",0", Drops ("Buildings/Building_1", int.Parse (c.Substring (6))));
		// With seed 12, calling BrokenExt before Broken leaves nothing new. The same seed gives
		// five coins for the Christmas tree and a single bell for Bellagio.
		Assert.Equal ("0,0,0,0", Drops ("Buildings/Building_1", 12, true));
		Assert.Equal ("0,5,0,0", Drops ("UrbanFurniture/TreeChristmas_1", 12));
		Assert.Equal ("0,0,0,1", Drops ("Buildings/Bellagio_1", 12));
	}

	[Fact]
	public void EffectsPlayThenGoBackToThePool () {
		GameScene s = TestScene.Build ();
		var b = Pooled<BuildingManager_CS> ("Buildings/Building_1");
		// The contact point Vector3.one becomes the position of the hit particles.
		Host.Contact (b.GetComponentInChildren<BuildingCollider_CS> ().gameObject, "OnCollisionEnter", s.playerCollider, Vector3.one);
		var hit = b.GetComponentInChildren<BuildingsPartilesCollision_CS> ();
		Assert.Equal (Vector3.one, hit.transform.position);
		Assert.True (hit.particles_1.isPlaying && hit.particles_2.isPlaying);
		b.BrokenExt ();
		var debris = b.GetComponentInChildren<Debris_CS> ();
		Assert.All (debris.particles, p => Assert.True (p.isPlaying));
		// The hit effect is still active at 1.4 s and back under the Pooling parent by 1.6 s. The
		// debris is still active 2.9 s after BrokenExt and pooled by 3.1 s.
		Host.Run (1.4f);
		Assert.True (hit.gameObject.activeSelf);
		Host.Run (0.2f);
		Assert.Equal ("Pooling", hit.transform.parent.name);
		Host.Run (1.3f);
		Assert.True (debris.gameObject.activeSelf);
		Host.Run (0.2f);
		Assert.Equal ("Pooling", debris.transform.parent.name);
	}

	[Fact]
	public void CarsDriveNearThePlayerAndStop () {
		GameScene s = TestScene.Build ();
		Host.Run (1f);
		Car_CS car = Object.FindObjectOfType<Car_CS> ();
		Rigidbody body = car.GetComponent<Rigidbody> ();
		// After 1 s the car drives forward at its own speed. Five seconds later it has stopped on
		// its own, at a z between 5.1 and 5.7.
		Assert.Equal (Vector3.forward * car.GetSpeed (), body.velocity);
		Host.Run (5f);
		Assert.Equal (Vector3.zero, body.velocity);
		Assert.InRange (car.transform.position.z, 5.1f, 5.7f);
		s.player.transform.position = car.transform.position;
		Car_CS ahead = Pooled<Car_CS> ("Cars/Car_2");
		ahead.transform.position = car.transform.position + Vector3.forward * 2f;
		ahead.SetPlayer (s.player.transform);
		// The car ahead sits 2 units in front. Its Back collider is tagged CarBackTrigger, so
		// entering it makes the following car match the speed of the car ahead within 0.3 s.
		Collider back = GameScene.Child<BoxCollider> ("Back", ahead.transform);
		back.tag = "CarBackTrigger";
		Hit (car, back, "OnTriggerEnter");
		Host.Run (0.3f);
		Assert.Equal (Vector3.forward * ahead.GetSpeed (), body.velocity);
		Assert.Equal (body.velocity, ahead.GetComponent<Rigidbody> ().velocity);
		Collider cross = GameScene.Child<BoxCollider> ("Cross", null);
		cross.tag = "CrossTrigger";
		// A CrossTrigger stops the car ahead. Staying in its back trigger then stops the following
		// car as well.
		Hit (ahead, cross, "OnTriggerEnter");
		Host.Run (Host.step);
		Assert.Equal (Vector3.zero, ahead.GetComponent<Rigidbody> ().velocity);
		Hit (car, back, "OnTriggerStay");
		Host.Run (Host.step);
		Assert.Equal (Vector3.zero, body.velocity);
		// wrecked, given back by its marker and taken again: it drives and breaks anew
		Hit (car, s.playerCollider);
		ObjPlacer_CS marker = car.GetComponentInParent<ObjPlacer_CS> ();
		marker.Reset ();
		Host.Run (0.6f);
		// After Reset and 0.6 s, the marker hands out the same car object again, white, without
		// smoke and driving, and it can be wrecked anew.
		Assert.Same (car.gameObject, marker.objReal);
		Assert.Equal (Color.white, car.bodyRenderer.material.color);
		Assert.False (car.smokeParticle.isPlaying);
		Assert.Equal (Vector3.forward * car.GetSpeed (), body.velocity);
		Assert.Contains ("car_impact", TestScene.Log (() => Hit (car, s.playerCollider)));
	}

	[Fact]
	public void HitsWreckACarOnceAndTheTntTruckExplodes () {
		GameScene s = TestScene.Build ();
		Car_CS car = Pooled<Car_CS> ("Cars/Car_1"), truck = Pooled<Car_CS> ("Cars/TruckTnt");
		// A post's hit leaves the car untouched. An enemy's hit logs car_impact, blackens the body
		// and starts the smoke. A later player hit logs nothing, so a car is wrecked only once.
		Hit (car, GameScene.Child<BoxCollider> ("Post", null));
		Assert.Equal (Color.white, car.bodyRenderer.material.color);
		Assert.Contains ("car_impact", TestScene.Log (() => Hit (car, Pooled<Collider> ("Enemies/Enemies_1/EnemyDalek"))));
		Assert.Equal (Color.black, car.bodyRenderer.material.color);
		Assert.True (car.smokeParticle.isPlaying);
		Assert.Empty (TestScene.Log (() => Hit (car, s.playerCollider)));
		var tnt = truck.GetComponent<TntManager_CS> ();
		// The TNT truck explodes on the player: the sound is posted, its childObj is hidden and
		// its particles play.
		Assert.Contains ("building_explosion", TestScene.Log (() => Hit (truck, s.playerCollider)));
		Assert.False (tnt.childObj.activeSelf);
		Assert.True (tnt.particles_1.isPlaying);
	}

	[Fact]
	public void ParkedCarsWreckThroughRelaysAndReset () {
		GameScene s = TestScene.Build ();
		// The parked car is wired by hand: a body with a renderer and rigidbody, a smoke particle
		// system, a ChildCollider_CS child, and a CollisionSends_CS relay whose obj points at the
		// car. Hits reach the car through both the child and the relay.
		var car = GameScene.Child<Car_Off_CS> ("Parked", null);
		car.childObj = GameScene.Make ("Body", car.transform, Vector3.zero, typeof (MeshRenderer), typeof (Rigidbody)).transform;
		car.bodyRenderer = car.childObj.GetComponent<MeshRenderer> ();
		car.smokeParticle = GameScene.Child<ParticleSystem> ("Smoke", car.transform);
		var child = GameScene.Child<ChildCollider_CS> ("Collider", car.transform);
		var relay = GameScene.Child<CollisionSends_CS> ("Relay", null);
		relay.obj = car.gameObject;
		Hit (child, GameScene.Child<BoxCollider> ("Post", null));
		Assert.Equal (Color.white, car.bodyRenderer.material.color);
		Assert.Contains ("car_impact", TestScene.Log (() => Hit (child, Pooled<Collider> ("Enemies/Enemies_1/EnemyDalek"))));
		Assert.Equal (Color.black, car.bodyRenderer.material.color);
		Assert.True (car.smokeParticle.isPlaying);
		Assert.Empty (TestScene.Log (() => Hit (relay, s.playerCollider)));
		car.childObj.localPosition = Vector3.one;
		car.childObj.gameObject.SetActive (false);
		// ResetObj restores the colour, stops the smoke, moves the body back to local zero and
		// reactivates it, after which a hit through the relay wrecks the car again.
		car.ResetObj ();
		Assert.Equal (Color.white, car.bodyRenderer.material.color);
		Assert.False (car.smokeParticle.isPlaying);
		Assert.Equal (Vector3.zero, car.childObj.localPosition);
		Assert.True (car.childObj.gameObject.activeSelf);
		Assert.Contains ("car_impact", TestScene.Log (() => Hit (relay, s.playerCollider)));
	}

	[Fact]
	public void TntExplodesOnceOnThePlayerAndLeaves () {
		GameScene s = TestScene.Build ();
		var tnt = Pooled<TntManager_CS> ("Powerups/TntBox_1");
		var trigger = GameScene.Child<ChildCollider_CS> ("Trigger", tnt.transform);
		// seeds 35 and 12: delays near 5 s and near 8 s
		Random.InitState (35);
		tnt.ResetObj ();
		var box = tnt.GetComponent<Collider> ();
		// Contacts from the TNT's own box collider, whether trigger or collision, do not set it
		// off.
		Hit (trigger, box, "OnTriggerEnter");
		Hit (trigger, box);
		Assert.True (tnt.childObj.activeSelf);
		Assert.Contains ("building_explosion", TestScene.Log (() => Hit (trigger, s.playerCollider, "OnTriggerEnter")));
		Assert.False (tnt.childObj.activeSelf);
		// Once exploded, further player contacts of either kind log nothing.
		Assert.Empty (TestScene.Log (() => {
			Hit (trigger, s.playerCollider, "OnTriggerEnter");
			Hit (trigger, s.playerCollider);
		}));
		Assert.True (tnt.particles_1.isPlaying && tnt.particles_2.isPlaying);
		// Still active at 4.9 s. Reseeding and ResetObj then re-arm it: the child is visible again
		// and the particles are stopped.
		Host.Run (4.9f);
		Assert.True (tnt.gameObject.activeSelf);
		Random.InitState (12);
		tnt.ResetObj ();
		Assert.True (tnt.childObj.activeSelf);
		Assert.False (tnt.particles_1.isPlaying || tnt.particles_2.isPlaying);
		Host.Run (0.2f);
		// A player collision also sets it off. With the seed-12 delay, the TNT is back under the
		// Pooling parent 8.1 s after the reset.
		Assert.Contains ("building_explosion", TestScene.Log (() => Hit (trigger, s.playerCollider)));
		Host.Run (7.9f);
		Assert.Equal ("Pooling", tnt.transform.parent.name);
	}

	[Fact]
	public void FerrisWheelBreaksOnceAndResetsFoodIsEaten () {
		GameScene s = TestScene.Build ();
		// The wheel is wired by hand: a kinematic ring body, a base, and a debris prefab path.
		var w = GameScene.Child<FrerrisWheel_CS> ("Wheel", null);
		w.ferrisWheelBody = GameScene.Child<Rigidbody> ("Ring", w.transform);
		w.ferrisWheelBody.isKinematic = true;
		w.ferrisWheel = w.ferrisWheelBody.transform;
		w.ferrisBase = GameScene.Make ("Base", w.transform, Vector3.zero).transform;
		w.particlesPrefabName = "Buildings/BuildingsDebris_1";
		var hit = GameScene.Child<ChildCollider_CS> ("Collider", w.transform);
		Collider enemy = Pooled<Collider> ("Enemies/Enemies_1/EnemyDalek");
		Hit (hit, GameScene.Child<BoxCollider> ("Post", null));
		Assert.True (w.ferrisBase.gameObject.activeSelf);
		// An enemy's hit hides the base and releases the ring from kinematic control, whereas a
		// post's hit changes nothing.
		Hit (hit, enemy);
		Assert.False (w.ferrisBase.gameObject.activeSelf);
		Assert.False (w.ferrisWheelBody.isKinematic);
		Hit (hit, s.playerCollider);
		// After both the enemy's and the player's hits, exactly one Debris_CS with playing
		// particles is under the wheel.
		Assert.True (Assert.Single (w.GetComponentsInChildren<Debris_CS> ()).particles [0].isPlaying);
		w.ferrisWheel.localPosition = Vector3.one;
		// ResetObj shows the base again, returns the ring to local zero and makes it kinematic, so
		// the next player hit breaks the wheel again.
		w.ResetObj ();
		Assert.True (w.ferrisBase.gameObject.activeSelf);
		Assert.Equal (Vector3.zero, w.ferrisWheel.localPosition);
		Assert.True (w.ferrisWheelBody.isKinematic);
		Hit (hit, s.playerCollider);
		Assert.False (w.ferrisBase.gameObject.activeSelf);

		var food = GameScene.Child<Food_CS> ("Food", null);
		food.foodObj = GameScene.Make ("Pizza", food.transform, Vector3.zero);
		// An enemy entering the food's trigger leaves foodObj in place. The player entering it
		// clears foodObj.
		Hit (food, enemy, "OnTriggerEnter");
		Assert.True (food.foodObj != null);
		Hit (food, s.playerCollider, "OnTriggerEnter");
		Assert.True (food.foodObj == null);
	}

	[Fact]
	public void FurnitureAndPowerupsResetFlyingCarBobs () {
		TestScene.Build ();
		var tree = Pooled<UrbanFurniture_CS> ("UrbanFurniture/Tree_2");
		tree.childObj.gameObject.SetActive (false);
		tree.childObj.localPosition = Vector3.one;
		// ResetObj reactivates the tree's childObj and returns it to local zero.
		tree.ResetObj ();
		Assert.True (tree.childObj.gameObject.activeSelf);
		Assert.Equal (Vector3.zero, tree.childObj.localPosition);

		var coin = Pooled<PowerupManager_CS> ("Powerups/Coin_1");
		// Seeds 35 and 12 give the coin the same timings as the TNT test: still active at 4.9 s,
		// and after a reseeded reset, still active at 0.2 s but pooled by 8.1 s.
		Random.InitState (35);
		coin.ResetObj ();
		Host.Run (4.9f);
		Assert.True (coin.gameObject.activeSelf);
		Random.InitState (12);
		coin.ResetObj ();
		Host.Run (0.2f);
		Assert.True (coin.gameObject.activeSelf);
		Host.Run (7.9f);
		Assert.Equal ("Pooling", coin.transform.parent.name);

		var f = GameScene.Child<FyingCar_CS> ("FlyingCar", null).transform;
		// The flying car bobs: its height is 0.05 at 0.88 s and back to 0 at 1.4 s, to two
		// decimals.
		Host.Run (0.88f);
		Assert.Equal (0.05f, f.localPosition.y, 2);
		Host.Run (0.52f);
		Assert.Equal (0f, f.localPosition.y, 2);
	}
}
