using UnityEngine;

public class invalidRoomIcon : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		// The name needs at least two '_' parts, or indexing throws. This is checked every frame.
		string[] currentTile = name.Split('_');
		string floorZPosition = currentTile[1];
		
		//invalid rooms should be destoyed
		if(RoomsControls.rooms.CheckMissingObjects(floorZPosition))
		{			
			//destroy instance
			Destroy(this.gameObject);			
			return;
		}
	}
}
