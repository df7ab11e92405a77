using UnityEngine;

public class CameraResize_CS : MonoBehaviour {
	public bool resize;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(resize)
		{
			resize = false;
		}
	}
}
