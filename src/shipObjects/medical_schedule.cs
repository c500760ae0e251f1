/*
 * Medical room schedule on the wall, marked unique by isUnique. Clicking it records its room, and
 * choosing option 0 opens the shared schedule view by setting ship_schedule.viewSchedule.
 */
using Globals;
using RoomsControls;

namespace shipObjects
{
    public class medical_schedule : ship_object
    {
        public medical_schedule()
        {
            setSize(1);
            roomType = 18;
            objectType = ObjectList.ObjectTypes.MEDICAL_SCHEDULE_WALL;
            isUnique = true;
            isWallObject = true;
            interactionText.Add("View Schedule");
            name = "Medical Schedule";
        }

        public override void objectClick(UnityEngine.GameObject gameObject, room aCurrentRoom) { currentRoom = aCurrentRoom; }
        public override void interactionOption(int interactionChoice) { if (interactionChoice == 0) { ship_schedule.viewSchedule = true; } }
    }
}
