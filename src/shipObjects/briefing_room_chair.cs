/*
 * Defines a one-user briefing room chair that can be repaired from its menu. It reports broken,
 * in-use or empty status and the names of whoever sits in it.
 */
using UnityEngine;
using System.Collections.Generic;
using RoomsControls;
using Globals;
using PathFinding;
using CrewMembers;

namespace shipObjects 
{
	public class briefing_room_chair : ship_object {
		
		public briefing_room_chair()
		{
			setSize(1);
			roomType = 8;
			objectType = ObjectList.ObjectTypes.BRIEFING_ROOM_CHAIR;
			name = "Briefing Room Chair";
			userLayerMod -= 4;
			setMaxUsers(1);
			interactionText.Add("Repair");
			IsUniqueLoc = true;
			uniqueLoc = 2;
		}
		
		public override void objectClick(GameObject gameObject, room aCurrentRoom)
		{
			this.currentRoom = aCurrentRoom;
		}

		public override void interactionOption(int interactionChoice)
		{	
			if(interactionChoice == 0)
			{
				repairRequest(interactionChoice);
			}
		}

		public override string GetStatus()
		{
			// BROKEN is checked before inUse, so a broken chair never reports IN USE.
			if(isBroken())
			{
				return "BROKEN";
			}
			else
			if(this.inUse)
			{
				return "IN USE";
			}
			else
			{
				return "EMPTY";
			}
		}
		
		public override string GetCrewMemberUse()
		{
			// The first known user replaces the default text and each later one is added after a
			// comma, giving for example "A B,C D".
			string retVal  = "NOT IN USE";
			int isFirst = 0;

			foreach(KeyValuePair<int, int> keyPair in this.currentUsers)
			{
				LifeForm crewMember = CompleteCrew.GetCrewMember(keyPair.Value);

				if(crewMember != null)
				{
					if(isFirst > 0)
					{
						retVal += ",";
					}
					else
					{
						retVal = string.Empty;
					}
					retVal += (crewMember.firstName + " " + crewMember.lastName);
					isFirst++;
				}
			}
			return retVal;
		}
	}
}
