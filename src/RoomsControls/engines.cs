/*
 * Defines the engine room, which needs an ftl_drive to be complete, reports that drive's FTL
 * speed, and runs the maintenance loop for crew assigned MAINTAIN_ENGINES. From MAINTAIN_ENGINES a
 * crew member claims the first object that needs work and walks to the tile below it. They work on
 * it until it is fully repaired or its storage is full, then return to MAINTAIN_ENGINES to pick
 * the next object.
 */
using System;
using UnityEngine;
using CrewMembers;
using shipObjects;
using PathFinding;

namespace RoomsControls {
	public class engines : room {
		public engines() {

		}

		public engines(int aLeftWall,int aRightWall,int aFloorType,int aFloor, int aId, int aSelectedWall) {
			leftWall      = aLeftWall;
			rightWall     = aRightWall;
			floorType     = aFloorType;
			floor         = aFloor;
			roomType      = 17;
			id            = aId;
			SelectedWallId = aSelectedWall;

			updateRoomType();
			name          = "Engine Room";

			RoomActivities.Add( new maintain_engines());
		}

		public override string getRequiredMissingObjectList() {
			string tempString = "";

			tempString += "        FTL Drive\n";

			foreach( ship_object obj in currentRoomObjects) {
				if( obj is ftl_drive ) {
					tempString = tempString.Replace ("        FTL Drive\n", string.Empty);
				}
			}


			return tempString;
		}

		/// <summary>
		/// Returns the speed of the first ftl_drive in the object list, or 0 when the room has
		/// none.
		/// </summary>
		public uint GetFTLDriveSpeed()
		{
			foreach( ship_object obj in currentRoomObjects) {
				if( obj is ftl_drive ) {
					return ((ftl_drive)obj).GetFTLSpeed();
				}
			}
			return 0;
		}


		public override bool checkMissingObjects() {
			bool ftl_drive_found = false;

			foreach( ship_object obj in currentRoomObjects) {
				if (invalidObject)
				{
					return false;
				}
				if( obj is ftl_drive ) {
					ftl_drive_found = true;
				}
			}
			if( ftl_drive_found  ) {
				return true;
			}

			return false;
		}

		public override activityTypes.activityType performActivity (activityTypes.activityType aActivity, LifeForm aLifeForm) {
			// This branch runs only when rooms.IsInARoom reports the crew member inside a room;
			// otherwise no branch matches and MAINTAIN_ENGINES is returned unchanged. Objects are
			// checked in list order, and the first match wins.
			if ( aActivity == activityTypes.activityType.MAINTAIN_ENGINES && rooms.IsInARoom(aLifeForm)) {
				foreach( ship_object obj in currentRoomObjects ) {
					if( obj is generator || obj is ftl_drive || obj is fuel_tank) {
						// Repair is needed below 97% of maxDurability. With maxDurability 100 the
						// limit is 97, so durability 96 qualifies and 97 does not. Only an object
						// with no users is claimed, and it is marked in use at once.
						if (obj.durability < obj.maxDurability - (obj.maxDurability*0.03) && obj.getActiveUserCount () == 0) {
							aLifeForm.currentAnimation.setLocationTile (tileManager.findTile (obj.getLocX (), obj.getLocY () + 1, floor));
							obj.addUser (aLifeForm);
							obj.inUse = true;
							aActivity = activityTypes.activityType.MOVING_TO_ENGINES;
							aLifeForm.targetObject = obj;
							return aActivity;
						}
					}
					if (obj is shield_storage) {
						shield_storage ss = obj as shield_storage;
						// A storage object is claimed while it has no users and is not at maximum
						// storage; the USING branch later releases it when IsFull reports true.
						if (obj.getActiveUserCount () == 0 && !ss.isMaxStorage ()) {
							aLifeForm.currentAnimation.setLocationTile (tileManager.findTile (obj.getLocX (), obj.getLocY () + 1, floor));
							obj.addUser (aLifeForm);
							aActivity = activityTypes.activityType.MOVING_TO_SHIELD_STORAGE;
							aLifeForm.targetObject = obj;
							return aActivity;
						}
					}

					if (obj is weapon_storage) {
						weapon_storage ws = obj as weapon_storage;
						if (obj.getActiveUserCount () == 0 && !ws.isMaxStorage ()) {
							aLifeForm.currentAnimation.setLocationTile (tileManager.findTile (obj.getLocX (), obj.getLocY () + 1, floor));
							obj.addUser (aLifeForm);
							aActivity = activityTypes.activityType.MOVING_TO_WEAPON_STORAGE;
							aLifeForm.targetObject = obj;
							return aActivity;
						}
					}

				}
			}else if( aActivity == activityTypes.activityType.MOVING_TO_ENGINES ) {
				if( aLifeForm.xLoc == aLifeForm.targetObject.getLocX() && aLifeForm.yLoc == aLifeForm.targetObject.getLocY()+1 ) {
					aActivity = activityTypes.activityType.FIXING_ENGINES;

					// The target is reset to the first object listing this crew member, and the
					// FIXING_ENGINES branch then compares positions against that object.
					foreach( ship_object obj in currentRoomObjects ) {
						if( obj.checkUser(aLifeForm) ) {
							obj.inUse = true;
							aLifeForm.targetObject = obj;
							break;
						}
					}
					
				}

			} else if ( aActivity == activityTypes.activityType.FIXING_ENGINES ) {
				// Work is performed on every call, even before the position check.
				aLifeForm.performingJob();

				if( aLifeForm.xLoc == aLifeForm.targetObject.getLocX() && aLifeForm.yLoc == aLifeForm.targetObject.getLocY()+1 ) {
					foreach( ship_object obj in currentRoomObjects ) {
						// The object is matched either by its user list or by sharing the target's
						// tile. At full durability all users are cleared, not only this crew
						// member, who then goes back to MAINTAIN_ENGINES to look for more work.
						if(obj.checkUser(aLifeForm) || (aLifeForm.targetObject.getLocX() == obj.getLocX() && obj.getLocY() == aLifeForm.targetObject.getLocY())) {
							if( obj.durability >= obj.maxDurability) {
								obj.inUse = false;
								obj.ClearCurrentUsers();
								aLifeForm.targetObject = null;
								aActivity = activityTypes.activityType.MAINTAIN_ENGINES;
							}
							break;
						}
					}


				}
			} else if ( aActivity == activityTypes.activityType.MOVING_TO_SHIELD_STORAGE ) {
				if( aLifeForm.xLoc == aLifeForm.targetObject.getLocX() && aLifeForm.yLoc == aLifeForm.targetObject.getLocY()+1 ) {
					foreach( ship_object obj in currentRoomObjects ) {
						if (obj is shield_storage && obj.checkUser(aLifeForm) ) {
							obj.inUse = true;
							aActivity = activityTypes.activityType.USING_SHIELD_STORAGE;
							break;
						}
					}

				}

			} else if ( aActivity == activityTypes.activityType.USING_SHIELD_STORAGE ) {
				aLifeForm.performingJob();
				foreach( ship_object obj in currentRoomObjects ) {
					if (obj.checkUser(aLifeForm) && obj is shield_storage) {
						shield_storage ss = obj as shield_storage;
						if (ss.IsFull()) {
							obj.inUse = false;
							// Only this crew member is removed here, unlike the ClearCurrentUsers
							// call used for engine repairs.
							obj.removeUser(aLifeForm);
							aLifeForm.targetObject = null;
							aActivity = activityTypes.activityType.MAINTAIN_ENGINES;
						}
						break;
					}
				}

			}else if ( aActivity == activityTypes.activityType.MOVING_TO_WEAPON_STORAGE ) {
				if( aLifeForm.xLoc == aLifeForm.targetObject.getLocX() && aLifeForm.yLoc == aLifeForm.targetObject.getLocY()+1 ) {
					foreach( ship_object obj in currentRoomObjects ) {
						if (obj is weapon_storage && obj.checkUser(aLifeForm) ) {
							obj.inUse = true;
							// Weapon storage work continues under the USING_WEAPON_CONSOLE value;
							// the branch below handles it only when the object this crew member
							// uses is a weapon_storage.
							aActivity = activityTypes.activityType.USING_WEAPON_CONSOLE;
							break;
						}
					}

				}

			} else if ( aActivity == activityTypes.activityType.USING_WEAPON_CONSOLE ) {
				aLifeForm.performingJob();
				foreach( ship_object obj in currentRoomObjects ) {
					if (obj.checkUser(aLifeForm) && obj is weapon_storage) {
						weapon_storage ws = obj as weapon_storage;
						if (ws.IsFull()) {
							obj.inUse = false;
							obj.removeUser(aLifeForm);
							aLifeForm.targetObject = null;
							aActivity = activityTypes.activityType.MAINTAIN_ENGINES;
						}
						break;
					}
				}

			}

			return aActivity;
		}
	}
}
