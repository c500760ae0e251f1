using System;
using System.Collections.Generic;
using UnityEngine;
using CrewMembers;
using CanvasControls;
using Globals;

namespace shipObjects
{
    /// <summary>
    /// A one-seat officer-room fitting that only FlightCrew can be ordered onto. While used, it
    /// wears down each tick and gives its user piloting experience during warp, travel or combat.
    /// </summary>
    public class flight_stick : ship_object
    {	
		private Animator flightAnimator;

		//initialize flight stick
		public flight_stick() 
		{
			setSize(3);
			roomType = ObjectList.roomTypes.OFFICER;
			objectType = ObjectList.ObjectTypes.FLIGHT_STICK;
			name = "Flight Stick";

			userLayerMod -= 2;
			
			//add user interaction options
			interactionText.Add ("Repair");
			
			// With one seat, the order path below seats a crew member directly only when
			// getActiveUserCount() is zero.
			setMaxUsers(1);
		}

		#region CONSOLE USE
		
		//use object
		public override void useObject()
		{		
			if(inUse == true) 
			{
				//search through current user list
				foreach(KeyValuePair<int, int> user in currentUsers)
				{
					LifeForm currentCrewMember = CompleteCrew.GetCrewMember(user.Value);
					if(currentCrewMember != null)
                    {
                        currentCrewMember.currentAnimation.PlayFlightConsoleUse();
                        // Durability drops once per tick for each resolved user, moving or not, so
                        // the check right after can switch the stick to broken mid-use.
                        reduceDurability();
						if(checkIfBroken() == true)
						{
							PlayBroken();
						}else
						{	
							PlayFixed();
							//if player is in combat or traveling
							if(Player.commander_controls.IsWarping == true ||
							   Player.commander_controls.IsTraveling == true ||
							   Player.commander_controls.IsInCombat() == true)
							{
								//flight console increases pilot xp
								currentCrewMember.AddXp(0.2);
							}
						}
						
						//if crew member has left the object
						if(currentCrewMember.xLoc != getLocX() &&
						   currentCrewMember.yLoc != getLocY()) 
						{
							inUse = false;
						}
					}
				}
			}else
			{
				// When idle, either test shows the broken animation; the fixed animation plays
				// only when both are false.
				if(checkIfBroken() == true || isBroken() == true)
				{
					PlayBroken();
				}else
				{
					PlayFixed();
				}
			}
        }

		//play flight panel animations
		private void PlayBroken()
		{
			// The animator is fetched on first draw and cached for later calls.
			if(flightAnimator == null)
			{
				flightAnimator = getGameObject().GetComponent<Animator>();
			}

			//if animation isn't already playing
			if(flightAnimator.GetCurrentAnimatorStateInfo(0).IsName("FlightStickBroken") == false)
			{
				// Play restarts the state from time 0, so calling it every tick without the state
				// check would hold the animation on its first frame.
				flightAnimator.Play("FlightStickBroken", -1, 0f);
			}
		}
		
		private void PlayFixed()
		{
			if(flightAnimator == null)
			{
				flightAnimator = getGameObject().GetComponent<Animator>();
			}

			//if animation isn't already playing
			if(flightAnimator.GetCurrentAnimatorStateInfo(0).IsName("FlightStickDefault") == false)
			{
				flightAnimator.Play ("FlightStickDefault", -1, 0f);
			}
		}
		
		#endregion

        #region CLICK

        //object click
        public override void objectClick(GameObject gameObject, RoomsControls.room aCurrentRoom)
        {
            //set current room
            currentRoom = aCurrentRoom;
        }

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
			//only flight crew can perform this activity
			if((crewLifeForm is FlightCrew) == false)
			{
				crewLifeForm.CantPerformAIOrder();
				return;
			}

			//if crew member is already performing certain actions
			switch(crewLifeForm.currentActivity)
			{
				case activityTypes.activityType.USE_FLIGHT_CONSOLE:
				case activityTypes.activityType.MOVING_TO_FLIGHT_CONSOLE:
				case activityTypes.activityType.USING_FLIGHT_CONSOLE:
					//tell player its already performing an action
					crewLifeForm.AlreadyPerformingOrder();
					break;
				default:
					// The previous activity and object are dropped before the new order, so any
					// earlier object is released before this one is claimed.
					crewLifeForm.clearActivity();
					crewLifeForm.RemoveCurrentObject();
					crewLifeForm.currentAnimation.stopTraveling();
                    crewLifeForm.SetAIOrdered(true, false);

					// If the crew member is already in the target room and the seat is free, they
					// claim the seat and step to it now. Otherwise they get a USE_FLIGHT_CONSOLE
					// order without claiming the seat.
					if(RoomsControls.rooms.getRoomId(crewLifeForm.xLoc, crewLifeForm.floor) == roomId &&
					   getActiveUserCount() == 0)
					{
						crewLifeForm.currentSeat = 0;
						crewLifeForm.currentAnimation.setLocationTile(PathFinding.tileManager.findTile(getLocX(), getLocY()+1, crewLifeForm.floor));

						addUser(crewLifeForm); //mark user as using this object
						crewLifeForm.targetObject = this;
                        
						//move to flight console
						crewLifeForm.performActivity(activityTypes.activityType.MOVING_TO_FLIGHT_CONSOLE, roomId);
					}else
					{
						//move to use flight console
						crewLifeForm.performActivity(activityTypes.activityType.USE_FLIGHT_CONSOLE, roomId);
					}
					break;
			}
		}
		
		//show crew interact hover cursor
		public override void CrewUseObjectHover(LifeForm currentCrewMember)
		{
			//ordering flight crew to do special object task
			if(currentCrewMember is FlightCrew)
			{
				//set special cursor
				Cursor.SetCursor( GlobalVariables.flightCursor, Vector2.zero, CursorMode.Auto);
				
				//update interaction tooltip text
				CanvasController.ShowInteractionTooltip ("FLY SHIP ORDER", "Order " + 
				                                         Player.commander_controls.selectedCrew.firstName + 
				                                         " to pilot the ship" + 
				                                         "\nPilot Skill: " + 
				                                         Player.commander_controls.selectedCrew.currentSkills[Stats.Skills.PILOTING]);	
			}
		}
		
		#endregion
				
		#region OBJECT TEXT INFO
		
		//get status description
		public override string GetStatus()
		{
			//if object is broken
			if(isBroken() == true)
			{
				// Broken is checked before use, so a broken stick reads BROKEN even while inUse is
				// true.
				return "BROKEN";
			}
			
			//if object is active
			if(inUse == true)
			{	
				return "ONLINE";
			}else
			{
				return "OFFLINE";
			}
		}
		
		//get crew that is using this object
		public override string GetCrewMemberUse()
		{
			//if someone is interacting with this object
			foreach(KeyValuePair<int, int> user in currentUsers)
			{
				// Only the first user id that resolves to a crew member is named; ids that don't
				// resolve are skipped.
				LifeForm currentCrewMember = CompleteCrew.GetCrewMember(user.Value);
				if(currentCrewMember != null)
				{
					return currentCrewMember.firstName + " " + currentCrewMember.lastName;
				}
			}
			
			//if no one is using this object at the moment
			return "NOT IN USE";
		}

        //get pilot bonus in room
        uint GetPilotBonus()
        {
            // Sums PilotBonus over every object in currentRoom, this stick included. It relies on
            // currentRoom being set, as objectClick does.
            uint totalRoomBonus = 0;
            foreach(ship_object currentObject in currentRoom.currentRoomObjects)
            {
                totalRoomBonus += currentObject.PilotBonus;
            }
            return totalRoomBonus;
        }
						
		//get total production of current object flight stick
		public override string GetProductionAmount()
		{
			//if someone is interacting with this object
			foreach(KeyValuePair<int, int> user in currentUsers)
			{
				LifeForm currentCrewMember = CompleteCrew.GetCrewMember(user.Value);
				if(currentCrewMember != null)
				{
					// globalMod starts at 1.0, or 1.25 with WorkingIntelligently. LeadByExample
					// adds 0.25 and Loner takes 0.25, but only when other crew are on objects in
					// the room, so it stays between 0.75 and 1.5.
					double globalMod = currentCrewMember.MyPerks.Contains(Perks.WorkingIntelligently) ? 1.25 : 1.0;
					globalMod += currentRoom.IsOtherCrewOnObjects(this) && 
							currentCrewMember.MyPerks.Contains(Perks.LeadByExample) ? 0.25 : 0;
					globalMod -= currentRoom.IsOtherCrewOnObjects(this) && 
							currentCrewMember.MyIssues.Contains(Issues.Loner) ? 0.25 : 0;

					// Example: piloting 4, itemLevel 2, morale 50 and globalMod 1.0 give
					// 4*2*0.5*1.0 = 4 dodge chance. Unlike the weapon console, there is no factor
					// of 10.
					uint courageSkill = (Convert.ToUInt32(currentCrewMember.currentSkills[Stats.Skills.PILOTING]) * itemLevel);

                    // The room pilot bonus is shown only as separate text and is not added to the
                    // dodge number.
                    string statusTxt = GetPilotBonus() > 0 ? GetPilotBonus() + "<color=green>+</color>BONUS": "";
                    return Convert.ToUInt32(courageSkill * (currentCrewMember.GetMorale()/100.0) * globalMod) + "<color=green>+</color> DODGE CHANCE " + statusTxt;
				}
			}
			
			//if no one is in this room
			return "0<color=green>+</color> DODGE CHANCE";
		}
		
		#endregion
    }
}
