/*
 * Plays a timed unlock sequence with DOTween and Invoke: the gear spins for 0.5 s, the wheel sound
 * stops at 0.5 s, and the door swings at 0.8 s. 0.75 s later the safe transform shrinks while the
 * character container grows to 4x. OnDisable cancels a pending door opening and calls Restore,
 * which resets the rotations saved in Start and the scales.
 */
using UnityEngine;
using DG.Tweening;

public class SafeUnlockAnimation_CS : MonoBehaviour {

	public Transform gear;
	public Transform door;
	public Transform safe;
	public Transform characterCont;

	Quaternion defaultDoorRotation;
	Quaternion defaultGearRotation;

	void Start () {
		defaultDoorRotation = door.localRotation;
		defaultGearRotation = gear.localRotation;
	}

	void Update () {
	
	}

	public void Animate()
	{
		// Rotations are added to the current ones, so a replay without Restore leaves the gear and
		// door turned further; 1200 degrees is three and a third turns.
		gear.DOLocalRotate (new Vector3 (0f, 0f, 1200f), 0.5f, RotateMode.LocalAxisAdd);
		Invoke ("StopWheelSounds",0.5f);
		Invoke ("OpenDoor", 0.8f);
		WwiseController_CS.Instance.PostEvent ("cassaforte_start", gameObject);
	}

	void StopWheelSounds()
	{
		WwiseController_CS.Instance.PostEvent ("cassaforte_stop", gameObject);
	}

	public void OpenDoor()
	{
		door.DOLocalRotate (new Vector3 (0f, -120f, 0f), 0.5f, RotateMode.LocalAxisAdd);
		Invoke ("ScaleAnim", 0.75f);

		WwiseController_CS.Instance.PostEvent ("cassaforte_sportello", gameObject);
		WwiseController_CS.Instance.PostEvent ("cassaforte_premio", gameObject);
	}

	public void ScaleAnim()
	{
		safe.DOScale (new Vector3 (0f, 0f, 0f), 0.2f);
		characterCont.DOScale (new Vector3 (4f, 4f, 4f), 0.3f).SetEase (Ease.OutElastic);
	}

	public void Restore()
	{
		door.localRotation = defaultDoorRotation;
		gear.localRotation = defaultGearRotation;
		safe.localScale = new Vector3 (1f, 1f, 1f);
		characterCont.localScale = new Vector3 (1f, 1f, 1f);
	}

	void OnEnable()
	{

	}

	void OnDisable()
	{
		if (IsInvoking ("OpenDoor")) {
			CancelInvoke ("OpenDoor");
		}
		Restore ();
	}

}
