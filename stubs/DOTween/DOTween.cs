// Stand-in for DOTween (DG.Tweening): a small working replacement with the members the game calls. This file: DOTween.Kill and the MonoBehaviour that drives the tweens.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening {
	public static class DOTween {
		static DOTweenComponent driver;
		static readonly List<Tweener> tweens = new List<Tweener> ();

		// Kills, without completing them, the tweens made on that target.
		public static void Kill (object target) {
			foreach (Tweener tween in tweens)
				if (ReferenceEquals (tween.target, target))
					tween.killed = true;
			tweens.RemoveAll (tween => tween.killed);
		}

		internal static Tweener Add (Tweener tween) {
			// A destroyed driver (the scene was cleared) compares == null: start again with a new one.
			if (driver == null) {
				tweens.Clear ();
				driver = new GameObject ("[DOTween]").AddComponent<DOTweenComponent> ();
			}
			tweens.Add (tween);
			return tween;
		}

		internal static void Step (float deltaTime) {
			foreach (Tweener tween in tweens.ToArray ()) {
				if (tween.killed)
					continue;
				if (tween.target == null) {
					tween.killed = true;
				} else if (tween.Advance (deltaTime)) {
					tween.killed = true;
					tweens.Remove (tween);
					if (tween.onComplete != null)
						tween.onComplete ();
				}
			}
			tweens.RemoveAll (tween => tween.killed);
		}
	}

	// Lives on the "[DOTween]" object and advances every tween once a frame.
	public class DOTweenComponent : MonoBehaviour {
		void Update () {
			DOTween.Step (Time.deltaTime);
		}
	}
}
