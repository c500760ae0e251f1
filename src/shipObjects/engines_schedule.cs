/*
 * A unique wall object of room type 16 that allows one user; clicking it only stores the room it
 * was clicked in, and option 0 ("View Schedule") sets the shared ship_schedule.viewSchedule flag.
 */
using UnityEngine;
using CrewMembers;
using Globals;
using RoomsControls;
using UnityEngine.UI;

namespace shipObjects
{
	public class engines_schedule : ship_object
	{
		public engines_schedule ()
		{
			setSize (1);
			roomType = 16;
			name = "Engines Schedule";
			isUnique = true;
			isWallObject = true;
			interactionText.Add ("View Schedule");
            
			setMaxUsers (1);
		}

        
		public override void objectClick (GameObject gameObject, room aCurrentRoom)
		{
			currentRoom = aCurrentRoom;
		}

        
		public override void interactionOption (int interactionChoice)
		{
			if (interactionChoice == 0) {
				ship_schedule.viewSchedule = true;
			}
		}

		
	}


}
