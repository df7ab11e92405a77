/*
 * Keeps the camera at a fixed offset from the player. It zooms the orthographic size out while the
 * player moves fast and back in when the player slows down. It also turns motion blur on only
 * while the player controller reports turbo.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class CameraManager_CS : MonoBehaviour {	
	public Camera gameCamera;
	public Transform player;
	Rigidbody playerRigidBody;
	public PlayerController_CS playerController;
	float dist_x, dist_y , dist_z;
	
	float thresholdSize = 2.3f,maximumSize = 2.0f;
	float startSize;
	float cameraSizeUpStep = 0.005f, cameraSizeDownStep = 0.005f;
	float cameraSize;
	
	public MotionBlur effectMotionBlur;
	
	// Use this for initialization
	void Start () {
		
		// The offset comes from the camera's starting local position, so the scene must place the
		// camera relative to the player before Start runs.
		dist_x = transform.localPosition.x;
		dist_z = transform.localPosition.z;
		dist_y = transform.localPosition.y;
		
		startSize = gameCamera.orthographicSize;
		
		cameraSize = startSize;
	}
	
	// Update is called once per frame
	void Update () {
		if(player != null)
		{
			transform.localPosition = new Vector3(player.localPosition.x + dist_x, player.localPosition.y + dist_y, player.localPosition.z + dist_z);
			
			// The rigidbody is looked up lazily, so zooming begins only on the frame after the
			// first lookup.
			if(playerRigidBody == null)
			{
				playerRigidBody = player.GetComponent<Rigidbody>();
			}
			else
			{
				float playerSpeed = player.GetComponent<Rigidbody>().velocity.magnitude;
				
				// Each frame at a speed of 2.3 or more, the size grows by 0.005, capped at 2.0.
				// Below 2.3 it shrinks by 0.005, but never below the starting size.
				if(playerSpeed >= thresholdSize)
				{					
					//zoom out camera in relation to player speed
					
					cameraSize += cameraSizeUpStep;
					
					if(cameraSize >  maximumSize)
						cameraSize = maximumSize;
				}
                else if(playerSpeed < thresholdSize)
				{					
					cameraSize -= cameraSizeUpStep;
					
					if(cameraSize < startSize)
						cameraSize = startSize;
				}
				
				gameCamera.orthographicSize = cameraSize;
			}
			
			if(playerController.IsTurbo())
			{
				effectMotionBlur.enabled = true;
			}
			else
			{
				effectMotionBlur.enabled = false;
			}
		}
		
	}
}
