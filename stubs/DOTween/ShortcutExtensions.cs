// Stand-in for DOTween (DG.Tweening): a small working replacement with the members the game calls. This file: the tweens of Transform and Image.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening {
	public static class ShortcutExtensions {
		public static Tweener DOLocalMoveX (this Transform target, float endValue, float duration, bool snapping = false) {
			float start = target.localPosition.x;
			return DOTween.Add (new Tweener (target, duration, t => {
				Vector3 p = target.localPosition;
				target.localPosition = new Vector3 (Snap (Lerp (start, endValue, t), snapping), p.y, p.z);
			}));
		}

		public static Tweener DOLocalMoveY (this Transform target, float endValue, float duration, bool snapping = false) {
			float start = target.localPosition.y;
			return DOTween.Add (new Tweener (target, duration, t => {
				Vector3 p = target.localPosition;
				target.localPosition = new Vector3 (p.x, Snap (Lerp (start, endValue, t), snapping), p.z);
			}));
		}

		public static Tweener DOScale (this Transform target, Vector3 endValue, float duration) {
			Vector3 start = target.localScale;
			return DOTween.Add (new Tweener (target, duration, t => target.localScale = Lerp (start, endValue, t)));
		}

		// Pulses the scale around its start, fading out, and ends exactly at the start.
		public static Tweener DOShakeScale (this Transform target, float duration, float strength, int vibrato, float randomness) {
			Vector3 start = target.localScale;
			int shakes = Math.Max (vibrato, 1);
			return DOTween.Add (new Tweener (target, duration, t => {
				// This stub ignores randomness and gives all three axes the same fading sine
				// offset, whereas DOTween shakes in random directions.
				float offset = t >= 1f ? 0f : strength * (1f - t) * (float)Math.Sin (t * Math.PI * 2 * shakes);
				target.localScale = start + new Vector3 (offset, offset, offset);
			}));
		}

		public static Tweener DOLocalRotate (this Transform target, Vector3 endValue, float duration, RotateMode mode) {
			Quaternion start = target.localRotation;
			return DOTween.Add (new Tweener (target, duration, t => target.localRotation = start * Quaternion.Euler (endValue * t)));
		}

		// Fades the alpha of the image's color.
		public static Tweener DOFade (this Image target, float endValue, float duration) {
			float start = target.color.a;
			return DOTween.Add (new Tweener (target, duration, t => {
				Color c = target.color;
				target.color = new Color (c.r, c.g, c.b, Lerp (start, endValue, t));
			}));
		}

		/// <summary>
		/// This stub maps progress to value linearly, whereas DOTween applies the tween's ease,
		/// which is OutQuad by default.
		/// </summary>
		static float Lerp (float a, float b, float t) {
			return t >= 1f ? b : a + (b - a) * t;
		}

		static Vector3 Lerp (Vector3 a, Vector3 b, float t) {
			return t >= 1f ? b : a + (b - a) * t;
		}

		static float Snap (float value, bool snapping) {
			return snapping ? (float)Math.Round (value) : value;
		}
	}
}
