/*
 * A unique two-tile quarters desk whose single menu entry is Settings. Clicking it records the
 * current room. interactionOption accepts the chosen index but takes no action on it.
 */
using UnityEngine;
using System.Collections.Generic;
using RoomsControls;

namespace shipObjects
{
	public class captain_music_desk:ship_object
	{
		
		public captain_music_desk() {
			setSize(2);
			roomType = 14;
			objectType = Globals.ObjectList.ObjectTypes.CAPTAIN_MUSIC_DESK;
			name = "Music Desk";
			isUnique = true;
			interactionText.Add("Settings");

        }
		
		
		
		public override void objectClick(GameObject gameObject, room aCurrentRoom) {
			currentRoom = aCurrentRoom;
			List<string> interaction = new List<string> ();
		}

		public override void interactionOption(int interactionChoice) {


        }

 
	}
}
