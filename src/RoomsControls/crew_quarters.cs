/*
 * Defines the crew quarters room, which needs at least one crew_bed or crew_bed_double to be
 * complete and moves crew through sleeping and game-board relaxing states. performActivity is
 * called once per step with the crew member's current activity and returns the next one. A bed or
 * board is claimed by adding the crew member as a user and setting targetObject, arrival changes
 * the state, and later calls carry out the use.
 */
using System;
using UnityEngine;
using CrewMembers;
using shipObjects;
using PathFinding;

namespace RoomsControls {
	public class crew_quarters : room {
		public crew_quarters() {
			
		}

		public crew_quarters(int aLeftWall,int aRightWall,int aFloorType,int aFloor, int aId, int aSelectedWall) {
			leftWall      = aLeftWall;
			rightWall     = aRightWall;
			floorType     = aFloorType;
			floor         = aFloor;
			roomType      = 3;
			id            = aId;
			SelectedWallId = aSelectedWall;

			updateRoomType();
			name          = "Crew Quarters";

		}


		/// <summary>
		/// An empty string means a bed of either kind is present; otherwise the single Crew Bed
		/// line is returned.
		/// </summary>
		public override string getRequiredMissingObjectList() {
			string tempString = "";
			tempString += "        Crew Bed\n";
			foreach( ship_object obj in currentRoomObjects) {
				if( obj is crew_bed || obj is crew_bed_double) {
					tempString = tempString.Replace ("        Crew Bed\n", string.Empty);
				}
			}
			return tempString;
		}

		/// <summary>
		/// invalidObject is checked only inside the loop, so a room with no objects returns false
		/// through bed_found instead.
		/// </summary>
		public override bool checkMissingObjects() {
			bool bed_found = false;
			foreach( ship_object obj in currentRoomObjects) {
				if (invalidObject)
				{
					return false;
				}
				if( obj is crew_bed || obj is crew_bed_double ) {
					bed_found = true;
				}
			}
			if( bed_found ) {
				return true;
			}

			return false;
		}

		public override activityTypes.activityType performActivity (activityTypes.activityType aActivity, LifeForm aLifeForm) {
			if ( aActivity == activityTypes.activityType.WALK_TO_CREW_QUARTERS ) {
				// Beds are scanned in list order, and the first unbroken one whose active users
				// are below maxUsers is claimed. If no bed qualifies, the activity is returned
				// unchanged.
				foreach( ship_object obj in currentRoomObjects ) {
					if( (obj is crew_bed && !obj.isBroken()) || (obj is crew_bed_double && !obj.isBroken())) {
						if (obj.getActiveUserCount() < obj.maxUsers) {
							aLifeForm.currentAnimation.setLocationTile(tileManager.findTile(obj.getLocX(),obj.getLocY()+1,floor));
							obj.addUser(aLifeForm);
							aActivity = activityTypes.activityType.WALK_TO_BED;
							aLifeForm.targetObject = obj;
							return aActivity;
						}
					}
				}
			} else if( aActivity == activityTypes.activityType.WALK_TO_BED) {
				// Unlike the command deck, no new destination is set while the crew member is
				// still walking.
				if( aLifeForm.xLoc == aLifeForm.targetObject.getLocX() && aLifeForm.yLoc == aLifeForm.targetObject.getLocY()+1 ) {
					aActivity = activityTypes.activityType.SLEEPING;
					aLifeForm.layDown( aLifeForm.targetObject.getMyChair( aLifeForm ) );
				}
			} else if ( aActivity == activityTypes.activityType.SLEEPING ) {
				// Each call applies one step of sleep to the crew member's needs and reapplies the
				// lying pose at the bed's seat index.
				aLifeForm.currentNeeds.performSleep(aLifeForm,this);
				aLifeForm.layDown( aLifeForm.targetObject.getMyChair( aLifeForm ) );
			} else if( aActivity == activityTypes.activityType.RELAXING) {
				bool relaxRoom = false;
				// Five random draws look for an unbroken game_board with spare capacity. If none
				// is found, the crew member's activity is cleared and RELAXING is sent to the
				// closest room of type 5, while this call still returns RELAXING.
				for (int i = 0; i < 5; i++) {
					ship_object rObj = rooms.GetRandomObject (currentRoomObjects);
					if (rObj == null)
						continue;
					if ((rObj is game_board) && !rObj.isBroken () && rObj.getActiveUserCount () < rObj.maxUsers) {
						relaxRoom = true;
						aLifeForm.currentAnimation.setLocationTile (tileManager.findTile (rObj.getLocX (), rObj.getLocY () + 1, floor));
						rObj.addUser (aLifeForm);
						aActivity = activityTypes.activityType.MOVING_TO_GAME_BOARD;
						aLifeForm.targetObject = rObj;
						return aActivity;
					}
				}

				if (!relaxRoom) {
					aLifeForm.clearActivity ();
					aLifeForm.performActivity (activityTypes.activityType.RELAXING, rooms.getClosestRoomId(5,aLifeForm));
				}

			} else if ( aActivity == activityTypes.activityType.MOVING_TO_GAME_BOARD ) {
				if( aLifeForm.xLoc == aLifeForm.targetObject.getLocX() && aLifeForm.yLoc == aLifeForm.targetObject.getLocY()+1 ) {
					aActivity = activityTypes.activityType.USING_GAME_BOARD;
				}
			} else if ( aActivity == activityTypes.activityType.USING_GAME_BOARD ) {
				// The seat comes from the first object that lists this crew member; if no object
				// does, the state stays USING_GAME_BOARD and the step repeats on the next call.
				int chair = 0;

				foreach( ship_object obj in currentRoomObjects ) {
					if( obj.checkUser(aLifeForm) ) {
						chair = obj.getMyChair(aLifeForm);
						aActivity = activityTypes.activityType.SIT_GAME_BOARD;
						aLifeForm.sitChair(chair);
						obj.inUse = true;
						break;
					}
				}
			}
			return aActivity;
		}
	}
}
