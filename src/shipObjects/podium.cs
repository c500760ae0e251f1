/*
 * Controls mission briefings from the briefing room podium. objectClick rebuilds the menu on each
 * click. When missions exist, the menu offers begin or cancel briefing, ship assignment and pilot
 * assignment, and CheckAddLaunchShip appends Launch Ships once the selected mission is fully
 * crewed. interactionOption acts on the chosen index, where 3 is Launch Ships, and re-checks the
 * launch entry afterward.
 */
using UnityEngine;
using System.Collections.Generic;
using RoomsControls;
using Globals;
using CrewMembers;
using CanvasControls;
using shipSelection;
using missionTypes;

namespace shipObjects 
{
	public class podium : ship_object {
		const int SHIP_ASSIGNMENT = 0;
		const int PILOT_ASSIGNMENT = 1;
		System.Collections.Generic.List<LifeForm> pilotsInRoom = new System.Collections.Generic.List<LifeForm>();

		public podium()
		{
			setSize(1);
			roomType = 8;
			objectType = ObjectList.ObjectTypes.PODIUM;
			isUnique = true;
			name = "Podium";
			IsUniqueLoc = true;
			uniqueLoc = 0;
		}
		
		public override void objectClick(GameObject gameObject, room aCurrentRoom)
		{
			this.currentRoom = aCurrentRoom;
			interactionText.Clear();
			
			if(missions.createdMissions.Count > 0)
			{
				if(BriefingStarted())
				{
					interactionText.Add("Cancel Briefing");
				}
				else
				{
					interactionText.Add("Begin Briefing");
				}

				interactionText.Add("Assign Ships");
				interactionText.Add("Assign Pilots");
			}

			CheckAddLaunchShip();
		}

		/// <summary>
		/// Launch Ships is shown only if the selected mission has at least one fighter, every
		/// fighter has a pilot, and the hangar returns a texture for assigned ship 0. The entry is
		/// removed again once any of these stops holding.
		/// </summary>
		void CheckAddLaunchShip()
		{
			if(missions.createdMissions.Count > 0
			   && missions.GetSelectedMission().assignedFighters.Count > 0)
			{
				bool foundPilotForAssignedFighter = true;
				foreach(Fighter fighter in missions.GetSelectedMission().assignedFighters)
				{
					if(fighter.getPilot() == null)
					{
						foundPilotForAssignedFighter = false;
					}
				}

				if(getAssignedShipTexture(0, missions.GetSelectedMission()) == null)
				{
					foundPilotForAssignedFighter = false;
				}
				
				if(foundPilotForAssignedFighter && !interactionText.Contains("Launch Ships"))
				{
					interactionText.Add("Launch Ships");
				}
				else
				if(!foundPilotForAssignedFighter && interactionText.Contains("Launch Ships"))
				{
					interactionText.Remove("Launch Ships");
				}
			}
		}

		Texture getAssignedShipTexture(int assignedShipId, mission assignedMission)
		{
			return Player.Commander.commanderShip.shipHangar.getAssignedShipTexture(assignedShipId, assignedMission);
		}
		
		/// <summary>
		/// A briefing counts as started while any Pilot is attending or sitting in the briefing
		/// room.
		/// </summary>
		bool BriefingStarted()
		{
			foreach(LifeForm lifeForm in CompleteCrew.currentCrew)
			{
				if(lifeForm is CrewMembers.Pilot)
				{
					if(lifeForm.currentActivity == activityTypes.activityType.ATTENDING_BRIEFING || lifeForm.currentActivity == activityTypes.activityType.SITTING_BRIEFING_ROOM)
					{
						return true;
					}
				}
			}

			return false;
		}

		public override void interactionOption(int interactionChoice)
		{
			if(interactionChoice == 0)
			{
				// The menu label, not stored state, decides whether this starts or cancels. Begin
				// orders each free Pilot to the briefing in this room.
				if(interactionText[0] == "Begin Briefing")
				{
					foreach(LifeForm pilot in CompleteCrew.currentCrew)
					{
						if(pilot != null
						   && pilot is CrewMembers.Pilot
						   && ((CrewMembers.Pilot)pilot).pilotIsFree())
						{
							pilot.clearActivity();
							pilot.performActivity(activityTypes.activityType.ATTENDING_BRIEFING, currentRoom.id);
						}
					}
					interactionText[0] = "Cancel Briefing";
				}
				else
				{
					// Cancel clears only pilots whose activity is one of the two briefing
					// activities.
					foreach(LifeForm pilot in CompleteCrew.currentCrew)
					{
						if(pilot is CrewMembers.Pilot)
						{
							if(pilot.currentActivity == activityTypes.activityType.ATTENDING_BRIEFING || pilot.currentActivity == activityTypes.activityType.SITTING_BRIEFING_ROOM)
							{
								pilot.clearActivity();
							}
						}
					}
					interactionText[0] = "Begin Briefing";
				}
			}
			else
			if(interactionChoice == 1)
			{
				// Ship and pilot assignment switch the view only when the room is a briefing_room.
				if(currentRoom is briefing_room)
				{
					ObjectViewSelection = ObjectInteractionViews.ShipAssignment;
				}
			}
			else
			if(interactionChoice == 2)
			{
				if(currentRoom is briefing_room)
				{
					ObjectViewSelection = ObjectInteractionViews.PilotAssignment;
				}
			}
			else
			if(interactionChoice == 3)
			{
				ObjectViewSelection = ObjectInteractionViews.Durability;
				// Missions are collected before any is begun, so the foreach over createdMissions
				// finishes before beginMission runs; a List changed during a foreach throws.
				List<missionTypes.mission> MissionsToBegin = new List<mission>();
				foreach(missionTypes.mission aMission in missions.createdMissions)
				{
					if(CanBeginMission(aMission))
					{
						MissionsToBegin.Add(aMission);
					}
				}

				foreach(missionTypes.mission aMission in MissionsToBegin)
				{
					((briefing_room)currentRoom).beginMission(aMission);
				}

				// Rebuilds the menu, which re-runs the Launch Ships check.
				this.objectClick(null, currentRoom);
			}

			CheckAddLaunchShip();
		}

		/// <summary>
		/// True only when the mission has at least one fighter and every fighter has a pilot.
		/// Unlike CheckAddLaunchShip, it does not check the ship texture.
		/// </summary>
		bool CanBeginMission(mission aMission)
		{
			if(aMission.assignedFighters.Count > 0)
			{
				bool foundPilotForAssignedFighter = true;
				foreach(Fighter fighter in aMission.assignedFighters)
				{
					if(fighter.getPilot() == null)
					{
						foundPilotForAssignedFighter = false;
					}
				}
				
				if(foundPilotForAssignedFighter)
				{
					return true;
				}
			}
			return false;
		}
	}
}
