using UnityEngine;
using System;
using System.Collections.Generic;
using RoomsControls;

namespace shipObjects
{
	/// <summary>
	/// Unique quarters console. Choice 0 is "Available Missions" and 1 is "Current Missions", in
	/// the order they were added to interactionText. Both open the mission map.
	/// </summary>
	public class captain_console:ship_object
	{
		
		public captain_console() {
			setSize(1);
			roomType = 14;
			objectType = Globals.ObjectList.ObjectTypes.CAPTAIN_CONSOLE;
			isUnique = true;
			name = "Captain's Console";
			interactionText.Add("Available Missions");
			interactionText.Add("Current Missions");
		}
		
		
		
		public override void objectClick(GameObject gameObject, room aCurrentRoom) {
			currentRoom = aCurrentRoom;
			List<string> interaction = new List<string> ();
		}

		public override void interactionOption(int interactionChoice) {

			if (interactionChoice == 0) {
				Player.commander_controls.showMap();
			} else if (interactionChoice == 1) {
				Player.commander_controls.showMap();
			} 
		}
	}
}
