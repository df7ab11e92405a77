using UnityEngine;
using DG.Tweening;

#pragma warning disable 0168

public class BellagioSafe_CS : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	}

    /// <summary>
    /// Unity also calls Reset in the editor when the component is added.
    /// </summary>
    public void Reset()
    {
    }

}
