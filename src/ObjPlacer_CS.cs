/*
 * Stands in the scene as a placeholder that fetches an object from Pooling_CS, parents it to
 * itself and shows or hides it by ground-plane distance to the player. Start reads the name of the
 * child obj, destroys that child, may swap the name for a random variant, then schedules Check
 * repeatedly. Check calls Replace whenever no object is held, then toggles the held object's
 * active state. Reset returns a reusable object to the pool and clears objReal, so the next Check
 * fetches a new one.
 */
using UnityEngine;

public class ObjPlacer_CS : MonoBehaviour
{
	Vector2 playerPos;
	float minDistance = 13f;

	Transform playerTransform;
	float minDistancePush = 30f;

	public GameObject obj;
	public GameObject objReal;

	public bool replace;
	public bool reusable;
	public bool replaced;
	public float minDistanceAdd;
	public string objName;
	bool inited;

	public bool notHidden;

	void Awake()
	{
		replace = true;

		// Hides the design-time child at once, so it never shows before Start destroys it.
		if(!inited)
			if(obj!=null)
				obj.SetActive(false);
		inited = true;
	}
	void Start () 
	{
		if(obj != null)
		{
			objName = obj.name;
			Destroy(obj);
			obj = null;
		}

		if(objName == "Cars/Car_1")
		{
			// The int overload gives 0 to 99, so values 0 to 5 pick the truck: 6 chances in 100.
			int rng = Random.Range(0,100);
			if(rng <= 5 )
				objName = "Cars/TruckTnt";
			else
			{
				// The int overload excludes 6, so each of Car_1 to Car_5 gets an equal share of
				// the remaining draws.
				int typeRNG = Random.Range(1,6);
				switch (typeRNG)
				{
				case 1:
					objName = "Cars/Car_1";
					break;

				case 2:
					objName = "Cars/Car_2";
					break;

				case 3:
					objName = "Cars/Car_3";
					break;

				case 4:
					objName = "Cars/Car_4";
					break;

				case 5:
					objName = "Cars/Car_5";
					break;

				default:
					objName = "Cars/Car_1";
					break;
				}
			}
		}
		else if(objName == "UrbanFurniture/Tree_1")
		{
			if(Random.value < 0.25f)
				  objName = "UrbanFurniture/TreeChristmas_1";
		}
		else if(objName == "UrbanFurniture/Tree_2")
		{
			if(Random.value < 0.25f)
				 objName = "UrbanFurniture/TreeChristmas_2";
		}

		// Random delays spread the Check calls of many placers over different frames.
		float invokeTime = Random.Range(0.05f,0.15f);
		float repeatTime = Random.Range(0.15f,0.25f);
		InvokeRepeating("Check",invokeTime,repeatTime);
	}

	void Check()
	{
		if(objReal == null)
			Replace();

		if(playerTransform != null && objReal != null)
		{
			// Only x and z count, so height differences never affect visibility.
			playerPos = new Vector2(playerTransform.position.x,playerTransform.position.z);
			Vector2 pos = new Vector2(objReal.transform.position.x,objReal.transform.position.z);
			Vector2 dis = pos - playerPos;

			// With minDistance 13 and minDistanceAdd 7, an object 15 units away is shown and one
			// 25 units away is hidden.
			if(Mathf.Abs(dis.magnitude) < minDistance + minDistanceAdd)
			{
				// set visible
				SetObjActive();
			}
			else
			{
				SetObjInactive();
			}

		}

	}

	void Replace()
	{
		replaced = true;

		if(objName == null)
			if(obj!=null)
			{
				objName = obj.name;
				Destroy(obj);
				obj = null;
			}

		if(reusable)
		{
			objReal = Pooling_CS.Instance.GetReusableObj(objName);

			// Only the first component found in this chain is reset; Enemy_CS objects are reused
			// without a reset, and a Car_CS is reset below, once placed, so it takes this heading.
			BuildingManager_CS bmc = objReal.GetComponent<BuildingManager_CS>();
			if(bmc != null)
				bmc.ResetObj();
			else
			{
				Car_CS carC = objReal.GetComponent<Car_CS>();
				if(carC != null)
				{}
				else
				{
					Car_Off_CS carOffC = objReal.GetComponent<Car_Off_CS>();
					if(carOffC != null)
						carOffC.ResetObj();
					else
					{
						Enemy_CS enemyC = objReal.GetComponent<Enemy_CS>();
						if(enemyC != null)
						{}
						else
						{
							PowerupManager_CS powerupManagerC = objReal.GetComponent<PowerupManager_CS>();
							if(powerupManagerC != null)
								powerupManagerC.ResetObj();
							else
							{
								UrbanFurniture_CS urbanFurnitureC = objReal.GetComponent<UrbanFurniture_CS>();
								if(urbanFurnitureC != null)
									urbanFurnitureC.ResetObj();
								else
									objReal.SendMessage("ResetObj",SendMessageOptions.DontRequireReceiver);
							}
						}
					}
				}
			}
		}
		else
		{
			objReal = Pooling_CS.Instance.GetAnObj(objName);
		}



		if(objReal != null)
		{
			// The placeholder's position and rotation fix where the pooled object appears.
			objReal.transform.parent = transform;
			objReal.transform.localPosition = Vector3.zero;
			objReal.transform.localRotation = Quaternion.identity;
			if(reusable && objReal.GetComponent<Car_CS>() != null)
				objReal.GetComponent<Car_CS>().ResetObj();
				// This line runs for every placed object, not only cars.
				objReal.SendMessage("SetPlayer",playerTransform,SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			Debug.Log("Null: "+objName);
		}
	}

	void SetObjActive()
	{
		if(objReal != null)
			if(!objReal.activeInHierarchy)
				objReal.SetActive(true);
	}

	void SetObjInactive()
	{
		if(objReal != null)
			if(objReal.activeInHierarchy)
				objReal.SetActive(false);
	}

	public void SetPlayerTransform(Transform playerTransformRec)
	{
		playerTransform = playerTransformRec;
	}

	public void Reset()
	{
		// Only objects fetched as reusable go back to the pool.
		if(replaced && reusable)
		{
			Pooling_CS.Instance.PushReusableObj(objReal);
			replaced = false;
			objReal = null;
		}
	}
}
