/*
 * Sets size 3, room type 8 and the briefing-screen object type, and adds no behaviour of its own.
 */
using UnityEngine;
using RoomsControls;
using Globals;
using PathFinding;

namespace shipObjects 
{
	public class briefing_room_monitor : ship_object
	{
		public briefing_room_monitor()
		{
			setSize(3);
			roomType = 8;
			objectType = ObjectList.ObjectTypes.BRIEFING_ROOM_SCREEN_WALL;
		}
	}
}
