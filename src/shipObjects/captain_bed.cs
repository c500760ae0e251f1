/*
 * A unique three-tile quarters bed with Save and Load menu entries. Clicking it records the
 * current room. interactionOption branches on choice 0 (Save) and choice 1 (Load), which index
 * interactionText in the order the entries were added.
 */
using UnityEngine;
using System.Collections.Generic;
using RoomsControls;

namespace shipObjects
{
	public class captain_bed:ship_object
	{
		
		public captain_bed() {
			setSize(3);
			roomType = 14;
			objectType = Globals.ObjectList.ObjectTypes.CAPTAIN_BED;
			name = "Captain Bed";
			isUnique = true;
			interactionText.Add("Save");
			interactionText.Add("Load");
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
