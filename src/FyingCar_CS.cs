/*
 * Bobs the object's local Y up to 0.07 and back forever, 0.7 s each way, using DOTween.
 */
using UnityEngine;
using DG.Tweening;

public class FyingCar_CS : MonoBehaviour {

	void Start () {
		transform.DOLocalMoveY (0.07f, 0.7f).SetLoops(-1, LoopType.Yoyo);
	}
	
	void Update () {
	}
}
