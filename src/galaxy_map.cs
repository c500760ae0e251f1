using UnityEngine;
using System;
using gameGUI;
using shipSelection;
using Globals;
using RoomsControls;
using CanvasControls;


public class galaxy_map : MonoBehaviour {
	private void OnMouseDown() {
		if(masterGUI.CheckOverGUI())
			return;
		string[] hold_name = gameObject.name.Split('_');
		if(hold_name.Length >= 3) {
			// The fields are read from the end of the name: wall, floor, then room id last. Any
			// prefix before them is ignored.
			int temp_id = Convert.ToInt32(hold_name[hold_name.Length - 1]);
			int wall = Convert.ToInt32(hold_name[hold_name.Length - 3]);
			int floor = Convert.ToInt32(hold_name[hold_name.Length - 2]);
			if(!battleships.destroyPrompt && !masterGUI.CheckOverGUI() && CanvasController.IsBuildRoomsCanvasActive()) {
				// destroy selection doesn't include button (destroy mode is toggled on or off so its either on destroy mode or not)
				shipSelection.BuildSelections cur_type = battleships.getCurrentBuildSelection();
				if(cur_type == shipSelection.BuildSelections.DestroySelection) {
					RoomsControls.room hold_room = rooms.getRoom(wall, temp_id);
					// The object is removed from the room data before its GameObject is destroyed.
					hold_room.removeObject(wall, floor, false);
					Destroy(gameObject);
				}
			}
		}
	}
}
