// Stand-in for DOTween (DG.Tweening): a small working replacement with the members the game calls. This file: the tween, its callback and the enums.
using System;

namespace DG.Tweening {
	public delegate void TweenCallback ();

	public enum Ease { Linear, OutBounce, OutSine, OutElastic }

	public enum LoopType { Restart, Yoyo }

	public enum RotateMode { LocalAxisAdd }

	public class Tweener {
		internal readonly UnityEngine.Object target;
		internal TweenCallback onComplete;
		internal bool killed;
		readonly float duration;
		readonly Action<float> apply;
		int loops = 1;
		LoopType loopType = LoopType.Restart;
		int cycle;
		float elapsed;

		// apply sets the target at a position from 0 (start value) to 1 (end value).
		internal Tweener (UnityEngine.Object target, float duration, Action<float> apply) {
			this.target = target;
			this.duration = duration;
			this.apply = apply;
		}

		// loops -1: until killed.
		public Tweener SetLoops (int loops, LoopType loopType) {
			this.loops = loops;
			this.loopType = loopType;
			return this;
		}

		// Every ease runs as linear.
		public Tweener SetEase (Ease ease) {
			return this;
		}

		public Tweener OnComplete (TweenCallback action) {
			onComplete = action;
			return this;
		}

		// Moves the tween on by deltaTime; true when it has reached its end. Frame times summed in floats
		// fall a hair short of the duration: within a tenth of a millisecond counts as reached.
		internal bool Advance (float deltaTime) {
			elapsed += deltaTime;
			while (elapsed + 1e-4f >= duration) {
				cycle++;
				if (loops != -1 && cycle >= Math.Max (loops, 1)) {
					apply (Position (cycle - 1, 1f));
					return true;
				}
				if (duration <= 0f) {
					elapsed = 0f;
					break;
				}
				elapsed -= duration;
			}
			apply (Position (cycle, duration > 0f ? Math.Max (elapsed, 0f) / duration : 0f));
			return false;
		}

		// Yoyo runs the odd cycles backwards.
		float Position (int cycle, float progress) {
			return loopType == LoopType.Yoyo && cycle % 2 == 1 ? 1f - progress : progress;
		}
	}
}
