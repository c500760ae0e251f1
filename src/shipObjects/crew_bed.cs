using UnityEngine;
using System.Collections.Generic;
using CrewMembers;
using CanvasControls;
using RoomsControls;
using Globals;

namespace shipObjects
{
    /// <summary>
    /// A one-person dorm bed. Building it raises the crew limit by one and destroying it lowers the
    /// limit again.
    /// </summary>
    public class crew_bed : ship_object
    {
		//constructor
		public crew_bed() 
		{
			setSize(3);
			roomType = ObjectList.roomTypes.DORM;
			objectType = ObjectList.ObjectTypes.CREW_BED;
			setMaxUsers(1);
			
			//add user interaction options
			interactionText.Add ("Repair");
			
			name = "Crew Bed";
		}

		//when first built add to max crew
		public override void finalizeObject()
		{
			// This must stay paired with the decrement in destroyObject; calling either one twice
			// for one bed shifts the crew limit for good.
			CompleteCrew.maxCrewSize++;
		}
		
		//when destroyed remove from max crew
		public override void destroyObject()
		{
			CompleteCrew.maxCrewSize--;
		}
		
		#region CLICK
		
		//object click
		public override void objectClick(GameObject gameObject, RoomsControls.room aCurrentRoom)
		{
			//set current room
			currentRoom = aCurrentRoom;			
		}

        #endregion

		//object interaction
		public override void interactionOption(int interactionChoice)
		{
			if(interactionChoice == 0)
			{
				//request repair
				repairRequest(interactionChoice);
			}
		}
		
		//override crew actions to perform this activity
		public override void CrewOverrideUseObject(LifeForm crewLifeForm, int roomId)
		{			            
			//if crew member is already performing certain actions
			switch(crewLifeForm.currentActivity)
			{
				case activityTypes.activityType.WALK_TO_CREW_QUARTERS:
				case activityTypes.activityType.WALK_TO_BED:
				case activityTypes.activityType.SLEEPING:
					//tell player its already performing an action
					crewLifeForm.AlreadyPerformingOrder();
					break;
				default:
					crewLifeForm.clearActivity();
					crewLifeForm.RemoveCurrentObject();
					crewLifeForm.currentAnimation.stopTraveling();
					crewLifeForm.currentNeeds.fixingNeed = true;
                    crewLifeForm.SetAIOrdered(true, false);
					// Any crew type is sent to quarters; unlike the console orders, there is no
					// crew-type or free-seat check here.
					crewLifeForm.performActivity(activityTypes.activityType.WALK_TO_CREW_QUARTERS, roomId);
					break;
			}
		}
		
		//show sleep hover cursor
		public override void CrewUseObjectHover(LifeForm currentCrewMember)
		{
			//set to sleep cursor
			Cursor.SetCursor( GlobalVariables.sleepingCursor, Vector2.zero, CursorMode.Auto);
			
			//update interaction tooltip text
			CanvasController.ShowInteractionTooltip ("SLEEP ORDER", "Order " + 
				                                         currentCrewMember.firstName + 
				                                         " to sleep");
		}
		
		//get status description
		public override string GetStatus()
		{
			//if object is broken
			if(isBroken() == true)
			{
				// Broken is checked before use; this class never sets inUse itself.
				return "BROKEN";
			}
			
			//if object is active
			if(inUse == true)
			{	
				return "IN USE";
			}else
			{
				return "EMPTY";
			}
		}
		
		//get crew that is using this object
		public override string GetCrewMemberUse()
		{
			// Full names are joined by a comma with no space, as "First Last,First Last". The text
			// stays "NOT IN USE" when no user id resolves.
			string usersText = "NOT IN USE";
			int userCount = 0;
						
			//if someone is interacting with this object
			foreach(KeyValuePair<int, int> user in currentUsers)
			{
				LifeForm currentCrewMember = CompleteCrew.GetCrewMember(user.Value);
				if(currentCrewMember != null)
				{
					//remove text from "NOT IN USE"
					if(userCount == 0)
					{
						usersText = string.Empty;
					}

					//add comma on empty spaces
					if(userCount > 0)
					{
						usersText += ",";
					}
					
					//add crew name to text
					usersText += currentCrewMember.firstName + " " + currentCrewMember.lastName;
					userCount++;
				}
			}

			//return resulting users
			return usersText;
		}
    }
}
