/*
 * A one-tile wall object for the bar's room type. Its only action, View Schedule, sets the
 * ship_schedule.viewSchedule flag, and clicking it just records the room.
 */
using RoomsControls;
using UnityEngine;

namespace shipObjects
{
    public class bar_schedule : ship_object
    {
        public bar_schedule()
        {
            setSize(1);
            roomType = 4;
            name = "Bar Schedule";
            isUnique = true;
            isWallObject = true;
            interactionText.Add("View Schedule");
        }

        //OVERRIDE OBJECTCLICK
        public override void objectClick(GameObject gameObject, room aCurrentRoom)
        {
            currentRoom = aCurrentRoom;
        }
        //END

        //INTERACTION OPTION SELECT
        public override void interactionOption(int interactionChoice)
        {
            if(interactionChoice == (int)ObjectInteractions.VIEW_SCHEDULE)
            {
                ship_schedule.viewSchedule = true;
            }
        }
        //END
    }
}
