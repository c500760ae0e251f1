/*
 * When the console is clicked while the build-rooms canvas is open with the destroy selection
 * active, and neither a destroy prompt nor GUI is in the way, removes the object from its room and
 * destroys it.
 */
using System;
using CrewMembers;
using RoomsControls;
using shipSelection;
using UnityEngine;

public class command_console_up : MonoBehaviour {

    private void OnMouseDown()
    {
        // Name segments 3, 4 and 5 must be integers: room id, object number and floor. A name with
        // fewer than six segments throws.
        string[] tempName = gameObject.name.Split('_');
        int floor = Convert.ToInt32(tempName[5]);
        int roomID = Convert.ToInt32(tempName[3]);
        int objectNum = Convert.ToInt32(tempName[4]);

        if (!shipSelection.battleships.destroyPrompt){
            if (!gameGUI.masterGUI.CheckOverGUI()){
                if (CanvasControls.CanvasController.IsBuildRoomsCanvasActive()){
                    BuildSelections actionSelected = shipSelection.battleships.getCurrentBuildSelection();
                    if (actionSelected == BuildSelections.DestroySelection){
                        room myRoom = rooms.getRoom(roomID, floor);
                        myRoom.removeObject(roomID, objectNum, false);
                        Destroy(gameObject);
                    }
                }
            }
        }
    }
}
