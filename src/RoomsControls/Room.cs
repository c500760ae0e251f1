/*
 * Models one room of the ship: a span of columns from leftWall to rightWall on one floor, covering
 * rows 0 to 4 of the shared PathFinding.tileManager grid. The room writes its type codes and floor
 * values into that grid, keeps the list of ship objects placed inside it, and decides where new
 * objects may go. To place an object, callers run checkIfValidObjectPlacement and then addObject;
 * removeObject undoes the placement. Both add and remove mark tiles, run updateObjectPaths and
 * show an invalid-room icon when checkMissingObjects returns false. Subclasses override the
 * virtual hooks, and RefillSupplies moves supplies from the commander's ship pool into the room
 * one unit per call.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RoomsControls {
    public class room {
        public int floor;		//what floor this room is on
        public int floorType;
        
        public int leftWall;
        public int rightWall;

        /// <summary>
        /// The door tile gets this value and the other tiles in rows 1 to 3 get this value minus
        /// one. Placement checks compare an object's roomType against that minus-one value.
        /// </summary>
        public int roomType = 999999;	//a unique id for the different types of rooms, each child class contains a different type

        public string name = string.Empty;
        public int id;
        public List<string> interactionText = new List<string>();

        public List<shipObjects.ship_object> requiredRoomObjects = new List<shipObjects.ship_object>();
        public int maxSupplies;
        /// <summary>
        /// RefillSupplies raises this by one per call, up to maxSupplies.
        /// </summary>
        public int currentSupplies;
        /// <summary>
        /// When false, RefillSupplies does nothing unless it is called with forceRefill.
        /// </summary>
        public bool RefillWithSupplies = true;
        public int RoomViewSelection = 0; //Weapon Systems SplitView
        public int SelectedWallId = 0;
        /// <summary>
        /// Objects are found by their centre (locX, locY), and the tile floorValues written by
        /// addObject and removeObject mirror this list.
        /// </summary>
        public List<shipObjects.ship_object> currentRoomObjects = new List<shipObjects.ship_object>();
        public List<shipObjects.ship_object> allowedRoomObjects = new List<shipObjects.ship_object>();
        public List<CrewMembers.activity> RoomActivities = new List<CrewMembers.activity>();

        public bool viewSchedule = false;
        /// <summary>
        /// updateObjectPaths resets this to false each time it runs past its wall-object check.
        /// </summary>
        public bool invalidObject = false;

        public room() { }
        /// <summary>
        /// The tiles are painted at once through updateRoomType, so the grid must already hold
        /// tiles for every column from aLeftWall to aRightWall, rows 0 to 4, on aFloor. The
        /// painting uses roomType as it stands when this constructor body runs.
        /// </summary>
        public room(int aLeftWall, int aRightWall, int aFloorType, int aFloor, int aSelectedWallId) {
            leftWall = aLeftWall;
            rightWall = aRightWall;
            floorType = aFloorType;
            floor = aFloor;
            SelectedWallId = aSelectedWallId;
            updateRoomType();
        }

        public void ResetRoomViewSelection() {
            RoomViewSelection = 0;
        }

        /// <summary>
        /// Hangars are skipped. Row 4 becomes 22, the door column at row 3 gets roomType, and the
        /// other tiles get roomType - 1. With walls 10 and 16 the door is column 13, and columns 12
        /// to 14 in rows 1 to 4 also get floorValue 100.
        /// </summary>
        public void updateRoomType() {
            if (!(this is hangar)) {
                for (int col = leftWall; col <= rightWall; col++) {
                    for (int row = 0; row <= 4; row++) {
                        if (row == 0 && !(this is hangar)) {
                            PathFinding.tileManager.findTile(col, row, floor).roomType = 99;
                        }
                        if (row == 4) {
                            PathFinding.tileManager.findTile(col, row, floor).roomType = 22;
                        } else if (getDoorXLocation() == col && row == 3) {
                            PathFinding.tileManager.findTile(col, row, floor).roomType = roomType;
                        } else {
                            PathFinding.tileManager.findTile(col, row, floor).roomType = roomType - 1;
                        }
                        //if it is an internal tile paint it gratey
                        if (row > 0 && col > leftWall + 1 && col < rightWall - 1) {
                            PathFinding.tileManager.findTile(col, row, floor).floorValue = 100;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes floor value 100 and type 22 into row 4 of every column of the room through the
        /// commander ship's floor map.
        /// </summary>
        public void updateFrontWalkways() {
            for (int col = leftWall; col <= rightWall; col++) {
                for (int row = 0; row <= 4; row++) {
                    Player.Commander.commanderShip.updateFloorMap(col, 4, floor, 100, 22);
                }
            }
        }

        public virtual void interactionOption(int interactionOption) { }

        /// <summary>
        /// Only the runtime classes are compared, so two activities of the same class match
        /// whatever data they hold.
        /// </summary>
        public bool CheckRoomActivities(CrewMembers.activity currentActivity, CrewMembers.activity roomActivity) {
            if (currentActivity.GetType() == roomActivity.GetType()) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The entrance is the door column (the integer midpoint of the walls) at row 2; with walls
        /// 10 and 15 that is (12, 2).
        /// </summary>
        private bool isEntrance(int aXLoc, int aYLoc) {
            int doorXLocation = (rightWall + leftWall) / 2;
            if (aXLoc == doorXLocation && aYLoc == 2) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Matches objects by centre tile. A size-3 object sets both side tiles straight to 100. On
        /// a size-2 object's side tiles, 24 drops to 25 and 25 drops to 100. This works because
        /// addObject leaves 25 on a side tile claimed by one size-2 object and 24 on one shared by
        /// two.
        /// </summary>
        public void removeObject(int xPos, int yPos, bool isWallObject) {
            shipObjects.ship_object objectToRemove = null;
            // The list is only changed after this loop ends, because removing from it during
            // enumeration would throw.
            foreach (shipObjects.ship_object foundObject in currentRoomObjects) {
                if (foundObject.getLocX() == xPos && foundObject.getLocY() == yPos) {
                    if (foundObject.getSize() == 3) {
                        PathFinding.tileManager.findTile(xPos + 1, yPos, floor).floorValue = 100;
                        PathFinding.tileManager.findTile(xPos - 1, yPos, floor).floorValue = 100;
                    } else if(foundObject.getSize() == 2) {
                        if(PathFinding.tileManager.findTile(xPos + 1, yPos, floor).floorValue == 24)
                            PathFinding.tileManager.findTile(xPos + 1, yPos, floor).floorValue = 25;
                        else if (PathFinding.tileManager.findTile(xPos + 1, yPos, floor).floorValue == 25)
                            PathFinding.tileManager.findTile(xPos + 1, yPos, floor).floorValue = 100;

                        if (PathFinding.tileManager.findTile(xPos - 1, yPos, floor).floorValue == 24)
                            PathFinding.tileManager.findTile(xPos - 1, yPos, floor).floorValue = 25;
                        else if (PathFinding.tileManager.findTile(xPos - 1, yPos, floor).floorValue == 25)
                            PathFinding.tileManager.findTile(xPos - 1, yPos, floor).floorValue = 100;
                    }
                    PathFinding.tileManager.findTile(xPos, yPos, floor).floorValue = 100;
                    objectToRemove = foundObject;
                    objectToRemove.destroyObject();
                }
            }

            if (objectToRemove != null) {
                currentRoomObjects.Remove(objectToRemove);

                // The icon goes 0.32 world units below the door tile in row 3. Finding it by name
                // "invalid_" plus id keeps a room from getting a second icon.
                if(!checkMissingObjects()) {
                    GameObject invalidRoomObject = Resources.Load("battleship/invalidRoomIcon") as GameObject;

                    Vector3 newpos = CrewMembers.CompleteCrew.getWorldPosition(getDoorXLocation(), 3, floor);
                    newpos.y -= 0.32f;

                    if (GameObject.Find("invalid_" + this.id) == null) {
                        invalidRoomObject = GameObject.Instantiate(invalidRoomObject, new Vector3(newpos.x, newpos.y, newpos.z), Quaternion.identity) as GameObject;
                        invalidRoomObject.name = "invalid_" + this.id;
                    }
                }

                // Paths are recomputed after the object has left currentRoomObjects.
                updateObjectPaths(objectToRemove, isWallObject);
            }
        }
        /// <summary>
        /// Returns the door tile in row 3, the one updateRoomType gives the full roomType.
        /// </summary>
        public PathFinding.tile getEntranceTile() {
            return PathFinding.tileManager.findTile(getDoorXLocation(), 3, floor);
        }
        /// <summary>
        /// Returns the first object centred on the tile, or null when there is none.
        /// </summary>
        public shipObjects.ship_object getObject(int xPos, int yPos) {
            foreach (shipObjects.ship_object foundObject in currentRoomObjects) {
                if (foundObject.getLocX() == xPos && foundObject.getLocY() == yPos) {
                    return foundObject;
                }
            }
            return null;
        }

        public int getFloor() {
            return floor;
        }

        /// <summary>
        /// Integer midpoint of the walls, rounded down: walls 10 and 15 give 12.
        /// </summary>
        public int getDoorXLocation() {
            return (rightWall + leftWall) / 2;
        }

        /// <summary>
        /// Both walls count as inside the room.
        /// </summary>
        public bool checkIfInRoom(int aXPosition, int aFloor) {
            if (aFloor == floor && leftWall <= aXPosition && rightWall >= aXPosition) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Runs the checks in order and returns false at the first one that fails. The wall,
        /// unique-type and room-type checks read aCurrentRoom; the overlap, entrance and
        /// wall-distance checks read this room's own objects and walls. For a room with roomType
        /// 15, only objects with roomType 14 or 28 pass the type check.
        /// </summary>
        public bool checkIfValidObjectPlacement(int aXPosition, int aTilePosition, shipObjects.ship_object aShipObject, room aCurrentRoom, int aFloorId, bool aWallObject) {
            //checks so storage tanks can hide in a wall 
            if (aShipObject.isWallObject != aWallObject) {
                return false;
            }

            //check so email terminal cannot be places on the wrong spot
            if (aShipObject.IsUniqueLoc && aShipObject.uniqueLoc != aTilePosition) {
                return false;
            }

            //checks weaponsystem cannot be places in the wall
            if (aXPosition == aCurrentRoom.leftWall + 1 || aXPosition == aCurrentRoom.rightWall - 1) {
                return false;
            }

            //check so only one of a unique object can be placed per room
            if (aShipObject.isUnique) {
                foreach (shipObjects.ship_object roomObject in aCurrentRoom.currentRoomObjects) {
                    if (aShipObject.GetType() == roomObject.GetType()) {
                        return false;
                    }
                }
            }

            //check so ship object matches room type and is not a utility which can be placed in all rooms
            if ((aCurrentRoom.roomType - 1) != aShipObject.roomType && aShipObject.roomType != 28) {
                return false;
            }

            //checks so it cannot be placed at the current walkway entrance
            if (isEntrance(aXPosition, aTilePosition)) {
                return false;
            }

            //checks so a double cannot be placed next to the entrance
            if (aShipObject.getSize() == 3 || aShipObject.getSize() == 2) {
                if (isEntrance(aXPosition - 1, aTilePosition) || isEntrance(aXPosition + 1, aTilePosition)) { //check so something big is not places directly next to the entrance
                    return false;
                }
            }

            // Each existing object is rejected either on a shared centre tile or on a footprint
            // clash found by checkAdjacentObject.
            foreach (shipObjects.ship_object roomObject in currentRoomObjects) {
                if (roomObject.getLocX() == aXPosition && roomObject.getLocY() == aTilePosition) {
                    return false;
                }

                if (checkAdjacentObject(aShipObject.getSize(), aXPosition, aTilePosition, roomObject)) {
                    return false;
                }
            }

            if (checkAdjacentInvalid(aShipObject.getSize(), aXPosition, aTilePosition)) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Size-1 objects fill their centre tile, while size 2 and 3 also fill the tiles on either
        /// side; only objects in the same row are compared. When a size 3 meets a size 2 or 3,
        /// their centres must be at least 3 apart. For example, a new size 3 at x=8 is rejected
        /// next to a size 2 at x=6 (8-1 == 6+1) but allowed next to one at x=5.
        /// </summary>
        private bool checkAdjacentObject(int aObjectSize, int aXPosition, int aTilePosition, shipObjects.ship_object aRoomObject) {
            //take the object into account just off the center
            if ((aObjectSize == 3 && aRoomObject.getSize() == 3) || (aObjectSize == 3 && aRoomObject.getSize() == 2) || (aObjectSize == 2 && aRoomObject.getSize() == 3)) {
                if (aXPosition - 1 == aRoomObject.getLocX() && aRoomObject.getLocY() == aTilePosition) {
                    return true;
                }
                if (aXPosition + 1 == aRoomObject.getLocX() && aRoomObject.getLocY() == aTilePosition) {
                    return true;
                }
                //stop situation where objects overlap
                if (aRoomObject.getSize() == 3 || aRoomObject.getSize() == 2) {
                    if (aXPosition - 1 == aRoomObject.getLocX() + 1 && aRoomObject.getLocY() == aTilePosition)
                        return true;
                    if (aXPosition + 1 == aRoomObject.getLocX() - 1 && aRoomObject.getLocY() == aTilePosition)
                        return true;
                }
            } else if (aObjectSize == 2 && aRoomObject.getSize() == 2) {
                if (aXPosition == aRoomObject.getLocX() + 1 && aRoomObject.getLocY() == aTilePosition) {
                    return true;
                }
                if (aXPosition == aRoomObject.getLocX() - 1 && aRoomObject.getLocY() == aTilePosition) {
                    return true;
                }
            } else if (aObjectSize == 2 && aRoomObject.getSize() == 1) {
                if (aXPosition == aRoomObject.getLocX() + 1 && aRoomObject.getLocY() == aTilePosition) {
                    return true;
                }
                if (aXPosition == aRoomObject.getLocX() - 1 && aRoomObject.getLocY() == aTilePosition) {
                    return true;
                }
            } else if (aObjectSize == 3) {
                if (aXPosition - 1 == aRoomObject.getLocX() && aRoomObject.getLocY() == aTilePosition) {
                    return true;
                }
                if (aXPosition + 1 == aRoomObject.getLocX() && aRoomObject.getLocY() == aTilePosition) {
                    return true;
                }
            } else if (aObjectSize == 1) {
                if (aRoomObject.getSize() == 3 || aRoomObject.getSize() == 2) {
                    if (aXPosition == aRoomObject.getLocX() + 1 && aRoomObject.getLocY() == aTilePosition) {
                        return true;
                    }
                    if (aXPosition == aRoomObject.getLocX() - 1 && aRoomObject.getLocY() == aTilePosition) {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Wide objects need three clear columns to each wall: with walls 10 and 20 only centres 13
        /// to 17 pass.
        /// </summary>
        private bool checkAdjacentInvalid(int aObjectSize, int aXPosition, int aTilePosition) {
            if (aObjectSize == 3 || aObjectSize == 2) {
                if (aXPosition - 3 < leftWall) {
                    return true;
                }
                if (aXPosition + 3 > rightWall) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Only centres are compared, so a side tile of a wide object still counts as empty here.
        /// </summary>
        public bool checkIfPositionEmpty(int aXPosition, int aTilePosition, shipObjects.ship_object aShipObject) {
            foreach (shipObjects.ship_object existingObject in currentRoomObjects) {
                if (existingObject.getLocX() == aXPosition && existingObject.getLocY() == aTilePosition) {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Only empties the list; tile floorValues and the objects' game objects are left as they
        /// are.
        /// </summary>
        public void RemoveAllObjects() {
            currentRoomObjects.Clear();
        }

        /// <summary>
        /// No placement check happens here, so callers are expected to run
        /// checkIfValidObjectPlacement first. The centre tile, and both sides of a size-3 object,
        /// become 24. A size-2 side tile already at 25 becomes 24, and any other value becomes 25.
        /// </summary>
        public void addObject(shipObjects.ship_object aGameObject, bool isWallObject) {
            currentRoomObjects.Add(aGameObject);
            PathFinding.tileManager.findTile(aGameObject.getLocX(), aGameObject.getLocY(), floor).floorValue = 24;
            if (aGameObject.getSize() == 3){
                PathFinding.tileManager.findTile(aGameObject.getLocX() - 1, aGameObject.getLocY(), floor).floorValue = 24;
                PathFinding.tileManager.findTile(aGameObject.getLocX() + 1, aGameObject.getLocY(), floor).floorValue = 24;
            } else if (aGameObject.getSize() == 2) {
                PathFinding.tileManager.findTile(aGameObject.getLocX() - 1, aGameObject.getLocY(), floor).floorValue = PathFinding.tileManager.findTile(aGameObject.getLocX() - 1, aGameObject.getLocY(), floor).floorValue == 25 ? 24 : 25;
                PathFinding.tileManager.findTile(aGameObject.getLocX() + 1, aGameObject.getLocY(), floor).floorValue = PathFinding.tileManager.findTile(aGameObject.getLocX() + 1, aGameObject.getLocY(), floor).floorValue == 25 ? 24 : 25;
            }

            updateObjectPaths(aGameObject, isWallObject);

            if (!checkMissingObjects()) {
                GameObject invalidRoomObject = Resources.Load("battleship/invalidRoomIcon") as GameObject;

                Vector3 newpos = CrewMembers.CompleteCrew.getWorldPosition(getDoorXLocation(), 3, floor);
                newpos.y -= 0.32f;

                if (GameObject.Find("invalid_" + this.id) == null) {
                    invalidRoomObject = GameObject.Instantiate(invalidRoomObject, new Vector3(newpos.x, newpos.y, newpos.z), Quaternion.identity) as GameObject;
                    invalidRoomObject.name = "invalid_" + this.id;
                }
            }
        }

        /// <summary>
        /// Wall objects skip this step. For each size-2 or size-3 object in the list, it runs
        /// pathfinding from all three of the object's tiles to the room's centre tile at the door
        /// column, row 2.
        /// </summary>
        private void updateObjectPaths(shipObjects.ship_object aGameObject, bool wallObject) {
            if (wallObject) {
                return;
            }

            PathFinding.tile centerPoint = PathFinding.tileManager.findTile((rightWall + leftWall) / 2, 2, floor);
            invalidObject = false;

            foreach (shipObjects.ship_object roomObject in currentRoomObjects) {
                if (roomObject.isWallObject) {
                    return;
                }

                if (roomObject.getSize() == 1) {
                    PathFinding.tile objectTile = PathFinding.tileManager.findTile(roomObject.getLocX(), roomObject.getLocY(), floor);
                } else if (roomObject.getSize() == 3 || roomObject.getSize() == 2) {
                    PathFinding.tile objectTileOne = PathFinding.tileManager.findTile(roomObject.getLocX() - 1, roomObject.getLocY(), floor);
                    PathFinding.tile objectTileTwo = PathFinding.tileManager.findTile(roomObject.getLocX(), roomObject.getLocY(), floor);
                    PathFinding.tile objectTileThree = PathFinding.tileManager.findTile(roomObject.getLocX() + 1, roomObject.getLocY(), floor);

                    List<PathFinding.tile> path1 = PathFinding.pathFinding.performPathFinding(objectTileOne, centerPoint, floor);
                    List<PathFinding.tile> path2 = PathFinding.pathFinding.performPathFinding(objectTileTwo, centerPoint, floor);
                    List<PathFinding.tile> path3 = PathFinding.pathFinding.performPathFinding(objectTileThree, centerPoint, floor);
                }
            }
        }

        /// <summary>
        /// Writes each object's roomType into the row above its centre (locY + 1), and for wide
        /// objects into the two tiles beside that one as well.
        /// </summary>
        public void updateObjectMap() {
            foreach (shipObjects.ship_object roomObject in currentRoomObjects) {
                PathFinding.tileManager.updateObjectTile(roomObject.getLocX(), roomObject.getLocY() + 1, floor, roomObject.roomType);
                if (roomObject.getSize() == 3 || roomObject.getSize() == 2) {
                    PathFinding.tileManager.updateObjectTile(roomObject.getLocX()-1, roomObject.getLocY() + 1, floor, roomObject.roomType);
                    PathFinding.tileManager.updateObjectTile(roomObject.getLocX() + 1, roomObject.getLocY() + 1, floor, roomObject.roomType);
                }
            }
        }

        /// <summary>
        /// Marks rows 0 to 3 of both wall columns as wall tiles.
        /// </summary>
        public void UpdateWallMap() {
            for (int a = 0; a < 4; a++) {
                PathFinding.tileManager.updateWallTile(this.leftWall, a, this.floor);
                PathFinding.tileManager.updateWallTile(this.rightWall, a, this.floor);
            }
        }

        /// <summary>
        /// Calls removeUser on every object, whether or not the life form is using it.
        /// </summary>
        public void removeUserFromObject(CrewMembers.LifeForm aLifeForm) {
            foreach (shipObjects.ship_object item in currentRoomObjects) {
                item.removeUser(aLifeForm);
            }
        }

        /// <summary>
        /// Counts room objects of the same runtime class as shipObject, including shipObject itself
        /// if it is in the list. Two terminals give true and one gives false; no crew is looked at.
        /// </summary>
        public bool IsOtherCrewOnObjects(shipObjects.ship_object shipObject) {
            int count = 0;
            foreach (shipObjects.ship_object item in currentRoomObjects) {
                if (item.GetType() == shipObject.GetType()) {
                    count++;
                }
            }

            return count > 1;
        }

        /// <summary>
        /// The base version returns false, so addObject and removeObject show the invalid icon for
        /// any room that does not override this.
        /// </summary>
        public virtual bool checkMissingObjects() {
            return false;
        }

        public virtual string getRequiredMissingObjectList() {
            return string.Empty;
        }

        /// <summary>
        /// The base version hands back the activity unchanged.
        /// </summary>
        public virtual CrewMembers.activityTypes.activityType performActivity(CrewMembers.activityTypes.activityType aActivity, CrewMembers.LifeForm aLifeForm) {
            return aActivity;
        }

        /// <summary>
        /// The room is handed to commander_controls.selectRoom before the schedule flag is raised.
        /// </summary>
        public void openSchedule() {
            Player.commander_controls.selectRoom(this);
            viewSchedule = true;
        }

        public void closeSchedule() {
            viewSchedule = false;
        }

        /// <summary>
        /// Moves one unit from the ship pool per call. With current 3, max 5 and ship 10, one call
        /// gives 4 and 9. Nothing changes when the room is full or the pool is at 0.
        /// </summary>
        public void RefillSupplies(bool forceRefill) {
            if (RefillWithSupplies || forceRefill) {
                if (currentSupplies < maxSupplies && Player.Commander.ShipSupplies > 0) {
                    currentSupplies++;
                    Player.Commander.ShipSupplies--;
                }
            }
        }
    }
}
