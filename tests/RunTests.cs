/*
 * Tests of starting a run: pressing play on the free first character in the shop, and the whole
 * game run through Program.Main and checked by its printed log.
 */
using UnityEngine;
using Xunit;

public class RunTests {
	[Fact]
	public void PlayOnTheFreeCharacterStartsTheRun () {
		GameScene s = TestScene.Build ();
		Host.Run (1f);
		string log = TestScene.Log (() => s.shop.OnClick (0));
		Assert.True (s.gameController.IsPlaying ());
		Assert.True (s.gameController.characters [0].activeSelf);
		Assert.False (s.gameController.characters [1].activeSelf);
		Assert.False (s.blocksController.homeViewFlag);
		Assert.True (s.enemiesController.IsInvoking ("Spawning"));
		Assert.Contains ("cd=Selected+Character+HERO", log);
	}

	[Fact]
	public void TheStartPlaysARunThatBreaksBuildings () {
		int code = 0;
		string log = TestScene.Log (() => code = Program.Main ());
		Assert.Equal (0, code);
		Assert.Contains ("Menu: 9 home-view blocks", log);
		Assert.Contains ("Hit Buildings/Bellagio_1: tint RGBA(1.000, 0.800, 0.800, 1.000)", log);
		Assert.Contains ("Broken Buildings/Building_1", log);
		// The summary must show at least two digits of metres, 20 seconds, all 9 blocks active and
		// between 2 and 9 broken buildings.
		Assert.Matches ("Run over: [1-9][0-9]+ M in 20 s, 9 blocks active, [2-9] buildings broken", log);
	}
}
