/*
 * Defines the command deck room. It reports which of its four required fittings are still missing
 * and says whether the room is complete. It derives the ship's current travel speed from
 * flight-stick use and autopilot state, and it drives crew through a per-call activity state
 * machine. performActivity is called repeatedly with a crew member's current activity and returns
 * the next one: a USE_* request claims a free object and yields a MOVING_TO_* state, arrival
 * yields a USING_* state, and USING_* calls keep the object marked in use while the crew member
 * works. The claimed object is shared through aLifeForm.targetObject and the object's own user
 * list.
 */
using System;
using UnityEngine;
using CrewMembers;

using shipObjects;
using PathFinding;

namespace RoomsControls {
	public class command_deck : room {
		public command_deck() {

		}

		/// <summary>
		/// Builds a configured room of type 1 with only command_console registered as an allowed
		/// object. The fields are assigned before updateRoomType() runs, and name is set after it,
		/// so any name set by updateRoomType is replaced by "Command Room".
		/// </summary>
		public command_deck(int aLeftWall,int aRightWall,int aFloorType,int aFloor, int aId, int aSelectedWall) {
			leftWall      = aLeftWall;
			rightWall     = aRightWall;
			floorType     = aFloorType;
			floor         = aFloor;
			roomType      = 1;
			id            = aId;
			SelectedWallId = aSelectedWall;

			allowedRoomObjects.Add (new command_console());

			updateRoomType();
			name          = "Command Room";

			interactionText.Add( "Room Schedule" );
			interactionText.Add( "Objects" );

			RoomActivities.Add ( new consoles() );
			RoomActivities.Add ( new weaponConsoles());
			RoomActivities.Add ( new flightConsoles());
			RoomActivities.Add ( new commandChair());
		}

		/// <summary>
		/// Starts from all four labels and strikes each one whose object type is present, so an
		/// empty room returns all four lines and a complete room returns an empty string. A
		/// command_console strikes the Shield Console line. Duplicate objects do no harm, because
		/// Replace on a label that is already removed changes nothing.
		/// </summary>
		public override string getRequiredMissingObjectList() {
			string tempString = "";

			tempString += "        Shield Console\n";
			tempString += "        Weapon Console\n";
			tempString += "        Galaxy Map\n";
			tempString += "        Flight Stick\n";

			foreach( ship_object obj in currentRoomObjects) {
				if( obj is command_console) {
					tempString = tempString.Replace ("        Shield Console\n", string.Empty);
				}
				else if( obj is weapon_console) {
					tempString = tempString.Replace ("        Weapon Console\n", string.Empty);
				}
				else if( obj is shipObjects.galaxy_map ) {
					tempString = tempString.Replace ("        Galaxy Map\n", string.Empty);
				}
				else if( obj is flight_stick) {
					tempString = tempString.Replace ("        Flight Stick\n", string.Empty);
				}
			}


			return tempString;
		}


		/// <summary>
		/// Returns false at once when invalidObject is set. Otherwise it is true only if
		/// command_console, weapon_console, galaxy_map and flight_stick each occur at least once,
		/// so an empty room returns false.
		/// </summary>
		public override bool checkMissingObjects() {
			bool command_console_found = false;
			bool weapon_console_found = false;
			bool galaxy_map_found = false;
			bool flight_stick_found = false;

			if (invalidObject)
			{
				return false;
			}

			foreach( ship_object obj in currentRoomObjects) {
				if( obj is command_console) {
					command_console_found = true;
				}
				else if( obj is weapon_console) {
					weapon_console_found = true;
				}
				else if( obj is shipObjects.galaxy_map ) {
					galaxy_map_found = true;
				}
				else if( obj is flight_stick) {
					flight_stick_found = true;
				}
			}
			if( command_console_found && weapon_console_found && galaxy_map_found && flight_stick_found ) {
				return true;
			}

			return false;
		}

		/// <summary>
		/// Flight counts as enabled when the player is traveling and either some flight_stick in
		/// this room is in use or autopilot is on. The autopilot test sits inside the loop, so a
		/// room with no objects returns 0 even with autopilot on. Besides returning the commander
		/// ship's speed or 0, it writes the outcome to IsFlightEnabled, so anything reading that
		/// flag relies on this method being called.
		/// </summary>
		public double GetTravelSpeed()
		{

			bool IsFlightEnabledLocal = false;
			foreach( ship_object obj in currentRoomObjects)
			{
				if( (obj is flight_stick && obj.inUse) || Player.commander_controls.AutoPilotEnabled)
				{
					if (Player.commander_controls.IsTraveling)
					{
						IsFlightEnabledLocal = true;
						break;
					}
				}
			}
			if (IsFlightEnabledLocal)
			{
				Player.commander_controls.IsFlightEnabled = true;
				return Player.Commander.commanderShip.speed;
			}
			else
			{
				Player.commander_controls.IsFlightEnabled = false;
				return 0;
			}
		}

		/// <summary>
		/// Stores the chosen option as the room's view selection; the constructor lists Room
		/// Schedule and Objects as the options.
		/// </summary>
		public override void interactionOption(int interactionChoice) {
			RoomViewSelection = interactionChoice;
		}

		/// <summary>
		/// When no branch finds a usable object, the incoming activity is returned unchanged, so a
		/// USE_* request is simply retried on the next call.
		/// </summary>
		public override activityTypes.activityType performActivity (activityTypes.activityType aActivity, LifeForm aLifeForm) {
			if ( aActivity == activityTypes.activityType.USE_SHIELD_CONSOLE ) {
				// Makes up to five random draws instead of a full scan, so a free, unbroken
				// command_console can be missed in a room full of other objects, and a null draw
				// still uses up a try. On a match the seat is set to 0, the path target becomes
				// the tile one row below the console (getLocY()+1) on this floor, and the crew
				// member is added as a user before the state changes to MOVING_TO_CONSOLE.
				for (int i = 0;i < 5; i++) {
					ship_object rObj = rooms.GetRandomObject (currentRoomObjects);
					if (rObj == null)
						continue;
					if ((rObj is command_console) && !rObj.isBroken () && rObj.getActiveUserCount () == 0) {
						aLifeForm.currentSeat = 0;
						aLifeForm.currentAnimation.setLocationTile (tileManager.findTile (rObj.getLocX (), rObj.getLocY () + 1, floor));
						rObj.addUser (aLifeForm);
						aActivity = activityTypes.activityType.MOVING_TO_CONSOLE;
						aLifeForm.targetObject = rObj;
						return aActivity;
					}
				}
			} else if ( aActivity == activityTypes.activityType.USE_WEAPON_CONSOLE) {
				for (int i = 0; i < 5; i++) {
					ship_object rObj = rooms.GetRandomObject (currentRoomObjects);
					if (rObj == null)
						continue;
					if ((rObj is weapon_console) && !rObj.isBroken () && rObj.getActiveUserCount () == 0) {
						aLifeForm.currentSeat = 0;
						aLifeForm.currentAnimation.setLocationTile (tileManager.findTile (rObj.getLocX (), rObj.getLocY () + 1, floor));
						rObj.addUser (aLifeForm);
						aActivity = activityTypes.activityType.MOVING_TO_WEAPON_CONSOLE;
						aLifeForm.targetObject = rObj;
						return aActivity;
					}
				}
			} else if ( aActivity == activityTypes.activityType.USE_FLIGHT_CONSOLE) {
				for (int i = 0; i < 5; i++) {
					ship_object rObj = rooms.GetRandomObject (currentRoomObjects);
					if (rObj == null)
						continue;

					// An occupied stick is skipped, but if this crew member is already among its
					// users, that entry is removed so the stick can be claimed on a later try.
					if ((rObj is flight_stick) && !rObj.isBroken ()) {
						if (rObj.getActiveUserCount () == 0 && !rObj.isBroken ()) {
							aLifeForm.currentSeat = 0;
							aLifeForm.currentAnimation.setLocationTile (tileManager.findTile (rObj.getLocX (), rObj.getLocY () + 1, floor));
							rObj.addUser (aLifeForm);
							aActivity = activityTypes.activityType.MOVING_TO_FLIGHT_CONSOLE;
							aLifeForm.targetObject = rObj;
							return aActivity;
						} else {
							if (rObj.checkUser (aLifeForm)) {
								rObj.removeUser (aLifeForm);
							}
						}
					}
				}
			} else if (aActivity == activityTypes.activityType.USE_COMMAND_CHAIR) {
				// The chair is found with a full pass in list order rather than random draws, so
				// the first free, unbroken commander_chair is found whenever one exists.
				foreach (ship_object rObj in currentRoomObjects) {
					if (rObj == null)
						continue;
					if (rObj is commander_chair && !rObj.isBroken ()) {
						if (rObj.getActiveUserCount () == 0) {
							aLifeForm.currentSeat = 0;
							aLifeForm.currentAnimation.setLocationTile (tileManager.findTile (rObj.getLocX (), rObj.getLocY () + 1, floor));
							rObj.addUser (aLifeForm);
							aActivity = activityTypes.activityType.MOVING_TO_COMMAND_CHAIR;
							aLifeForm.targetObject = rObj;
							return aActivity;
						} else {
							if (rObj.checkUser (aLifeForm)) {
								rObj.removeUser (aLifeForm);
							}
						}
					}
				}
			} else if ( aActivity == activityTypes.activityType.MOVING_TO_COMMAND_CHAIR ) {
				// Arrival means standing on the tile below the chair. The first object whose user
				// list holds this crew member is marked in use and supplies the seat index passed
				// to SitCommandChair; if no object lists the crew member, the seat stays 0.
				if( aLifeForm.xLoc == aLifeForm.targetObject.getLocX() && aLifeForm.yLoc == aLifeForm.targetObject.getLocY()+1 ) {
					aActivity = activityTypes.activityType.USING_COMMAND_CHAIR;

					int chair = 0;
					foreach( ship_object obj in this.currentRoomObjects) {
						if( obj.checkUser(aLifeForm) ) {
							obj.inUse = true;
							chair = obj.getMyChair(aLifeForm);
							break;
						}
					}
					aLifeForm.SitCommandChair(chair);
				} else {
					// The crew member has not arrived yet, so the destination tile is set again on
					// each call.
					aLifeForm.currentAnimation.setLocationTile(tileManager.findTile(aLifeForm.targetObject.getLocX(),aLifeForm.targetObject.getLocY()+1,floor));
				}
			} else if ( aActivity == activityTypes.activityType.USING_COMMAND_CHAIR ) {
				foreach (ship_object obj in this.currentRoomObjects) {
					if (obj.checkUser (aLifeForm)) {
						obj.inUse = true;
						aLifeForm.performingJob ();
						break;
					}
				}
			} else if ( aActivity == activityTypes.activityType.MOVING_TO_FLIGHT_CONSOLE) {
				if( aLifeForm.xLoc == aLifeForm.targetObject.getLocX() && aLifeForm.yLoc == aLifeForm.targetObject.getLocY()+1 ) {
					aActivity = activityTypes.activityType.USING_FLIGHT_CONSOLE;

					int chair = 0;
					foreach( ship_object obj in this.currentRoomObjects) {
						if( obj.checkUser(aLifeForm) ) {
							obj.inUse = true;
							chair = obj.getMyChair(aLifeForm);
							break;
						}
					}
					aLifeForm.SitFlightChair(chair);
				} else {
					aLifeForm.currentAnimation.setLocationTile(tileManager.findTile(aLifeForm.targetObject.getLocX(),aLifeForm.targetObject.getLocY()+1,floor));
				}
			} else if ( aActivity == activityTypes.activityType.MOVING_TO_CONSOLE ) {
				if( aLifeForm.xLoc == aLifeForm.targetObject.getLocX() && aLifeForm.yLoc == aLifeForm.targetObject.getLocY()+1 ) {
					// Shield and weapon consoles switch to their USING_* state on arrival with no
					// seat lookup; the sitting pose is chosen in the USING_* branches.
					aActivity = activityTypes.activityType.USING_SHIELD_CONSOLE;
				} else {
					aLifeForm.currentAnimation.setLocationTile(tileManager.findTile(aLifeForm.targetObject.getLocX(),aLifeForm.targetObject.getLocY()+1,floor));
				}
			} else if( aActivity == activityTypes.activityType.MOVING_TO_WEAPON_CONSOLE) {
				if( aLifeForm.xLoc == aLifeForm.targetObject.getLocX() && aLifeForm.yLoc == aLifeForm.targetObject.getLocY()+1 ) {
					aActivity = activityTypes.activityType.USING_WEAPON_CONSOLE;
				} else {
					aLifeForm.currentAnimation.setLocationTile(tileManager.findTile(aLifeForm.targetObject.getLocX(),aLifeForm.targetObject.getLocY()+1,floor));
				}
			} else if( aActivity == activityTypes.activityType.USING_FLIGHT_CONSOLE) {
				foreach( ship_object obj in this.currentRoomObjects) {
					if( obj.checkUser(aLifeForm) ) {
						obj.inUse = true;
						aLifeForm.performingJob();
						break;
					}
				}
			}
	 		else if ( aActivity == activityTypes.activityType.USING_SHIELD_CONSOLE ) {
				foreach( ship_object obj in this.currentRoomObjects) {
					if( obj.checkUser(aLifeForm) ) {
						obj.inUse = true;
						aLifeForm.performingJob();
						break;
					}
				}

				// Rows 0 and 1 use sitUpChair and any higher row number uses sitDownChair. For
				// example, a console at row 0 puts the crew member at row 1, which gives
				// sitUpChair.
				if ( aLifeForm.yLoc <= 1 ) {
					aLifeForm.sitUpChair();
				} else {
					aLifeForm.sitDownChair();
				}


			} else if( aActivity == activityTypes.activityType.USING_WEAPON_CONSOLE) {
				foreach( ship_object obj in this.currentRoomObjects) {
					if( obj.checkUser(aLifeForm) ) {
						obj.inUse = true;
						aLifeForm.performingJob();
						break;
					}
				}

				if ( aLifeForm.yLoc <= 1 ) {
					aLifeForm.sitUpChair();
				} else {
					aLifeForm.sitDownChair();
				}
			}
			return aActivity;
		}

	}
}
