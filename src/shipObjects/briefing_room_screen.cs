/*
 * Declares the briefing room's unique, repairable wall screen, whose click handler only records
 * the room it was clicked in.
 */
using UnityEngine;
using RoomsControls;
using Globals;
using PathFinding;
using CrewMembers;

namespace shipObjects 
{
	public class briefing_room_screen : ship_object
	{
		public briefing_room_screen()
		{
			setSize(3);
			roomType = 8;
			objectType = ObjectList.ObjectTypes.BRIEFING_ROOM_SCREEN_WALL;
			name = "Briefing Room Screen";
			isWallObject = true;
			isUnique = true;
			interactionText.Add("Repair");
		}

		public override void objectClick(GameObject gameObject, room aCurrentRoom)
		{
			this.currentRoom = aCurrentRoom;
		}
	}
}
