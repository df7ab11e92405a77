/*
 * Scales the drag threshold with the canvas: 15 pixels at scale 1, 30 at scale 2.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class EventSystemFix_CS : MonoBehaviour {
	public EventSystem myEventSystem = null;
	public Canvas myCanvas = null;

	void Start () {
		Debug.Log ("Val: " + myCanvas.scaleFactor);
		myEventSystem.pixelDragThreshold = (int)( 15.0f * myCanvas.scaleFactor );
	}

	void Update () {}
}
