/*
 * Declares a unique bar object with a single Kill Board menu entry; its click handler records the
 * room it was clicked in.
 */
using System.Collections.Generic;
using UnityEngine;
using Globals;
using Player;
using CrewMembers;

namespace shipObjects
{
	public class kill_chart : ship_object
	{
		public kill_chart()
		{
			setSize(1);
			roomType = 4;
			isUnique = true;
			name = "Kill Board";
			interactionText.Add("Kill Board");
		}
		
		public override void objectClick(GameObject gameObject, RoomsControls.room aCurrentRoom)
		{
			this.currentRoom = aCurrentRoom;
			List<string> contributions = new List<string>(); 
		}
		
		
		public override void interactionOption(int interactionChoice)
		{
			if(interactionChoice == 0)
			{
			}
		}
	}
}
