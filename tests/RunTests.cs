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
		Assert.Contains ("cd=Selected%2BCharacter%2BHERO", log);
	}
}
