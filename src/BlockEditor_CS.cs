using UnityEngine;

#pragma warning disable 0168
/// <summary>
/// ExecuteInEditMode makes Start and Update run in the editor too, not only in play mode.
/// </summary>
[ExecuteInEditMode]
public class BlockEditor_CS : MonoBehaviour {
    public ObjPlacer_CS[] objPlacer_CS;
    private bool enableObjs = false;
    private bool disableObjs = false;
    private bool removeObjs = false;
    public bool restoreObjs = false;

    public bool forceRemove = false;
    // Use this for initialization
    void Start () {
	
	}

	// Update is called once per frame
	void Update () {
    }
}
