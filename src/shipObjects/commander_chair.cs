/*
 * A unique command chair that turns its seated flight crew member's leadership into the
 * ConsoleBonus and PilotBonus values. command_console sums ConsoleBonus across its room on each
 * tick, so while the chair is in use its value feeds shield charging. useObject recalculates both
 * bonuses on every call and zeroes them when the chair is idle. CrewOverrideUseObject seats crew
 * and GetProductionAmount reports the stored values.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using RoomsControls;

namespace shipObjects
{
	public class commander_chair:ship_object
		{
		
		public commander_chair() {
			setSize(2);
			roomType = 0;
			objectType = Globals.ObjectList.ObjectTypes.COMMANDER_CHAIR;
			isUnique = true;
			userLayerMod-= 4;
			name = "Commander Chair";
			interactionText.Add ("Repair");
			setMaxUsers (1);
			// Raises the sprite's sorting order by one over its current value, but only when a
			// game object already exists at construction.
			if (getGameObject () != null) {
				SpriteRenderer objectRef = getGameObject ().GetComponent<SpriteRenderer> ();
				objectRef.sortingOrder = objectRef.sortingOrder + 1;
			}
		}
		
		
		
		public override void objectClick(GameObject gameObject, room aCurrentRoom) {
			currentRoom = aCurrentRoom;
		}

		public override void interactionOption (int interactionChoice)
		{
			if (interactionChoice == 0) {
				repairRequest (interactionChoice);
			}
		}

		public override void useObject() {
			if (inUse) {
				foreach (KeyValuePair<int,int> user in currentUsers) {
					CrewMembers.LifeForm tempCrewMemberReferece = CrewMembers.CompleteCrew.GetCrewMember (user.Value);
					
					if (tempCrewMemberReferece != null) {
						// leaderBonus is rounded to a whole number first. Example: LEADERSHIP 60,
						// itemLevel 1 and morale 100 give 60 / 20 = 3, whereas LEADERSHIP 50 gives
						// 2.5, which rounds to 2.
						uint leaderBonus = System.Convert.ToUInt32 (tempCrewMemberReferece.currentAttributes [CrewMembers.Stats.Attributes.LEADERSHIP] / 20.0 * itemLevel * (tempCrewMemberReferece.GetMorale () / 100.0));
						// Example: leaderBonus 3 with CONSOLES 5 gives 3 * 5 * 10 = 150. With
						// setMaxUsers(1), the loop overwrites the bonuses with a single user's
						// values.
						ConsoleBonus = System.Convert.ToUInt32 (leaderBonus * tempCrewMemberReferece.currentSkills[CrewMembers.Stats.Skills.CONSOLES] * 10.0);
						PilotBonus = System.Convert.ToUInt32 (leaderBonus * tempCrewMemberReferece.currentSkills[CrewMembers.Stats.Skills.PILOTING] * 10.0);

						if (tempCrewMemberReferece.MyPerks.Contains (CrewMembers.Perks.BornLeader)) {
							// BornLeader scales both bonuses by 1.25; 150 becomes 187.5, which
							// rounds to 188.
							ConsoleBonus = System.Convert.ToUInt32 (ConsoleBonus * 1.25);
							PilotBonus = System.Convert.ToUInt32 (PilotBonus * 1.25);
						}
						tempCrewMemberReferece.currentAnimation.playChatSitChair(1);
						// inUse is cleared only when the user's x and y both differ from the
						// chair's location.
						if (tempCrewMemberReferece.xLoc != getLocX ()
							&& tempCrewMemberReferece.yLoc != getLocY ()) {
							inUse = false;
						}
					}
				}
			} else {
				// Zeroing when idle stops the console from adding a leftover bonus after the chair
				// is vacated.
				ConsoleBonus = 0;
				PilotBonus = 0;
			}
		}

		/// <summary>
		/// Accepts only FlightCrew and skips the order if they are already in a command-chair
		/// activity. When the crew member is in the target room and the chair is free, they are
		/// placed one row above it, added as user and sent MOVING_TO_COMMAND_CHAIR. Otherwise they
		/// receive USE_COMMAND_CHAIR.
		/// </summary>
		public override void CrewOverrideUseObject (CrewMembers.LifeForm crewLifeForm, int roomId)	
		{
			if (!(crewLifeForm is CrewMembers.FlightCrew)) {
				crewLifeForm.CantPerformAIOrder ();
				return;
			}
			switch (crewLifeForm.currentActivity) {
			case CrewMembers.activityTypes.activityType.USE_COMMAND_CHAIR:
			case CrewMembers.activityTypes.activityType.MOVING_TO_COMMAND_CHAIR:
			case CrewMembers.activityTypes.activityType.USING_COMMAND_CHAIR:
			{
				crewLifeForm.AlreadyPerformingOrder ();
				break;
			}
			default:
			{
				crewLifeForm.clearActivity ();
				crewLifeForm.RemoveCurrentObject ();
				crewLifeForm.currentAnimation.stopTraveling ();
				crewLifeForm.SetAIOrdered (true, false);
				if (rooms.getRoomId (crewLifeForm.xLoc, crewLifeForm.floor) == roomId 
						&& getActiveUserCount() == 0) {
					crewLifeForm.currentSeat = 0;
					crewLifeForm.currentAnimation.setLocationTile(PathFinding.tileManager.findTile(getLocX(), getLocY() + 1, crewLifeForm.floor));
					addUser (crewLifeForm);
					crewLifeForm.targetObject = this;
					crewLifeForm.performActivity (CrewMembers.activityTypes.activityType.MOVING_TO_COMMAND_CHAIR, roomId);

				} else {
					crewLifeForm.performActivity (CrewMembers.activityTypes.activityType.USE_COMMAND_CHAIR, roomId);
				}
				break;
			}
			}
		}

		public override void CrewUseObjectHover (CrewMembers.LifeForm currentCrewMember)
		{
			if (currentCrewMember is CrewMembers.FlightCrew) {
				// The tooltip shows the selected crew member's LEADERSHIP attribute, which drives
				// leaderBonus.
				Cursor.SetCursor (Globals.GlobalVariables.leaderCursor, Vector2.zero, CursorMode.Auto);
				CanvasControls.CanvasController.ShowInteractionTooltip ("LEAD CREW", "Order " + Player.commander_controls.selectedCrew.firstName 
					+ " to lead the crew" 
					+ "\nLeadership Ability: " + Player.commander_controls.selectedCrew.currentAttributes [CrewMembers.Stats.Attributes.LEADERSHIP]);
			}
		}


		public override string GetStatus()
		{
			if (isBroken())
				return "BROKEN";
			else if (inUse)
				return "ONLINE";
			else
				return "OFFLINE";
		}

		public override string GetCrewMemberUse() {
			foreach (KeyValuePair<int,int> user in currentUsers) {
				CrewMembers.LifeForm tempCrewMemberReferece = CrewMembers.CompleteCrew.GetCrewMember (user.Value);
				
				if (tempCrewMemberReferece != null) {
					return tempCrewMemberReferece.firstName + " " + tempCrewMemberReferece.lastName;
				}
			}
			return "NOT IN USE";
		}

		public override string GetProductionAmount ()
		{
			foreach (KeyValuePair<int,int> user in currentUsers) {
				CrewMembers.LifeForm tempCrewMemberReferece = CrewMembers.CompleteCrew.GetCrewMember (user.Value);
				
				if (tempCrewMemberReferece != null) {
					return "<size=16><color=green>+</color>" + ConsoleBonus + " CONSOLE <color=green>+</color>" + PilotBonus + " PILOTING BONUSES</size>";
				}
			}
			return "0<color=green>+</color> LEADERSHIP BONUS";
		}

	}
}
