/*
 * Handles a two-seat cafe table. While the table is in use, each update plays the eating animation
 * for every seated crew member and wears the table down. The order override sends a crew member to
 * the cafe unless they are already in the eating routine, and the status methods describe the
 * table's state and its seated users.
 */
using UnityEngine;
using System.Collections.Generic;

using CrewMembers;
using PathFinding;
using Globals;
using CanvasControls;
using RoomsControls;

namespace shipObjects 
{
	public class cafe_table : ship_object
	{
		public cafe_table()
		{
			setSize(3);//for Animation handling
			setMaxUsers(2);
			roomType = 12;
			objectType = ObjectList.ObjectTypes.CAFE_TABLE;
			name = "Cafe Table";
			userLayerMod -= 2;
			interactionText.Add("Repair");
		}
		
		public override void useObject()
		{
			//For Animation handling
			if(inUse)
			{
				// Durability drops once per present user per call, so two diners wear the table
				// twice as fast as one.
				foreach(KeyValuePair<int, int> keyPair in currentUsers)
				{
					LifeForm crewMember = CompleteCrew.GetCrewMember(keyPair.Value);

					if(crewMember != null)
					{
						crewMember.currentAnimation.playEatSitChair(crewMember.currentSeat);

						reduceDurability();
						checkIfBroken();
					}
				}
			}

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
		
		public override void CrewOverrideUseObject(CrewMembers.LifeForm crewLifeForm, int roomId)
		{
			// Activities that are already part of getting or eating food only trigger the
			// already-performing response. Any other activity is dropped before the walk-to-cafe
			// order.
			switch(crewLifeForm.currentActivity)
			{
				case activityTypes.activityType.WALK_TO_CAFE:
				case activityTypes.activityType.GET_FOOD:
				case activityTypes.activityType.MOVE_TO_CAFE_TABLE:
				case activityTypes.activityType.EATING:
				case activityTypes.activityType.WAIT_ON_FOOD:
				{
					crewLifeForm.AlreadyPerformingOrder();
				}
				break;
				default:
				{
					crewLifeForm.clearActivity();
					crewLifeForm.RemoveCurrentObject();
					crewLifeForm.currentAnimation.stopTraveling();
					crewLifeForm.currentNeeds.fixingNeed = true;
					crewLifeForm.SetAIOrdered(true, false);
					crewLifeForm.performActivity(activityTypes.activityType.WALK_TO_CAFE, roomId);
				}
				break;
			}
		}

		public override void CrewUseObjectHover(LifeForm currentCrewMember)
		{
			Cursor.SetCursor(GlobalVariables.eatingCursor, Vector2.zero, CursorMode.Auto);
			CanvasController.ShowInteractionTooltip("EAT ORDER", "Order " + currentCrewMember.firstName + " to eat");
		}

		public override string GetStatus()
		{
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
			// This list uses last names only, e.g. "B,D" for two diners whose full names are "A B"
			// and "C D".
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
					retVal += crewMember.lastName;
					isFirst++;
				}
			}
			return retVal;
		}
	}
}
