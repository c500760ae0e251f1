/*
 * Each frame, places this sprite just above ParentObject's sprite at the same x, shows it, and
 * copies the parent's sorting order.
 */
using UnityEngine;

public class SelectionScript : MonoBehaviour {

	public GameObject ParentObject;
	private Vector3 myPos = new Vector3(0,0);
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		myPos.x = ParentObject.transform.position.x;
		// For example, a parent at y 1.0 with a sprite height of 0.5 puts this object at y 1.55; z
		// stays 0.
		myPos.y = ParentObject.transform.position.y + (ParentObject.GetComponent<SpriteRenderer>().bounds.size.y + 0.05f);
		gameObject.transform.position = myPos;
		gameObject.GetComponent<SpriteRenderer>().enabled = true;
		gameObject.GetComponent<SpriteRenderer>().sortingOrder = ParentObject.GetComponent<SpriteRenderer>().sortingOrder ;
	}
}
