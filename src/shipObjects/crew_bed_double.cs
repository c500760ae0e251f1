using UnityEngine;
using System.Collections.Generic;
using CrewMembers;
using CanvasControls;
using RoomsControls;
using Globals;

namespace shipObjects
{
    /// <summary>
    /// A two-person dorm bed. Building it raises the crew limit by two, matching its two seats, and
    /// destroying it lowers the limit by two.
    /// </summary>
    public class crew_bed_double : ship_object
    {
		//constructor
		public crew_bed_double() 
		{
			setSize(3);
			roomType = ObjectList.roomTypes.DORM;
			objectType = ObjectList.ObjectTypes.CREW_BED_DOUBLE;
			setMaxUsers(2);
			
			//add user interaction options
			interactionText.Add ("Repair");
			
			name = "Crew Beds";
		}

		//when first built add to max crew
		public override void finalizeObject()
		{
			// This must stay paired with the decrement of 2 in destroyObject; unmatched calls
			// shift the crew limit for good.
			CompleteCrew.maxCrewSize+= 2;
		}
		
		//when destroyed remove from max crew
		public override void destroyObject()
		{
			CompleteCrew.maxCrewSize-= 2;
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
					// Any crew type is sent to quarters; there is no crew-type or free-bed check
					// here.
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
				// Broken is checked first, whatever inUse holds.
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
			// Only last names are listed, joined by commas with no space, as "LastA,LastB". The
			// text stays "NOT IN USE" when no user id resolves.
			string extraCrew = "NOT IN USE";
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
						extraCrew = string.Empty;
					}
					
					//add comma on empty spaces
					if(userCount > 0)
					{
						extraCrew += ",";
					}
					
					//add crew name to text
					extraCrew += currentCrewMember.lastName;
					userCount++;
					// This getter also sets inUse: true once any user resolves, false when none
					// does. So GetStatus reflects the current users only after this has run.
					inUse = true;
				}
			}
			
			//if no one is using this object
			if(userCount == 0)
			{
				inUse = false;
			}
			
			//return resulting users
			return extraCrew;
		}
    }
}
