using UnityEngine;

public class SelectionTextScript : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		// The sorting layer is set by numeric id, not by name.
		GetComponent<MeshRenderer>().sortingLayerID = 1;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
