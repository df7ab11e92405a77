/*
 * Play-mode tests drive a built game scene with `Host.Run` for simulated seconds and check city
 * tiles, object markers, enemy spawners, enemies and pooling through their side effects: active
 * objects, parent names, positions, velocities and the text that `TestScene.Log` captures. The
 * tiles are checked by coordinate, the markers by position, and the spawners and enemies by
 * counting live `Enemy_CS` objects. A test that passes a seed to `TestScene.Build` relies on the
 * random draws staying in the same order, so the counts and names it asserts are tied to that
 * seed.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests {
	/// <summary>
	/// `Single` throws unless exactly one marker sits at (x, 0, z), so each call also checks that
	/// no two markers share a position.
	/// </summary>
	static ObjPlacer_CS Placer (float x, float z) {
		return Object.FindObjectsOfType<ObjPlacer_CS> ().Single (p => p.transform.position == new Vector3 (x, 0f, z));
	}

	// The tiles are the 3x3 around the tile at (d, d).
	static void Around (List<Block_CS> blocks, float d) {
		// Nine distinct coordinates with every one within 30 of d on both axes: for d = 60 every x
		// and y lies in 30..90.
		Assert.Equal (9, blocks.Select (b => b.blockCoord).Distinct ().Count ());
		Assert.All (blocks, b => Assert.True (Mathf.Abs (b.blockCoord.x - d) <= 30f && Mathf.Abs (b.blockCoord.y - d) <= 30f));
	}

	[Fact]
	public void TheCityFollowsThePlayer () {
		GameScene s = TestScene.Build (1);
		Host.Run (1f);
		// The same list is checked after each move, so it must be updated in place rather than
		// replaced.
		List<Block_CS> blocks = s.blocksController.blocksActive;
		Around (blocks, 0f);
		Assert.All (blocks, b => Assert.StartsWith ("Blocks/HomeView_1", b.name));
		Block_CS start = blocks [0];
		GameObject building = Placer (0f, 10f).objReal;
		s.gameController.SetCharacter (0);
		// The player moves 30 units diagonally at a time, one step each, so the tiles shift one
		// tile per move.
		foreach (float d in new [] { 30f, 60f }) {
			s.player.transform.position = new Vector3 (d, 0f, d);
			Host.Run (Host.step);
		}
		string log = TestScene.Log (() => Host.Run (5f));
		Around (blocks, 60f);
		// Only tiles past the diagonal x + y = 60 are new and expected to be city tiles; the rest
		// are not checked by name.
		Assert.All (blocks.Where (b => b.blockCoord.x + b.blockCoord.y > 60f), b => Assert.StartsWith ("Blocks/City_1", b.name));
		// Unity's overloaded == reports a destroyed object as null, so this checks the first tile
		// was destroyed.
		Assert.True (start == null);
		// The marker's building from the first tile went back to the pool rather than being
		// destroyed with its tile.
		Assert.Equal ("Pooling", building.transform.parent.name);
		Assert.True (Placer (60f, 70f).objReal.activeInHierarchy);
		Assert.Equal (8, s.blocksController.GetEnemySpawner ().Count);
		// seed 1: a spawner's draw spawns at its period, 4.5 s at difficulty 1 (15 s with none handed)
		Assert.Contains ("on Enemies/EnemyParticlesCreation_1", log);
		foreach (float d in new [] { 30f, 0f }) {
			s.player.transform.position = new Vector3 (d, 0f, d);
			Host.Run (Host.step);
		}
		Around (blocks, 0f);
	}

	[Fact]
	public void MarkersShowTheirObjectNearThePlayerAndGiveItBack () {
		GameScene s = TestScene.Build ();
		Host.Run (1f);
		// The near marker is 10 units from the player at the origin and the far one is 40.
		ObjPlacer_CS near = Placer (0f, 10f), far = Placer (0f, 40f);
		Assert.True (near.objReal.activeInHierarchy);
		Assert.False (far.objReal.activeInHierarchy);
		far.minDistanceAdd = 28f;
		Host.Run (0.3f);
		Assert.True (far.objReal.activeInHierarchy);
		// Moving 2 units back makes the distances 12 and 42, which is enough to hide the far
		// object again but not the near one.
		s.player.transform.position = new Vector3 (0f, 0f, -2f);
		Host.Run (0.3f);
		Assert.False (far.objReal.activeInHierarchy);
		Assert.True (near.objReal.activeInHierarchy);
		GameObject building = near.objReal;
		// `Reset` hands the object back to the pool, deactivated, and clears the marker's
		// reference.
		near.Reset ();
		Assert.Null (near.objReal);
		Assert.Equal ("Pooling", building.transform.parent.name);
		Assert.False (building.activeSelf);
		Host.Run (0.3f);
		// The next check takes the same instance back from the pool.
		Assert.Same (building, near.objReal);
		Assert.True (building.activeInHierarchy);
		near.Reset ();
		// With `reusable` off, the marker gets a new instance with the same name while the old one
		// stays in the pool, and `Reset` then keeps the copy.
		near.reusable = false;
		Host.Run (0.3f);
		GameObject copy = near.objReal;
		Assert.NotSame (building, copy);
		Assert.Equal (building.name, copy.name);
		Assert.Equal ("Pooling", building.transform.parent.name);
		near.Reset ();
		Assert.Same (copy, near.objReal);
		// An unknown prefab name returns null and logs the name.
		Assert.Contains ("No prefab: Cars/None", TestScene.Log (() => Assert.Null (Pooling_CS.Instance.GetReusableObj ("Cars/None"))));
	}

	[Fact]
	public void CarAndTreeMarkersDrawTheirVariants () {
		// seed 2: the nine home-view tiles draw a TNT truck, other cars, plain and Christmas trees
		TestScene.Build (2);
		Host.Run (1f);
		string[] names = Object.FindObjectsOfType<ObjPlacer_CS> ().Select (p => p.objReal.name).ToArray ();
		Assert.Contains ("Cars/TruckTnt", names);
		Assert.True (names.Where (n => n.StartsWith ("Cars/Car_")).Distinct ().Count () > 1);
		Assert.Contains ("UrbanFurniture/Tree_1", names);
		Assert.Contains ("UrbanFurniture/TreeChristmas_1", names);
	}

	[Fact]
	public void ASpawnerCreatesAnEnemyAfterItsParticles () {
		TestScene.Build ();
		Host.Run (1f);
		// seed 2: the 70 % draw fails at the first period, at 2.5 s, and spawns at the second
		Random.InitState (2);
		var spawner = GameScene.Make ("EnemySpawner", null, new Vector3 (5f, 0f, 5f), typeof (EnemySpawner_CS)).GetComponent<EnemySpawner_CS> ();
		spawner.SetDifficult (10f);
		// No particles by 4.9 s, but they appear by 5.1 s.
		Assert.DoesNotContain ("EnemyParticlesCreation_1", TestScene.Log (() => Host.Run (4.9f)));
		string log = TestScene.Log (() => Host.Run (0.2f));
		GameObject particles = GameObject.Find ("Enemies/EnemyParticlesCreation_1");
		Assert.Equal (spawner.transform.position, particles.transform.position);
		Assert.True (particles.GetComponent<BuildingsPartilesCollision_CS> ().particles_1.isPlaying);
		Assert.Contains ("Wwise PostEvent deafult on Enemies/EnemyParticlesCreation_1", log);
		Assert.Empty (Object.FindObjectsOfType<Enemy_CS> ());
		Host.Run (0.5f);
		Enemy_CS enemy = Assert.Single (Object.FindObjectsOfType<Enemy_CS> ());
		Assert.Equal (5f, enemy.transform.position.x);
		// Speed 30 at difficulty 10 here and 6 at difficulty 2 below; both fit three times the
		// difficulty.
		Assert.Equal (30f, enemy.GetComponent<Rigidbody> ().velocity.z, 3);
	}

	[Fact]
	public void EnemiesTurnTowardThePlayerAndGoBackToThePoolWhenFarOrFallen () {
		GameScene s = TestScene.Build ();
		GameObject obj = Pooling_CS.Instance.GetReusableObj ("Enemies/Enemies_1/EnemyDalek");
		obj.transform.position = new Vector3 (-10f, 0f, 0f);
		obj.GetComponent<Enemy_CS> ().SetDifficult (2f);
		obj.SetActive (true);
		Host.Run (0.5f);
		// the player, at the origin, is on its right
		Rigidbody body = obj.GetComponent<Rigidbody> ();
		Assert.True (body.angularVelocity.y > 0f);
		Assert.Equal (6f, body.velocity.z, 3);
		// Putting the enemy 60 units from the player sends it back to the pool.
		obj.transform.position = new Vector3 (0f, 0f, 60f);
		Host.Run (0.2f);
		Assert.Equal ("Pooling", obj.transform.parent.name);
		Assert.False (obj.activeSelf);
		// taken again from the pool by the enemies controller, then by a spawner: it chases and leaves again
		var spawner = GameScene.Make ("EnemySpawner", null, new Vector3 (5f, 0f, 5f), typeof (EnemySpawner_CS)).GetComponent<EnemySpawner_CS> ();
		Host.Run (Host.step);
		// Both name lists hold only this object's name, so both sources must take this same pooled
		// object.
		s.enemiesController.enemiesNames = spawner.enemiesNames = new [] { obj.name };
		foreach (System.Action take in new System.Action [] { s.enemiesController.StartSpawning, spawner.SpawnEnemy }) {
			take ();
			Host.Run (1.1f);
			s.enemiesController.StopSpawning ();
			Assert.True (obj.activeSelf);
			obj.transform.position = new Vector3 (-10f, 0f, 0f);
			// The spin is cleared so the later check shows a new turn toward the player.
			body.angularVelocity = Vector3.zero;
			Host.Run (0.5f);
			Assert.True (body.angularVelocity.y > 0f);
			obj.transform.position = new Vector3 (0f, 0f, 60f);
			Host.Run (0.2f);
			Assert.False (obj.activeSelf);
		}
		// Getting the same object back shows it is the only pooled copy and is free again.
		Assert.Same (obj, Pooling_CS.Instance.GetReusableObj (obj.name));
		// Below ground level, the enemy goes back to the pool within one step.
		obj.transform.position = new Vector3 (0f, -2f, 0f);
		obj.SetActive (true);
		Host.Run (Host.step);
		Assert.Equal ("Pooling", obj.transform.parent.name);
		Assert.False (obj.activeSelf);
	}

	[Fact]
	public void TheControllerKeepsUpToMaxEnemiesAliveUntilStopped () {
		GameScene s = TestScene.Build ();
		s.enemiesController.StartSpawning ();
		Host.Run (1.1f);
		Enemy_CS[] enemies = Object.FindObjectsOfType<Enemy_CS> ();
		Assert.Equal (3, enemies.Length);
		// All three start at the same point, (0, 0, 12).
		Assert.All (enemies, e => Assert.Equal (new Vector3 (0f, 0f, 12f), e.transform.position));
		string log = TestScene.Log (enemies [0].DestroyByPlayer);
		GameObject explosion = GameObject.Find ("Enemies/EnemyParticlesExplosion_1");
		Assert.Equal (enemies [0].transform.position, explosion.transform.position);
		Assert.Contains ("Wwise PostEvent enemy_explosion on Enemies/EnemyParticlesExplosion_1", log);
		Assert.Equal (2, Object.FindObjectsOfType<Enemy_CS> ().Length);
		// taken again from the pool by someone else: no longer one of the controller's
		Pooling_CS.Instance.GetReusableObj (enemies [0].name).SetActive (true);
		s.enemiesController.SetDifficult (1);
		Host.Run (5f);
		Assert.Equal (5, Object.FindObjectsOfType<Enemy_CS> ().Length);
		s.enemiesController.StopSpawning ();
		Object.FindObjectsOfType<Enemy_CS> () [1].DestroyByPlayer ();
		// Once stopped, the controller does not replace a destroyed enemy, so four remain.
		Host.Run (5f);
		Assert.Equal (4, Object.FindObjectsOfType<Enemy_CS> ().Length);
	}
}
