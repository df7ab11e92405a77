// Stand-in for Standard Assets' MotionBlur (UnityStandardAssets.ImageEffects): an image effect of the renderer, here a plain Behaviour.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects {
	public class MotionBlur : Behaviour {}
}
