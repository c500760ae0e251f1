using System;
using UnityEngine;
using CrewMembers;
using Globals;
using CanvasControls;
using System.Collections.Generic;
using Sound;

namespace shipObjects
{
    /// <summary>
    /// A one-seat officer-room console that only FlightCrew can be ordered onto. While power is
    /// below full, a seated user adds weapon power each tick and wears the console down.
    /// </summary>
    public class weapon_console : ship_object
    {	
		private Animator consoleAnimator;
		private AudioSource audioSource;

		//constructor
		public weapon_console() 
		{
			setSize(2);
			setMaxUsers(1);
			roomType = ObjectList.roomTypes.OFFICER;
			
			//if in upper deck
			if(locationY == 0)
			{
				// Upper deck (locationY 0) and lower deck use different object types. useObject
				// reassigns this every tick, so it follows locationY after construction.
				objectType = ObjectList.ObjectTypes.WEAPON_COMMAND_CONSOLE_UP;
			}else
			{
				objectType = ObjectList.ObjectTypes.WEAPON_COMMAND_CONSOLE_DOWN;
			}

			userLayerMod -= 2;
			
			//add user interaction options
			interactionText.Add ("Repair");
			
			name = "Weapon Console";

            if(getGameObject() != null)
            {
			    // This can stay null when no game object exists yet; useObject and the drawing
			    // methods fetch it later.
			    consoleAnimator = getGameObject().GetComponent<Animator>();
            }
		}
		
		//object click
		#region CLICK
		
		//object click
		public override void objectClick(GameObject gameObject, RoomsControls.room aCurrentRoom)
		{
			//set current room
			currentRoom = aCurrentRoom;
		}

		#endregion

		//loop to run object
		#region LOGIC
		
		//is executed when crew member is near object
		public override void useObject() 
		{
			//if upper deck
			if(locationY == 0)
			{
				objectType = ObjectList.ObjectTypes.WEAPON_COMMAND_CONSOLE_UP;
			}else
			{
				objectType = ObjectList.ObjectTypes.WEAPON_COMMAND_CONSOLE_DOWN;
			}

			//get sound source (if not already)
			if(audioSource == null)
			{
				// The console sound loop plays through this source; it is fetched once and reused.
				audioSource = getGameObject().GetComponent<AudioSource>();
			}

            //if animator is null
            if (consoleAnimator == null)
            {
			    consoleAnimator = getGameObject().GetComponent<Animator>();
            }

			//if object is active
			if(inUse == true)
			{	
				//play console sound loop once
				sfx.playLoopFx(audioSource, GlobalVariables.consoleSfx, 0.025f);
				
				//run animation
				RunConsole();
				
				//assume no one is in the room
				bool isSomeoneControllingConsole = false;
				
				//search through current user list
				List<LifeForm> usersToRemove = new List<LifeForm>();
				// isSomeoneControllingConsole is set for any user that resolves, even when power
				// is already full and nothing is charged.
				foreach(KeyValuePair<int, int> user in currentUsers)
				{
					LifeForm currentCrewMember = CompleteCrew.GetCrewMember(user.Value);
					if(currentCrewMember != null)
					{
						//assume this is an invalid crew member sitting in the seat
						isSomeoneControllingConsole = true;

						// Charging, the work animation and xp happen only while power is below
						// full; at full the user only keeps the seat.
						if(Player.Commander.commanderShip != null &&
						   Player.Commander.commanderShip.currentWeaponPower < Player.Commander.commanderShip.fullWeaponPower)
						{
							//if in upper deck
							if(currentCrewMember.yLoc <= 1)
							{
								// For the crew animation, yLoc 0 or 1 counts as upper deck, while
								// the console's own drawing uses locationY 0.
								currentCrewMember.currentAnimation.playWorkConsoleUp();
							}else //play working on console down deck animation
							{
								currentCrewMember.currentAnimation.playWorkConsoleDown();
							}

							//if the weapons aren't filled or we're in combat
							if(Player.Commander.commanderShip.currentWeaponPower != Player.Commander.commanderShip.fullWeaponPower ||
							   Player.commander_controls.IsInCombat() == true)
							{
								//weapon console increases gunner xp
								currentCrewMember.AddXp(1.0);
							}

							//calculate crew's contribution
							//consoles skill/level * 10 * currentItemLevel * morale * globalMods
							double globalMod = currentCrewMember.MyPerks.Contains(Perks.WorkingIntelligently) ? 
												1.25 : 1.0;
							// globalMod ranges from 0.75 to 1.5: 1.0 or 1.25 base, plus or minus
							// 0.25 only when other crew are on objects in the room.
							globalMod += currentRoom.IsOtherCrewOnObjects(this) && 
										currentCrewMember.MyPerks.Contains(Perks.LeadByExample) ? 0.25 : 0;
							globalMod -= currentRoom.IsOtherCrewOnObjects(this) && 
										currentCrewMember.MyIssues.Contains(Issues.Loner) ? 0.25 : 0;

							// Example: consoles skill 3, itemLevel 2, morale 80, globalMod 1.25:
							// 3*10*2 = 60, then 60*0.8*1.25 = 60. With a room console bonus of 5
							// and engine bonus 0, power rises by 65.
							uint gunnerSkill = (Convert.ToUInt32(currentCrewMember.currentSkills[Stats.Skills.CONSOLES]) * 10 * itemLevel);
                            // Convert.ToUInt32 rounds the double to the nearest whole number, with
                            // halves going to even, e.g. 2.5 becomes 2.
                            uint weaponBonus = GetWeaponBonus() + Convert.ToUInt32(gunnerSkill * (currentCrewMember.GetMorale()/100.0) * globalMod);

                            //get engine room bonus
                            weaponBonus += RoomsControls.rooms.GetEngineRoomWeaponBonus();

                            //give player weapons (10 is default if there is no bonus)
                            Player.Commander.commanderShip.currentWeaponPower += weaponBonus > 0 ? weaponBonus : 10;
							
							//reduce console health
							reduceDurability();
						}
						
						//if the console is broken
						if(checkIfBroken() == true)
						{
							//draw broken console
							PlayBroken();
							
							//stop working
							sfx.stopFx(audioSource);
							// Leaving here skips the departed-user check, the user clean-up and
							// the inUse reset below for this tick.
							return;
						}
						
						//if crew member has left the object
						if(currentCrewMember.xLoc != getLocX() &&
						   currentCrewMember.yLoc != getLocY()) 
						{
							inUse = false;
						}

						//remove crew not in this room
						if(RoomsControls.rooms.IsInARoom(currentCrewMember, currentRoom) == false)
						{
							// Removal waits until after the loop so currentUsers isn't changed
							// while it is being enumerated.
							usersToRemove.Add(currentCrewMember);
						}
					}
				}

				//clean out inactive users
				foreach(LifeForm userToRemove in usersToRemove)
				{
					removeUser(userToRemove);
				}
				
				//if no user was working at the console
				if(isSomeoneControllingConsole == false)
				{
					//turn off console
					inUse = false;
				}
			}else //it's not in use
			{	
				//stop working
				sfx.stopFx(audioSource);

				//if the console is broken or marked as broken
				if(checkIfBroken() == true || isBroken() == true)
				{
					//draw broken console
					PlayBroken();
				}else
				{
					//draw power off console
					TurnOff();
				}
			}
		}

		//update object speed to original
		public override void UpdateObjectSpeed(int gameSpeed)
		{
			if(consoleAnimator != null)
			{
				//update speed
				consoleAnimator.speed = gameSpeed;
			}
		}
		
		//console object animator loop
		void RunConsole()
		{
			//run the breathing animation loop
			if(consoleAnimator != null)
			{
				//if in upper deck and it's not already playing the animation
				AnimatorStateInfo state = consoleAnimator.GetCurrentAnimatorStateInfo(0);
				// The upper deck plays the use loop. The lower deck shows WeaponConsoleOffDown
				// both when running and when off.
				if(locationY == 0 && state.IsName("WeaponConsoleUse") == false)
				{
					//console doors opening
					consoleAnimator.Play("WeaponConsoleUse", -1, 0f);
					
				}else if(locationY != 0 && state.IsName("WeaponConsoleOffDown") == false)
				{ 
					consoleAnimator.Play("WeaponConsoleOffDown", -1, 0f);
				}
			}else if(getGameObject() != null && locationY == 0 && consoleAnimator == null)
            {
                // Only upper-deck consoles fetch the animator here. It is used from the next call,
                // so this call draws nothing.
                consoleAnimator = getGameObject().GetComponent<Animator>();
            }
		}
		
		//draw broken console object
		void PlayBroken()
		{
			//run the low critical health animation loop
			if(consoleAnimator != null && locationY == 0)
			{
				//if animation isn't already playing
				if(consoleAnimator.GetCurrentAnimatorStateInfo(0).IsName("weaponConsoleBroken") == false && locationY == 0)
				{
					consoleAnimator.Play ("weaponConsoleBroken", -1, 0f);
				}
			}else if(consoleAnimator != null && locationY != 0)
			{
				//if animation isn't already playing
				if(consoleAnimator.GetCurrentAnimatorStateInfo(0).IsName("weaponConsoleDownBroken") == false)
				{
					consoleAnimator.Play ("weaponConsoleDownBroken", -1, 0f);
				}
			}else if(getGameObject() != null && consoleAnimator == null)
            {
                // The fetched animator is used from the next call; this call draws nothing.
                consoleAnimator = getGameObject().GetComponent<Animator>();
            }
		}
		
		//draws object without animation
		void TurnOff()
		{
			//if in upper deck 
			if(consoleAnimator != null)
			{
				//if it's not already playing the animation
				AnimatorStateInfo state = consoleAnimator.GetCurrentAnimatorStateInfo(0);
				if(locationY == 0 && state.IsName("WeaponConsoleOff") == false)
				{	
					consoleAnimator.Play ("WeaponConsoleOff", -1, 0f);
					
				}else if(locationY != 0 && state.IsName("WeaponConsoleOffDown") == false)
				{ 
					
					consoleAnimator.Play ("WeaponConsoleOffDown", -1, 0f);
				}
			}else if(getGameObject () != null && locationY == 0 && consoleAnimator == null)
            {
                consoleAnimator = getGameObject().GetComponent<Animator>();
            }
		}	
		
		#endregion
				
		#region INTERACTION HANDLER

		//object interaction
		public override void interactionOption(int interactionChoice)
		{
			if(interactionChoice == 0)
			{
				//request repair
				repairRequest(interactionChoice);
			}
		}
		
		#endregion
		
		#region CREW DRAG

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
				case activityTypes.activityType.USE_WEAPON_CONSOLE:
				case activityTypes.activityType.MOVING_TO_WEAPON_CONSOLE:
				case activityTypes.activityType.USING_WEAPON_CONSOLE:
					//tell player its already performing an action
					crewLifeForm.AlreadyPerformingOrder();
					break;
				default:
					crewLifeForm.clearActivity();
					crewLifeForm.RemoveCurrentObject();
					crewLifeForm.currentAnimation.stopTraveling();
                    crewLifeForm.SetAIOrdered(true, false);

					// If the crew member is already in the target room and the seat is free, they
					// claim the seat and step to it now. Otherwise they get USE_WEAPON_CONSOLE
					// without claiming the seat.
					if(RoomsControls.rooms.getRoomId(crewLifeForm.xLoc, crewLifeForm.floor) == roomId &&
					   getActiveUserCount() == 0)
					{
						crewLifeForm.currentSeat = 0;
						crewLifeForm.currentAnimation.setLocationTile(PathFinding.tileManager.findTile(getLocX(), getLocY()+1, crewLifeForm.floor));

						addUser(crewLifeForm); //mark user as using this object
						crewLifeForm.targetObject = this;
                        
						//move to weapon console
						crewLifeForm.performActivity(activityTypes.activityType.MOVING_TO_WEAPON_CONSOLE, roomId);
					}else
					{
						//move to use weapon console
						crewLifeForm.performActivity(activityTypes.activityType.USE_WEAPON_CONSOLE, roomId);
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
				Cursor.SetCursor( GlobalVariables.weaponCursor, Vector2.zero, CursorMode.Auto);
				
				//update interaction tooltip text
				CanvasController.ShowInteractionTooltip ("RAISE WEAPONS", "Order " + 
				                                         Player.commander_controls.selectedCrew.firstName + 
				                                         " to raise the weapons" + 
				                                         "\nConsole Skill: " + 
				                                         Player.commander_controls.selectedCrew.currentSkills[Stats.Skills.CONSOLES]);	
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
				// Broken is checked before use, so a broken console reads BROKEN even while inUse
				// is true.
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
				LifeForm currentCrewMember = CompleteCrew.GetCrewMember(user.Value);
				if(currentCrewMember != null)
				{
					return currentCrewMember.firstName + " " + currentCrewMember.lastName;
				}
			}
			
			//if no one is using this object at the moment
			return "NOT IN USE";
		}

        //get weapon bonus in room
        uint GetWeaponBonus()
        {
            // Sums ConsoleBonus over every object in currentRoom, this console included. It relies
            // on currentRoom being set, as objectClick does.
            uint totalRoomBonus = 0;
            foreach (ship_object currentObject in currentRoom.currentRoomObjects)
            {
                totalRoomBonus += currentObject.ConsoleBonus;
            }
            return totalRoomBonus;
        }
						
		//get total production of current object computer
		public override string GetProductionAmount()
		{
			//if someone is interacting with this object
			foreach(KeyValuePair<int, int> user in currentUsers)
			{
				LifeForm currentCrewMember = CompleteCrew.GetCrewMember(user.Value);
				if(currentCrewMember != null)
				{
					// globalMod follows the same rule as in useObject, ranging from 0.75 to 1.5.
					double globalMod = currentCrewMember.MyPerks.Contains(Perks.WorkingIntelligently) ? 1.25 : 1.0;
					globalMod += currentRoom.IsOtherCrewOnObjects(this) && 
							currentCrewMember.MyPerks.Contains(Perks.LeadByExample) ? 0.25 : 0;
					globalMod -= currentRoom.IsOtherCrewOnObjects(this) && 
							currentCrewMember.MyIssues.Contains(Issues.Loner) ? 0.25 : 0;

					uint consoleSkill = (Convert.ToUInt32(currentCrewMember.currentSkills[Stats.Skills.CONSOLES]) * 10 * itemLevel);

                    // The displayed power leaves out the room console bonus that useObject adds;
                    // that bonus appears only as this separate text.
                    string statusTxt = GetWeaponBonus() > 0 ? GetWeaponBonus() + "<color=green>+</color>BONUS": "";

					//calculate floating power
					uint floatingPower = Convert.ToUInt32(consoleSkill * (currentCrewMember.GetMorale()/100.0) * globalMod);

					//get total engine room bonus
					floatingPower += RoomsControls.rooms.GetEngineRoomWeaponBonus();

					//make sure it's at least 10 to avoid showing 0 production
					floatingPower = floatingPower > 0 ? floatingPower : 10;

					//return production text
					return string.Format("<color=green>+</color>{0} WEAPON POWER {1}", floatingPower, statusTxt);
				}
			}
			
			//if no one is in this room
			return "<color=green>+</color>0 WEAPON POWER";
		}
		
		#endregion
    }
}
