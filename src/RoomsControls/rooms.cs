/*
 * Keeps the ship's list of built rooms and the door tiles that link them to the walkway, and turns
 * that list into scene objects, walk-map values and saved data. addRoom is the main path: it gives
 * the room a fresh id and builds the room subclass. For a default layout it then paints floor
 * sprites, adds walls and monitors, and registers the door tile. Last, it rebuilds the floor map
 * and the path-finding data. The static lists currentRooms and roomEntranceTiles are shared by
 * every lookup, validity check and save. LoadRooms empties both lists, then replays addRoom for
 * each saved room.
 */
#region
using System.Collections.Generic;
using CrewMembers;
using Globals;
using PathFinding;
using Research;
using shipObjects;
using shipSelection;
using Weapons;
using UnityEngine;
using System.Xml;

#endregion

namespace RoomsControls
{
	public static class rooms
	{
		/// <summary>
		/// Door tiles added by addRoomEntrance and dropped by removeEntrance. The entrance checks
		/// scan this list and may rewrite each tile's roomType from a room value to that room's
		/// entrance value.
		/// </summary>
		private static List<tile> roomEntranceTiles = new List<tile>();
		/// <summary>
		/// All built rooms, in the order they were added. getNextAvailableId keeps their ids unique
		/// and starting at 1, so 0 never names a room and callers can use it as "none".
		/// </summary>
		public static List<room> currentRooms = new List<room>();
		/// <summary>
		/// Filled once by InitializeRooms from the room definitions XML and keyed by the room's
		/// walk position. If two definitions share a type, only the first is kept.
		/// </summary>
		private static Dictionary<WalkMap.walkPositions, roomDescription> roomDescriptions = new Dictionary<WalkMap.walkPositions, roomDescription>();
		public static bool drawingTempObject = false;
		/// <summary>
		/// Resources.Load in a static field initializer runs when the class is first used, not when
		/// a scene loads.
		/// </summary>
		public static Texture2D RoomScheduleView = Resources.Load("UI/RoomSchedule") as Texture2D;
		/// <summary>
		/// Rebuilt by IsAllRoomsBuilt on every call and lists one indented name per missing
		/// required room.
		/// </summary>
		public static string MissingRoomText = string.Empty;
        /// <summary>
        /// Guard that lets InitializeRooms parse the XML only once per run.
        /// </summary>
        private static bool RoomsInitialized = false;
       
        /// <summary>
        /// Holds the wall style index from the latest addRoom call. It is written before the room
        /// is constructed, so the constructor can see it.
        /// </summary>
        public static int SelectedWallId = 0;
        /// <summary>
        /// Written to and read back from save files by SaveRooms and LoadRooms.
        /// </summary>
        public static bool roomLightsAlwaysOn = false;
        /// <summary>
        /// Door prefab that addRoomEntrance instantiates at each room's entrance column.
        /// </summary>
        public static GameObject DoorGameObject = Resources.Load("battleShip/objects/AllRooms/DefaultDoors") as GameObject;


		/// <summary>
		/// Returns true only for the eleven *_ENTRANCE walk values. Plain room values, walkway and
		/// stairs give false.
		/// </summary>
		public static bool checkIfRoomEntrance(int aRoomValue)
		{
			switch (aRoomValue)
			{
			case (int)WalkMap.walkPositions.BAR_ENTRANCE:
			case (int)WalkMap.walkPositions.BATHROOM_ENTRANCE:
			case (int)WalkMap.walkPositions.BRIEFING_ROOM_ENTRANCE:
			case (int)WalkMap.walkPositions.BRIG_ENTRANCE:
			case (int)WalkMap.walkPositions.CAFETERIA_ENTRANCE:
			case (int)WalkMap.walkPositions.CAPTAIN_ROOM_ENTRANCE:
			case (int)WalkMap.walkPositions.COMMAND_DECK_ENTRANCE:
			case (int)WalkMap.walkPositions.CREW_QUARTERS_ENTRANCE:
			case (int)WalkMap.walkPositions.ENGINES_ENTRANCE:
			case (int)WalkMap.walkPositions.HANGAR_ENTRANCE:
			case (int)WalkMap.walkPositions.MEDICAL_ENTRANCE:
				return true;
			default:
				return false;
			}
		}

        public static void InitializeRooms()
        {
            // Later calls do nothing, so definitions edited at run time are not picked up again.
            if (!RoomsInitialized)
            {
                // Loads the definitions text asset and builds one roomDescription for each
                // /Rooms/Room node.
                TextAsset roomDefs = (TextAsset)Resources.Load("GameData/RoomDefs", typeof(TextAsset));

                XmlDocument doc = new XmlDocument();
                doc.LoadXml(roomDefs.text);

                XmlNodeList roomsNode = doc.SelectNodes("/Rooms/Room");
                foreach (XmlNode roomNode in roomsNode)
                {
                    roomDescription desc = new roomDescription(roomNode);
                    // A duplicate roomType keeps the first definition; later ones are silently
                    // dropped.
                    if (!roomDescriptions.ContainsKey(desc.roomType))
                    {
                        roomDescriptions.Add(desc.roomType, desc);
                    }
                }

                RoomsInitialized = true;
            }
        }

        /// <summary>
        /// Returns null when InitializeRooms has not run or when the XML defined no room of this
        /// type.
        /// </summary>
        public static roomDescription getRoomDescription(WalkMap.walkPositions walkPos)
        {
            if(roomDescriptions.ContainsKey(walkPos))
            {
                return roomDescriptions[walkPos];
            }

            return null;
        }
		/// <summary>
		/// Returns the first registered entrance tile whose roomType equals the given value. If
		/// none matches, it returns a fresh default tile rather than null, so callers can't test
		/// the result for null.
		/// </summary>
		public static tile getRoomTile(int aRoomType)
		{
			tile roomTile = new tile();
			foreach(tile aTile in roomEntranceTiles)
			{
				if(aTile.roomType == aRoomType)
				{
					return aTile;
				}
			}
			return roomTile;
		}
		/// <summary>
		/// Finds the room on the given floor whose span, wall columns included, contains xPos. If
		/// spans overlap, the room added earliest wins, and null means open walkway.
		/// </summary>
		public static room getRoom(int xPos, int aFloorId)
		{
			foreach(room singleRoom in rooms.currentRooms)
			{
				if(singleRoom.getFloor() == aFloorId && singleRoom.leftWall <= xPos && singleRoom.rightWall >= xPos)
				{
					return singleRoom;
				}
			}
			return null;
		}
		/// <summary>
		/// -1 is the "no room" value that getRoomId(x, floor) returns, so it short-circuits to
		/// null. An id of 0 also gives null, because ids start at 1.
		/// </summary>
		public static room getRoom(int aRoomId)
		{
			if(aRoomId == -1)
			{
				return null;
			}
			foreach(room singleRoom in rooms.currentRooms)
			{
				if(singleRoom.id == aRoomId)
				{
					return singleRoom;
				}
			}
			return null;
		}
		/// <summary>
		/// Rebuilds each room's object map. Hangars skip the wall map here, although
		/// UpdatePathFinding rebuilds it for them too.
		/// </summary>
		public static void updateWalkMaps()
		{
			foreach(room singleRoom in rooms.currentRooms)
			{
				singleRoom.updateObjectMap();
				if(!(singleRoom is hangar))
				{
				    singleRoom.UpdateWallMap();
				}
            }
		}
        /// <summary>
        /// Each room removes its own objects before the list is emptied. roomEntranceTiles is left
        /// as it is; ClearRoomsLoad is the variant that empties both lists.
        /// </summary>
        public static void ClearRooms()
        {
            foreach (room aRoom in currentRooms)
            {
                aRoom.RemoveAllObjects();
            }
            currentRooms.Clear();
        }

        /// <summary>
        /// Returns the smallest positive id not in use, scanning the whole list once per candidate.
        /// For example, with ids 1, 2 and 4 present it tries 1 and 2, finds both taken, and returns
        /// 3, so gaps left by removed rooms are reused.
        /// </summary>
        private static int getNextAvailableId()
        {
            int id = 1;
            bool roomCheck = true;
            while (roomCheck)
            {
                bool idFound = false;
                foreach (room availableRoom in currentRooms)
                {
                    if (availableRoom.id == id)
                    {
                        idFound = true;
                    }
                }
                if (idFound)
                {
                    id++;
                }
                else
                {
                    roomCheck = false;
                }
            }
            return id;
        }

		/// <summary>
		/// aFloorType is the build-menu floor type, which GetWalkMapInt turns into the walk-map
		/// value that picks the room subclass. For any value not in the switch, and for briefing
		/// room or medical bay before their research is unlocked, no room is added to currentRooms.
		/// </summary>
		public static void addRoom(int aLeftWall, int aRightWall, int aFloorType, int aFloor, bool isDefaultLayout, int selectedWall = 0)
		{
		    int TypeAsWalkPos = shipSelection.battleships.GetWalkMapInt(aFloorType);
            // The id is taken before the switch, so it is used only if a room is actually
            // constructed.
            int availableId = getNextAvailableId();
            SelectedWallId = selectedWall;
			switch(TypeAsWalkPos)
			{
			case (int)WalkMap.walkPositions.BAR:
				currentRooms.Add(new bar(aLeftWall, aRightWall, aFloorType, aFloor, availableId, selectedWall));
				break;
			case (int)WalkMap.walkPositions.BATHROOM:
				currentRooms.Add(new bathroom(aLeftWall, aRightWall, aFloorType, aFloor, availableId, selectedWall));
				break;
			case (int)WalkMap.walkPositions.BRIEFING_ROOM:
				if(ResearchSystem.IsUnlockedShipControlResearch(ResearchShipControls.BriefingRoom))
				{
                    currentRooms.Add(new briefing_room(aLeftWall, aRightWall, aFloorType, aFloor, availableId, selectedWall));
				}
				break;
			case (int)WalkMap.walkPositions.BRIG:
				currentRooms.Add(new brig(aLeftWall, aRightWall, aFloorType, aFloor, availableId, selectedWall));
				break;
			case (int)WalkMap.walkPositions.CAFETERIA:
				currentRooms.Add(new cafeteria(aLeftWall, aRightWall, aFloorType, aFloor, availableId, selectedWall));
				break;
			case (int)WalkMap.walkPositions.CAPTAIN_ROOM:
				currentRooms.Add(new captain_room(aLeftWall, aRightWall, aFloorType, aFloor, availableId, selectedWall));
				break;
			case (int)WalkMap.walkPositions.COMMAND_DECK:
				currentRooms.Add(new command_deck(aLeftWall, aRightWall, aFloorType, aFloor, availableId, selectedWall));
				break;
			case (int)WalkMap.walkPositions.CREW_QUARTERS:
				currentRooms.Add(new crew_quarters(aLeftWall, aRightWall, aFloorType, aFloor, availableId, selectedWall));
				break;
			case (int)WalkMap.walkPositions.ENGINES:
				currentRooms.Add(new engines(aLeftWall, aRightWall, aFloorType, aFloor, availableId, selectedWall));
				break;
			case (int)WalkMap.walkPositions.HANGAR:
				currentRooms.Add(new hangar(aLeftWall, aRightWall, aFloorType, aFloor, availableId, selectedWall));
				break;
			case (int)WalkMap.walkPositions.MEDICAL:
				if(ResearchSystem.IsUnlockedShipControlResearch(ResearchShipControls.MedicalBay))
				{
                    currentRooms.Add(new medical(aLeftWall, aRightWall, aFloorType, aFloor, availableId, selectedWall));
				}
				break;
			}

			// Scene objects are drawn only for default layouts. The two negated clauses repeat the
			// research gates above, so a locked medical bay or briefing room, which was not added,
			// gets no sprites or walls.
			if(isDefaultLayout && !(TypeAsWalkPos == (int)WalkMap.walkPositions.MEDICAL && !ResearchSystem.IsUnlockedShipControlResearch(ResearchShipControls.MedicalBay)) &&
			    !(TypeAsWalkPos == (int)WalkMap.walkPositions.BRIEFING_ROOM && !ResearchSystem.IsUnlockedShipControlResearch(ResearchShipControls.BriefingRoom)))
			{
				// ChangeFloorSprites must run before AddWalls. It renames the interior cells from
				// "empty_" to the floor type prefix, and AddWalls finds the bottom-wall and door
				// cells by that new name.
				ChangeFloorSprites(aLeftWall, aRightWall, aFloor, aFloorType, selectedWall);
                AddWalls(aLeftWall, aRightWall, aFloor, aFloorType, selectedWall);
			}
            // The floor map and walk data are rebuilt on every call, even when no room was added.
            shipSelection.battleships.createFloorMap();

			updateWalkMaps();
            UpdatePathFinding();
		}
        /// <summary>
        /// Paints the interior columns, leftWall+1 to rightWall-1. Each "empty_{floor}_{x}" cell
        /// found is renamed "{floorType}_{floor}_{x}" and marked selected; that rename is what
        /// later lookups depend on. Floor types 0 to 9 pick a deck sprite array, indexed by
        /// aWallId.
        /// </summary>
        private static void ChangeFloorSprites(int leftWall, int rightWall, int currentFloor, int aFloorType,int aWallId =0)
        {
            for (int i = leftWall + 1; i < rightWall; i++)
            {
                GameObject selectedLocation = GameObject.Find("empty_" + currentFloor + "_" + (i));
                if (selectedLocation != null)
                {
                    selectedLocation.name = aFloorType + "_" + currentFloor + "_" + (i);
                    ship_Selection.alterTileSelection(selectedLocation, true);
                    Sprite toChange = null;
                    switch (aFloorType)
                    {
                        case 0:
                            toChange = shipSelection.ship_Selection.commandDeck[aWallId];
                            break;
                        case 1:
                            toChange = shipSelection.ship_Selection.crewDeck[aWallId];
                            break;
                        case 2:
                            toChange = shipSelection.ship_Selection.barDeck[aWallId];
                            break;
                        case 3:
                            toChange = shipSelection.ship_Selection.bathroomDeck[aWallId];
                            break;
                        case 4:
                            toChange = shipSelection.ship_Selection.briefingDeck[aWallId];
                            break;
                        case 5:
                            toChange = shipSelection.ship_Selection.brigDeck[aWallId];
                            break;
                        case 6:
                            toChange = shipSelection.ship_Selection.cafeteriaDeck[aWallId];
                            break;
                        case 7:
                            toChange = shipSelection.ship_Selection.captainDeck[aWallId];
                            break;
                        case 8:
                            toChange = shipSelection.ship_Selection.generatorDeck[aWallId];
                            break;
                        case 9:
                            toChange = shipSelection.ship_Selection.medDeck[aWallId];
                            break;
                    }

                    // The two columns next to the walls keep their current sprite. Columns
                    // leftWall+2 and rightWall-2 get the left and right edge sprites, at indices
                    // aWallId*2 and aWallId*2+1. For example, with walls at 0 and 6, column 2 gets
                    // the left edge, 3 the deck sprite and 4 the right edge. In a room with walls
                    // at 0 and 4, column 2 matches both edges and gets the left one.
                    if (i != leftWall + 1 && i != rightWall - 1)
                    {
                        if (i == leftWall + 2)
                        {
                            toChange = ship_Selection.GetWallEdgeSprite((aWallId*2), aFloorType);
                        }
                        else if (i == rightWall - 2)
                        {
                            toChange = ship_Selection.GetWallEdgeSprite((aWallId*2)+1, aFloorType);
                        }
                        selectedLocation.GetComponent<SpriteRenderer>().sprite = toChange;
                    }
                }
            }
        }


	    /// <summary>
	    /// Builds a room's walls and door. possibleCurrentRoom is looked up one column inside the
	    /// left wall, so it finds the room addRoom has just added. When no room is found, the names
	    /// use the battleship's selected room value and no monitors are spawned.
	    /// </summary>
	    public static void AddWalls(int leftWall, int rightWall, int currentFloor, int aFloorType, int aWallId =0)
        {
            room possibleCurrentRoom = getRoom(leftWall + 1, currentFloor);

            Vector3 localPos = new Vector3(0, 0, 0);
            // Wall columns are not renamed by ChangeFloorSprites, so they are still found by their
            // "empty_" name.
            GameObject leftWallToAdd = GameObject.Find("empty_" + currentFloor + "_" + (leftWall));
            if (leftWallToAdd != null)
            {
                Vector3 tempPos = leftWallToAdd.transform.position;
                GameObject borderObjectLeft = Object.Instantiate(GlobalVariables.leftWallBorder, tempPos, Quaternion.identity) as GameObject;
                borderObjectLeft.transform.parent = leftWallToAdd.transform;
                Vector3 newPosition = borderObjectLeft.transform.position;
                // Nudges the left border right and up from the cell's centre; the right border
                // below uses the mirrored x offset.
                newPosition.x += 0.244f;
                newPosition.y += 0.195f;
                borderObjectLeft.transform.position = newPosition;
                if (possibleCurrentRoom != null)
                {
                    // Replace swaps every "empty" in the cell name for the room's floor type. For
                    // example, "empty_2_5" becomes "leftWall_3_2_5" for floor type 3.
                    borderObjectLeft.name = "leftWall_" + leftWallToAdd.name.Replace("empty", possibleCurrentRoom.floorType.ToString());
                }
                else
                {
                    borderObjectLeft.name = "leftWall_" + leftWallToAdd.name.Replace("empty", shipSelection.battleships.getSelectedRoom().ToString());
                }
                borderObjectLeft.GetComponent<SpriteRenderer>().sprite = ship_Selection.GetWallSprite((aWallId*2),aFloorType);
                borderObjectLeft.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = shipSelection.ship_Selection.GetWallBorderSprite(0, aFloorType);

                // The right wall is nested inside the left-wall check, so a room whose left wall
                // cell is missing gets no right wall and no monitors either.
                GameObject rightWallToAdd = GameObject.Find("empty_" + currentFloor + "_" + (rightWall));
                if (rightWallToAdd != null)
                {
                    Vector3 rigthPos = rightWallToAdd.transform.position;
                    GameObject borderObjectRight = Object.Instantiate(GlobalVariables.rightWallBorder, rigthPos, Quaternion.identity) as GameObject;
                    borderObjectRight.transform.parent = rightWallToAdd.transform;
                    Vector3 newPosition2 = borderObjectRight.transform.position;
                    newPosition2.x += -0.244f;
                    newPosition2.y += 0.195f;
                    borderObjectRight.transform.position = newPosition2;
                    borderObjectRight.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = shipSelection.ship_Selection.GetWallBorderSprite(1, aFloorType);
                    if (possibleCurrentRoom != null)
                    {
                        borderObjectRight.name = "rightWall_" + rightWallToAdd.name.Replace("empty", possibleCurrentRoom.floorType.ToString());
                    }
                    else
                    {
                        borderObjectRight.name = "rightWall_" + rightWallToAdd.name.Replace("empty", shipSelection.battleships.getSelectedRoom().ToString());
                    }

                    borderObjectRight.GetComponent<SpriteRenderer>().sprite = ship_Selection.GetWallSprite((aWallId*2)+1,aFloorType);

                    // Monitors are attached to the wall borders by room type. Command deck and
                    // engines get one on each wall; cafeteria, medical bay and bar get one on the
                    // right wall only.
                    if (possibleCurrentRoom != null)
                    {
                        if (possibleCurrentRoom is command_deck)
                        {
                            GameObject borderObjectLeftSpawned = Object.Instantiate(Resources.Load("battleShip/objects/Monitors/WeaponOutputStatusMonitor"), localPos, Quaternion.identity) as GameObject;
                            borderObjectLeftSpawned.transform.parent = borderObjectLeft.transform;
                            borderObjectLeftSpawned.transform.localPosition = new Vector3(0.03f, -0.925f);

                            GameObject borderObjectRightSpawned = Object.Instantiate(Resources.Load("battleShip/objects/Monitors/ShieldOutputStatusMonitor"), localPos, Quaternion.identity) as GameObject;
                            borderObjectRightSpawned.transform.parent = borderObjectRight.transform;
                            borderObjectRightSpawned.transform.localPosition = new Vector3(-0.03f, -0.925f);
                        }
                        else if (possibleCurrentRoom is engines)
                        {
                            GameObject borderObjectLeftSpawned = Object.Instantiate(Resources.Load("battleShip/objects/Monitors/WeaponPowerStatusMonitor"), localPos, Quaternion.identity) as GameObject;
                            borderObjectLeftSpawned.transform.parent = borderObjectLeft.transform;
                            borderObjectLeftSpawned.transform.localPosition = new Vector3(0.03f, -0.925f);

                            GameObject borderObjectRightSpawned = Object.Instantiate(Resources.Load("battleShip/objects/Monitors/ShieldPowerStatusMonitor"), localPos, Quaternion.identity) as GameObject;
                            borderObjectRightSpawned.transform.parent = borderObjectRight.transform;
                            borderObjectRightSpawned.transform.localPosition = new Vector3(-0.03f, -0.925f);

                        }
                        else if (possibleCurrentRoom is cafeteria)
                        {
                            GameObject borderObjectRightSpawned = Object.Instantiate(Resources.Load("battleShip/objects/Monitors/FoodOutputStatusMonitor"), localPos, Quaternion.identity) as GameObject;
                            borderObjectRightSpawned.transform.parent = borderObjectRight.transform;
                            borderObjectRightSpawned.transform.localPosition = new Vector3(-0.03f, -0.925f);

                        }
                        else if (possibleCurrentRoom is medical)
                        {
                            GameObject borderObjectRightSpawned = Object.Instantiate(Resources.Load("battleShip/objects/Monitors/MedicalOutputStatusMonitor"), localPos, Quaternion.identity) as GameObject;
                            borderObjectRightSpawned.transform.parent = borderObjectRight.transform;
                            borderObjectRightSpawned.transform.localPosition = new Vector3(-0.03f, -0.925f);

                        }
                        else if (possibleCurrentRoom is bar)
                        {
                            GameObject borderObjectRightSpawned = Object.Instantiate(Resources.Load("battleShip/objects/Monitors/DrinksOutputStatusMonitor"), localPos, Quaternion.identity) as GameObject;
                            borderObjectRightSpawned.transform.parent = borderObjectRight.transform;
                            borderObjectRightSpawned.transform.localPosition = new Vector3(-0.03f, -0.925f);

                        }
                    }
                }
            }

            // Every interior column gets a bottom wall except the door column. The door column is
            // rightWall - (rightWall - leftWall + 1) / 2, using integer division before the cast,
            // so the Round has no fractional part to round. With walls 0 and 6 the door is at 6 -
            // 7/2 = 3; with walls 0 and 5 it is at 5 - 6/2 = 2.
            for (int i = leftWall + 1; i <= rightWall - 1; i++)
            {
                if (System.Math.Round((double)(rightWall - ((rightWall - leftWall + 1) / 2))) != i)
                {
                    // Looks the cell up by its floor-type name, so this finds nothing unless
                    // ChangeFloorSprites renamed it first.
                    GameObject wallToAdd = GameObject.Find("" + aFloorType + "_" + currentFloor + "_" + (i));
                    if (wallToAdd != null)
                    {
                        Vector3 tempPos = wallToAdd.transform.position;
                        tempPos.y -= 0.765f;
                        tempPos.x += 0.01f;
                        GameObject newObject1 =
                            Object.Instantiate(ship_Selection.GetBottomWallGameObject(0, aFloorType), tempPos, Quaternion.identity) as GameObject;
                        newObject1.transform.parent = wallToAdd.transform;
                        newObject1.name = "bottomWall_" + wallToAdd.name;
                        // Sorting order 18 draws bottom walls above the door cell's order of 15
                        // and below the 19 that removeEntrance restores.
                        newObject1.GetComponent<SpriteRenderer>().sortingOrder = 18;
                    }
                }
                else
                {
                    // Row 3 is the entrance row used throughout this class for door tiles and door
                    // lookups.
                    addRoomEntrance(tileManager.findTile(i, 3, currentFloor), currentFloor, i);
                }
            }
        }

		/// <summary>
		/// Uses each room's own checkIfInRoom test and returns -1 when none matches. getRoom(int)
		/// treats -1 as "no room".
		/// </summary>
		public static int getRoomId(int aXPosition, int aFloor)
		{
			foreach(room currentRoom in currentRooms)
			{
				if(currentRoom.checkIfInRoom(aXPosition, aFloor))
				{
					return currentRoom.id;
				}
			}
			return -1;
		}
		/// <summary>
		/// Returns the id of the first room of the given walk type, or 0 when there is none. This
		/// differs from the -1 that the position overload returns.
		/// </summary>
		public static int getRoomId(int aRoomType)
		{
			foreach(room currentRoom in currentRooms)
			{
				if(currentRoom.roomType == aRoomType)
				{
					return currentRoom.id;
				}
			}
			return 0;
		}
		/// <summary>
		/// Picks the room of the given type with the fewest path steps from the life form's tile to
		/// that room's door tile on row 3. The comparison is strict, so on a tie the room that
		/// comes first in currentRooms is kept. Returns 0 when no room of that type exists.
		/// </summary>
		public static int getClosestRoomId(int aRoomType, LifeForm aLifeForm)
		{
			int shortestPath = int.MaxValue;
			room aFoundRoom = null;
			tile aCrewMemberLocation = tileManager.findTile(aLifeForm.xLoc, aLifeForm.yLoc, aLifeForm.floor);
			foreach(room singleRoom in currentRooms)
			{
				if(singleRoom.roomType == aRoomType)
				{
					tile aDestinationRoom = tileManager.findTile(singleRoom.getDoorXLocation(), 3, singleRoom.floor);
					int aPathFind = pathFinding.performPathFinding(aCrewMemberLocation, aDestinationRoom, singleRoom.floor).Count;
					if(aPathFind < shortestPath)
					{
						aFoundRoom = singleRoom;
						shortestPath = aPathFind;
					}
				}
			}
			if(aFoundRoom == null)
			{
				return 0;
			}
			return aFoundRoom.id;
		}
		/// <summary>
		/// A room value and its entrance value map to the same label. WALKWAY and SHIP_WALKWAY
		/// share "Walkway", and any other value returns an empty string.
		/// </summary>
		public static string getRoomName(int aTargetRoom)
		{
			switch(aTargetRoom)
			{
			case (int)WalkMap.walkPositions.BAR:
			case (int)WalkMap.walkPositions.BAR_ENTRANCE:
				return "Bar";
			case (int)WalkMap.walkPositions.BATHROOM:
			case (int)WalkMap.walkPositions.BATHROOM_ENTRANCE:
				return "Bathroom";
			case (int)WalkMap.walkPositions.BRIEFING_ROOM:
			case (int)WalkMap.walkPositions.BRIEFING_ROOM_ENTRANCE:
				return "Briefing room";
			case (int)WalkMap.walkPositions.BRIG:
			case (int)WalkMap.walkPositions.BRIG_ENTRANCE:
				return "Brig";
			case (int)WalkMap.walkPositions.CAFETERIA:
			case (int)WalkMap.walkPositions.CAFETERIA_ENTRANCE:
				return "Cafeteria";
			case (int)WalkMap.walkPositions.CAPTAIN_ROOM:
			case (int)WalkMap.walkPositions.CAPTAIN_ROOM_ENTRANCE:
				return "Captain room";
			case (int)WalkMap.walkPositions.COMMAND_DECK:
			case (int)WalkMap.walkPositions.COMMAND_DECK_ENTRANCE:
				return "Command Room";
			case (int)WalkMap.walkPositions.CREW_QUARTERS:
			case (int)WalkMap.walkPositions.CREW_QUARTERS_ENTRANCE:
				return "Crew Quarters";
			case (int)WalkMap.walkPositions.ENGINES:
			case (int)WalkMap.walkPositions.ENGINES_ENTRANCE:
				return "Engines";
			case (int)WalkMap.walkPositions.HANGAR:
			case (int)WalkMap.walkPositions.HANGAR_ENTRANCE:
				return "Hangar";
			case (int)WalkMap.walkPositions.MEDICAL:
			case (int)WalkMap.walkPositions.MEDICAL_ENTRANCE:
				return "Medical Bay";
			case (int)WalkMap.walkPositions.WALKWAY:
			case (int)WalkMap.walkPositions.SHIP_WALKWAY:
				return "Walkway";
			case (int)WalkMap.walkPositions.STAIRS_DOWN:
				return "Stairs Down";
			case (int)WalkMap.walkPositions.STAIRS_UP:
				return "Stairs Up";
			default:
				return string.Empty;
			}
		}

        /// <summary>
        /// Matches on the id's decimal text. It returns the room's checkMissingObjects result,
        /// which IsAllRoomsValid reads as true when complete, and false when no room has that id.
        /// </summary>
        public static bool CheckMissingObjects(string roomId)
		{
			bool missingObjects = false;
			foreach(room aRoom in rooms.currentRooms)
			{
				if(aRoom.id.ToString() == roomId)
				{
					return aRoom.checkMissingObjects();
				}
			}
			return missingObjects;
		}
		/// <summary>
		/// Only the matching room's missing list is used, but the unreachable flag is raised if any
		/// room in the list has an invalid object. A header line is added only when the list is not
		/// empty.
		/// </summary>
		public static string GetMissingObjects(string roomId)
		{
			string missingObjects = string.Empty;
            bool invalidObjectFound = false;
			foreach(room aRoom in rooms.currentRooms)
			{
				if(aRoom.id.ToString() == roomId)
				{
					missingObjects = aRoom.getRequiredMissingObjectList();
				}
                if (aRoom.invalidObject)
                {
                    invalidObjectFound = true;
                }
			}
			if(missingObjects != string.Empty)
			{
				missingObjects = "Missing Room Objects\n" + missingObjects;
			}
            if (invalidObjectFound)
            {
                // Appended with no separator, so it follows the header text directly unless the
                // missing list ends in a newline.
                missingObjects += "Object Unreachable";
            }
			return missingObjects;
		}

		/// <summary>
		/// Returns null for an empty list; otherwise the index comes from randomGenerator over 0 to
		/// Count.
		/// </summary>
		public static ship_object GetRandomObject(List<ship_object> shipObjects)
		{
			if(shipObjects.Count == 0)
			{
				return null;
			}
			return shipObjects[randomGenerator.randomInteger(0, shipObjects.Count)];
		}
        /// <summary>
        /// Marks each room's two wall columns as wall tiles on its floor.
        /// </summary>
        public static void updateAllRoomWalls()
        {
            foreach (room currentRoom in rooms.currentRooms)
            {
                tileManager.setWallTile(currentRoom.leftWall, currentRoom.floor);
                tileManager.setWallTile(currentRoom.rightWall, currentRoom.floor);
            }
        }

        /// <summary>
        /// Answers whether a door tile sits at (xLoc, yLoc, aFloor). As it scans, it also rewrites
        /// any entrance tile still holding a room value to that room's entrance value. The loop
        /// returns at the first match, so tiles later in the list are not rewritten on that call.
        /// </summary>
        public static bool checkIfRoomEntrance(int xLoc, int yLoc, int aFloor)
        {
            bool checkUpdate = false;
            foreach (tile aEntranceTile in roomEntranceTiles)
            {
                switch (aEntranceTile.roomType)
                {
                    case (int)WalkMap.walkPositions.BAR:
                        aEntranceTile.roomType = (int)WalkMap.walkPositions.BAR_ENTRANCE;
                        checkUpdate = true;
                        break;
                    case (int)WalkMap.walkPositions.BATHROOM:
                        aEntranceTile.roomType = (int)WalkMap.walkPositions.BATHROOM_ENTRANCE;
                        checkUpdate = true;
                        break;
                    case (int)WalkMap.walkPositions.BRIEFING_ROOM:
                        aEntranceTile.roomType = (int)WalkMap.walkPositions.BRIEFING_ROOM_ENTRANCE;
                        checkUpdate = true;
                        break;
                    case (int)WalkMap.walkPositions.BRIG:
                        aEntranceTile.roomType = (int)WalkMap.walkPositions.BRIG_ENTRANCE;
                        checkUpdate = true;
                        break;
                    case (int)WalkMap.walkPositions.CAFETERIA:
                        aEntranceTile.roomType = (int)WalkMap.walkPositions.CAFETERIA_ENTRANCE;
                        checkUpdate = true;
                        break;
                    case (int)WalkMap.walkPositions.CAPTAIN_ROOM:
                        aEntranceTile.roomType = (int)WalkMap.walkPositions.CAPTAIN_ROOM_ENTRANCE;
                        checkUpdate = true;
                        break;
                    case (int)WalkMap.walkPositions.COMMAND_DECK:
                        aEntranceTile.roomType = (int)WalkMap.walkPositions.COMMAND_DECK_ENTRANCE;
                        checkUpdate = true;
                        break;
                    case (int)WalkMap.walkPositions.CREW_QUARTERS:
                        aEntranceTile.roomType = (int)WalkMap.walkPositions.CREW_QUARTERS_ENTRANCE;
                        checkUpdate = true;
                        break;
                    case (int)WalkMap.walkPositions.ENGINES:
                        aEntranceTile.roomType = (int)WalkMap.walkPositions.ENGINES_ENTRANCE;
                        checkUpdate = true;
                        break;
                    case (int)WalkMap.walkPositions.HANGAR:
                        aEntranceTile.roomType = (int)WalkMap.walkPositions.HANGAR_ENTRANCE;
                        checkUpdate = true;
                        break;
                    case (int)WalkMap.walkPositions.MEDICAL:
                        aEntranceTile.roomType = (int)WalkMap.walkPositions.MEDICAL_ENTRANCE;
                        checkUpdate = true;
                        break;
                }
                if (aEntranceTile.xLoc == xLoc && aEntranceTile.yLoc == yLoc && aEntranceTile.shipFloor == aFloor)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Converts each registered entrance tile from its room value to the room's entrance value.
        /// tileManager is told only about tiles changed in this pass, so tiles already holding an
        /// entrance value are not sent again.
        /// </summary>
        public static void updateAllRoomEntrances()
        {
            bool checkUpdate = false;
            foreach (tile aEntranceTile in roomEntranceTiles)
            {
                switch (aEntranceTile.roomType)
                {
                    case (int)WalkMap.walkPositions.BAR:
                        aEntranceTile.roomType = (int)WalkMap.walkPositions.BAR_ENTRANCE;
                        checkUpdate = true;
                        break;
                    case (int)WalkMap.walkPositions.BATHROOM:
                        aEntranceTile.roomType = (int)WalkMap.walkPositions.BATHROOM_ENTRANCE;
                        checkUpdate = true;
                        break;
                    case (int)WalkMap.walkPositions.BRIEFING_ROOM:
                        aEntranceTile.roomType = (int)WalkMap.walkPositions.BRIEFING_ROOM_ENTRANCE;
                        checkUpdate = true;
                        break;
                    case (int)WalkMap.walkPositions.BRIG:
                        aEntranceTile.roomType = (int)WalkMap.walkPositions.BRIG_ENTRANCE;
                        checkUpdate = true;
                        break;
                    case (int)WalkMap.walkPositions.CAFETERIA:
                        aEntranceTile.roomType = (int)WalkMap.walkPositions.CAFETERIA_ENTRANCE;
                        checkUpdate = true;
                        break;
                    case (int)WalkMap.walkPositions.CAPTAIN_ROOM:
                        aEntranceTile.roomType = (int)WalkMap.walkPositions.CAPTAIN_ROOM_ENTRANCE;
                        checkUpdate = true;
                        break;
                    case (int)WalkMap.walkPositions.COMMAND_DECK:
                        aEntranceTile.roomType = (int)WalkMap.walkPositions.COMMAND_DECK_ENTRANCE;
                        checkUpdate = true;
                        break;
                    case (int)WalkMap.walkPositions.CREW_QUARTERS:
                        aEntranceTile.roomType = (int)WalkMap.walkPositions.CREW_QUARTERS_ENTRANCE;
                        checkUpdate = true;
                        break;
                    case (int)WalkMap.walkPositions.ENGINES:
                        aEntranceTile.roomType = (int)WalkMap.walkPositions.ENGINES_ENTRANCE;
                        checkUpdate = true;
                        break;
                    case (int)WalkMap.walkPositions.HANGAR:
                        aEntranceTile.roomType = (int)WalkMap.walkPositions.HANGAR_ENTRANCE;
                        checkUpdate = true;
                        break;
                    case (int)WalkMap.walkPositions.MEDICAL:
                        aEntranceTile.roomType = (int)WalkMap.walkPositions.MEDICAL_ENTRANCE;
                        checkUpdate = true;
                        break;
                }
                if (checkUpdate)
                {
                    tileManager.updateEntranceTiles(aEntranceTile);
                }
                // Reset for each tile, so one converted tile doesn't trigger updates for the tiles
                // after it.
                checkUpdate = false;
            }
        }

        /// <summary>
        /// Registers the door tile found at row 3 of column aXLocation and records its floor. It
        /// spawns an icon 0.32 below the tile, named "invalid_{roomId}", which removeRoom finds by
        /// that name and destroys.
        /// </summary>
        public static void addRoomEntrance(tile aEntranceTile, int aCurrentFloor, int aXLocation)
        {
            tile roomEntranceTile = tileManager.findTile(aXLocation, 3, aCurrentFloor);
            roomEntranceTile.shipFloor = aCurrentFloor;
            roomEntranceTiles.Add(roomEntranceTile);
            GameObject invalidRoomIcon = Resources.Load("battleship/invalidRoomIcon") as GameObject;
            Vector3 entranceicon = CompleteCrew.getWorldPosition(roomEntranceTile.xLoc, roomEntranceTile.yLoc, aCurrentFloor);
            entranceicon.y -= 0.32f;
            invalidRoomIcon = Object.Instantiate(invalidRoomIcon, entranceicon, Quaternion.identity) as GameObject;
            invalidRoomIcon.name = "invalid_" + getRoomId(roomEntranceTile.xLoc, aCurrentFloor);

            // The top light and the door are placed 2.1 above the icon position.
            Vector3 tempToplight = new Vector3(entranceicon.x, entranceicon.y + 2.1f);
            GameObject toplight = Resources.Load("battleship/tiles/TopLight") as GameObject;
            toplight.name = "toplight_" + getRoomId(roomEntranceTile.xLoc, aCurrentFloor);
            // The light and icon are parented only when the room and its renamed column cell
            // exist. Otherwise the icon stays at the scene root and no light or door is created.
            if (getRoom(aXLocation, aCurrentFloor) != null && GameObject.Find(getRoom(aXLocation, aCurrentFloor).floorType + "_" + roomEntranceTile.shipFloor + "_" + roomEntranceTile.xLoc) != null)
            {
                toplight = Object.Instantiate(toplight, tempToplight, Quaternion.identity) as GameObject;
                toplight.transform.parent = GameObject.Find(getRoom(aXLocation, aCurrentFloor).floorType + "_" + roomEntranceTile.shipFloor + "_" + roomEntranceTile.xLoc).transform;
                invalidRoomIcon.transform.parent = GameObject.Find(getRoom(aXLocation, aCurrentFloor).floorType + "_" + roomEntranceTile.shipFloor + "_" + roomEntranceTile.xLoc).transform;

                // The "_3" suffix picks the row-3 object of this column. The door is parented to
                // it, and order 15 marks the column as an open entrance until removeEntrance sets
                // it back to 19.
                GameObject roomObject = GameObject.Find(getRoom(aXLocation, aCurrentFloor).floorType + "_" + roomEntranceTile.shipFloor + "_" + roomEntranceTile.xLoc + "_" + 3);
                GameObject roomDoor = Object.Instantiate(DoorGameObject, tempToplight, Quaternion.identity) as GameObject;
                roomDoor.transform.parent = roomObject.transform;
                roomDoor.transform.localPosition = new Vector3(0.01f, 0.16f);
                roomObject.GetComponent<SpriteRenderer>().sortingOrder = 15;
            }
        }

        /// <summary>
        /// Registers an existing tile as an entrance and sets its door cell's sorting order to 15.
        /// A room must cover aEntranceTile.xLoc on this floor, because getRoom's result is used
        /// without a null check.
        /// </summary>
        public static void addRoomEntrance(tile aEntranceTile, int aCurrentFloor)
		{
            aEntranceTile.shipFloor = aCurrentFloor;
            roomEntranceTiles.Add(aEntranceTile);

			tile newEntrance = tileManager.findTile(aEntranceTile.xLoc, 3, aCurrentFloor);
			GameObject roomObject = GameObject.Find(getRoom(aEntranceTile.xLoc, aCurrentFloor).floorType + "_" + newEntrance.shipFloor + "_" + newEntrance.xLoc + "_" + 3);
			if(roomObject != null)
			{
				roomObject.GetComponent<SpriteRenderer>().sortingOrder = 15;
			}
		}
		/// <summary>
		/// Decides whether a walker may step from one walk value to a neighbour. Same value, any
		/// entrance rule, walkway to and from either stairs, and walkway to and from hangar are
		/// allowed. Hangar and hangar entrance may step onto stairs up, but stairs up to hangar is
		/// not listed.
		/// </summary>
		public static bool isAValidMovement(int aCurrentRoomType, int aNeighborRoomType)
		{
			if(aCurrentRoomType == aNeighborRoomType)
			{
				return true;
			}
			if(isAValidEntrance(aCurrentRoomType, aNeighborRoomType))
			{
				return true;
			}
			if(aCurrentRoomType == (int)WalkMap.walkPositions.WALKWAY && aNeighborRoomType == (int)WalkMap.walkPositions.STAIRS_DOWN)
			{
				return true;
			}
			if(aCurrentRoomType == (int)WalkMap.walkPositions.STAIRS_DOWN && aNeighborRoomType == (int)WalkMap.walkPositions.WALKWAY)
			{
				return true;
			}
			if(aCurrentRoomType == (int)WalkMap.walkPositions.WALKWAY && aNeighborRoomType == (int)WalkMap.walkPositions.STAIRS_UP)
			{
				return true;
			}
			if(aCurrentRoomType == (int)WalkMap.walkPositions.STAIRS_UP && aNeighborRoomType == (int)WalkMap.walkPositions.WALKWAY)
			{
				return true;
			}
			if(aCurrentRoomType == (int)WalkMap.walkPositions.WALKWAY && aNeighborRoomType == (int)WalkMap.walkPositions.HANGAR)
			{
				return true;
			}
			if(aCurrentRoomType == (int)WalkMap.walkPositions.HANGAR && aNeighborRoomType == (int)WalkMap.walkPositions.WALKWAY)
			{
				return true;
			}
			if(aCurrentRoomType == (int)WalkMap.walkPositions.HANGAR && aNeighborRoomType == (int)WalkMap.walkPositions.STAIRS_UP)
			{
				return true;
			}
			if(aCurrentRoomType == (int)WalkMap.walkPositions.HANGAR_ENTRANCE && aNeighborRoomType == (int)WalkMap.walkPositions.STAIRS_UP)
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Stepping onto any entrance tile is always allowed. From an entrance, a walker may go to
		/// walkway, to hangar, or to the value one below the entrance. That last rule lets an
		/// entrance lead into its own room only where each entrance's enum value sits directly
		/// after its room's value.
		/// </summary>
		public static bool isAValidEntrance(int aCurrentRoomType, int aNeighborRoomType)
		{
			bool validEntrance = false;
			if(checkIfRoomEntrance(aNeighborRoomType))
			{
				validEntrance = true;
			}
			else
				if(checkIfRoomEntrance(aCurrentRoomType))
			{
				if(aNeighborRoomType == (int)WalkMap.walkPositions.WALKWAY)
				{
					validEntrance = true;
				}
				else if(aNeighborRoomType == (int)WalkMap.walkPositions.HANGAR)
				{
					validEntrance = true;
				}
				else if(aCurrentRoomType - 1 == aNeighborRoomType)
				{
					validEntrance = true;
				}
			}
			return validEntrance;
		}
		/// <summary>
		/// Finds the room covering aXPosition on aFloor. It drops that room's door tile and invalid
		/// icon and lowers the crew cap by the beds it held, 1 per single and 2 per double. Then it
		/// removes the room from the list.
		/// </summary>
		public static void removeRoom(int aRoomType, int aFloor, int aXPosition)
		{
			room currentRoom = null;
			getRoomId(aXPosition, aFloor);

            foreach (room possibleRoom in currentRooms)
            {
                if (possibleRoom.id == rooms.getRoomId(aXPosition, aFloor))
                {
                    currentRoom = possibleRoom;
                    rooms.removeEntrance(possibleRoom.getEntranceTile(), aXPosition);

                    GameObject deletionIcon = GameObject.Find("invalid_" + possibleRoom.id);
                    if (deletionIcon != null)
                    {
                        Object.Destroy(deletionIcon);
                    }

                    foreach (ship_object shipObject in currentRoom.currentRoomObjects)
                    {
                        if (shipObject is crew_bed)
                        {
                            CompleteCrew.maxCrewSize -= 1;
                        }
                        else if (shipObject is crew_bed_double)
                        {
                            CompleteCrew.maxCrewSize -= 2;
                        }
                    }

                    currentRooms.Remove(currentRoom);
                    // The break is required: the list was just changed, and the foreach would
                    // throw on its next step.
                    break;
                }
            }
		}
		/// <summary>
		/// Returns the object list of the room covering aXPosition on aFloor, or null if that spot
		/// is not inside a room.
		/// </summary>
		public static List<ship_object> GetObjectsInRoom(int aRoomType, int aFloor, int aXPosition)
		{
			foreach(room currentRoom in currentRooms)
			{
				if(currentRoom.id == rooms.getRoomId(aXPosition, aFloor))
				{
					return currentRoom.currentRoomObjects;
				}
			}
			return null;
		}

		/// <summary>
		/// Finds the given tile in the entrance list and sets its door cell's sorting order back to
		/// 19. It then removes the tile here and in tileManager. A room must still cover the tile,
		/// because getRoom's result is used without a null check.
		/// </summary>
		public static void removeEntrance(tile aRoomTileEntrance, int aXPosition)
		{
			tile entranceTile = new tile();
            foreach (tile aEntranceTile in roomEntranceTiles)
                if (aEntranceTile == aRoomTileEntrance)
                {
                    entranceTile = aEntranceTile;
                    GameObject roomObject = GameObject.Find(getRoom(aEntranceTile.xLoc, aEntranceTile.shipFloor).floorType + "_" + aEntranceTile.shipFloor + "_" + aEntranceTile.xLoc + "_" + 3);
                    roomObject.GetComponent<SpriteRenderer>().sortingOrder = 19;

                    roomEntranceTiles.Remove(entranceTile);
                    tileManager.removeEntranceTile(entranceTile);
                    // Leaving the loop at once is required, because the list was just changed
                    // inside the foreach.
                    break;
                }
		}

		/// <summary>
		/// A per-tick pass over each room: first RefillSupplies(false), then use and durability
		/// updates for each object that still has a scene object.
		/// </summary>
		public static void useRoomObjects()
		{
			foreach(room currentRoom in currentRooms)
			{
				currentRoom.RefillSupplies(false);
				foreach(ship_object shipObject in currentRoom.currentRoomObjects)
				{
					if(shipObject.getGameObject() != null)
					{
						shipObject.useObject();
						shipObject.updateMaximumDurability();
					}
				}
			}
		}
        /// <summary>
        /// Passes the new game speed only to objects that still have a scene object.
        /// </summary>
        public static void UpdateObjectSpeeds(int gameSpeed)
        {
            foreach (room currentRoom in currentRooms)
            {
                foreach (ship_object shipObject in currentRoom.currentRoomObjects)
                {
                    if (shipObject.getGameObject() != null)
                    {
                        shipObject.UpdateObjectSpeed(gameSpeed);
                    }
                }
            }
        }
		/// <summary>
		/// This and the similar getters below return the id of the first room of their class, or 0
		/// when the ship has none.
		/// </summary>
		public static int getCaptainsRoomID()
		{
			foreach(room currentRoom in currentRooms)
			{
                if (currentRoom is captain_room)
                {
					return currentRoom.id;
				}
			}
			return 0;
		}
        public static int getRoomBarID()
        {
            foreach (room currentRoom in currentRooms)
            {
                if (currentRoom is bar)
                {
                    return currentRoom.id;
                }
            }
            return 0;
        }

        public static int getRoomBriefingID()
        {
            foreach (room currentRoom in currentRooms)
            {
                if (currentRoom is briefing_room)
                {
                    return currentRoom.id;
                }
            }
            return 0;
        }

        public static int getRoomBrigID()
        {
            foreach (room currentRoom in currentRooms)
            {
                if (currentRoom is brig)
                {
                    return currentRoom.id;
                }
            }
            return 0;
        }
        public static int getCrewQuartersID()
        {
            foreach (room currentRoom in currentRooms)
            {
                if (currentRoom is crew_quarters)
                {
                    return currentRoom.id;
                }
            }
            return 0;
        }
        public static int getRoomMedicalID()
        {
            foreach (room currentRoom in currentRooms)
            {
                if (currentRoom is medical)
                {
                    return currentRoom.id;
                }
            }
            return 0;
        }
		public static int getRoomCommandDeckID()
		{
			foreach(room currentRoom in currentRooms)
			{
                if (currentRoom is command_deck)
                {
                    return currentRoom.id;
				}
			}
			return 0;
		}
		public static int getHangarID()
		{
			foreach(room currentRoom in currentRooms)
			{
                if (currentRoom is hangar)
                {
                    return currentRoom.id;
                }
			}
			return 0;
		}
		public static int getRoomEnginesID()
		{
			foreach(room currentRoom in currentRooms)
			{
                if (currentRoom is engines)
                {
                    return currentRoom.id;
				}
			}
			return 0;
		}
        /// <summary>
        /// Stops at the first incomplete room and posts the red error message. The message is
        /// removed only when every room passes.
        /// </summary>
        public static bool IsAllRoomsValid()
        {
            foreach (room aRoom in currentRooms)
            {
                if (!aRoom.checkMissingObjects())
                {
                    shipEvents.ShipMessages.AddMessage("<color=red>Error</color> - Incomplete Rooms", true);
                    return false;
                }
            }
            shipEvents.ShipMessages.RemoveMessage("<color=red>Error</color> - Incomplete Rooms");
            return true;
        }

        /// <summary>
        /// Gives one padded name line per incomplete room, followed by its missing-object list in
        /// yellow.
        /// </summary>
        public static string GetInvalidRoomsText()
        {
            string text = string.Empty;
            foreach (room aRoom in currentRooms)
            {
                if (!aRoom.checkMissingObjects())
                {
                    text += "    " + aRoom.name + "    \n";
                    text += "<color=yellow>" + aRoom.getRequiredMissingObjectList() + "</color>";
                }
            }
            return text;
        }
        /// <summary>
        /// True when the life form's x is between a room's walls, inclusive, on that room's floor
        /// and its y is not 4. Any life form on floor 4 also counts when the commander's ship has a
        /// hangar.
        /// </summary>
        public static bool IsInARoom(LifeForm lifeform)
        {
            foreach (room aRoom in currentRooms)
            {
                if (lifeform.xLoc >= aRoom.leftWall && lifeform.xLoc <= aRoom.rightWall && lifeform.floor == aRoom.floor && lifeform.yLoc != 4)
                {
                    return true;
                }
            }
            if (lifeform.floor == 4 && (Player.Commander.commanderShip.HasHangar))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Single-room form of the test above: null for either argument gives false, and the
        /// floor-4 hangar rule is not applied.
        /// </summary>
        public static bool IsInARoom(LifeForm lifeform, room currentRoom)
        {
            if (currentRoom == null || lifeform == null)
            {
                return false;
            }
            if (lifeform.xLoc >= currentRoom.leftWall && lifeform.xLoc <= currentRoom.rightWall && lifeform.floor == currentRoom.floor && lifeform.yLoc != 4)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true only when bar, bathroom, cafeteria, command deck, crew quarters and engines
        /// all exist, and rebuilds MissingRoomText each call. The red message depends only on
        /// command deck, crew quarters and engines. For example, a ship lacking only a bar clears
        /// the message, returns false and leaves "    Bar\n".
        /// </summary>
        public static bool IsAllRoomsBuilt()
		{
			bool barFound = false;
			bool bathroomFound = false;
			bool cafeteriaFound = false;
			bool commandDeckFound = false;
			bool crewQuartersFound = false;
			bool engineFound = false;
			foreach(room aRoom in currentRooms)
			{
                if (aRoom is cafeteria)
                {
					cafeteriaFound = true;
                }
                else if (aRoom is bar)
                {
                    barFound = true;
				}
                else if (aRoom is bathroom)
                {
					bathroomFound = true;
                }
                else if (aRoom is command_deck)
                {
					commandDeckFound = true;
                }
                else if (aRoom is crew_quarters)
                {
					crewQuartersFound = true;
                }
                else if (aRoom is engines)
                {
					engineFound = true;
                }
            }
			MissingRoomText = (!barFound ? "    Bar\n" : string.Empty);
			MissingRoomText += (!bathroomFound ? "    Bathroom\n" : string.Empty);
			MissingRoomText += (!cafeteriaFound ? "    Cafeteria\n" : string.Empty);

			MissingRoomText += (!commandDeckFound ? "    Command Deck\n" : string.Empty);
			MissingRoomText += (!crewQuartersFound ? "    Crew Quarters\n" : string.Empty);
			MissingRoomText += (!engineFound ? "    Engines" : string.Empty);
			if(!commandDeckFound || !crewQuartersFound || !engineFound)
			{
				shipEvents.ShipMessages.AddMessage("<color=red>Error</color> - Missing Required Rooms", true);
			}
			else
			{
				shipEvents.ShipMessages.RemoveMessage("<color=red>Error</color> - Missing Required Rooms");
			}
			return (barFound && bathroomFound && cafeteriaFound && commandDeckFound && crewQuartersFound && engineFound);
		}
		/// <summary>
		/// The six basic rooms and the captain's room (its console opens the mission map) are always
		/// unlocked. Briefing room and medical bay depend on research. Every other type, including
		/// hangar and brig, returns false here.
		/// </summary>
		public static bool IsRoomUnlocked(WalkMap.walkPositions walkPosition)
		{
			switch(walkPosition)
			{
			case WalkMap.walkPositions.COMMAND_DECK:
			case WalkMap.walkPositions.CREW_QUARTERS:
			case WalkMap.walkPositions.BAR:
			case WalkMap.walkPositions.BATHROOM:
			case WalkMap.walkPositions.CAFETERIA:
			case WalkMap.walkPositions.ENGINES:
			case WalkMap.walkPositions.CAPTAIN_ROOM:
				return true;
			default:
				if(walkPosition == WalkMap.walkPositions.BRIEFING_ROOM && ResearchSystem.IsUnlockedShipControlResearch(ResearchShipControls.BriefingRoom))
				{
					return true;
				}
				if(walkPosition == WalkMap.walkPositions.MEDICAL && ResearchSystem.IsUnlockedShipControlResearch(ResearchShipControls.MedicalBay))
				{
					return true;
				}
				return false;
			}
		}

	    /// <summary>
	    /// Sums ConsoleBonus over the fuel tanks in the first engines room found; the break means
	    /// no other engines room is counted. Returns 0 without an engines room.
	    /// </summary>
	    public static uint GetEngineRoomWeaponBonus()
	    {
	        uint powerConsole = 0;
	        foreach (room iRoom in currentRooms)
	        {
	            if (iRoom is engines)
	            {
	                foreach (ship_object aShipObject in iRoom.currentRoomObjects)
	                {
	                    if (aShipObject is fuel_tank)
	                    {
	                        powerConsole += aShipObject.ConsoleBonus;
                        }
	                }
	                break;
	            }
	        }
	        return powerConsole;
	    }
	    /// <summary>
	    /// Same pattern as the weapon bonus, but sums over generator objects in the first engines
	    /// room.
	    /// </summary>
	    public static uint GetEngineRoomShieldBonus()
	    {
	        uint shieldConsole = 0;
	        foreach (room iRoom in currentRooms)
	        {
	            if (iRoom is engines)
	            {
	                foreach (ship_object aShipObject in iRoom.currentRoomObjects)
	                {
	                    if (aShipObject is shipObjects.generator)
	                    {
	                        shieldConsole += aShipObject.ConsoleBonus;
	                    }
	                }
	                break;
	            }
	        }
	        return shieldConsole;
	    }

	    /// <summary>
	    /// Gives the player's autopilot setting only when the first command deck holds an
	    /// auto_pilot object. Without one, it returns false whatever the setting is.
	    /// </summary>
	    public static bool IsAutoPilotEnabled()
	    {
	        bool autoPilotEnabled = false;
	        foreach (room iRoom in currentRooms)
	        {
	            if (iRoom is command_deck)
	            {
	                foreach (ship_object aShipObject in iRoom.currentRoomObjects)
	                {
	                    if (aShipObject is auto_pilot)
	                    {
	                        autoPilotEnabled = Player.commander_controls.AutoPilotEnabled;
                        }
	                }
	                break;
	            }
	        }
	        return autoPilotEnabled;
        }

	    /// <summary>
	    /// Each object gives itself as the target of every crew member listed in its currentUsers
	    /// values, replacing any earlier target. It then becomes the target of idle, untargeted
	    /// crew standing on its column one row above it.
	    /// </summary>
	    public static void AddTargetObjectsToUsers()
	    {
	        foreach (room iRoom in currentRooms)
	        {
	            foreach (ship_object aShipObject in iRoom.currentRoomObjects)
	            {
	                if (aShipObject.currentUsers.Count != 0)
	                {
	                    foreach (KeyValuePair<int, int> aUsers in aShipObject.currentUsers)
	                    {
	                        LifeForm crewMember = CompleteCrew.GetCrewMember(aUsers.Value);
	                        if (crewMember != null)
	                        {
	                            crewMember.targetObject = aShipObject;
	                        }
	                    }
	                }
	                foreach (LifeForm aLifeForm in CompleteCrew.currentCrew)
	                {
	                    if (aLifeForm.xLoc == aShipObject.getLocX() &&
                            aLifeForm.yLoc == aShipObject.getLocY() + 1 &&
                            aLifeForm.targetObject == null && !aLifeForm.currentAnimation.isTraveling())
	                    {
	                        aLifeForm.targetObject = aShipObject;
	                    }
                    }
	            }
	        }
	    }
		/// <summary>
		/// Every room rewrites its type, object map and wall map before entrances and walls are
		/// processed. That way, any entrance tile holding its room's value at that point is
		/// switched to the entrance value last. Front walkways are updated in a separate pass,
		/// after every room and entrance has been set.
		/// </summary>
		public static void UpdatePathFinding()
		{
            foreach (room currentRoom in rooms.currentRooms)
            {
                currentRoom.updateRoomType();
                currentRoom.updateObjectMap();
                currentRoom.UpdateWallMap();
            }
            
			updateAllRoomEntrances();
			updateAllRoomWalls();
            
            foreach (room currentRoom in rooms.currentRooms)
            {
                currentRoom.updateFrontWalkways();
            }
		}

		/// <summary>
		/// Rooms are saved as parallel dictionaries keyed by their list index, 0 to n-1. Ids are
		/// not saved, so LoadRooms gives them fresh ids in list order.
		/// </summary>
		public static void SaveRooms(string fileName)
		{
			Dictionary<int, int> aLeftWalls = new Dictionary<int, int>();
			Dictionary<int, int> aRightWalls = new Dictionary<int, int>();
			Dictionary<int, int> aFloorTypes = new Dictionary<int, int>();
			Dictionary<int, int> aFloors = new Dictionary<int, int>();
            Dictionary<int, int> aSelectedWallIds = new Dictionary<int, int>();
			int count = 0;
			foreach(room aCurrentRoom in currentRooms)
			{
				aLeftWalls.Add(count, aCurrentRoom.leftWall);
				aRightWalls.Add(count, aCurrentRoom.rightWall);
				aFloorTypes.Add(count, aCurrentRoom.floorType);
				aFloors.Add(count, aCurrentRoom.floor);
                aSelectedWallIds.Add(count, aCurrentRoom.SelectedWallId);
				count++;
			}
			ES2.Save(aLeftWalls, fileName + "?tag=RoomsLeftWalls");
			ES2.Save(aRightWalls, fileName + "?tag=RoomsRightWalls");
			ES2.Save(aFloorTypes, fileName + "?tag=RoomsFloorTypes");
			ES2.Save(aFloors, fileName + "?tag=RoomsFloors");
            ES2.Save(aSelectedWallIds, fileName + "?tag=RoomsSelectedWallIds");
            // Uses the commander ship's id when there is one; otherwise it saves the ship chosen
            // on the selection screen.
            if (Player.Commander.commanderShip != null)
            {
                ES2.Save(Player.Commander.commanderShip.GetShipId(), fileName + "?tag=RoomsSelectedShipId");
            }
            else
            {
                ES2.Save(ship_Selection.selectedShip, fileName + "?tag=RoomsSelectedShipId");
            }

            Dictionary<int, uint> aCurrentWeapons = new Dictionary<int, uint>();
            // The null check is inside the loop condition, so no commander ship means an empty
            // weapon dictionary is saved.
            for (int i = 0; Player.Commander.commanderShip != null && i < Player.Commander.commanderShip.battleshipWeapons.Count; i++)
            {
                // The weapon type is matched by lowercase substring in this order: flak, ion,
                // laser, plasma. The first match wins, and a slot that matches none is not saved.
                if (Player.Commander.commanderShip.battleshipWeapons[i].WeaponType.ToLower().Contains("flak"))
                {
                    aCurrentWeapons.Add(i,(uint)BattleshipWeaponTypes.FlakCannon);
                }
                else if (Player.Commander.commanderShip.battleshipWeapons[i].WeaponType.ToLower().Contains("ion"))
                {
                    aCurrentWeapons.Add(i, (uint)BattleshipWeaponTypes.Ion);
                }
                else if (Player.Commander.commanderShip.battleshipWeapons[i].WeaponType.ToLower().Contains("laser"))
                {
                    aCurrentWeapons.Add(i, (uint)BattleshipWeaponTypes.Laser);
                }
                else if (Player.Commander.commanderShip.battleshipWeapons[i].WeaponType.ToLower().Contains("plasma"))
                {
                    aCurrentWeapons.Add(i, (uint)BattleshipWeaponTypes.Plasma);
                }
            }
            ES2.Save(aCurrentWeapons, fileName + "?tag=RoomsCurrentWeapons");
            ES2.Save(roomLightsAlwaysOn, fileName + "?tag=RoomLightsAlwaysOn");
        }
        /// <summary>
        /// Empties both lists without calling RemoveAllObjects and removes the battleship, so
        /// addRoom can rebuild everything from a save.
        /// </summary>
        public static void ClearRoomsLoad()
        {
            roomEntranceTiles.Clear();
            currentRooms.Clear();
            battleships.RemoveBattleship();
        }
		public static void LoadRooms(string fileName)
		{
            ClearRoomsLoad();
            // Ship index 0 is used when the save has no ship tag.
            int aBattleship = 0;

            if (ES2.Exists(fileName + "?tag=RoomsSelectedShipId"))
            {
                aBattleship = ES2.Load<int>(fileName + "?tag=RoomsSelectedShipId");
            }

		    battleships.LoadBattleshipSprite(true, aBattleship);
            Player.Commander.setCommanderShip(shipSelection.battleships.gameShips[aBattleship]);

            // The five room tags are loaded with no Exists check, so a save must contain all of
            // them. Each key in aLeftWalls must also be present in the other four dictionaries.
            Dictionary<int, int> aLeftWalls = ES2.LoadDictionary<int, int>(fileName + "?tag=RoomsLeftWalls");
            Dictionary<int, int> aRightWalls = ES2.LoadDictionary<int, int>(fileName + "?tag=RoomsRightWalls");
            Dictionary<int, int> aFloorTypes = ES2.LoadDictionary<int, int>(fileName + "?tag=RoomsFloorTypes");
            Dictionary<int, int> aFloors = ES2.LoadDictionary<int, int>(fileName + "?tag=RoomsFloors");
            Dictionary<int, int> aWallIds = ES2.LoadDictionary<int, int>(fileName + "?tag=RoomsSelectedWallIds");

            foreach (KeyValuePair<int, int> entry in aLeftWalls)
            {
                // isDefaultLayout is true, so each saved room gets its sprites, walls, monitors
                // and door again. A medical bay or briefing room whose research is locked is not
                // rebuilt.
                addRoom(aLeftWalls[entry.Key], aRightWalls[entry.Key], aFloorTypes[entry.Key], aFloors[entry.Key], true, aWallIds[entry.Key]);
            }

            if (ES2.Exists(fileName + "?tag=RoomsCurrentWeapons"))
            {
                Dictionary<int, uint> aCurrentWeapons = ES2.LoadDictionary<int, uint>(fileName + "?tag=RoomsCurrentWeapons");
                foreach (KeyValuePair<int, uint> entry in aCurrentWeapons)
                {
                    // A saved ion, laser or plasma weapon whose research is locked is loaded as a
                    // flak cannon instead.
                    BattleshipWeaponTypes aType = (BattleshipWeaponTypes)entry.Value;
                    if ((aType == BattleshipWeaponTypes.Ion && !ResearchSystem.IsUnlockedWeaponResearch(ResearchShipWeapons.IonTurret)) ||
                        (aType == BattleshipWeaponTypes.Laser && !ResearchSystem.IsUnlockedWeaponResearch(ResearchShipWeapons.LaserTurret)) ||
                        (aType == BattleshipWeaponTypes.Plasma && !ResearchSystem.IsUnlockedWeaponResearch(ResearchShipWeapons.PlasmaTurret)))
                    {
                        aType = BattleshipWeaponTypes.FlakCannon;
                    }
                    Player.Commander.commanderShip.SetBattleshipWeaon((int)entry.Key, aType);
                }
            }
            // If the save has no lights tag, the current value of roomLightsAlwaysOn is kept.
            if (ES2.Exists(fileName + "?tag=RoomLightsAlwaysOn"))
            {
                roomLightsAlwaysOn = ES2.Load<bool>(fileName + "?tag=RoomLightsAlwaysOn");
            }
        }
	}
}
