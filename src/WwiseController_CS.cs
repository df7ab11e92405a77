/*
 * Singleton wrapper around the Wwise sound engine that survives scene loads. It loads the sound
 * bank once and posts events and RTPC values on game objects.
 */
using UnityEngine;

public class WwiseController_CS : MonoBehaviour {

	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public static bool initialized=false;
	
	public static WwiseController_CS instance=null;
	
	/// <summary>
	/// If accessed before any Awake has run, it searches the scene for the controller and marks the
	/// found object to persist across scenes.
	/// </summary>
	public static WwiseController_CS Instance
	{
		get 
		{
			if(instance == null)
			{
				instance = FindObjectOfType(typeof(WwiseController_CS)) as WwiseController_CS;
				
				if(instance != null)
				{		
					DontDestroyOnLoad(instance.gameObject);
				}
			}
			return instance;
		}
	}
	
	void Awake()
	{
		if (instance==null)
		{
			instance=this;
			DontDestroyOnLoad(this);
		}
		else
		{
			// Any later copy, such as one in a newly loaded scene, destroys its own game object so
			// that only one controller remains.
			if(this!=instance)
				Destroy(gameObject);
		}
	}
	
	public bool IsInitialized()
	{
		return initialized;
	}
	
	public void SetInitialized()
	{
		if (!initialized) {			
			initialized=true;
			Instance.LoadBank("goat_soundbank.bnk");
			Instance.PostEvent("initialize",gameObject);
		}
	}
	
	public void SetChiliOn()
	{
		Instance.PostEvent("chili_on",gameObject);
		Debug.Log("CHILI ON");
	}
	
	public void SetChiliOff()
	{
		Instance.PostEvent("chili_off",gameObject);
	}
	
	public void PostEvent(string eventName, GameObject anObj)
	{
		Collider objCollide=anObj.GetComponent<Collider>();					
		// An object without a collider gets a disabled BoxCollider before the event is posted.
		// SetRTPCValue repeats the same step.
		if( (objCollide==null))
		{
			BoxCollider bc = anObj.AddComponent<BoxCollider>();
		    bc.enabled = false;
		}
		AkSoundEngine.PostEvent(eventName,anObj);
		
	}	
	
	public void SetRTPCValue(string eventName, float value,GameObject anObj)
	{
		Collider objCollide=anObj.GetComponent<Collider>();					
		if( (objCollide==null))
		{
			BoxCollider bc = anObj.AddComponent<BoxCollider>();
		    bc.enabled = false;
		}
		AkSoundEngine.SetRTPCValue(eventName,value,anObj);
	}
	
	public void LoadBank(string bankName)
	{
		uint bankID;
		AkSoundEngine.LoadBank(bankName,-1,out bankID);
	}
}
