// Shared by the tests: the example's scene on a fresh host, with fresh saved values and pinned random draws.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public static class TestScene {
	static TestScene () {
		Environment.SetEnvironmentVariable ("PERSISTENT_DATA_PATH", Path.Combine (Path.GetTempPath (), "persistent-data-tests"));
	}

	// The scene of the example, after its first frame (every Start has run).
	public static GameScene Build (int seed = 1) {
		PlayerPrefs.DeleteAll ();
		UnityEngine.Random.InitState (seed);
		GameScene scene = GameScene.Build ();
		Host.Run (Host.step);
		return scene;
	}

	// What the action printed (Debug.Log and the stand-ins' logs).
	public static string Log (Action action) {
		TextWriter console = Console.Out;
		var log = new StringWriter ();
		Console.SetOut (log);
		try {
			action ();
		} finally {
			Console.SetOut (console);
		}
		return log.ToString ();
	}
}
