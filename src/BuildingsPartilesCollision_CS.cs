/*
 * Plays two particle systems and a sound at the same time. After 1.5 seconds it hides itself,
 * detaches from its parent and returns to the pool. Call SetSoundName before Set to use a
 * different sound.
 */
using UnityEngine;

public class BuildingsPartilesCollision_CS : MonoBehaviour {
	public ParticleSystem particles_1;
	public ParticleSystem particles_2;
	string soundExplosionName = "deafult";

	// Use this for initialization
	void Start () {
	
	}
	
	public void SetSoundName(string soundExplosionNameRec) {
		soundExplosionName = soundExplosionNameRec;
	}
	
	public void Set() {
		particles_1.Play();
		particles_2.Play();
		
		Invoke("ResetLocal",1.5F);
		WwiseController_CS.Instance.PostEvent(soundExplosionName,gameObject);
	
	}
	
	public void ResetLocal() {
		gameObject.SetActive(false);
		transform.parent = null;
		Pooling_CS.Instance.PushReusableObj(gameObject);
	}
}
