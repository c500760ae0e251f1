/*
 * Wall-mounted brig schedule, marked unique by isUnique. Clicking it only records the room it sits
 * in, and its single interaction option opens the shared schedule view by setting the static
 * ship_schedule.viewSchedule flag.
 */
using Globals;
using RoomsControls;

namespace shipObjects
{
    public class brig_schedule : ship_object
    {
        public brig_schedule()
        {
            setSize(1);
            roomType = 10;
            objectType = ObjectList.ObjectTypes.BRIG_SCHEDULE_WALL;
            name = "Brig Schedule";
            isUnique = true;
            isWallObject = true;
            interactionText.Add("View Schedule");
        }

        public override void objectClick(UnityEngine.GameObject gameObject, room aCurrentRoom) {currentRoom = aCurrentRoom;}
        public override void interactionOption(int interactionChoice) { if (interactionChoice == 0) { ship_schedule.viewSchedule = true; } }
    }
}
