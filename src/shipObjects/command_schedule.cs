/*
 * A unique one-tile wall object in the command room. Its only interaction, choice 0, sets the
 * static RoomsControls.ship_schedule.viewSchedule flag to true. Clicking it stores the current
 * room.
 */
using UnityEngine;
using CrewMembers;
using RoomsControls;

namespace shipObjects
{
	public class command_schedule:ship_object
		{

		public command_schedule() {
			setSize(1);
			roomType = 0;
			objectType = Globals.ObjectList.ObjectTypes.COMMAND_SCHEDULE_WALL;
			isUnique = true;
			isWallObject = true;
			interactionText.Add ("View Schedule");
			name = "Command Schedule";
		}

		public override void objectClick(GameObject gameObject, room aCurrentRoom) {
			currentRoom = aCurrentRoom;
		}

		public override void interactionOption (int interactionChoice)
		{
			if (interactionChoice == 0) {
				RoomsControls.ship_schedule.viewSchedule = true;
			}
		}
	}
}
