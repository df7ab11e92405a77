/*
 * Drives a pooled traffic car forward at a random speed while the player is near. It stops the car
 * at crossings, behind stopped cars or after a collision. A repeating check every 0.2 seconds sets
 * the move flag, and FixedUpdate turns the flags into velocity. Trigger and collision callbacks
 * either set crossFlag or copy the speed of the car ahead. A hit from the player or an enemy
 * breaks the car once, and ResetObj restores it for reuse from the pool.
 */
using UnityEngine;

public class Car_CS : MonoBehaviour {

	Rigidbody rigidBody;
	
	bool crossFlag = false;
	bool otherCarFlag = false;
	
	Vector3 startAngle;
	Transform myTransform;
	
	float speed;
	
	public MeshRenderer bodyRenderer;
	
	public ParticleSystem smokeParticle;
	
	bool brokenFlag = false;
	
	float destroyTimer = 0.0f;
	float destroyTime = 2.0f;
	bool onCollisionStay = false;
	
	bool exploded = false;
	Transform playerTransform;
	bool move = false;
	public bool tnt = false;
	
	string soundName = "car_impact";
	
	/// <summary>
	/// Distance on the ground plane, in world units, within which the car starts moving.
	/// </summary>
	float minDistance = 6.0f;
	// Use this for initialization
	void Start () {
		rigidBody = GetComponent<Rigidbody>();
		
		myTransform = transform;
		
		startAngle = myTransform.eulerAngles;
		
		speed = Random.Range(1f, 2f);
	}
	
	void OnEnable()
	{
		// The guard stops a second repeating check from being started when the car is enabled
		// again from the pool.
		if (!IsInvoking ("CheckPos"))
			InvokeRepeating ("CheckPos", 0.1f, 0.2f);
	}
	void OnDisable()
	{
		if (IsInvoking ("CheckPos"))
			CancelInvoke("CheckPos");
	}	
	
	public void SetPlayer(Transform playerTransformRec)
	{
		playerTransform = playerTransformRec;
	}
	// Update is called once per frame
	void FixedUpdate () {
		if (!crossFlag && move)
		{						
				// Resetting the rotation and angular velocity on every step keeps the car heading
				// in its starting direction even after bumps.
				myTransform.eulerAngles = startAngle;
				
				rigidBody.velocity = (transform.forward*speed);
				
				rigidBody.angularVelocity = new Vector3(0.0f, 0.0f, 0.0f);
			
			
		}
		else
		{			
			rigidBody.velocity = new Vector3(0.0f, 0.0f, 0.0f);
		}
	}
	
	void Update()
	{
	}
	
	void CheckPos()
	{
		if(playerTransform!=null){
		
			Vector2 playerPos = new Vector2(playerTransform.position.x,playerTransform.position.z);
			Vector2 carPos = new Vector2(transform.position.x,transform.position.z);
			
			// Height is ignored. For example, the player at (0, 0, 0) and the car at (3, 5, 4)
			// give a distance of 5, which is under 6, so move becomes true.
			Vector2 distance = carPos-playerPos;
			
			if(Mathf.Abs(distance.magnitude)<minDistance){
				move = true;
			}				
			else{
				move = false;
			}
		
		}else{
		
		}
	}
	
	void Explode()
	{		
		GameObject particleObj = Pooling_CS.Instance.GetReusableObj("Enemies/EnemyParticlesExplosion_1");
		particleObj.transform.position = transform.position;
		particleObj.transform.localRotation =  Quaternion.identity;
		particleObj.transform.parent = (transform.parent);
		
		BuildingsPartilesCollision_CS scriptObj = particleObj.GetComponent<BuildingsPartilesCollision_CS>();
		particleObj.SetActive(true);
		scriptObj.Set();
		
		
		Pooling_CS.Instance.PushReusableObj(gameObject);
	}
	
	void OnTriggerEnter(Collider other){		
		if(other.tag == "CrossTrigger")
		{				
			crossFlag = true;
		}
		else if(other.tag == "CarBackTrigger")
		{
			// Matching the speed of the car whose back trigger was entered keeps this car from
			// running into it.
			speed = other.GetComponentInParent<Car_CS>().GetSpeed();
		}
	}
	
	void OnTriggerStay(Collider other)
	{
		if(other.tag == "CarBackTrigger")
		{
			// A car queued behind a stopped car stops as well, so a halt spreads back along the
			// line.
			if(other.GetComponentInParent<Car_CS>().GetCrossFlag())
				crossFlag = true;
			else
				speed = other.GetComponentInParent<Car_CS>().GetSpeed();
		}
	}
	
	public void OnCollisionStay(Collision collision)
	{
		if(collision.collider.tag == "Player")
		{
			onCollisionStay = true;
		}
	}
	
	void OnCollisionEnter(Collision collision){				
		if(collision.collider.tag == "Car" || collision.collider.tag == "Building")
		{			
			crossFlag = true;			
		}
		else if(collision.collider.tag == "Player" || collision.collider.tag == "Enemy")
		{											
			// brokenFlag makes the break effects run only once, until ResetObj clears it.
			if(!brokenFlag)
			{				
				crossFlag = true;
				brokenFlag = true;
				bodyRenderer.material.color = Color.black;
				
				smokeParticle.Play();
				
				WwiseController_CS.Instance.PostEvent(soundName,gameObject);
				
				if(tnt)
				{
					TntManager_CS scriptObj = gameObject.GetComponent<TntManager_CS>();
					if(scriptObj != null)
					{
						scriptObj.MyOnCollisionEnter(collision);
					}
				}
				
				rigidBody.mass = 1.0f;
			}
		}
	}
	
	public void ResetObj()
	{
		// The setup from Start is repeated here because Start does not run again when a pooled
		// object is reused. The heading is taken from the car's current rotation.
		rigidBody = GetComponent<Rigidbody>();
		
		myTransform = transform;
		
		startAngle = myTransform.eulerAngles;
		
		speed = Random.Range(1f, 2f);
		
		crossFlag = false;
		brokenFlag = false;
		bodyRenderer.material.color = Color.white;
		smokeParticle.Stop();
	}
	
	public float GetSpeed()
	{
		return speed;
	}
	
	public bool GetCrossFlag()
	{
		return crossFlag;
	}
}
