using UnityEngine;

public class CarFrontTrigger_CS : MonoBehaviour {
	Car_CS car;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnTriggerEnter(Collider other){		
		if(other.tag == "CrossTrigger")
		{				
			
		}
	}	
}
