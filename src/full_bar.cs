/*
 * Removes a placed ship object when it is clicked while the build-rooms canvas is active and the
 * destroy selection is chosen.
 */
using UnityEngine;

public class full_bar : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{	
	}
	
	// Update is called once per frame
	void Update ()
    {		
	}
	
	void OnMouseDown()
	{
		string[] objectNames = this.gameObject.name.Split('_');
		// The last three name segments are read as x, floor id and tile position, so "bar_3_1_7"
		// gives x 3, floor id 1 and tile position 7.
		int tilePosition = System.Convert.ToInt32(objectNames[objectNames.Length-1]);
		int xTilePosition = System.Convert.ToInt32(objectNames[objectNames.Length-3]);
		int floorId = System.Convert.ToInt32(objectNames[objectNames.Length-2]);

		if(shipSelection.battleships.destroyPrompt == false && 
			!gameGUI.masterGUI.CheckOverGUI() &&
			CanvasControls.CanvasController.IsBuildRoomsCanvasActive())
		{
			shipSelection.BuildSelections buildSelection = shipSelection.battleships.getCurrentBuildSelection();		
			if(buildSelection == shipSelection.BuildSelections.DestroySelection)
			{				
				//remove object
				RoomsControls.room newRoom = RoomsControls.rooms.getRoom(xTilePosition, tilePosition);
				newRoom.removeObject(xTilePosition, floorId, false);
				Destroy(this.gameObject);				
			}
		}
	}
}
