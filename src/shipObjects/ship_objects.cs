using System;
using System.Collections.Generic;
using UnityEngine;
using Globals;
using RoomsControls;

namespace shipObjects
{
	/// <summary>
	/// Static catalog filled once by initializeSpriteObjects. Until that runs, every list and
	/// dictionary here is empty and getGameObject returns null.
	/// </summary>
	public static class ship_objects
	{
		//Store the spritesheets.
		private static Sprite barTvSpriteSheet, posterRecruitment, posterBathingSuit, posterWorkout, plasticPlant, plasticCactus, plasticFlowerTree, plasticShrub, shieldStorageSprite, weaponStorageSprite, 
		autoPilotSprite, targetingMonitorSprite, scanningMonitorSprite, vendingMachineSprite, cafeTrashCanSprite;
		private static Sprite[] objectSheet1, objectSheet2, objectSheet2_flipped, bathroomSheet, wallSheet, foodReplicatorSheet, jukeBoxSheet, showerSheet, flightStickSheet;
		private static Sprite generatorSheet, lockerSheet, CommandConsole, WeaponConsole, StandardWallLightSheet, TopOnlyWallLight, TopAndBottomWallLight;

		//prefab game objects for standard objects in the game.
		private static GameObject PlasticPlantGameObject, PlasticCactusGameObject, PlasticFlowerTreeGameObject, PlasticShrubGameObject, StandardBackWallLight, TopBackWallLight, TopBottomWallLight;

		/// We use the command deck as a base set of objects that are not room specific. Such as wall lights, columns, etc. Any script that only uses these non room objects
		/// can reference this common collection without the worry for null reference exceptions. All parallel collections are below and should also be initialized with 
		/// command deck equivalents.

		//We have several properties to keep track of ship objects.
		public static List<Globals.ObjectList.ObjectTypes> commandDeckObjectTypes = new List<Globals.ObjectList.ObjectTypes>();	//Stores the object type that the sprite is related to.
		public static List<Sprite> commandDeckSprites = new List<Sprite>();													//Stores the sprite the player sees.
		/// <summary>
		/// Each room's list holds its own prefabs first, then the seven shared plant and light
		/// prefabs, then any DOWN halves. The shared prefabs are the same instances in every room's
		/// list.
		/// </summary>
		public static Dictionary<WalkMap.walkPositions, List<GameObject>> roomObjects = new Dictionary<WalkMap.walkPositions, List<GameObject>>();		//Dictionary key is the room the object is located in, list contains the object gameobjects for each room.
		/// <summary>
		/// A prefab may be added only once, since Add throws on a duplicate key.
		/// </summary>
		public static Dictionary<GameObject, ObjectList.ObjectTypes> gameObjectType = new Dictionary<GameObject, ObjectList.ObjectTypes>();			//Dictionary used when we need to know our current object type, better than using .Name or .Tag, 
		//how to use gameObjectType.TryGetValue(someGameObject, out someObjectType); or directly someObjType = gameObjectType[someGameObject]; since it's a dictionary the keys/someGameObject(s) need never be the same between rooms.

		public static List<ObjectList.ObjectTypes> barObjectTypes = new List<ObjectList.ObjectTypes> ();	//New copies of the command deck but an parallel correlation to the ObjectType.
		public static List<Sprite> barSprites = new List<Sprite>();

		public static List<ObjectList.ObjectTypes> bathroomObjectTypes = new List<ObjectList.ObjectTypes> ();	//New copies of the command deck but an parallel correlation to the ObjectType.
		public static List<Sprite> bathroomSprites = new List<Sprite>();

		public static List<ObjectList.ObjectTypes> briefingObjectTypes = new List<ObjectList.ObjectTypes> ();	//New copies of the command deck but an parallel correlation to the ObjectType.
		public static List<Sprite> briefingRoomSprites = new List<Sprite>();

		public static List<ObjectList.ObjectTypes> brigObjectTypes = new List<ObjectList.ObjectTypes> ();	//New copies of the command deck but an parallel correlation to the ObjectType.
		public static List<Sprite> brigSprites = new List<Sprite>();

		public static List<ObjectList.ObjectTypes> cafeteriaObjectTypes = new List<ObjectList.ObjectTypes> ();	//New copies of the command deck but an parallel correlation to the ObjectType.
		public static List<Sprite> cafeteriaSprites = new List<Sprite>();

		public static List<ObjectList.ObjectTypes> captainRoomObjectTypes = new List<ObjectList.ObjectTypes> ();	//New copies of the command deck but an parallel correlation to the ObjectType.
		public static List<Sprite> captainRoomSprites = new List<Sprite>();

		public static List<ObjectList.ObjectTypes> crewQuartersObjectTypes = new List<ObjectList.ObjectTypes> ();	//New copies of the command deck but an parallel correlation to the ObjectType.
		public static List<Sprite> crewQuartersSprites = new List<Sprite>();

		public static List<ObjectList.ObjectTypes> engineObjectTypes = new List<ObjectList.ObjectTypes> ();	//New copies of the command deck but an parallel correlation to the ObjectType.
		public static List<Sprite> engineSprites = new List<Sprite>();

		public static List<ObjectList.ObjectTypes> medicalObjectTypes = new List<ObjectList.ObjectTypes> ();	//New copies of the command deck but an parallel correlation to the ObjectType.
		public static List<Sprite> medicalSprites = new List<Sprite>();

		/// <summary>
		/// Index into the selected room's list in roomObjects and into that room's parallel sprite
		/// and type lists.
		/// </summary>
		public static int selectedObject = 0;
		public static int selectedWall = 0;

		private static bool ObjectsInitialized = false;

		//-------------------------GetterSetter------------------------//
		//Set to get the corresponding room object. Otherwise, the sprite will be identified by the store sprite index variable.
		public static GameObject getGameObject(int yPos)
		{
			List<GameObject> roomObjects;
			ship_objects.roomObjects.TryGetValue(shipSelection.battleships.getWalkMap(shipSelection.battleships.selectedRoom), out roomObjects);
			// Rooms with no entry in roomObjects, meaning any room not set up by
			// initializeSpriteObjects, give null here.
			if (roomObjects == null) { return null; } //Selected room doesn't have any objects
			// selectedObject must be a valid index into the selected room's list. It is shared by
			// all rooms, so it has to be brought into range when the room changes. yPos 2 asks for
			// the lower half; for single objects GetBottomObject hands back the same prefab.
			if (yPos == 2) {return GetBottomObject(roomObjects[ship_objects.selectedObject]);	} //Normally would return selected sprite index, but for an object up/down split, the bottom.
			//returns the only object or the top part of the object. All object positions are set to be yPos == 1 on construction is yPos > 2;
			else { return roomObjects[ship_objects.selectedObject]; }	//Normal sprite index grab here.
		}

		//Sets the selected object in the collection, if found.
		public static void SetSelectedObject(Globals.ObjectList.ObjectTypes objectType)
		{
			// The editor lists hold only the UP half of a split object, so a DOWN type is mapped
			// to its UP type before the search. Without this the match would land on the DOWN
			// prefab, whose index lies past the room's sprite list.
			if (objectType == Globals.ObjectList.ObjectTypes.BATHROOM_STALL_DOWN) { objectType = Globals.ObjectList.ObjectTypes.BATHROOM_STALL_UP; }
			else if (objectType == Globals.ObjectList.ObjectTypes.COMMAND_CONSOLE_DOWN) { objectType = Globals.ObjectList.ObjectTypes.COMMAND_CONSOLE_UP; }
			else if (objectType == Globals.ObjectList.ObjectTypes.SHOWER_DOWN) { objectType = Globals.ObjectList.ObjectTypes.SHOWER_UP; }
			else if (objectType == Globals.ObjectList.ObjectTypes.WEAPON_COMMAND_CONSOLE_DOWN) { objectType = Globals.ObjectList.ObjectTypes.WEAPON_COMMAND_CONSOLE_UP; }
			
			//Get a gameObject via the Top or default, and use the selectedRoom to set the selected object, the downObject will always be the up.
			GameObject gameObject = null;
			gameObject = GetGameObjectFromType (objectType, gameObject);

			if (gameObject != null) 
			{
				List<GameObject> roomObjects;
				ship_objects.roomObjects.TryGetValue(shipSelection.battleships.getWalkMap(shipSelection.battleships.selectedRoom), out roomObjects);
				if (roomObjects != null) 
				{
					//Reset to find right index
					for (int i = 0; i < roomObjects.Count; i++) 
					{
						// Matching is by prefab name, and the first match wins. The shared plants
						// and lights are the same prefab in every room, so they match in any room.
						// If nothing matches, selectedObject keeps its old value.
						if (roomObjects [i].name == gameObject.name) 
						{
							selectedObject = i;
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns the gameObject matching the current object type within the gameObjectType dictionary if found, otherwise the given fallback.
		/// </summary>
		public static GameObject GetGameObjectFromType(ObjectList.ObjectTypes objectType, GameObject aGameObject)
		{
			// This is a linear scan over every registered prefab. Each type is registered with
			// only one prefab in this file, so the first match is the only one.
			foreach (KeyValuePair<GameObject,ObjectList.ObjectTypes> kvp in gameObjectType)
			{
				if (kvp.Value == objectType) 
				{
					return kvp.Key;
				}
			}
			return aGameObject;
		}

		//Returns the down portion of object (if any) for the set of object types that contains both an up portion and a down portion.
		private static GameObject GetBottomObject(GameObject aGameObject)
		{
			Globals.ObjectList.ObjectTypes objectType = getGameObjectType(aGameObject);
			switch (objectType) 
			{
				case Globals.ObjectList.ObjectTypes.COMMAND_CONSOLE_UP:
					return GetGameObjectFromType(Globals.ObjectList.ObjectTypes.COMMAND_CONSOLE_DOWN, aGameObject);
				case Globals.ObjectList.ObjectTypes.WEAPON_COMMAND_CONSOLE_UP:
					return GetGameObjectFromType(Globals.ObjectList.ObjectTypes.WEAPON_COMMAND_CONSOLE_DOWN, aGameObject);
				case Globals.ObjectList.ObjectTypes.SHOWER_UP:
					return GetGameObjectFromType(Globals.ObjectList.ObjectTypes.SHOWER_DOWN, aGameObject);
				case Globals.ObjectList.ObjectTypes.BATHROOM_STALL_UP:
					return GetGameObjectFromType(Globals.ObjectList.ObjectTypes.BATHROOM_STALL_DOWN, aGameObject);
			}
			// Types without a lower half return the given object unchanged.
			return aGameObject;
		}

		//Returns the current objects type from the lookup
		public static Globals.ObjectList.ObjectTypes getGameObjectType(GameObject aGameObject)
		{
			// Keys are the prefab assets loaded from Resources. Any other GameObject, including an
			// instantiated copy, is not a key, and the indexer throws KeyNotFoundException.
			return gameObjectType[aGameObject];
		}

		//Returns the objects class when we instantiate the shipObject. We use this so that we don't have dynamic grouping with the gameObject and rearrange as rooms load and deload.
		//We simply create instances using objectType.
		public static ship_object getObjectClass (Globals.ObjectList.ObjectTypes aObjectType)
		{
			// Returns a new instance on every call. Both halves of a split object map to one
			// class, and all four wall light types share standard_wall_light. Types without a case
			// return null, so callers must check.
			switch (aObjectType) 
			{
				//--------Command Deck---------//
				case Globals.ObjectList.ObjectTypes.COMMAND_CONSOLE_UP: case Globals.ObjectList.ObjectTypes.COMMAND_CONSOLE_DOWN:
					return new command_console ();
				case Globals.ObjectList.ObjectTypes.WEAPON_COMMAND_CONSOLE_UP: case Globals.ObjectList.ObjectTypes.WEAPON_COMMAND_CONSOLE_DOWN:
					return new weapon_console ();
				case Globals.ObjectList.ObjectTypes.GALAXY_MAP:
					return new galaxy_map ();
				case Globals.ObjectList.ObjectTypes.FLIGHT_STICK:
					return new flight_stick ();
				case Globals.ObjectList.ObjectTypes.COMMANDER_CHAIR:
					return new commander_chair ();
				//------Crew Quarters----------//
				case Globals.ObjectList.ObjectTypes.CREW_BED:
					return new crew_bed ();
				case Globals.ObjectList.ObjectTypes.CREW_BED_DOUBLE:
					return new crew_bed_double();
				case Globals.ObjectList.ObjectTypes.CREW_POSTER_FEMALE_BATHING_SUIT:
					return new poster_female_bathing_suit();
				case Globals.ObjectList.ObjectTypes.CREW_POSTER_RECRUITMENT:
					return new poster_recruitment();
				case Globals.ObjectList.ObjectTypes.CREW_POSTER_WORKOUT:
					return new poster_workout();
				case Globals.ObjectList.ObjectTypes.GAME_BOARD:
					return new game_board();
				//---------Cafeteria------------//
				case Globals.ObjectList.ObjectTypes.CAFE_TABLE:
					return new cafe_table();
				case Globals.ObjectList.ObjectTypes.FOOD_REPLICATOR:
					return new food_replicator();
				//-------Bar----------//
				case Globals.ObjectList.ObjectTypes.JUKEBOX:
					return new jukebox();
				case Globals.ObjectList.ObjectTypes.BAR_TABLE:
					return new bar_table();
				case Globals.ObjectList.ObjectTypes.BAR_TV:
					return new bar_tv();
				case Globals.ObjectList.ObjectTypes.VR_TRAINING:
					return new vr_training();
				case Globals.ObjectList.ObjectTypes.KILL_CHART:
					return new kill_chart();
				case Globals.ObjectList.ObjectTypes.FULL_BAR:
					return new bar_object();
				//--------Captain Chambers----------//
				case Globals.ObjectList.ObjectTypes.CAPTAIN_BED:
					return new captain_bed();
				case Globals.ObjectList.ObjectTypes.CAPTAIN_CONSOLE:
					return new captain_console();
				//---------Bathroom------------//
				case Globals.ObjectList.ObjectTypes.SHOWER_UP: case Globals.ObjectList.ObjectTypes.SHOWER_DOWN:
					return new shower();
				case Globals.ObjectList.ObjectTypes.SHOWER_SIDE:
					return new shower();
				//----------Briefing Room---------//
				case Globals.ObjectList.ObjectTypes.PODIUM:
					return new podium();
				case Globals.ObjectList.ObjectTypes.BRIEFING_ROOM_CHAIR:
					return new briefing_room_chair();
				case Globals.ObjectList.ObjectTypes.BRIEFING_ROOM_SCREEN_WALL:
					return new briefing_room_screen();
				//-------Medical---------//
				case Globals.ObjectList.ObjectTypes.MEDICAL_DESK:
					return new medical_desk();
				case Globals.ObjectList.ObjectTypes.MEDICAL_CABINET:
					return new medical_cabinet();
				case Globals.ObjectList.ObjectTypes.MEDICAL_BED:
					return new medical_bed();
				//-------Engine------//
				case Globals.ObjectList.ObjectTypes.GENERATOR_SMALL:
					return new generator();
				case Globals.ObjectList.ObjectTypes.FTL_DRIVE:
					return new ftl_drive();
				case Globals.ObjectList.ObjectTypes.FUEL_TANK:
					return new fuel_tank();
				//--------Bathroom-------//					
				case Globals.ObjectList.ObjectTypes.BATHROOM_STALL_UP: case Globals.ObjectList.ObjectTypes.BATHROOM_STALL_DOWN:
					return new bathroom_stall();
				//--------Brig-------//
				case Globals.ObjectList.ObjectTypes.ELECTRIC_CELL_WALL:
					return new electric_cell();
				//-------Captains Deck--------//
				case Globals.ObjectList.ObjectTypes.CAPTAIN_DESK:
					return new captain_desk ();
				case Globals.ObjectList.ObjectTypes.CAPTAIN_MUSIC_DESK:
					return new captain_music_desk ();
				//-------Crew Quarters-----//
				case Globals.ObjectList.ObjectTypes.LOCKERS:
					return new lockers ();
				case Globals.ObjectList.ObjectTypes.PLASTIC_PLANT:
					return new plastic_plant ();
				case Globals.ObjectList.ObjectTypes.PLASTIC_CACTUS:
					return new plastic_cactus ();
				case Globals.ObjectList.ObjectTypes.PLASTIC_FLOWER_TREE:
					return new plastic_flowerTree ();
				case Globals.ObjectList.ObjectTypes.PLASTIC_SHRUB:
					return new plastic_shrub ();
				//-------ObjectList.ObjectTypes in Every room-------//
				case Globals.ObjectList.ObjectTypes.STANDARD_WALL_LIGHT: case Globals.ObjectList.ObjectTypes.TOP_ONLY_WALL_LIGHT: case Globals.ObjectList.ObjectTypes.TOP_AND_BOTTOM_WALL_LIGHT: case Globals.ObjectList.ObjectTypes.NEON_TOP_AND_BOTTOM_WALL_LIGHT:
					return new standard_wall_light();
				//--------Engine Objects--------//
				case Globals.ObjectList.ObjectTypes.SHIELD_STORAGE:
					return new shield_storage ();
				case Globals.ObjectList.ObjectTypes.WEAPON_STORAGE:
					return new weapon_storage ();
				//--------Command Objects--------//
				case Globals.ObjectList.ObjectTypes.AUTO_PILOT_MONITOR:
					return new auto_pilot ();
				case Globals.ObjectList.ObjectTypes.TARGETING_MONITOR:
					return new targeting_monitor ();
				case Globals.ObjectList.ObjectTypes.SCANNING_MONITOR:
					return new scanning_monitor ();
				//--------Cafeteria Objects--------//
				case Globals.ObjectList.ObjectTypes.VENDING_MACHINE:
					return new vending_machine ();
				case Globals.ObjectList.ObjectTypes.TRASH_CAN:
					return new cafe_trash_can ();
			}//end switch

			return null;
		}

		//Loads the various sprite sheets in order to make the selections in the editor.
		public static void initializeSpriteObjects()	
		{
			// The flag is set only after every step has run. If a step throws, the next call
			// repeats the Add calls on gameObjectType and roomObjects, which throw
			// ArgumentException on keys already present.
			if (!ObjectsInitialized) 	//Boolean we can use to stop this from being called repetitively.
			{
				objectSheet1 = Resources.LoadAll<Sprite> ("battleShip/objects/Objects Sheet 1");
				// LoadAll returns the sheet's sprites as an array, and the fixed index picks one
				// of them as the editor picture. It throws IndexOutOfRangeException if the sheet
				// has fewer sprites.
				barTvSpriteSheet = Resources.LoadAll<Sprite> ("battleShip/objects/Bar/BarTVAnimation")[8];
				CommandConsole = Resources.Load<Sprite>("battleShip/objects/CommandDeck/Command Console 1F");
				WeaponConsole = Resources.Load<Sprite> ("battleShip/objects/CommandDeck/Weapon Console 1F");
				objectSheet2 = Resources.LoadAll<Sprite> ("battleShip/objects/Objects Sheet 2");
				objectSheet2_flipped = Resources.LoadAll<Sprite> ("battleShip/objects/Objects Sheet 2_flipped");
				bathroomSheet = Resources.LoadAll<Sprite> ("battleShip/objects/bathroomObjects");
				wallSheet = Resources.LoadAll<Sprite> ("battleShip/objects/Objects Sheet Wall 1");
				foodReplicatorSheet = Resources.LoadAll<Sprite> ("battleShip/objects/foodMachine");
				jukeBoxSheet = Resources.LoadAll<Sprite> ("battleShip/objects/jukeBox");
				generatorSheet = Resources.Load<Sprite> ("battleShip/objects/Generator");
				lockerSheet = Resources.Load<Sprite> ("battleShip/objects/lockers");
				showerSheet = Resources.LoadAll<Sprite> ("battleShip/objects/shower");
				flightStickSheet = Resources.LoadAll<Sprite> ("battleShip/objects/Flight Stick Console");
				StandardWallLightSheet = Resources.Load<Sprite> ("battleship/objects/MidLightOn");
				TopOnlyWallLight = Resources.Load<Sprite> ("battleship/objects/WallLights/TopOnlyLightOn");
				TopAndBottomWallLight = Resources.Load<Sprite> ("battleship/objects/WallLights/BackWallLightOpenOff");
				posterRecruitment = Resources.Load<Sprite>("battleship/objects/CrewQuarters/PosterRecruit");
				posterBathingSuit = Resources.Load<Sprite>("battleship/objects/CrewQuarters/PosterBathing");
				posterWorkout = Resources.Load<Sprite>("battleship/objects/CrewQuarters/PosterWorkout");
				plasticPlant = Resources.Load<Sprite> ("battleship/objects/AllRooms/PlasticPlant");
				plasticCactus = Resources.Load<Sprite> ("battleship/objects/AllRooms/cactus");
				plasticFlowerTree = Resources.Load<Sprite> ("battleship/objects/AllRooms/flowerTree");
				plasticShrub = Resources.Load<Sprite> ("battleship/objects/AllRooms/shrub");
				// Same single-sprite pick as the bar TV above; each index must stay within that
				// sheet's sprite count.
				shieldStorageSprite = Resources.LoadAll<Sprite>("battleShip/objects/Engines/SheildStorageAnimation")[0];
				weaponStorageSprite = Resources.LoadAll<Sprite>("battleShip/objects/Engines/WeaponStorageAnimation")[0];
				autoPilotSprite = Resources.LoadAll<Sprite>("battleShip/objects/CommandDeck/AutopilotMonitor")[6];
				targetingMonitorSprite = Resources.LoadAll<Sprite>("battleShip/objects/CommandDeck/TargetingMonitor")[0];
				scanningMonitorSprite = Resources.LoadAll<Sprite>("battleShip/objects/CommandDeck/ScanningMonitors")[16];
				vendingMachineSprite = Resources.Load<Sprite>("battleShip/objects/Cafeteria/VendingMachine");
				cafeTrashCanSprite = Resources.Load<Sprite>("battleShip/objects/Cafeteria/trash_can");

				//Initialize all needed sprites
				allRoomsInitialize ();
				// allRoomsInitialize, just above, must stay first. Every room initializer copies
				// the shared plant and light prefab fields it fills, and would add nulls if it ran
				// later.
				barInitialize();
				bathroomInitialize();
				briefingInitialize();
				cafeteriaInitialize();
				captainDeckInitialize();
				commandDeckInitialize(); 
				crewDeckInitialize();
				enginesInitialize();
				medicalInitialize();
				brigInitialize();
				ObjectList.InitializeObjectTypes();
				ObjectsInitialized = true;
			}
		}

		//Initialize sprites that exists in each room, etc. wall lights, columns, etc.
		private static void allRoomsInitialize()
		{
			//Setup standard game objects for plants, etc.
			PlasticCactusGameObject = Resources.Load (GetGameObjectString(Globals.ObjectList.ObjectTypes.PLASTIC_CACTUS)) as GameObject;
			// The shared prefabs are registered here once only. The room initializers add them to
			// their lists without registering them again, because a second Add of the same key
			// throws. A missing prefab makes Resources.Load return null, and Add then throws
			// ArgumentNullException.
			gameObjectType.Add (PlasticCactusGameObject, ObjectList.ObjectTypes.PLASTIC_CACTUS);
			PlasticFlowerTreeGameObject = Resources.Load (GetGameObjectString(Globals.ObjectList.ObjectTypes.PLASTIC_FLOWER_TREE)) as GameObject;
			gameObjectType.Add (PlasticFlowerTreeGameObject, ObjectList.ObjectTypes.PLASTIC_FLOWER_TREE);
			PlasticPlantGameObject = Resources.Load (GetGameObjectString(Globals.ObjectList.ObjectTypes.PLASTIC_PLANT)) as GameObject;
			gameObjectType.Add (PlasticPlantGameObject, ObjectList.ObjectTypes.PLASTIC_PLANT);
			PlasticShrubGameObject = Resources.Load (GetGameObjectString(Globals.ObjectList.ObjectTypes.PLASTIC_SHRUB)) as GameObject;
			gameObjectType.Add (PlasticShrubGameObject, ObjectList.ObjectTypes.PLASTIC_SHRUB);
			StandardBackWallLight = Resources.Load (GetGameObjectString(Globals.ObjectList.ObjectTypes.STANDARD_WALL_LIGHT)) as GameObject;
			gameObjectType.Add (StandardBackWallLight, ObjectList.ObjectTypes.STANDARD_WALL_LIGHT);
			TopBackWallLight = Resources.Load (GetGameObjectString(Globals.ObjectList.ObjectTypes.TOP_ONLY_WALL_LIGHT)) as GameObject;
			gameObjectType.Add (TopBackWallLight, ObjectList.ObjectTypes.TOP_ONLY_WALL_LIGHT);
			TopBottomWallLight = Resources.Load (GetGameObjectString(Globals.ObjectList.ObjectTypes.TOP_AND_BOTTOM_WALL_LIGHT)) as GameObject;
			gameObjectType.Add (TopBottomWallLight, ObjectList.ObjectTypes.TOP_AND_BOTTOM_WALL_LIGHT);
		}

		//---------------------------------Brig--------------------------------//
		private static void brigInitialize ()
		{
			// The brig has a single entry: sprite, type and prefab all at index 0.
			brigSprites.Add(wallSheet[2]);
			brigObjectTypes.Add(Globals.ObjectList.ObjectTypes.ELECTRIC_CELL_WALL);
			List<GameObject> thisRoomObjects = new List<GameObject>();
			GameObject aGameObject = Resources.Load (GetGameObjectString(Globals.ObjectList.ObjectTypes.ELECTRIC_CELL_WALL)) as GameObject;
			thisRoomObjects.Add (aGameObject);
			gameObjectType.Add (aGameObject, Globals.ObjectList.ObjectTypes.ELECTRIC_CELL_WALL);
			roomObjects.Add(Globals.WalkMap.walkPositions.BRIG, thisRoomObjects);
		}

		//---------------------------------Command Deck--------------------------------//
		//level 0 is regular wallsheet, level 1 is the pillars
		private static void commandDeckInitialize()
		{
			commandDeckSprites.Add(CommandConsole);							//Has two sprites, top, bottom. Top sprite and object type added. The sprite sheet also includes a bottom sprite.
			commandDeckSprites.Add(WeaponConsole);							//Has two sprites, top, bottom. Top sprite and object type added. The sprite sheet also includes a bottom sprite.
			commandDeckSprites.Add(objectSheet1[3]);						//Has two sprites, left, right. Right sprite and object type added. The sprite sheet also includes a left sprite.
			commandDeckSprites.Add(flightStickSheet[1]);					//has two sprites, down, up. Up(second) sprite added to the editor list, as well as the object type.
			commandDeckSprites.Add(autoPilotSprite);						//Single sprites after this point.
			commandDeckSprites.Add(targetingMonitorSprite);
			commandDeckSprites.Add(scanningMonitorSprite);
			commandDeckSprites.Add(objectSheet2_flipped[1]);
			commandDeckSprites.Add(plasticCactus);
			commandDeckSprites.Add(plasticFlowerTree);
			commandDeckSprites.Add(plasticPlant);
			commandDeckSprites.Add(plasticShrub);
			commandDeckSprites.Add(StandardWallLightSheet);
			commandDeckSprites.Add(TopOnlyWallLight);
			commandDeckSprites.Add(TopAndBottomWallLight);

			//Object Types
			commandDeckObjectTypes.Add(Globals.ObjectList.ObjectTypes.COMMAND_CONSOLE_UP);
			commandDeckObjectTypes.Add(Globals.ObjectList.ObjectTypes.WEAPON_COMMAND_CONSOLE_UP);
			commandDeckObjectTypes.Add(Globals.ObjectList.ObjectTypes.GALAXY_MAP);
			commandDeckObjectTypes.Add(Globals.ObjectList.ObjectTypes.FLIGHT_STICK);
			commandDeckObjectTypes.Add(Globals.ObjectList.ObjectTypes.AUTO_PILOT_MONITOR);
			commandDeckObjectTypes.Add(Globals.ObjectList.ObjectTypes.TARGETING_MONITOR);
			commandDeckObjectTypes.Add(Globals.ObjectList.ObjectTypes.SCANNING_MONITOR);
			commandDeckObjectTypes.Add(Globals.ObjectList.ObjectTypes.COMMANDER_CHAIR);
			commandDeckObjectTypes.Add(Globals.ObjectList.ObjectTypes.PLASTIC_CACTUS);
			commandDeckObjectTypes.Add(Globals.ObjectList.ObjectTypes.PLASTIC_FLOWER_TREE);
			commandDeckObjectTypes.Add(Globals.ObjectList.ObjectTypes.PLASTIC_PLANT);
			commandDeckObjectTypes.Add(Globals.ObjectList.ObjectTypes.PLASTIC_SHRUB);
			commandDeckObjectTypes.Add(Globals.ObjectList.ObjectTypes.STANDARD_WALL_LIGHT);
			commandDeckObjectTypes.Add(Globals.ObjectList.ObjectTypes.TOP_ONLY_WALL_LIGHT);
			commandDeckObjectTypes.Add(Globals.ObjectList.ObjectTypes.TOP_AND_BOTTOM_WALL_LIGHT);

			// This list, commandDeckSprites and commandDeckObjectTypes must keep the same order,
			// because one index (selectedObject) picks from all three. A new entry has to go in at
			// the same position in all three lists.
			List<GameObject> thisRoomObjects = new List<GameObject>();

			//To add a new GameObject create your first.
			GameObject aGameObject = Resources.Load (GetGameObjectString(Globals.ObjectList.ObjectTypes.COMMAND_CONSOLE_UP)) as GameObject;
			thisRoomObjects.Add (aGameObject);		//Add the object to the list.
			gameObjectType.Add (aGameObject, Globals.ObjectList.ObjectTypes.COMMAND_CONSOLE_UP);		//Add the object and object type for our lookup function.

			//Next add the GameObject component
			GameObject aGameObject2 = Resources.Load (GetGameObjectString(Globals.ObjectList.ObjectTypes.WEAPON_COMMAND_CONSOLE_UP)) as GameObject;
			thisRoomObjects.Add (aGameObject2);
			gameObjectType.Add (aGameObject2, Globals.ObjectList.ObjectTypes.WEAPON_COMMAND_CONSOLE_UP);

			//Add the GameObject component
			GameObject aGameObject3 = Resources.Load (GetGameObjectString(Globals.ObjectList.ObjectTypes.GALAXY_MAP)) as GameObject;
			thisRoomObjects.Add (aGameObject3);
			gameObjectType.Add (aGameObject3, Globals.ObjectList.ObjectTypes.GALAXY_MAP);

			//Add the GameObject component
			GameObject aGameObject4 = Resources.Load (GetGameObjectString(Globals.ObjectList.ObjectTypes.FLIGHT_STICK)) as GameObject;
			thisRoomObjects.Add (aGameObject4);
			gameObjectType.Add (aGameObject4, Globals.ObjectList.ObjectTypes.FLIGHT_STICK);

			//Add the GameObject component
			GameObject aGameObject5 = Resources.Load (GetGameObjectString(Globals.ObjectList.ObjectTypes.AUTO_PILOT_MONITOR)) as GameObject;
			thisRoomObjects.Add (aGameObject5);
			gameObjectType.Add (aGameObject5, Globals.ObjectList.ObjectTypes.AUTO_PILOT_MONITOR);

			//Add the GameObject component.
			GameObject aGameObject6 = Resources.Load (GetGameObjectString(Globals.ObjectList.ObjectTypes.TARGETING_MONITOR)) as GameObject;
			thisRoomObjects.Add (aGameObject6);
			gameObjectType.Add (aGameObject6, Globals.ObjectList.ObjectTypes.TARGETING_MONITOR);

			//Add the GameObject component
			GameObject aGameObject7 = Resources.Load (GetGameObjectString(Globals.ObjectList.ObjectTypes.SCANNING_MONITOR)) as GameObject;
			thisRoomObjects.Add (aGameObject7);
			gameObjectType.Add (aGameObject7, Globals.ObjectList.ObjectTypes.SCANNING_MONITOR);

			//Add the GameObject component
			GameObject aGameObject8 = Resources.Load (GetGameObjectString(Globals.ObjectList.ObjectTypes.COMMANDER_CHAIR)) as GameObject;
			thisRoomObjects.Add (aGameObject8);
			gameObjectType.Add (aGameObject8, Globals.ObjectList.ObjectTypes.COMMANDER_CHAIR);

			//Setup standard game objects for plants, etc. in each room.
			//If we're selecting a sprite below, so all of the static game objects, must Add theirselves to the list before any of the game object downs are added.
			thisRoomObjects.Add (PlasticCactusGameObject);
			thisRoomObjects.Add (PlasticFlowerTreeGameObject);
			thisRoomObjects.Add (PlasticPlantGameObject);
			thisRoomObjects.Add (PlasticShrubGameObject);
			thisRoomObjects.Add (StandardBackWallLight);
			thisRoomObjects.Add (TopBackWallLight);
			thisRoomObjects.Add (TopBottomWallLight);

			//After static GameObjects are added, add Downs:
			GameObject aGameObject9 = Resources.Load (GetGameObjectString(Globals.ObjectList.ObjectTypes.COMMAND_CONSOLE_DOWN)) as GameObject;
			thisRoomObjects.Add (aGameObject9);
			gameObjectType.Add(aGameObject9, Globals.ObjectList.ObjectTypes.COMMAND_CONSOLE_DOWN);

			GameObject aGameObject10 = Resources.Load (GetGameObjectString(Globals.ObjectList.ObjectTypes.WEAPON_COMMAND_CONSOLE_DOWN)) as GameObject;
			thisRoomObjects.Add (aGameObject10);
			gameObjectType.Add (aGameObject10, Globals.ObjectList.ObjectTypes.WEAPON_COMMAND_CONSOLE_DOWN);

			roomObjects.Add(Globals.WalkMap.walkPositions.COMMAND_DECK, thisRoomObjects);
		}

		//--------------------------------Crew Quarters-------------------------------// 
		private static void crewDeckInitialize()
		{
			//Set each of the objects in the sprite sheet, that the user can select from.
			//Add Object
			crewQuartersSprites.Add (objectSheet1[29]);		
			crewQuartersSprites.Add(objectSheet1[5]);	//Add item
			crewQuartersSprites.Add (objectSheet2 [2]);
			crewQuartersSprites.Add (posterRecruitment);
			crewQuartersSprites.Add (posterBathingSuit);
			crewQuartersSprites.Add (posterWorkout);

			crewQuartersSprites.Add (lockerSheet);
			crewQuartersSprites.Add (plasticCactus);
			crewQuartersSprites.Add (plasticFlowerTree);
			crewQuartersSprites.Add (plasticPlant);
			crewQuartersSprites.Add (plasticShrub);
			crewQuartersSprites.Add (StandardWallLightSheet);
			crewQuartersSprites.Add (TopOnlyWallLight);
			crewQuartersSprites.Add (TopAndBottomWallLight);

			//Object Types
			crewQuartersObjectTypes.Add (Globals.ObjectList.ObjectTypes.CREW_BED);
			crewQuartersObjectTypes.Add (Globals.ObjectList.ObjectTypes.CREW_BED_DOUBLE);
			crewQuartersObjectTypes.Add (Globals.ObjectList.ObjectTypes.GAME_BOARD);
			crewQuartersObjectTypes.Add (Globals.ObjectList.ObjectTypes.CREW_POSTER_RECRUITMENT);
			crewQuartersObjectTypes.Add(Globals.ObjectList.ObjectTypes.CREW_POSTER_FEMALE_BATHING_SUIT);
			crewQuartersObjectTypes.Add(Globals.ObjectList.ObjectTypes.CREW_POSTER_WORKOUT);
			crewQuartersObjectTypes.Add (Globals.ObjectList.ObjectTypes.LOCKERS);
			crewQuartersObjectTypes.Add(Globals.ObjectList.ObjectTypes.PLASTIC_CACTUS);
			crewQuartersObjectTypes.Add(Globals.ObjectList.ObjectTypes.PLASTIC_FLOWER_TREE);
			crewQuartersObjectTypes.Add(Globals.ObjectList.ObjectTypes.PLASTIC_PLANT);
			crewQuartersObjectTypes.Add(Globals.ObjectList.ObjectTypes.PLASTIC_SHRUB);
			crewQuartersObjectTypes.Add(Globals.ObjectList.ObjectTypes.STANDARD_WALL_LIGHT);
			crewQuartersObjectTypes.Add(Globals.ObjectList.ObjectTypes.TOP_ONLY_WALL_LIGHT);
			crewQuartersObjectTypes.Add(Globals.ObjectList.ObjectTypes.TOP_AND_BOTTOM_WALL_LIGHT);

			//Associations based on room and the attached scripts.
			List<GameObject> thisRoomObjects = new List<GameObject>();

			GameObject aGameObject = Resources.Load (GetGameObjectString(Globals.ObjectList.ObjectTypes.CREW_BED)) as GameObject;
			thisRoomObjects.Add (aGameObject);
			gameObjectType.Add (aGameObject, Globals.ObjectList.ObjectTypes.CREW_BED);

			GameObject aGameObject2 = Resources.Load (GetGameObjectString(Globals.ObjectList.ObjectTypes.CREW_BED_DOUBLE)) as GameObject;
			thisRoomObjects.Add (aGameObject2);
			gameObjectType.Add (aGameObject2, Globals.ObjectList.ObjectTypes.CREW_BED_DOUBLE);

			GameObject aGameObject3 = Resources.Load (GetGameObjectString(Globals.ObjectList.ObjectTypes.GAME_BOARD)) as GameObject;
			thisRoomObjects.Add (aGameObject3);
			gameObjectType.Add (aGameObject3, Globals.ObjectList.ObjectTypes.GAME_BOARD);

			GameObject aGameObject4 = Resources.Load (GetGameObjectString(Globals.ObjectList.ObjectTypes.CREW_POSTER_RECRUITMENT)) as GameObject;
			thisRoomObjects.Add (aGameObject4);
			gameObjectType.Add (aGameObject4, Globals.ObjectList.ObjectTypes.CREW_POSTER_RECRUITMENT);

			GameObject aGameObject5 = Resources.Load (GetGameObjectString(Globals.ObjectList.ObjectTypes.CREW_POSTER_FEMALE_BATHING_SUIT)) as GameObject;
			thisRoomObjects.Add (aGameObject5);
			gameObjectType.Add (aGameObject5, Globals.ObjectList.ObjectTypes.CREW_POSTER_FEMALE_BATHING_SUIT);

			GameObject aGameObject6 = Resources.Load (GetGameObjectString(Globals.ObjectList.ObjectTypes.CREW_POSTER_WORKOUT)) as GameObject;
			thisRoomObjects.Add (aGameObject6);
			gameObjectType.Add (aGameObject6, Globals.ObjectList.ObjectTypes.CREW_POSTER_WORKOUT);
		
			GameObject aGameObject7 = Resources.Load (GetGameObjectString(Globals.ObjectList.ObjectTypes.LOCKERS)) as GameObject;
			thisRoomObjects.Add (aGameObject7);
			gameObjectType.Add (aGameObject7, Globals.ObjectList.ObjectTypes.LOCKERS);

			//Add Plastic plants in each room.
			thisRoomObjects.Add (PlasticCactusGameObject);
			thisRoomObjects.Add (PlasticFlowerTreeGameObject);
			thisRoomObjects.Add (PlasticPlantGameObject);
			thisRoomObjects.Add (PlasticShrubGameObject);
			thisRoomObjects.Add (StandardBackWallLight);
			thisRoomObjects.Add (TopBackWallLight);
			thisRoomObjects.Add (TopBottomWallLight);

			roomObjects.Add(Globals.WalkMap.walkPositions.CREW_QUARTERS, thisRoomObjects);
		}

		//--------------------------------Cafeteria-------------------------------// 
		private static void cafeteriaInitialize()
		{
			//Prefabs are seperated by xPos and yPos location.
			//Add Object
			cafeteriaSprites.Add(foodReplicatorSheet[0]);		// Left item
			cafeteriaSprites.Add(vendingMachineSprite);	//Right item
			cafeteriaSprites.Add(objectSheet1[28]);
			cafeteriaSprites.Add(cafeTrashCanSprite);
			cafeteriaSprites.Add(plasticCactus);
			cafeteriaSprites.Add(plasticFlowerTree);
			cafeteriaSprites.Add(plasticPlant);
			cafeteriaSprites.Add(plasticShrub);
			cafeteriaSprites.Add(StandardWallLightSheet);
			cafeteriaSprites.Add(TopOnlyWallLight);
			cafeteriaSprites.Add(TopAndBottomWallLight);

			//Object Types
			cafeteriaObjectTypes.Add(Globals.ObjectList.ObjectTypes.FOOD_REPLICATOR);
			cafeteriaObjectTypes.Add(Globals.ObjectList.ObjectTypes.VENDING_MACHINE);
			cafeteriaObjectTypes.Add(Globals.ObjectList.ObjectTypes.CAFE_TABLE);
			cafeteriaObjectTypes.Add(Globals.ObjectList.ObjectTypes.TRASH_CAN);
			cafeteriaObjectTypes.Add(Globals.ObjectList.ObjectTypes.PLASTIC_CACTUS);
			cafeteriaObjectTypes.Add(Globals.ObjectList.ObjectTypes.PLASTIC_FLOWER_TREE);
			cafeteriaObjectTypes.Add(Globals.ObjectList.ObjectTypes.PLASTIC_PLANT);
			cafeteriaObjectTypes.Add(Globals.ObjectList.ObjectTypes.PLASTIC_SHRUB);
			cafeteriaObjectTypes.Add(Globals.ObjectList.ObjectTypes.STANDARD_WALL_LIGHT);
			cafeteriaObjectTypes.Add(Globals.ObjectList.ObjectTypes.TOP_ONLY_WALL_LIGHT);
			cafeteriaObjectTypes.Add(Globals.ObjectList.ObjectTypes.TOP_AND_BOTTOM_WALL_LIGHT);


			//Associations based on room and the attached scripts.
			List<GameObject> thisRoomObjects = new List<GameObject>();

			GameObject aGameObject = Resources.Load (GetGameObjectString(Globals.ObjectList.ObjectTypes.FOOD_REPLICATOR)) as GameObject;
			thisRoomObjects.Add (aGameObject);
			gameObjectType.Add (aGameObject, Globals.ObjectList.ObjectTypes.FOOD_REPLICATOR);

			GameObject aGameObject2 = Resources.Load (GetGameObjectString(Globals.ObjectList.ObjectTypes.VENDING_MACHINE)) as GameObject;
			thisRoomObjects.Add (aGameObject2);
			gameObjectType.Add (aGameObject2, Globals.ObjectList.ObjectTypes.VENDING_MACHINE);

			GameObject aGameObject3 = Resources.Load (GetGameObjectString(Globals.ObjectList.ObjectTypes.CAFE_TABLE)) as GameObject;
			thisRoomObjects.Add (aGameObject3);
			gameObjectType.Add (aGameObject3, Globals.ObjectList.ObjectTypes.CAFE_TABLE);

			GameObject aGameObject4 = Resources.Load (GetGameObjectString(Globals.ObjectList.ObjectTypes.TRASH_CAN)) as GameObject;
			thisRoomObjects.Add (aGameObject4);
			gameObjectType.Add (aGameObject4, Globals.ObjectList.ObjectTypes.TRASH_CAN);

			//Add Plastic plants in each room.
			thisRoomObjects.Add (PlasticCactusGameObject);
			thisRoomObjects.Add (PlasticFlowerTreeGameObject);
			thisRoomObjects.Add (PlasticPlantGameObject);
			thisRoomObjects.Add (PlasticShrubGameObject);
			thisRoomObjects.Add (StandardBackWallLight);
			thisRoomObjects.Add (TopBackWallLight);
			thisRoomObjects.Add (TopBottomWallLight);

			roomObjects.Add(Globals.WalkMap.walkPositions.CAFETERIA, thisRoomObjects);
		}

		//--------------------------------Bar-------------------------------// 
		private static void barInitialize()
		{
			//Add each of the objects in the sprite sheet, that the user can select from.
			barSprites.Add(jukeBoxSheet[1]);
			barSprites.Add (objectSheet1[19]);
			barSprites.Add (barTvSpriteSheet);
			barSprites.Add (objectSheet1[22]);
			barSprites.Add (plasticCactus);
			barSprites.Add (plasticFlowerTree);
			barSprites.Add (plasticPlant);
			barSprites.Add (plasticShrub);
			barSprites.Add(StandardWallLightSheet);
			barSprites.Add(TopOnlyWallLight);
			barSprites.Add(TopAndBottomWallLight);

			//Add Object Types
			barObjectTypes.Add(Globals.ObjectList.ObjectTypes.JUKEBOX);
			barObjectTypes.Add(Globals.ObjectList.ObjectTypes.BAR_TABLE);
			barObjectTypes.Add(Globals.ObjectList.ObjectTypes.BAR_TV);
			barObjectTypes.Add(Globals.ObjectList.ObjectTypes.FULL_BAR);
			barObjectTypes.Add(Globals.ObjectList.ObjectTypes.PLASTIC_CACTUS);
			barObjectTypes.Add(Globals.ObjectList.ObjectTypes.PLASTIC_FLOWER_TREE);
			barObjectTypes.Add(Globals.ObjectList.ObjectTypes.PLASTIC_PLANT);
			barObjectTypes.Add(Globals.ObjectList.ObjectTypes.PLASTIC_SHRUB);
			barObjectTypes.Add(Globals.ObjectList.ObjectTypes.STANDARD_WALL_LIGHT);
			barObjectTypes.Add(Globals.ObjectList.ObjectTypes.TOP_ONLY_WALL_LIGHT);
			barObjectTypes.Add(Globals.ObjectList.ObjectTypes.TOP_AND_BOTTOM_WALL_LIGHT);
		
			//Associations based on room and the attached scripts... stored via the sprite sheet index.
			//xPos and yPos information is then derived from $floor, xPos, yPos stored in the editors, $locationInShip List for saving when they commit the changes.
			List<GameObject> thisRoomObjects = new List<GameObject>();
		
			GameObject aGameObject = Resources.Load (GetGameObjectString(Globals.ObjectList.ObjectTypes.JUKEBOX)) as GameObject;
			thisRoomObjects.Add (aGameObject);
			gameObjectType.Add (aGameObject, Globals.ObjectList.ObjectTypes.JUKEBOX);

			GameObject aGameObject2 = Resources.Load (GetGameObjectString(Globals.ObjectList.ObjectTypes.BAR_TABLE)) as GameObject;
			thisRoomObjects.Add (aGameObject2);
			gameObjectType.Add (aGameObject2, Globals.ObjectList.ObjectTypes.BAR_TABLE);

			GameObject aGameObject4 = Resources.Load (GetGameObjectString(Globals.ObjectList.ObjectTypes.BAR_TV)) as GameObject;
			thisRoomObjects.Add (aGameObject4);
			gameObjectType.Add (aGameObject4, Globals.ObjectList.ObjectTypes.BAR_TV);

			GameObject aGameObject6 = Resources.Load (GetGameObjectString(Globals.ObjectList.ObjectTypes.FULL_BAR)) as GameObject;
			thisRoomObjects.Add (aGameObject6);
			gameObjectType.Add (aGameObject6, Globals.ObjectList.ObjectTypes.FULL_BAR);

			//Add Plastic plants in each room.
			thisRoomObjects.Add (PlasticCactusGameObject);
			thisRoomObjects.Add (PlasticFlowerTreeGameObject);
			thisRoomObjects.Add (PlasticPlantGameObject);
			thisRoomObjects.Add (PlasticShrubGameObject);
			thisRoomObjects.Add (StandardBackWallLight);
			thisRoomObjects.Add (TopBackWallLight);
			thisRoomObjects.Add (TopBottomWallLight);

			roomObjects.Add(Globals.WalkMap.walkPositions.BAR, thisRoomObjects);
		}

		//--------------------------------Captain Deck-------------------------------//
		private static void captainDeckInitialize()
		{
			//These objects are found in room but not placed in a gameobject above because they are drawn all other room BG.

			//Add each of the objects in the sprite sheet, that the user can select from.
			captainRoomSprites.Add(objectSheet1[23]);
			captainRoomSprites.Add(objectSheet1[25]);
			captainRoomSprites.Add(objectSheet2[0]);
			captainRoomSprites.Add(objectSheet2[4]);
			captainRoomSprites.Add(plasticCactus);
			captainRoomSprites.Add(plasticFlowerTree);
			captainRoomSprites.Add(plasticPlant);
			captainRoomSprites.Add(plasticShrub);
			captainRoomSprites.Add(StandardWallLightSheet);
			captainRoomSprites.Add(TopOnlyWallLight);
			captainRoomSprites.Add(TopAndBottomWallLight);

			//Add Object Types
			captainRoomObjectTypes.Add(Globals.ObjectList.ObjectTypes.CAPTAIN_BED);
			captainRoomObjectTypes.Add(Globals.ObjectList.ObjectTypes.CAPTAIN_CONSOLE);
			captainRoomObjectTypes.Add(Globals.ObjectList.ObjectTypes.CAPTAIN_DESK);
			captainRoomObjectTypes.Add(Globals.ObjectList.ObjectTypes.CAPTAIN_MUSIC_DESK);
			captainRoomObjectTypes.Add(Globals.ObjectList.ObjectTypes.PLASTIC_CACTUS);
			captainRoomObjectTypes.Add(Globals.ObjectList.ObjectTypes.PLASTIC_FLOWER_TREE);
			captainRoomObjectTypes.Add(Globals.ObjectList.ObjectTypes.PLASTIC_PLANT);
			captainRoomObjectTypes.Add(Globals.ObjectList.ObjectTypes.PLASTIC_SHRUB);
			captainRoomObjectTypes.Add(Globals.ObjectList.ObjectTypes.STANDARD_WALL_LIGHT);
			captainRoomObjectTypes.Add(Globals.ObjectList.ObjectTypes.TOP_ONLY_WALL_LIGHT);
			captainRoomObjectTypes.Add(Globals.ObjectList.ObjectTypes.TOP_AND_BOTTOM_WALL_LIGHT);

			//Associations based on room and the attached scripts... stored via the sprite sheet index.
			//xPos and yPos information is then derived from $floor, xPos, yPos stored in the editors, $locationInShip List for saving when they commit the changes.
			List<GameObject> thisRoomObjects = new List<GameObject>();

			GameObject aGameObject = Resources.Load (GetGameObjectString(Globals.ObjectList.ObjectTypes.CAPTAIN_BED)) as GameObject;
			thisRoomObjects.Add (aGameObject);
			gameObjectType.Add (aGameObject, Globals.ObjectList.ObjectTypes.CAPTAIN_BED);

			GameObject aGameObject2 = Resources.Load (GetGameObjectString(Globals.ObjectList.ObjectTypes.CAPTAIN_CONSOLE)) as GameObject;
			thisRoomObjects.Add (aGameObject2);
			gameObjectType.Add (aGameObject2, Globals.ObjectList.ObjectTypes.CAPTAIN_CONSOLE);

			GameObject aGameObject3 = Resources.Load (GetGameObjectString(Globals.ObjectList.ObjectTypes.CAPTAIN_DESK)) as GameObject;
			thisRoomObjects.Add (aGameObject3);
			gameObjectType.Add (aGameObject3, Globals.ObjectList.ObjectTypes.CAPTAIN_DESK);

			GameObject aGameObject4 = Resources.Load (GetGameObjectString(Globals.ObjectList.ObjectTypes.CAPTAIN_MUSIC_DESK)) as GameObject;
			thisRoomObjects.Add (aGameObject4);
			gameObjectType.Add (aGameObject4, Globals.ObjectList.ObjectTypes.CAPTAIN_MUSIC_DESK);

			//Add Plastic plants in each room.
			thisRoomObjects.Add (PlasticCactusGameObject);
			thisRoomObjects.Add (PlasticFlowerTreeGameObject);
			thisRoomObjects.Add (PlasticPlantGameObject);
			thisRoomObjects.Add (PlasticShrubGameObject);
			thisRoomObjects.Add (StandardBackWallLight);
			thisRoomObjects.Add (TopBackWallLight);
			thisRoomObjects.Add (TopBottomWallLight);

			roomObjects.Add(Globals.WalkMap.walkPositions.CAPTAIN_ROOM, thisRoomObjects);
		}

		//--------------------------------Bathroom-------------------------------//
		private static void bathroomInitialize()
		{
			//Add each of the objects in the sprite sheet, that the user can select from.
			bathroomSprites.Add(showerSheet[1]);
			bathroomSprites.Add(bathroomSheet[0]);
			bathroomSprites.Add(plasticCactus);
			bathroomSprites.Add(plasticFlowerTree);
			bathroomSprites.Add(plasticPlant);
			bathroomSprites.Add(plasticShrub);
			bathroomSprites.Add(StandardWallLightSheet);
			bathroomSprites.Add(TopOnlyWallLight);
			bathroomSprites.Add(TopAndBottomWallLight);

			//Object Types
			bathroomObjectTypes.Add(Globals.ObjectList.ObjectTypes.SHOWER_UP);
			bathroomObjectTypes.Add(Globals.ObjectList.ObjectTypes.BATHROOM_STALL_UP);
			bathroomObjectTypes.Add(Globals.ObjectList.ObjectTypes.PLASTIC_CACTUS);
			bathroomObjectTypes.Add(Globals.ObjectList.ObjectTypes.PLASTIC_FLOWER_TREE);
			bathroomObjectTypes.Add(Globals.ObjectList.ObjectTypes.PLASTIC_PLANT);
			bathroomObjectTypes.Add(Globals.ObjectList.ObjectTypes.PLASTIC_SHRUB);
			bathroomObjectTypes.Add(Globals.ObjectList.ObjectTypes.STANDARD_WALL_LIGHT);
			bathroomObjectTypes.Add(Globals.ObjectList.ObjectTypes.TOP_ONLY_WALL_LIGHT);
			bathroomObjectTypes.Add(Globals.ObjectList.ObjectTypes.TOP_AND_BOTTOM_WALL_LIGHT);

			//Associations based on room and the attached scripts.
			List<GameObject> thisRoomObjects = new List<GameObject>();

			GameObject aGameObject = Resources.Load (GetGameObjectString(Globals.ObjectList.ObjectTypes.SHOWER_UP)) as GameObject;
			thisRoomObjects.Add (aGameObject);
			gameObjectType.Add (aGameObject, Globals.ObjectList.ObjectTypes.SHOWER_UP);

			GameObject aGameObject2 = Resources.Load (GetGameObjectString(Globals.ObjectList.ObjectTypes.BATHROOM_STALL_UP)) as GameObject;
			thisRoomObjects.Add (aGameObject2);
			gameObjectType.Add (aGameObject2, Globals.ObjectList.ObjectTypes.BATHROOM_STALL_UP);

			//Setup standard game objects for plants, etc... need added before downs are added below.
			thisRoomObjects.Add (PlasticCactusGameObject);
			thisRoomObjects.Add (PlasticFlowerTreeGameObject);
			thisRoomObjects.Add (PlasticPlantGameObject);
			thisRoomObjects.Add (PlasticShrubGameObject);
			thisRoomObjects.Add (StandardBackWallLight);
			thisRoomObjects.Add (TopBackWallLight);
			thisRoomObjects.Add (TopBottomWallLight);

			//Add Downs:
			GameObject aGameObject3 = Resources.Load (GetGameObjectString(Globals.ObjectList.ObjectTypes.SHOWER_DOWN)) as GameObject;
			thisRoomObjects.Add (aGameObject3);
			gameObjectType.Add (aGameObject3, Globals.ObjectList.ObjectTypes.SHOWER_DOWN);

			GameObject aGameObject4 = Resources.Load (GetGameObjectString(Globals.ObjectList.ObjectTypes.BATHROOM_STALL_DOWN)) as GameObject;
			thisRoomObjects.Add (aGameObject4);
			gameObjectType.Add (aGameObject4, Globals.ObjectList.ObjectTypes.BATHROOM_STALL_DOWN);

			roomObjects.Add(Globals.WalkMap.walkPositions.BATHROOM, thisRoomObjects);
		}

		//--------------------------------Briefing Room-------------------------------//
		private static void briefingInitialize()
		{
			//Prefabs are seperated by xPos and yPos location.
			//Add Object
			briefingRoomSprites.Add (objectSheet1[11]);
			briefingRoomSprites.Add (objectSheet1[12]);
			briefingRoomSprites.Add (wallSheet[0]);
			briefingRoomSprites.Add (plasticCactus);
			briefingRoomSprites.Add (plasticFlowerTree);
			briefingRoomSprites.Add (plasticPlant);
			briefingRoomSprites.Add (plasticShrub);
			briefingRoomSprites.Add (StandardWallLightSheet);
			briefingRoomSprites.Add (TopOnlyWallLight);
			briefingRoomSprites.Add (TopAndBottomWallLight);

			//Add Object Types
			briefingObjectTypes.Add(Globals.ObjectList.ObjectTypes.PODIUM);
			briefingObjectTypes.Add(Globals.ObjectList.ObjectTypes.BRIEFING_ROOM_CHAIR);
			briefingObjectTypes.Add(Globals.ObjectList.ObjectTypes.BRIEFING_ROOM_SCREEN_WALL);
			briefingObjectTypes.Add(Globals.ObjectList.ObjectTypes.PLASTIC_CACTUS);
			briefingObjectTypes.Add(Globals.ObjectList.ObjectTypes.PLASTIC_FLOWER_TREE);
			briefingObjectTypes.Add(Globals.ObjectList.ObjectTypes.PLASTIC_PLANT);
			briefingObjectTypes.Add(Globals.ObjectList.ObjectTypes.PLASTIC_SHRUB);
			briefingObjectTypes.Add(Globals.ObjectList.ObjectTypes.STANDARD_WALL_LIGHT);
			briefingObjectTypes.Add(Globals.ObjectList.ObjectTypes.TOP_ONLY_WALL_LIGHT);
			briefingObjectTypes.Add(Globals.ObjectList.ObjectTypes.TOP_AND_BOTTOM_WALL_LIGHT);

			//Associations based on room and the attached scripts.
			List<GameObject> thisRoomObjects = new List<GameObject>();

			GameObject aGameObject = Resources.Load (GetGameObjectString(Globals.ObjectList.ObjectTypes.PODIUM)) as GameObject;
			thisRoomObjects.Add (aGameObject);
			gameObjectType.Add (aGameObject, Globals.ObjectList.ObjectTypes.PODIUM);

			GameObject aGameObject2 = Resources.Load (GetGameObjectString(Globals.ObjectList.ObjectTypes.BRIEFING_ROOM_CHAIR)) as GameObject;
			thisRoomObjects.Add (aGameObject2);
			gameObjectType.Add (aGameObject2, Globals.ObjectList.ObjectTypes.BRIEFING_ROOM_CHAIR);

			GameObject aGameObject3 = Resources.Load (GetGameObjectString(Globals.ObjectList.ObjectTypes.BRIEFING_ROOM_SCREEN_WALL)) as GameObject;
			thisRoomObjects.Add (aGameObject3);
			gameObjectType.Add (aGameObject3, Globals.ObjectList.ObjectTypes.BRIEFING_ROOM_SCREEN_WALL);

			//Add in plastic plants in each room.
			thisRoomObjects.Add (PlasticCactusGameObject);
			thisRoomObjects.Add (PlasticFlowerTreeGameObject);
			thisRoomObjects.Add (PlasticPlantGameObject);
			thisRoomObjects.Add (PlasticShrubGameObject);
			thisRoomObjects.Add (StandardBackWallLight);
			thisRoomObjects.Add (TopBackWallLight);
			thisRoomObjects.Add (TopBottomWallLight);

			roomObjects.Add(Globals.WalkMap.walkPositions.BRIEFING_ROOM, thisRoomObjects);
		}

		//--------------------------------Medial Bay-------------------------------//
		private static void medicalInitialize()
		{

			//Add each of the objects in the sprite sheet, that the user can select from.
			medicalSprites.Add (objectSheet1[13]);
			medicalSprites.Add (objectSheet1[14]);
			medicalSprites.Add (objectSheet1[30]);
			medicalSprites.Add (plasticCactus);
			medicalSprites.Add (plasticFlowerTree);
			medicalSprites.Add (plasticPlant);
			medicalSprites.Add (plasticShrub);
			medicalSprites.Add(StandardWallLightSheet);
			medicalSprites.Add(TopOnlyWallLight);
			medicalSprites.Add(TopAndBottomWallLight);

			//Object Types
			medicalObjectTypes.Add(Globals.ObjectList.ObjectTypes.MEDICAL_DESK);
			medicalObjectTypes.Add(Globals.ObjectList.ObjectTypes.MEDICAL_CABINET);
			medicalObjectTypes.Add(Globals.ObjectList.ObjectTypes.MEDICAL_BED);
			medicalObjectTypes.Add(Globals.ObjectList.ObjectTypes.PLASTIC_CACTUS);
			medicalObjectTypes.Add(Globals.ObjectList.ObjectTypes.PLASTIC_FLOWER_TREE);
			medicalObjectTypes.Add(Globals.ObjectList.ObjectTypes.PLASTIC_PLANT);
			medicalObjectTypes.Add(Globals.ObjectList.ObjectTypes.PLASTIC_SHRUB);
			medicalObjectTypes.Add(Globals.ObjectList.ObjectTypes.STANDARD_WALL_LIGHT);
			medicalObjectTypes.Add(Globals.ObjectList.ObjectTypes.TOP_ONLY_WALL_LIGHT);
			medicalObjectTypes.Add(Globals.ObjectList.ObjectTypes.TOP_AND_BOTTOM_WALL_LIGHT);

			//Associations based on room and the attached scripts... stored via the sprite sheet index.
			//xPos and yPos information is then derived from $floor, xPos, yPos stored in the editors, $locationInShip List for saving when they commit the changes.
			List<GameObject> thisRoomObjects = new List<GameObject>();

			GameObject aGameObject = Resources.Load (GetGameObjectString(Globals.ObjectList.ObjectTypes.MEDICAL_DESK)) as GameObject;
			thisRoomObjects.Add (aGameObject);
			gameObjectType.Add (aGameObject, Globals.ObjectList.ObjectTypes.MEDICAL_DESK);

			GameObject aGameObject2 = Resources.Load (GetGameObjectString(Globals.ObjectList.ObjectTypes.MEDICAL_CABINET)) as GameObject;
			thisRoomObjects.Add (aGameObject2);
			gameObjectType.Add (aGameObject2, Globals.ObjectList.ObjectTypes.MEDICAL_CABINET);

			GameObject aGameObject3 = Resources.Load (GetGameObjectString(Globals.ObjectList.ObjectTypes.MEDICAL_BED)) as GameObject;
			thisRoomObjects.Add (aGameObject3);
			gameObjectType.Add (aGameObject3, Globals.ObjectList.ObjectTypes.MEDICAL_BED);

			//Setup standard game objects for plants, etc.
			thisRoomObjects.Add (PlasticCactusGameObject);
			thisRoomObjects.Add (PlasticFlowerTreeGameObject);
			thisRoomObjects.Add (PlasticPlantGameObject);
			thisRoomObjects.Add (PlasticShrubGameObject);
			thisRoomObjects.Add (StandardBackWallLight);
			thisRoomObjects.Add (TopBackWallLight);
			thisRoomObjects.Add (TopBottomWallLight);

			roomObjects.Add(Globals.WalkMap.walkPositions.MEDICAL, thisRoomObjects);
		}

		//--------------------------------Engine Room-------------------------------//
		private static void enginesInitialize()
		{
			//Add each of the objects in the sprite sheet, that the user can select from.
			//Add Object
			engineSprites.Add (generatorSheet);			// Left item
			engineSprites.Add (objectSheet2[14]);	//Right item
			engineSprites.Add (objectSheet2[10]);			// Left item
			engineSprites.Add (shieldStorageSprite);	//Right item
			engineSprites.Add (weaponStorageSprite);	//Right item
			engineSprites.Add (plasticCactus);
			engineSprites.Add (plasticFlowerTree);
			engineSprites.Add (plasticPlant);
			engineSprites.Add (plasticShrub);
			engineSprites.Add(StandardWallLightSheet);
			engineSprites.Add(TopOnlyWallLight);
			engineSprites.Add(TopAndBottomWallLight);

			//Object Types
			engineObjectTypes.Add(Globals.ObjectList.ObjectTypes.GENERATOR_SMALL);
			engineObjectTypes.Add(Globals.ObjectList.ObjectTypes.FUEL_TANK);
			engineObjectTypes.Add(Globals.ObjectList.ObjectTypes.FTL_DRIVE);
			engineObjectTypes.Add(Globals.ObjectList.ObjectTypes.SHIELD_STORAGE);
			engineObjectTypes.Add(Globals.ObjectList.ObjectTypes.WEAPON_STORAGE);
			engineObjectTypes.Add(Globals.ObjectList.ObjectTypes.PLASTIC_CACTUS);
			engineObjectTypes.Add(Globals.ObjectList.ObjectTypes.PLASTIC_FLOWER_TREE);
			engineObjectTypes.Add(Globals.ObjectList.ObjectTypes.PLASTIC_PLANT);
			engineObjectTypes.Add(Globals.ObjectList.ObjectTypes.PLASTIC_SHRUB);
			engineObjectTypes.Add(Globals.ObjectList.ObjectTypes.STANDARD_WALL_LIGHT);
			engineObjectTypes.Add(Globals.ObjectList.ObjectTypes.TOP_ONLY_WALL_LIGHT);
			engineObjectTypes.Add(Globals.ObjectList.ObjectTypes.TOP_AND_BOTTOM_WALL_LIGHT);

			//Associations based on room and the attached scripts.
			List<GameObject> thisRoomObjects = new List<GameObject>();

			GameObject aGameObject = Resources.Load (GetGameObjectString(Globals.ObjectList.ObjectTypes.GENERATOR_SMALL)) as GameObject;
			thisRoomObjects.Add (aGameObject);
			gameObjectType.Add (aGameObject, Globals.ObjectList.ObjectTypes.GENERATOR_SMALL);

			GameObject aGameObject2 = Resources.Load (GetGameObjectString(Globals.ObjectList.ObjectTypes.FUEL_TANK)) as GameObject;
			thisRoomObjects.Add (aGameObject2);
			gameObjectType.Add (aGameObject2, Globals.ObjectList.ObjectTypes.FUEL_TANK);

			GameObject aGameObject3 = Resources.Load (GetGameObjectString(Globals.ObjectList.ObjectTypes.FTL_DRIVE)) as GameObject;
			thisRoomObjects.Add (aGameObject3);
			gameObjectType.Add (aGameObject3, Globals.ObjectList.ObjectTypes.FTL_DRIVE);

			GameObject aGameObject4 = Resources.Load (GetGameObjectString(Globals.ObjectList.ObjectTypes.SHIELD_STORAGE)) as GameObject;
			thisRoomObjects.Add (aGameObject4);
			gameObjectType.Add (aGameObject4, Globals.ObjectList.ObjectTypes.SHIELD_STORAGE);

			GameObject aGameObject5 = Resources.Load (GetGameObjectString(Globals.ObjectList.ObjectTypes.WEAPON_STORAGE)) as GameObject;
			thisRoomObjects.Add (aGameObject5);
			gameObjectType.Add (aGameObject5, Globals.ObjectList.ObjectTypes.WEAPON_STORAGE);

			//Add pre-built in room objects, plants, lights, etc.
			thisRoomObjects.Add (PlasticCactusGameObject);
			thisRoomObjects.Add (PlasticFlowerTreeGameObject);
			thisRoomObjects.Add (PlasticPlantGameObject);
			thisRoomObjects.Add (PlasticShrubGameObject);
			thisRoomObjects.Add (StandardBackWallLight);
			thisRoomObjects.Add (TopBackWallLight);
			thisRoomObjects.Add (TopBottomWallLight);

			roomObjects.Add(Globals.WalkMap.walkPositions.ENGINES, thisRoomObjects);
		}

		/// <summary>
		/// Returns the path to resources needed to create new GameObjects for ship objects, ie GalaxyMap shipObjects 
		/// must be made from GalaxyMap.prefab stored in Resources.
		/// </summary>
		public static string GetGameObjectString(Globals.ObjectList.ObjectTypes objectType)
		{
			// Types without a case fall through to string.Empty. Among the types handled in
			// getObjectClass, these are SHOWER_SIDE, VR_TRAINING and
			// NEON_TOP_AND_BOTTOM_WALL_LIGHT.
			string gameObjectString = string.Empty; //Initialize.
			switch (objectType)
			{
				case Globals.ObjectList.ObjectTypes.AUTO_PILOT_MONITOR:
					return "battleShip/objects/auto_pilot";
				case Globals.ObjectList.ObjectTypes.BAR_TABLE:
					return "battleShip/objects/bar_table";
				case Globals.ObjectList.ObjectTypes.BAR_TV:
					return "battleShip/objects/BarTV";
				case Globals.ObjectList.ObjectTypes.BATHROOM_STALL_DOWN:
					return "battleShip/objects/bathroom_stall_down";
				case Globals.ObjectList.ObjectTypes.BATHROOM_STALL_UP:
					return "battleShip/objects/bathroom_stall_up";
				case Globals.ObjectList.ObjectTypes.BRIEFING_ROOM_CHAIR:
					return "battleShip/objects/briefing_room_chair";
				case Globals.ObjectList.ObjectTypes.BRIEFING_ROOM_SCREEN_WALL:
					return "battleShip/objects/briefing_room_screen";
				case Globals.ObjectList.ObjectTypes.CAFE_TABLE:
					return "battleShip/objects/cafe_table";
				case Globals.ObjectList.ObjectTypes.CAPTAIN_BED:
					return "battleShip/objects/captain_bed";
				case Globals.ObjectList.ObjectTypes.CAPTAIN_CONSOLE:
					return "battleShip/objects/captain_console";
				case Globals.ObjectList.ObjectTypes.CAPTAIN_DESK:
					return "battleship/objects/captain_desk";
				case Globals.ObjectList.ObjectTypes.CAPTAIN_MUSIC_DESK:
					return "battleship/objects/captain_music_desk";
				case Globals.ObjectList.ObjectTypes.COMMANDER_CHAIR:
					return "battleShip/objects/commander_Chair";
				case Globals.ObjectList.ObjectTypes.COMMAND_CONSOLE_DOWN:
					return "battleShip/objects/command_console_down";
				case Globals.ObjectList.ObjectTypes.COMMAND_CONSOLE_UP:
					return "battleShip/objects/command_console_up";
				case Globals.ObjectList.ObjectTypes.CREW_BED:
					return "battleShip/objects/crew_bed";
				case Globals.ObjectList.ObjectTypes.CREW_BED_DOUBLE:
					return "battleShip/objects/crew_bed_double";
				case Globals.ObjectList.ObjectTypes.CREW_POSTER_FEMALE_BATHING_SUIT:
					return "battleShip/objects/PosterBathing";
				case Globals.ObjectList.ObjectTypes.CREW_POSTER_RECRUITMENT:
					return "battleShip/objects/PosterRecruit";
				case Globals.ObjectList.ObjectTypes.CREW_POSTER_WORKOUT:
					return "battleShip/objects/PosterWorkout";
				case Globals.ObjectList.ObjectTypes.ELECTRIC_CELL_WALL:
					return "battleShip/objects/electric_cell";
				case Globals.ObjectList.ObjectTypes.FLIGHT_STICK:
					return "battleShip/objects/flight_Console";
				case Globals.ObjectList.ObjectTypes.FOOD_REPLICATOR:
					return "battleShip/objects/food_replicator";
				case Globals.ObjectList.ObjectTypes.FTL_DRIVE:
					return "battleShip/objects/ftl_drive";
				case Globals.ObjectList.ObjectTypes.FUEL_TANK:
					return "battleShip/objects/fuel_tank";
				case Globals.ObjectList.ObjectTypes.FULL_BAR:
					return "battleShip/objects/full_bar";
				case Globals.ObjectList.ObjectTypes.GALAXY_MAP:
					return "battleShip/objects/galaxy_map";
				case Globals.ObjectList.ObjectTypes.GAME_BOARD:
					return "battleShip/objects/game_board";
				case Globals.ObjectList.ObjectTypes.GENERATOR_SMALL:
					return "battleShip/objects/generator_small";
				case Globals.ObjectList.ObjectTypes.JUKEBOX:
					return "battleShip/objects/jukebox";
				case Globals.ObjectList.ObjectTypes.KILL_CHART:
					return "battleShip/objects/kill_chart";
				case Globals.ObjectList.ObjectTypes.LOCKERS:
					return "battleShip/objects/lockers_obj";
				case Globals.ObjectList.ObjectTypes.MEDICAL_BED:
					return "battleShip/objects/medical_bed";
				case Globals.ObjectList.ObjectTypes.MEDICAL_CABINET:
					return "battleShip/objects/medical_cabinet";
				case Globals.ObjectList.ObjectTypes.MEDICAL_DESK:
					return "battleShip/objects/medical_desk";
				case Globals.ObjectList.ObjectTypes.PLASTIC_CACTUS:
					return "battleShip/objects/plastic_cactus";
				case Globals.ObjectList.ObjectTypes.PLASTIC_FLOWER_TREE:
					return "battleShip/objects/plastic_flowerTree";
				case Globals.ObjectList.ObjectTypes.PLASTIC_PLANT:
					return "battleShip/objects/plastic_plant";
				case Globals.ObjectList.ObjectTypes.PLASTIC_SHRUB:
					return "battleShip/objects/plastic_shrub";
				case Globals.ObjectList.ObjectTypes.PODIUM:
					return "battleShip/objects/podium";
				case Globals.ObjectList.ObjectTypes.SHIELD_STORAGE:
					return "battleShip/objects/ShieldStorage";
				case Globals.ObjectList.ObjectTypes.SHOWER_DOWN:
					return "battleShip/objects/shower_down";
				case Globals.ObjectList.ObjectTypes.SHOWER_UP:
					return "battleShip/objects/shower_up";
				case Globals.ObjectList.ObjectTypes.STANDARD_WALL_LIGHT:
					return "battleShip/objects/WallLight";
				case Globals.ObjectList.ObjectTypes.TARGETING_MONITOR:
					return "battleShip/objects/targeting_monitor";
				case Globals.ObjectList.ObjectTypes.SCANNING_MONITOR:
					return "battleShip/objects/scanning_monitor";
				case Globals.ObjectList.ObjectTypes.TOP_AND_BOTTOM_WALL_LIGHT:
					return "battleShip/objects/StandardBottomTopWallLight";
				case Globals.ObjectList.ObjectTypes.TOP_ONLY_WALL_LIGHT:
					return "battleShip/objects/TopOnlyWallLight";
				case Globals.ObjectList.ObjectTypes.TRASH_CAN:
					return "battleShip/objects/cafe_trash_can";
				case Globals.ObjectList.ObjectTypes.VENDING_MACHINE:
					return "battleShip/objects/vending_machine";
				case Globals.ObjectList.ObjectTypes.WEAPON_COMMAND_CONSOLE_DOWN:
					return "battleShip/objects/weapon_console_down";
				case Globals.ObjectList.ObjectTypes.WEAPON_COMMAND_CONSOLE_UP:
					return "battleShip/objects/weapon_console_up";
				case Globals.ObjectList.ObjectTypes.WEAPON_STORAGE:
					return "battleShip/objects/WeaponStorage";
			}
			return gameObjectString;
		}

		public static void FindShipMoveObject()
		{
		}

		//To save ship objects we create six dictionaries that we call as needed each time, keyed by an incremental i.
		public static void SaveShipObjects(string fileName)
		{
			// i advances only when an object is saved, so keys run 0..n-1 with no gaps. The same
			// key names the same object in all six dictionaries, and loading relies on that.
			int i = 0;
			Dictionary<int, string> shipObjects = new Dictionary<int, string>();
			Dictionary<int, string> shipObjParents = new Dictionary<int, string>();
			Dictionary<int, int> shipObjectTypes = new Dictionary<int, int>();
			Dictionary<int, string> shipObjectsUsers = new Dictionary<int, string>();
			Dictionary<int, ship_object> shipObjectsDetails = new Dictionary<int, ship_object>();
			Dictionary<int, int> shipWeaponAndShieldStorage = new Dictionary<int, int>();

			foreach (room aRoom in RoomsControls.rooms.currentRooms)
			{
				foreach (ship_object anObject in aRoom.currentRoomObjects)
				{
					// Objects without a room or GameObject are left out of every dictionary and
					// use up no key.
					if (anObject != null && anObject.getRoom() != null && anObject.getGameObject() != null)
					{
						// The location string is floor_locX_locY. For example, floor 2, x 5, y 1
						// gives "2_5_1", and LoadShipObjects splits it on '_' in that order.
						shipObjects.Add(i, string.Format("{0}_{1}_{2}", anObject.getRoom().floor, anObject.getLocX(), anObject.getLocY())); //grab the floor, xPos, and yPos as a string.
						// Only the parent's name is stored, and loading looks it up with
						// GameObject.Find. The parent must exist in the loaded scene under that
						// name, and the object must have a parent here or this line throws.
						shipObjParents.Add(i, anObject.getGameObject().transform.parent.name.ToString());
						// The enum is stored as its int value, so reordering or inserting
						// ObjectTypes members changes what existing save files load as.
						shipObjectTypes.Add(i, (int)anObject.objectType);	//Add enum type as an index, we can pick this back up when loading into the appropriate gameObject.
						//Now save Any User info/progress
						string userInfo = string.Empty;         //shipObject.currentUsers; Convert to a string so we can save Below.
						//So userInfo Looks like {id = 0, progress = 0}
						foreach (KeyValuePair<int,int> kvp in anObject.currentUsers) //Use a comma to Seperate and than break into parts with _ and save as last param in line below. 
						{
							if (string.IsNullOrEmpty(userInfo))
							{
								// Pairs are id_progress joined by commas. For example, users {3:
								// 40, 7: 100} give "3_40,7_100", and an object with no users
								// stores an empty string.
								userInfo = kvp.Key + "_" + kvp.Value;
							}
							else
							{
								userInfo = userInfo + "," + kvp.Key + "_" + kvp.Value;
							}
						}
						shipObjectsUsers.Add(i, userInfo);
						//save ship_object details, ie. durability, hp, item level, broken, inUse, repair requested
						shipObjectsDetails.Add(i, anObject);
						//Save weapon and shield storage amount.
						if (anObject is weapon_storage)		//Hacky dictionary of int values
						{
							// Only storage objects get an entry here, under the same key i as
							// their other data. Any fraction in currentStorage is lost in the
							// conversion to int.
							var aStorage = anObject as weapon_storage;
							shipWeaponAndShieldStorage.Add(i, Convert.ToInt32(aStorage.currentStorage));
						}
						if (anObject is shield_storage)		//Hacky dictionary of int values
						{
							var aStorage = anObject as shield_storage;
							shipWeaponAndShieldStorage.Add(i, Convert.ToInt32(aStorage.currentStorage));
						}
						i += 1; //iterate i.
					}
				}
			}
			//Save to dictionaries.
			ES2.Save<int, string>(shipObjects, fileName + "?tag=ShipObjectsLocations");
			// Each tag must match the tag the load methods read back.
			ES2.Save<int, string>(shipObjParents, fileName + "?tag=ShipObjectsParentLocations");
			ES2.Save<int, int>(shipObjectTypes, fileName + "?tag=ShipObjectsTypes");
			ES2.Save<int, string>(shipObjectsUsers, fileName + "?tag=ShipObjectsUsers");
			ES2.Save<int, ship_object>(shipObjectsDetails, fileName + "?tag=ShipObjectsDetails");
			ES2.Save<int, int>(shipWeaponAndShieldStorage, fileName + "?tag=StorageAmounts");
		}

		//Load the saved dictionaries and iterate over them using the unique int key, then load into the ship in the appropriate location.
		public static void LoadShipObjects(string fileName)
		{
			Dictionary<int, string> shipObjects = ES2.LoadDictionary<int, string>(fileName + "?tag=ShipObjectsLocations");
			Dictionary<int, string> shipObjParents = ES2.LoadDictionary<int, string>(fileName + "?tag=ShipObjectsParentLocations");
			Dictionary<int, int> shipObjectTypes = ES2.LoadDictionary<int, int>(fileName + "?tag=ShipObjectsTypes");
			Dictionary<int, string> shipObjectsUsers = ES2.LoadDictionary<int, string>(fileName + "?tag=ShipObjectsUsers");
			Dictionary<int, ship_object> shipObjectsDetails = ES2.LoadDictionary<int, ship_object>(fileName + "?tag=ShipObjectsDetails");
			Dictionary<int, int> shipStorageAmounts = new Dictionary<int, int>();
			// StorageAmounts is the only tag checked first, so files without it load with no
			// storage amounts. The other five tags are loaded without a check and must be in the
			// file.
			if (ES2.Exists(fileName + "?tag=StorageAmounts"))
			{
				//Try catch not working with the ES2 asset store tools so we used the if statement above.
				shipStorageAmounts = ES2.LoadDictionary<int, int>(fileName + "?tag=StorageAmounts");	//stored only for storage GameObjects of type == ObjectList.ObjectTypes.SHIELD_STORAGE or WEAPON_STORAGE
			}

			// x, y and z are floor, locX and locY from the saved "floor_x_y" string. A part that
			// is not an integer makes Convert.ToInt32 throw FormatException.
			foreach (var anObject in shipObjects) //iterate through.. key = index of each dictionary, value = the floor/x/ypos string.
			{
				//Add the shipObject to it's corresponding room if one exits. where key = index and value = string of floor_xPos_yPos that we created so the dictionaries could be saved.
				int x = Convert.ToInt32(anObject.Value.Split('_')[0]);
				int y = Convert.ToInt32(anObject.Value.Split('_')[1]);
				int z = Convert.ToInt32(anObject.Value.Split('_')[2]);
				shipSelection.battleships.AddRoomObject(x, y, z, GameObject.Find(shipObjParents[anObject.Key]), (ObjectList.ObjectTypes)shipObjectTypes[anObject.Key]);//adding row and slot here.
				
				//Set any user info for this ship object.
				//Look in the room
				foreach (room aRoom in RoomsControls.rooms.currentRooms)
				{
					//Look for the shipObject who's location matches.
					foreach (ship_object roomObject in aRoom.currentRoomObjects)
					{
						// Matching is by floor and position after AddRoomObject. Every object at
						// that spot in any room receives the saved details, users and storage.
						if (aRoom.floor == x && roomObject.getLocX() == y && roomObject.getLocY() == z)
						{
							//Found the object, so load ship_objects details (durability, HP,inUse, itemLevel, broken, inUse)
							roomObject.durability = shipObjectsDetails[anObject.Key].durability;
							roomObject.itemLevel = shipObjectsDetails[anObject.Key].itemLevel;
							roomObject.inUse = shipObjectsDetails[anObject.Key].inUse;
							roomObject.broken = shipObjectsDetails[anObject.Key].broken;
							roomObject.repairRequested = shipObjectsDetails[anObject.Key].repairRequested;
							//First iterate through the comma list, these will be divided into Ids and progress.
							string[] test = shipObjectsUsers[anObject.Key].Split(',');
							// Entries without '_' are skipped, which also covers an object saved
							// with no users.
							foreach (string tested in test)
							{
								//Iterate through the _ and we have seperate ids and progress
								string[] tested2 = tested.Split('_');
								if (tested2.Length > 1) 
								{
									int id = Convert.ToInt32(tested2[0]);
									int progress = Convert.ToInt32(tested2[1]);
									// Saved progress overwrites the value for an id the object
									// already has; new ids are added.
									if (roomObject.currentUsers.ContainsKey(id))		//Update if key exists...
									{
										roomObject.currentUsers[id] = progress;
									}
									else	//Create new dictionary entry for unique users...
									{
										roomObject.currentUsers.Add(id, progress);
									}
								}
							}
							// Scans every storage entry for this object's key. Objects saved
							// without a storage entry keep their currentStorage.
							foreach (var storage in shipStorageAmounts) //add storage amounts. To make it easier we create a dictionary with an int value and the 
							{
								if (storage.Key == anObject.Key)
								{
									roomObject.currentStorage = storage.Value;
								}
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Load previous ship objects back into their rooms from before the player warped leaving the previous battle.
		/// </summary>
		/// <param name="fileName">File name.</param>
		public static void LoadPreviousShipObjects(string fileName)
		{
			Dictionary<int, string> shipObjects = ES2.LoadDictionary<int, string>(fileName + "?tag=ShipObjectsLocations");
			Dictionary<int, string> shipObjParents = ES2.LoadDictionary<int, string>(fileName + "?tag=ShipObjectsParentLocations");
			Dictionary<int, int> shipObjectTypes = ES2.LoadDictionary<int, int>(fileName + "?tag=ShipObjectsTypes");
			Dictionary<int, string> shipObjectsUsers = ES2.LoadDictionary<int, string>(fileName + "?tag=ShipObjectsUsers");
			Dictionary<int, ship_object> shipObjectsDetails = ES2.LoadDictionary<int, ship_object>(fileName + "?tag=ShipObjectsDetails");

			foreach (var anObject in shipObjects) //iterate through.. key = index of each dictionary, value = the floor/x/ypos string.
			{
				//Add the shipObject to it's corresponding room if one exits. where key = index and value = string of floor_xPos_yPos that we created so the dictionaries could be saved.
				int x = Convert.ToInt32(anObject.Value.Split('_')[0]);
				int y = Convert.ToInt32(anObject.Value.Split('_')[1]);
				int z = Convert.ToInt32(anObject.Value.Split('_')[2]);
				// Only placement is restored here: type, location and parent. The saved details,
				// users and storage are not applied to the recreated objects.
				shipSelection.battleships.AddRoomObject(x, y, z, GameObject.Find(shipObjParents[anObject.Key]), (ObjectList.ObjectTypes)shipObjectTypes[anObject.Key]);//adding row and slot here.

			}
		}
	}//class 
}//namespace
