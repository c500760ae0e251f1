/*
 * Hangar schedule wall object that opens the shared schedule view through option 0 like the other
 * schedules, but fixes its own position in the constructor.
 */
using Globals;
using RoomsControls;

namespace shipObjects
{
    public class hangar_schedule : ship_object
    {
        public hangar_schedule()
        {
            setSize(1);
            roomType = 20;
            isUnique = true;
            isWallObject = true;
            interactionText.Add("View Schedule");
            // setLocation resolves the room at construction time and also sets objectType to
            // COMMAND_SCHEDULE_WALL. If no room exists at that spot yet, roomId and currentRoom
            // stay unset.
            setLocation(3, -1, 4, ObjectList.ObjectTypes.COMMAND_SCHEDULE_WALL);
            name = "Hangar Schedule";
        }

        public override void objectClick(UnityEngine.GameObject gameObject, room aCurrentRoom) { currentRoom = aCurrentRoom; }
        public override void interactionOption(int interactionChoice) { if (interactionChoice == 0) { ship_schedule.viewSchedule = true; } }
    }
}
