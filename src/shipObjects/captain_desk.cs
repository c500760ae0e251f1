/*
 * A unique two-tile quarters desk with Completed Missions and Ship Finances menu entries. Clicking
 * it stores the current room. interactionOption branches on choice 0 and choice 1, following the
 * order of the interactionText entries.
 */
using UnityEngine;
using System.Collections.Generic;
using RoomsControls;

namespace shipObjects
{
	public class captain_desk:ship_object
	{
		
		public captain_desk() {
			setSize(2);
			roomType = 14;
			objectType = Globals.ObjectList.ObjectTypes.CAPTAIN_DESK;
			isUnique = true;
			name = "Captain's Desk";
			interactionText.Add("Completed Missions");
			interactionText.Add("Ship Finances");
		}
		
		
		
		public override void objectClick(GameObject gameObject, room aCurrentRoom) {
			currentRoom = aCurrentRoom;
			List<string> interaction = new List<string> ();
		}

		public override void interactionOption(int interactionChoice) {

			if (interactionChoice == 0) {

			} else if (interactionChoice == 1) {
				
			} 
		}
	}
}
