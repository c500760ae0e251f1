/*
 * Drives the ship editor: choosing the hull, dragging out a run of floor tiles for a new room,
 * turning that run into a room with walls, monitors and an entrance, and selecting and tearing
 * down an existing room. Sprite sets are loaded lazily into static fields, and most lookups pick
 * their set from battleships.getSelectedRoom() with room ids 0 to 9. A drag starts with
 * originalWall and grows or shrinks through newWall, which retints the run green or red through
 * colorSprites. It ends with checkForValidRoom, which either builds the room or blanks the run;
 * spriteWallList carries the run between these calls. Removal is a pair of calls: selectRoomTiles
 * gathers a room's tiles into selectedRoom, and removeRoom then undoes them. Tiles are found by
 * name, with empty tiles named empty_floor_column and built ones roomId_floor_column, so renaming
 * a tile changes its state.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using shipObjects;
using Tutorials;
using RoomsControls;
using System.Linq;
using UnityEngine.UI;
using PathFinding;
using Research;
using Player;
using Globals;

namespace shipSelection {

	/// <summary>
	/// All state is static and shared, so the whole game has one drag run and one pending removal
	/// at a time.
	/// </summary>
	public static class ship_Selection {
		/// <summary>
		/// Marker sprite for an unbuilt tile. checkEmptySprite compares against it by reference,
		/// and every blanking step writes it back.
		/// </summary>
		private static Sprite 	  emptyDeck;
		/// <summary>
		/// Each array is filled with LoadAll from a sheet, so it holds the sub-sprites of one room
		/// type; placeWall indexes it with ship_objects.selectedWall.
		/// </summary>
		public static Sprite[] 	  commandDeck;
		public static Sprite[] 	  barDeck;
		public static Sprite[] 	  bathroomDeck;
		public static Sprite[] 	  briefingDeck;
		public static Sprite[] 	  brigDeck;
		public static Sprite[] 	  cafeteriaDeck;
		public static Sprite[] 	  captainDeck;
		public static Sprite[] 	  crewDeck;
		public static Sprite[]	  generatorDeck;
		public static Sprite[]	  medDeck;
		/// <summary>
		/// Preview counterparts of the deck sheets, returned through getPreviewWallSprites.
		/// </summary>
		public	static Sprite[] 	commandDeckPreview;
		public static Sprite[]		barDeckPreview;
		public static Sprite[]		bathroomDeckPreview;
		public static Sprite[]		briefingDeckPreview;
		public static Sprite[]		brigDeckPreview;
		public static Sprite[]		cafeteriaDeckPreview;
		public static Sprite[]		captainDeckPreview;
		public static Sprite[]		crewDeckPreview;
		public static Sprite[]		generatorDeckPreview;
		public static Sprite[]		medDeckPreview;
		public static Sprite[]		lightMechArmor;
		public static Sprite[]		mediumMechArmor;
		public static Sprite[]		heavyMechArmor;
		
		private static Texture2D  emptyDeckTexture;
		private static Texture2D[]commandDeckTexture;
		private static Texture2D[]barDeckTexture;
		private static Texture2D[]bathroomDeckTexture;
		private static Texture2D[]briefingDeckTexture;
		private static Texture2D[]brigDeckTexture;
		private static Texture2D[]cafeteriaDeckTexture;
		private static Texture2D[]captainDeckTexture;
		private static Texture2D[]crewDeckTexture;
		private static Texture2D[]generatorDeckTexture;
		private static Texture2D[]medDeckTexture;		

		/// <summary>
		/// Index into baseSprites; changeShipSelection keeps it within 0 to 2.
		/// </summary>
		public static int selectedShip = 0;
		/// <summary>
		/// loadSprites fills this with base_0 to base_3. GetSelectedSprite treats an empty list as
		/// the sign that loading has not happened yet.
		/// </summary>
		private static List<Sprite> baseSprites = new List<Sprite>();
		/// <summary>
		/// checkForValidRoom sets this back to false when it finishes, whether or not a room was
		/// built.
		/// </summary>
		public static bool mouseClicked = false;

		/// <summary>
		/// The current drag run: tiles painted with the room's wall piece and tinted green or red.
		/// newWall, colorSprites, getWallCost and checkForValidRoom all share it, and newWall may
		/// replace it with a new list.
		/// </summary>
		private static List<SpriteRenderer> spriteWallList = new List<SpriteRenderer>();
		/// <summary>
		/// Tile where the current drag began. newWall measures shrink distances from it and parses
		/// its floor and column from its name.
		/// </summary>
		private static SpriteRenderer originalSprite = new SpriteRenderer();
		/// <summary>
		/// Tile most recently added at the far end of the run. When the cursor moves back toward
		/// the origin, this is the first tile dropped.
		/// </summary>
		private static SpriteRenderer lastSprite = new SpriteRenderer();

		/// <summary>
		/// Set by selectRoomTiles and zeroed again by removeRoom.
		/// </summary>
		public static uint totalWallReimbursement = 0;

		private static List<GameObject> selectedRoom = new List<GameObject>(); // When a destroying a room, uses this variable to store the highlighted segments of the current room

        public static bool DefaultShipLayout = false;
        public static bool PreviousShipLayout = false;

		/// <summary>
		/// Loads every sprite set used here from Resources. getWallSprites, getPreviewWallSprites
		/// and GetSelectedSprite call it on first use. placeWall and the wall getters assume it has
		/// already run; otherwise their arrays are null.
		/// </summary>
		public static void loadSprites(){
			for (int i = 0; i < 4; i++) {
				baseSprites.Add (Resources.Load <Sprite> ("base_" + i.ToString()));
			}
			battleships.loadBattleships ();
            emptyDeck = Resources.Load <Sprite> ("battleShip/tiles/empty");
		commandDeck = Resources.LoadAll <Sprite> ("battleShip/tiles/commandDeckSet1");
		barDeck = Resources.LoadAll <Sprite> ("battleShip/tiles/barDeckSet1");
		crewDeck = Resources.LoadAll <Sprite> ("battleShip/tiles/crewDeckSet1");
		bathroomDeck = Resources.LoadAll <Sprite> ("battleShip/tiles/bathroomDeck1");
		briefingDeck = Resources.LoadAll <Sprite> ("battleShip/tiles/briefingDeck1");
		brigDeck = Resources.LoadAll <Sprite> ("battleShip/tiles/brigDeck1");
		cafeteriaDeck = Resources.LoadAll <Sprite> ("battleShip/tiles/cafeteriaDeck1");
		generatorDeck = Resources.LoadAll <Sprite> ("battleShip/tiles/generatorDeck1");
		medDeck = Resources.LoadAll <Sprite> ("battleShip/tiles/medical1");
		captainDeck = Resources.LoadAll <Sprite> ("battleShip/tiles/captainDeck1");
		commandDeckPreview = Resources.LoadAll <Sprite>("battleShip/tiles/BuildSelection/commandWallSelection");
		barDeckPreview = Resources.LoadAll <Sprite>("battleShip/tiles/BuildSelection/barWallSelection");
		crewDeckPreview = Resources.LoadAll <Sprite>("battleShip/tiles/BuildSelection/crewRoomSelection");
		bathroomDeckPreview = Resources.LoadAll <Sprite>("battleShip/tiles/BuildSelection/bathroomWallSelection");
		briefingDeckPreview = Resources.LoadAll <Sprite>("battleShip/tiles/BuildSelection/briefingWallSelection");
		brigDeckPreview = Resources.LoadAll <Sprite>("battleShip/tiles/BuildSelection/brigWallSelection");
		cafeteriaDeckPreview = Resources.LoadAll <Sprite>("battleShip/tiles/BuildSelection/cafeteriaWallSelection");
		generatorDeckPreview = Resources.LoadAll <Sprite>("battleShip/tiles/BuildSelection/generatorWallSelection");
		medDeckPreview = Resources.LoadAll <Sprite>("battleShip/tiles/BuildSelection/medicalRoomSelection");
		captainDeckPreview = Resources.LoadAll <Sprite>("battleShip/tiles/BuildSelection/captainWallSelection");

		emptyDeckTexture = Resources.Load <Texture2D> ("battleShip/tiles/empty");
		commandDeckTexture = Resources.LoadAll <Texture2D> ("battleShip/tiles/commandDeckSet1");
		barDeckTexture = Resources.LoadAll <Texture2D> ("battleShip/tiles/barDeckSet1");
		crewDeckTexture = Resources.LoadAll <Texture2D> ("battleShip/tiles/crewDeckSet1");
		bathroomDeckTexture = Resources.LoadAll <Texture2D> ("battleShip/tiles/bathroomDeck1");
		briefingDeckTexture = Resources.LoadAll <Texture2D> ("battleShip/tiles/briefingDeck1");
		brigDeckTexture = Resources.LoadAll <Texture2D> ("battleShip/tiles/brigDeck1");
		cafeteriaDeckTexture = Resources.LoadAll <Texture2D> ("battleShip/tiles/cafeteriaDeck1");
		generatorDeckTexture = Resources.LoadAll <Texture2D> ("battleShip/tiles/generatorDeck1");
		medDeckTexture = Resources.LoadAll <Texture2D> ("battleShip/tiles/medical1");
		captainDeckTexture = Resources.LoadAll <Texture2D> ("battleShip/tiles/captainDeck1");

		lightMechArmor = Resources.LoadAll<Sprite>("powerArmors/MechLight");
		mediumMechArmor = Resources.LoadAll<Sprite>("powerArmors/MechMedium");
		heavyMechArmor = Resources.LoadAll<Sprite>("powerArmors/MechHeavy");
		}

		/// <summary>
		/// Returns a new list built from the deck sheet of the room chosen in
		/// battleships.getSelectedRoom(). Ids outside 0 to 9 fall back to the command deck. A null
		/// commandDeck is how it detects that loadSprites has not run yet.
		/// </summary>
		public static List<Sprite> getWallSprites (int selectedRoom){
			if (commandDeck == null) loadSprites ();
			if (battleships.getSelectedRoom() == 0) 	return commandDeck.OfType<Sprite>().ToList();
			if (battleships.getSelectedRoom() == 1) 	return crewDeck.OfType<Sprite>().ToList();
			if (battleships.getSelectedRoom() == 2) 	return barDeck.OfType<Sprite>().ToList();
			if (battleships.getSelectedRoom() == 3) 	return bathroomDeck.OfType<Sprite>().ToList();
			if (battleships.getSelectedRoom() == 4) 	return briefingDeck.OfType<Sprite>().ToList();
			if (battleships.getSelectedRoom() == 5) 	return brigDeck.OfType<Sprite>().ToList();
			if (battleships.getSelectedRoom() == 6) 	return cafeteriaDeck.OfType<Sprite>().ToList();
			if (battleships.getSelectedRoom() == 7) 	return captainDeck.OfType<Sprite>().ToList();
			if (battleships.getSelectedRoom() == 8) 	return generatorDeck.OfType<Sprite>().ToList();
			if (battleships.getSelectedRoom() == 9) 	return medDeck.OfType<Sprite>().ToList();

			return commandDeck.OfType<Sprite>().ToList();
		}

		// Gets the Walls for each square
		public static List<Sprite> getPreviewWallSprites (int selectedRoom){
			// Uses the same lazy-load check as getWallSprites, since the same loadSprites call
			// fills the preview arrays.
			if (commandDeck == null) loadSprites ();
			// These are the WALLS for every room
			if (battleships.getSelectedRoom() == 0) 	return commandDeckPreview.OfType<Sprite>().ToList();
			if (battleships.getSelectedRoom() == 1) 	return crewDeckPreview.OfType<Sprite>().ToList();
			if (battleships.getSelectedRoom() == 2) 	return barDeckPreview.OfType<Sprite>().ToList();
			if (battleships.getSelectedRoom() == 3) 	return bathroomDeckPreview.OfType<Sprite>().ToList();
			if (battleships.getSelectedRoom() == 4) 	return briefingDeckPreview.OfType<Sprite>().ToList();
			if (battleships.getSelectedRoom() == 5) 	return brigDeckPreview.OfType<Sprite>().ToList();
			if (battleships.getSelectedRoom() == 6) 	return cafeteriaDeckPreview.OfType<Sprite>().ToList();
			if (battleships.getSelectedRoom() == 7) 	return captainDeckPreview.OfType<Sprite>().ToList();
			if (battleships.getSelectedRoom() == 8) 	return generatorDeckPreview.OfType<Sprite>().ToList();
			if (battleships.getSelectedRoom() == 9) 	return medDeckPreview.OfType<Sprite>().ToList();

			return commandDeckPreview.OfType<Sprite>().ToList();
		}

		/// <summary>
		/// Loads sprites on first use, then returns the base sprite for selectedShip. It returns
		/// null when the list count is below selectedShip.
		/// </summary>
		public static Sprite GetSelectedSprite(){
			if (baseSprites.Count == 0){
				loadSprites();
			}
			if (baseSprites.Count >= selectedShip){
				return baseSprites[selectedShip];
			}else {
				return null;
			}
		}

		/// <summary>
		/// Picks sprite selectedId from the deck sheet of the selected room, defaulting to the
		/// command deck. Nothing is loaded here, so loadSprites must already have run, and an index
		/// past the sheet's length throws.
		/// </summary>
		public static Sprite placeWall (int selectedId){
			if (battleships.getSelectedRoom() == 0) 	return commandDeck[selectedId];
			if (battleships.getSelectedRoom() == 1) 	return crewDeck[selectedId];
			if (battleships.getSelectedRoom() == 2) 	return barDeck[selectedId];
			if (battleships.getSelectedRoom() == 3) 	return bathroomDeck[selectedId];
			if (battleships.getSelectedRoom() == 4) 	return briefingDeck[selectedId];
			if (battleships.getSelectedRoom() == 5) 	return brigDeck[selectedId];
			if (battleships.getSelectedRoom() == 6) 	return cafeteriaDeck[selectedId];
			if (battleships.getSelectedRoom() == 7) 	return captainDeck[selectedId];
			if (battleships.getSelectedRoom() == 8) 	return generatorDeck[selectedId];
			if (battleships.getSelectedRoom() == 9) 	return medDeck[selectedId];

			return commandDeck[selectedId];
		}

		/// <summary>
		/// Steps the hull index through 0, 1 and 2, skipping hulls whose research level is 0.
		/// Forward from 0 always goes to 1. Forward from 1 goes to 2 only if the heavy cruiser is
		/// researched, otherwise it wraps to 0. Forward from 2 wraps to 0. Backward from 0 goes to
		/// 2 if the heavy cruiser is researched, else to 1 if the transport is, else stays at 0.
		/// Example: with only the transport researched, backward from 0 gives 1.
		/// </summary>
		public static void changeShipSelection(bool aForwardMove){
			if (selectedShip == 0) {
				if (aForwardMove) {
					selectedShip++;
				} else {
					if (ResearchSystem.GetResearchShipControlLevel (ResearchShipControls.HeavyBattleCruiser) > 0) {
						selectedShip = 2;
					} else if (ResearchSystem.GetResearchShipControlLevel (ResearchShipControls.MediumTransportShip) > 0) {
						selectedShip = 1;
					}
				}
			} else if (selectedShip == 1) {
				if (aForwardMove) {
					if (ResearchSystem.GetResearchShipControlLevel (ResearchShipControls.HeavyBattleCruiser) > 0) {
						selectedShip = 2;
					} else {
						selectedShip = 0;
					}
				} else {
					selectedShip--;
				}
			} else if (selectedShip == 2) {
				if (aForwardMove) {
					selectedShip = 0;
				} else {
					selectedShip--;
				}
			}

			// The UI image named ship_Base is looked up on every call and shown the new hull.
			// baseSprites must already hold at least selectedShip + 1 entries.
			Image imageShip = GameObject.Find ("ship_Base").GetComponent<Image> ();
			imageShip.sprite = baseSprites [selectedShip];
		}

		/// <summary>
		/// Compares by reference against emptyDeck, so only that exact asset counts as empty.
		/// </summary>
		public static bool checkEmptySprite(Sprite aSprite){
			if (aSprite == emptyDeck){
				return true;
			}
			return false;
		}

		/// <summary>
		/// Decides whether a tile can start a room. A tile with both a child whose name contains
		/// leftwall and one whose name contains rightwall is refused at once. Otherwise only tiles
		/// named empty_floor_column qualify. They qualify only when the tile and a side neighbour
		/// both show emptyDeck, checking column + 1 first and then column - 1. Example: empty_2_5
		/// is accepted if empty_2_6 exists and both are blank, or failing that, if empty_2_4 does.
		/// </summary>
		public static bool isRoomToBuild(GameObject aGameObject){
			bool leftWall = false;
			bool rightWall = false;
			// The loop returns as soon as it has seen both walls, so the order of the children
			// does not matter.
			foreach (Transform child in aGameObject.transform) {
				if (child.gameObject.name.ToLower ().Contains ("leftwall")){
					leftWall = true;
				}else if (child.gameObject.name.ToLower ().Contains ("rightwall")){
					rightWall = true;
				}
				if (rightWall && leftWall) {
					return false;
				}
			}
			if (aGameObject.name.ToLower ().Contains ("empty")) {
				int aPositionX = Convert.ToInt32 (aGameObject.name.Split ('_')[1]);
				int aPositionY = Convert.ToInt32 (aGameObject.name.Split ('_')[2]);
				
				// A neighbour that exists but is no longer named empty belongs to a built room, so
				// it is discarded.
				GameObject upper = battleships.GetGameObjectFromFloorPlan (string.Format ("empty_{0}_{1}", aPositionX, aPositionY + 1));
				if (upper != null && !upper.name.ToLower().Contains("empty")) {
					upper = null;
				}
				GameObject lower = battleships.GetGameObjectFromFloorPlan (string.Format ("empty_{0}_{1}", aPositionX, aPositionY - 1));
				if (lower != null && !lower.name.ToLower().Contains("empty")) {
					lower = null;
				}
				if (upper != null && checkEmptySprite (aGameObject.GetComponent<SpriteRenderer> ().sprite) && checkEmptySprite (upper.GetComponent<SpriteRenderer> ().sprite)) {
					return true;
				}else if (lower != null && checkEmptySprite (aGameObject.GetComponent<SpriteRenderer> ().sprite) && checkEmptySprite (lower.GetComponent<SpriteRenderer> ().sprite)) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Starts a new drag: the tile becomes the origin and the first member of spriteWallList.
		/// The list is not cleared here; checkForValidRoom clears it at the end of each drag.
		/// </summary>
		public static void originalWall (SpriteRenderer aSpriteWall){
			lastSprite = new SpriteRenderer ();
			originalSprite = aSpriteWall;
			spriteWallList.Add (aSpriteWall);
		}

        /// <summary>
        /// Read-only form of the adjacency test at the top of newWall. It is true when some run
        /// tile is less than 0.34 units away horizontally at exactly the same height and the
        /// candidate is still blank. 0.34 is just over the 0.32 tile width used for the colliders,
        /// so only direct neighbours pass. A run tile at the candidate's own position also matches.
        /// </summary>
        public static bool IsAdjacentSpriteWall(SpriteRenderer aSpriteWall)
        {
            foreach (SpriteRenderer sprite in spriteWallList)
            {
                float xDistance = Math.Abs(sprite.transform.position.x - aSpriteWall.transform.position.x);
                if (xDistance < 0.34f)
                {
                    if (sprite.transform.position.y == aSpriteWall.transform.position.y && checkEmptySprite(aSpriteWall.sprite))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Extends or shrinks the drag run as the cursor enters aSpriteWall. A tile not yet in the
        /// run is first tried as a direct neighbour of any run tile. Failing that, a jump along the
        /// origin's floor is filled in as a whole span. A tile already in the run means the cursor
        /// moved back, and tiles beyond it are trimmed. colorSprites then retints the run.
        /// </summary>
        public static void newWall (SpriteRenderer aSpriteWall){
			if (!spriteWallList.Contains (aSpriteWall)){
				bool isListed = false;
				foreach (SpriteRenderer sprite in spriteWallList ){
					float xDistance = Math.Abs (sprite.transform.position.x - aSpriteWall.transform.position.x);
					if (xDistance < 0.34f){
						// Appends the tile and paints it with the chosen wall piece. lastSprite
						// follows it, so a later backward move knows which tile to trim first.
						if (sprite.transform.position.y == aSpriteWall.transform.position.y && checkEmptySprite (aSpriteWall.sprite)){
							spriteWallList.Add (aSpriteWall);
							aSpriteWall.sprite = placeWall (ship_objects.selectedWall);
							lastSprite = aSpriteWall;
							isListed = true;
							break;
						}
					}
				}
				// The tile is not adjacent, so the cursor skipped tiles. Floor and column come
				// from the names of the origin and the candidate. A move onto another floor is
				// ignored and returns before the run is recolored.
				if (!isListed) {
					int aOrignalPositionX = Convert.ToInt32 (originalSprite.name.Split ('_') [1]);
					int aOrignalPositionY = Convert.ToInt32 (originalSprite.name.Split ('_') [2]);
					
					int aNewPositionX = Convert.ToInt32 (aSpriteWall.name.Split ('_') [1]);
					int aNewPositionY = Convert.ToInt32 (aSpriteWall.name.Split ('_') [2]);
					if (aOrignalPositionX != aNewPositionX) {
						return;
					}
					List<SpriteRenderer> spriteRendererList = new List<SpriteRenderer> ();
					// The span runs from the lower column up to, but not including, the higher
					// one. Example: origin column 3 and candidate column 7 collect columns 3, 4, 5
					// and 6; origin 6 and candidate 2 collect columns 2 to 5. Any column without
					// an empty_ tile of that name, such as one in a built room, discards the whole
					// span.
					if (aOrignalPositionY < aNewPositionY) {
						for (int i = aOrignalPositionY; i < aNewPositionY; i++) {
							GameObject square = GameObject.Find ("empty_" + aOrignalPositionX.ToString () + "_" + i.ToString ());
							if (square != null) {
								if (checkEmptySprite (aSpriteWall.sprite)) {
									spriteRendererList.Add (square.GetComponent<SpriteRenderer> ());
								}
							} else {
								spriteRendererList.Clear ();
								break;
							}
						}
					} else if (aOrignalPositionY > aNewPositionY) {
						for (int i = aNewPositionY; i < aOrignalPositionY; i++) {
							GameObject square = GameObject.Find ("empty_" + aOrignalPositionX.ToString () + "_" + i.ToString ());
							if (square != null) {
								if (checkEmptySprite (aSpriteWall.sprite)) {
									spriteRendererList.Add (square.GetComponent<SpriteRenderer> ());
								}
							} else {
								spriteRendererList.Clear ();
								break;
							}
						}
					}
					// A usable span replaces the old run entirely. Old tiles are blanked and
					// untinted, the span is painted, and the new list object becomes
					// spriteWallList.
					if (spriteRendererList.Count > 0) {
						foreach (SpriteRenderer sprite in spriteWallList) {
							sprite.sprite = emptyDeck;
							sprite.color = Color.white;
						}
						spriteWallList.Clear ();
						lastSprite = aSpriteWall;
						foreach (SpriteRenderer spriteNew in spriteRendererList) {
							spriteNew.sprite = placeWall (ship_objects.selectedWall);
						}
						spriteWallList = spriteRendererList;
					}
				}
				colorSprites ();
			} else {
				// Backward move. Unity's bool conversion on both renderers checks that they still
				// exist.
				if (lastSprite && originalSprite) {
					float xDistance = Math.Abs (originalSprite.transform.position.x - aSpriteWall.transform.position.x);
					float xDistanceLast = Math.Abs (originalSprite.transform.position.x - lastSprite.transform.position.x);
					// Shrinks only when the last tile is farther from the origin than the cursor.
					// Example: origin at x 0, run at 0.32, 0.64 and 0.96 with the last tile at
					// 0.96. Entering 0.32 drops 0.96, then the loop below drops 0.64 because it is
					// also farther than 0.32.
					if (xDistanceLast > xDistance) {
						lastSprite.sprite = emptyDeck;
						lastSprite.color = Color.white;
						spriteWallList.Remove (lastSprite);
						// Landing back on the origin keeps the old lastSprite reference and skips
						// the trimming loop, so only the last tile is dropped.
						if (aSpriteWall != originalSprite) {
							lastSprite = aSpriteWall;
						}
						// Removals are gathered first because removing from spriteWallList inside
						// its own foreach would throw an InvalidOperationException.
						List<SpriteRenderer> spriteWallListRemove = new List<SpriteRenderer> ();
						foreach (SpriteRenderer spriteRenderer in spriteWallList) {
							float xDistanceFromOrigin = Math.Abs (originalSprite.transform.position.x - spriteRenderer.transform.position.x);
							if (xDistanceFromOrigin > xDistance && aSpriteWall != originalSprite) {
								spriteRenderer.sprite = emptyDeck;
								spriteRenderer.color = Color.white;
								spriteWallListRemove.Add (spriteRenderer);
							}
						}
						foreach (SpriteRenderer spriteRenderer in spriteWallListRemove) {
							spriteWallList.Remove (spriteRenderer);
						}
						colorSprites ();
					}
				}
			}
		}

		/// <summary>
		/// Applies the same verdict to every run tile. A tile is green when the run is longer than
		/// GetMinimumRoomSize, affordable, and allowed by checkUniqueRoom; otherwise it is red.
		/// checkForValidRoom later finds the run by its green tint, so this color is state and not
		/// only feedback. The comparison is strict, so a command deck needs 12 tiles.
		/// </summary>
		private static void colorSprites (){
			foreach (SpriteRenderer sprite in spriteWallList) {
				if (spriteWallList.Count > GetMinimumRoomSize() && checkEnoughFunds(getWallCost())) {
					if (checkUniqueRoom() == true){
						sprite.color = Color.green;
					}
					else{
						sprite.color = Color.red;
					}
				} else {
					sprite.color = Color.red;
				}
			}
		}
		/// <summary>
		/// Allows repeats only for crew quarters, bar, bathroom and cafeteria. For the other listed
		/// types it asks rooms for the existing room's id and refuses when that id is non-zero.
		/// Walk positions not named in the switch leave roomID at 0 and are allowed.
		/// </summary>
		public static bool checkUniqueRoom(){
			bool canBuild = true;
			int roomID = 0;
			switch(battleships.getWalkMap(battleships.getSelectedRoom()))
            {
                case Globals.WalkMap.walkPositions.CREW_QUARTERS: 
                case Globals.WalkMap.walkPositions.BAR:
                case Globals.WalkMap.walkPositions.BATHROOM: 
                case Globals.WalkMap.walkPositions.CAFETERIA:
                    break; //This would enable the player to add these types of rooms consecutively
                case Globals.WalkMap.walkPositions.COMMAND_DECK: 
					roomID = rooms.getRoomCommandDeckID();
					break;
                case Globals.WalkMap.walkPositions.BRIEFING_ROOM:
					roomID = rooms.getRoomBriefingID();
					break;
				case Globals.WalkMap.walkPositions.BRIG:
					roomID = rooms.getRoomBrigID();
					break;
				case Globals.WalkMap.walkPositions.CAPTAIN_ROOM:
					roomID = rooms.getCaptainsRoomID();
					break;
				case Globals.WalkMap.walkPositions.ENGINES:
					roomID = rooms.getRoomEnginesID();
					break;
				case Globals.WalkMap.walkPositions.MEDICAL:
					roomID = rooms.getRoomMedicalID();
					break;
			}
			if (roomID != 0) { canBuild = false;}
			return canBuild;
		}
		
		/// <summary>
		/// Switches a floor tile between plain and room form. Activating finds children tile_0 to
		/// tile_3, shows tile_0 to tile_2 and renames each to the tile's name plus _i; tile_3 keeps
		/// its active state. Deactivating finds them by that tile-based name and reverses both
		/// steps. Because the lookup uses the tile's current name, a built tile must be switched
		/// off before it is renamed, as removeRoom does. When active the collider is a 0.96 tall
		/// box raised by 0.64; when not, it is a 2.24 tall box at the origin. A missing child
		/// throws.
		/// </summary>
		public static void alterTileSelection(GameObject aWallTile, bool aActiveFlag)
        {
			for (int i = 0; i < 4; i++) {
				if (aActiveFlag) {
					Transform child = aWallTile.transform.Find ("tile_" + i);
					if (i != 3) {
						child.gameObject.SetActive (aActiveFlag);
                    }
                    child.gameObject.name = aWallTile.name + "_" + i;
                    aWallTile.GetComponent<BoxCollider2D>().offset = new Vector2(0, 0.64f);
                    aWallTile.GetComponent<BoxCollider2D>().size = new Vector2(0.32f, 0.96f);
				} else {
					Transform child = aWallTile.transform.Find (aWallTile.name + "_" + i);
					if (i != 3) {
						child.gameObject.SetActive (aActiveFlag);
                    }
                    child.gameObject.name = "tile_" + i;
                    aWallTile.GetComponent<BoxCollider2D>().offset = new Vector2(0, 0.0f);
                    aWallTile.GetComponent<BoxCollider2D>().size = new Vector2(0.32f, 2.24f);
				}
			}
		}

		/// <summary>
		/// Tolerant form of deactivation: children not found under the tile-based name are skipped,
		/// and the collider is reset only if at least one child was found. checkForValidRoom uses
		/// it on the two end tiles it returns to empty.
		/// </summary>
		public static void resetTileSelection (GameObject aWallTile){
			for (int i = 0; i < 4; i++) {
				if (aWallTile.transform.Find (aWallTile.name + "_" + i) == null) {
					continue;
				}
				Transform child = aWallTile.transform.Find (aWallTile.name + "_" + i);
				if (i != 3) {
					child.gameObject.SetActive (false);
				}
				child.gameObject.name = "tile_" + i;
                aWallTile.GetComponent<BoxCollider2D>().offset = new Vector2(0, 0f);
                aWallTile.GetComponent<BoxCollider2D>().size = new Vector2(0.32f, 2.24f);
			}
		}

		/// <summary>
		/// Ends a drag. If the run passes the same tests as colorSprites, the green tiles become a
		/// room. They are renamed roomId_floor_column, both end tiles return to empty, and edge
		/// sprites are placed. The room is then registered, and wall prefabs, monitors, bottom
		/// walls and one entrance are built. Otherwise the run is blanked. Either way
		/// spriteWallList is emptied and mouseClicked is reset. The return value says whether a
		/// room was built.
		/// </summary>
		public static bool checkForValidRoom(){
			bool isValidRoom = false;
			int minWallX = Int32.MaxValue;
			int maxWallX = Int32.MinValue;
			int orderInLayerRef = 0;
			if (spriteWallList.Count > GetMinimumRoomSize() && checkEnoughFunds(getWallCost()) && checkUniqueRoom()) {
				int maximumNumberOfRooms = rooms.currentRooms.Count;
				// Scans floors 1 to 4 and columns below maxSize for green tiles. minWallX and
				// maxWallX record the extreme columns, and orderInLayerRef the floor of the last
				// green tile found.
				for (int i = 1; i <= 4; i++) {
					for (int j = 0; j < Commander.commanderShip.maxSize; j++) {
						GameObject square = GameObject.Find ("empty_" + i.ToString () + "_" + j.ToString ());
						if (square) {
							SpriteRenderer sprite = square.GetComponent<SpriteRenderer> ();
							if (sprite.color == Color.green) {
								square.name = battleships.getSelectedRoom ().ToString () + "_" + i.ToString () + "_" + j.ToString ();
                                alterTileSelection (square, true);
								if (j > maxWallX) {
									maxWallX = j;
								}
								if (j < minWallX) {
									minWallX = j;
								}
								orderInLayerRef = i;
							}
						}
					}
				}
				GameObject firstNode = GameObject.Find (battleships.getSelectedRoom ().ToString () + "_" + orderInLayerRef.ToString () + "_" + minWallX.ToString ());
				GameObject secondNode = GameObject.Find (battleships.getSelectedRoom ().ToString () + "_" + orderInLayerRef.ToString () + "_" + (minWallX + 1).ToString ());
				GameObject thirdNode = GameObject.Find (battleships.getSelectedRoom ().ToString () + "_" + orderInLayerRef.ToString () + "_" + (minWallX + 2).ToString ());

				// Example: a run from column 3 to 14 returns 3 and 14 to empty, blanks 4 and 13,
				// and puts the left edge sprite on 5 and the right edge sprite on 12. Columns 4 to
				// 13 keep the room's name. Edge sprites come in pairs: selectedWall * 2 for the
				// left and selectedWall * 2 + 1 for the right.
				resetTileSelection (firstNode);
				firstNode.name = "empty_" + orderInLayerRef.ToString () + "_" + minWallX.ToString ();
				firstNode.GetComponent<SpriteRenderer> ().sprite = emptyDeck;
				secondNode.GetComponent<SpriteRenderer> ().sprite = emptyDeck;
				thirdNode.GetComponent<SpriteRenderer> ().sprite = GetWallEdgeSprite (ship_objects.selectedWall * 2, battleships.getSelectedRoom ());

				GameObject fourthNode = GameObject.Find (battleships.getSelectedRoom ().ToString () + "_" + orderInLayerRef.ToString () + "_" + maxWallX.ToString ());
				GameObject fifthNode = GameObject.Find (battleships.getSelectedRoom ().ToString () + "_" + orderInLayerRef.ToString () + "_" + (maxWallX - 1).ToString ());
				GameObject sixthNode = GameObject.Find (battleships.getSelectedRoom ().ToString () + "_" + orderInLayerRef.ToString () + "_" + (maxWallX - 2).ToString ());

				resetTileSelection (fourthNode);
				fourthNode.name = "empty_" + orderInLayerRef.ToString () + "_" + maxWallX.ToString ();
				fourthNode.GetComponent<SpriteRenderer> ().sprite = emptyDeck;
				fifthNode.GetComponent<SpriteRenderer> ().sprite = emptyDeck;
                sixthNode.GetComponent<SpriteRenderer> ().sprite = GetWallEdgeSprite ((ship_objects.selectedWall * 2 + 1), battleships.getSelectedRoom ());
				// The room is registered with the full span, including the end tiles. getRoom is
				// then asked at minWallX + 1, the first tile still named as the room.
				rooms.addRoom (minWallX, maxWallX, battleships.getSelectedRoom (), orderInLayerRef, false, ship_objects.selectedWall);
				room tmpRoom = rooms.getRoom(minWallX + 1, orderInLayerRef);
				Vector3 position = new Vector3 (0, 0, 0);
				foreach (SpriteRenderer sprite in spriteWallList) {
					sprite.color = Color.white;
				}
				// The left wall prefab is parented to the end tile, shifted 0.244 right and 0.195
				// up, and named leftWall_roomId_floor_column after that tile's column.
				// destroyWalls later finds it from the neighbouring room tile at column + 1.
				GameObject wallFloor = GameObject.Find ("empty_" + orderInLayerRef.ToString () + "_" + minWallX.ToString ());
				Vector3 leftWallPosition = wallFloor.transform.position;
				GameObject leftWall = UnityEngine.Object.Instantiate (Globals.GlobalVariables.leftWallBorder, leftWallPosition, Quaternion.identity) as GameObject;
				leftWall.transform.parent = wallFloor.transform;
				Vector3 currentPosition = leftWall.transform.position;
				currentPosition.x += 0.244f;
				currentPosition.y += 0.195f;
				leftWall.transform.position = currentPosition;
				leftWall.name = "leftWall_" + wallFloor.name.Replace ("empty", (battleships.getSelectedRoom ()).ToString ());
				leftWall.GetComponent<SpriteRenderer> ().sprite = GetWallSprite(ship_objects.selectedWall * 2);
				(leftWall.transform.GetChild(0)).GetComponent<SpriteRenderer> ().sprite = GetWallBorderSprite(0);

				// Mirrors the left wall, shifted 0.244 left, so destroyWalls finds it from the
				// room tile at column - 1.
				GameObject wallFloorRight = GameObject.Find ("empty_" + orderInLayerRef.ToString () + "_" + maxWallX.ToString ());
				Vector3 rightWallPosition = wallFloorRight.transform.position;
				GameObject rightWall = UnityEngine.Object.Instantiate (Globals.GlobalVariables.rightWallBorder, rightWallPosition, Quaternion.identity) as GameObject;
				rightWall.transform.parent = wallFloorRight.transform;
				currentPosition = rightWall.transform.position;
				currentPosition.x += -0.244f;
				currentPosition.y += 0.195f;
				rightWall.transform.position = currentPosition;
				(rightWall.transform.GetChild(0)).GetComponent<SpriteRenderer> ().sprite = GetWallBorderSprite(1);
				rightWall.name = "rightWall_" + wallFloorRight.name.Replace ("empty", (battleships.getSelectedRoom ()).ToString ());
				rightWall.GetComponent<SpriteRenderer> ().sprite = GetWallSprite(ship_objects.selectedWall * 2 + 1);

				TutorialManager.CompleteTutorialObjective (TutorialObjectives.CreateARoom);
				// Status monitors hang from the wall prefabs according to the room subtype.
				// Command deck and engines get one on each wall; cafeteria, medical and bar get
				// one on the right wall only; other types get none.
				if (tmpRoom != null) {
					if (tmpRoom is command_deck) {
						GameObject monitorCommandW = UnityEngine.Object.Instantiate (Resources.Load ("battleShip/objects/Monitors/WeaponOutputStatusMonitor"), position, Quaternion.identity) as GameObject;
						monitorCommandW.transform.parent = leftWall.transform;
						monitorCommandW.transform.localPosition = new Vector3 (0.030f, -0.925f);

						GameObject monitorCommandS = UnityEngine.Object.Instantiate (Resources.Load ("battleShip/objects/Monitors/ShieldOutputStatusMonitor"), position, Quaternion.identity) as GameObject;
						monitorCommandS.transform.parent = rightWall.transform;
						monitorCommandS.transform.localPosition = new Vector3 (-0.030f, -0.925f);

					} else if (tmpRoom is engines) {
						GameObject monitorCommandW = UnityEngine.Object.Instantiate (Resources.Load ("battleShip/objects/Monitors/WeaponPowerStatusMonitor"), position, Quaternion.identity) as GameObject;
						monitorCommandW.transform.parent = leftWall.transform;
						monitorCommandW.transform.localPosition = new Vector3 (0.030f, -0.925f);

						GameObject monitorCommandS = UnityEngine.Object.Instantiate (Resources.Load ("battleShip/objects/Monitors/ShieldPowerStatusMonitor"), position, Quaternion.identity) as GameObject;
						monitorCommandS.transform.parent = rightWall.transform;
						monitorCommandS.transform.localPosition = new Vector3 (-0.030f, -0.925f);

					} else if (tmpRoom is cafeteria) {
						GameObject monitorCommandW = UnityEngine.Object.Instantiate (Resources.Load ("battleShip/objects/Monitors/FoodOutputStatusMonitor"), position, Quaternion.identity) as GameObject;
						monitorCommandW.transform.parent = rightWall.transform;
						monitorCommandW.transform.localPosition = new Vector3 (-0.030f, -0.925f);

					} else if (tmpRoom is medical) {
						GameObject monitorCommandW = UnityEngine.Object.Instantiate (Resources.Load ("battleShip/objects/Monitors/MedicalOutputStatusMonitor"), position, Quaternion.identity) as GameObject;
						monitorCommandW.transform.parent = rightWall.transform;
						monitorCommandW.transform.localPosition = new Vector3 (-0.030f, -0.925f);
					} else if (tmpRoom is bar) {
						GameObject monitorCommandW = UnityEngine.Object.Instantiate (Resources.Load ("battleShip/objects/Monitors/DrinksOutputStatusMonitor"), position, Quaternion.identity) as GameObject;
						monitorCommandW.transform.parent = rightWall.transform;
						monitorCommandW.transform.localPosition = new Vector3 (-0.030f, -0.925f);
					}

				}

				// Every inner column gets a bottom wall except one, which becomes the entrance.
				// That column is maxWallX minus half the run length, using integer division.
				// Example: columns 3 to 14 give a 12-tile run, and 14 - 6 = 8, so column 8 gets
				// the entrance through tileManager.findTile(8, 3, floor). spriteWallList is still
				// full here because it is cleared only further down.
				for (int i = minWallX + 1; i <= maxWallX - 1; i++) {
					if (Math.Round ((double)(maxWallX - (spriteWallList.Count / 2))) != i) {
						GameObject floor = GameObject.Find (battleships.getSelectedRoom ().ToString () + "_" + orderInLayerRef.ToString () + "_" + i);
						Vector3 pos = floor.transform.position;
						pos.y -= .765f;
						pos.x += 0.01f;
						// Named bottomWall_ plus the room tile's name, which is what destroyWalls
						// searches for. Sorting order 18 draws it over the floor.
						GameObject wallbottom = UnityEngine.Object.Instantiate (GetBottomWallGameObject (ship_objects.selectedWall * 2 + 1), pos, Quaternion.identity) as GameObject;
						wallbottom.transform.parent = floor.transform;
						wallbottom.name = "bottomWall_" + floor.name;
						wallbottom.GetComponent<SpriteRenderer> ().sortingOrder = 18;
					} else {
						RoomsControls.rooms.addRoomEntrance (PathFinding.tileManager.findTile (i, 3, orderInLayerRef), orderInLayerRef, i);
					}
				}
				isValidRoom = true;
			} else { // no valid room exists
				foreach (SpriteRenderer sprite in spriteWallList) {
					sprite.sprite = emptyDeck;
					sprite.color = Color.white;
				}
			}
			spriteWallList.Clear ();
			mouseClicked = false;
			return isValidRoom;
		}

		/// <summary>
		/// Reads the room from battleships.getSelectedRoom(); the public overload below takes the
		/// room id instead. Both return one prefab per room type and the medical prefab for unknown
		/// ids.
		/// </summary>
		private static GameObject GetBottomWallGameObject(int wallId){
			if (battleships.getSelectedRoom () == 0) 	return Globals.GlobalVariables.commandRoomBottomWallBorder;
			if (battleships.getSelectedRoom () == 1) 	return Globals.GlobalVariables.crewQuartersBottomWallBorder;
			if (battleships.getSelectedRoom () == 2) 	return Globals.GlobalVariables.barBottomWallBorder;
			if (battleships.getSelectedRoom () == 3) 	return Globals.GlobalVariables.bathroomBottomWallBorder;
			if (battleships.getSelectedRoom () == 4) 	return Globals.GlobalVariables.briefingBottomWallBorder;
			if (battleships.getSelectedRoom () == 5) 	return Globals.GlobalVariables.brigBottomWallBorder;
			if (battleships.getSelectedRoom () == 6) 	return Globals.GlobalVariables.cafeteriaBottomWallBorder;
			if (battleships.getSelectedRoom () == 7) 	return Globals.GlobalVariables.captainBottomWallBorder;
			if (battleships.getSelectedRoom () == 8) 	return Globals.GlobalVariables.enginesBottomWallBorder;
			if (battleships.getSelectedRoom () == 9) 	return Globals.GlobalVariables.medicalBottomWallBorder;
			return Globals.GlobalVariables.medicalBottomWallBorder;
		}

		public static GameObject GetBottomWallGameObject(int wallId, int selectedRoomId){
			if (selectedRoomId == 0) 	return Globals.GlobalVariables.commandRoomBottomWallBorder;
			if (selectedRoomId == 1) 	return Globals.GlobalVariables.crewQuartersBottomWallBorder;
			if (selectedRoomId == 2) 	return Globals.GlobalVariables.barBottomWallBorder;
			if (selectedRoomId == 3) 	return Globals.GlobalVariables.bathroomBottomWallBorder;
			if (selectedRoomId == 4) 	return Globals.GlobalVariables.briefingBottomWallBorder;
			if (selectedRoomId == 5) 	return Globals.GlobalVariables.brigBottomWallBorder;
			if (selectedRoomId == 6) 	return Globals.GlobalVariables.cafeteriaBottomWallBorder;
			if (selectedRoomId == 7) 	return Globals.GlobalVariables.captainBottomWallBorder;
			if (selectedRoomId == 8) 	return Globals.GlobalVariables.enginesBottomWallBorder;
			if (selectedRoomId == 9) 	return Globals.GlobalVariables.medicalBottomWallBorder;
			return Globals.GlobalVariables.medicalBottomWallBorder;
		}

		/// <summary>
		/// Wall sprites are stored per room type in GlobalVariables arrays. wallId selects the
		/// entry, even for left and odd for right, as checkForValidRoom passes them. An index past
		/// the array throws. Unknown room ids use the medical set, as in the overloads below.
		/// </summary>
		public static Sprite GetWallSprite(int wallId){
			if (battleships.getSelectedRoom () == 0) 	return Globals.GlobalVariables.commandRoomWalls[wallId];
			if (battleships.getSelectedRoom () == 1) 	return Globals.GlobalVariables.crewRoomWalls[wallId];
			if (battleships.getSelectedRoom () == 2) 	return Globals.GlobalVariables.barWalls[wallId];
			if (battleships.getSelectedRoom () == 3) 	return Globals.GlobalVariables.bathroomWalls[wallId];
			if (battleships.getSelectedRoom () == 4) 	return Globals.GlobalVariables.briefingWalls[wallId];
			if (battleships.getSelectedRoom () == 5) 	return Globals.GlobalVariables.brigWalls[wallId];
			if (battleships.getSelectedRoom () == 6) 	return Globals.GlobalVariables.cafeteriaWalls[wallId];
			if (battleships.getSelectedRoom () == 7) 	return Globals.GlobalVariables.captainRoomWalls[wallId];
			if (battleships.getSelectedRoom () == 8) 	return Globals.GlobalVariables.generatorRoomWalls[wallId];
			if (battleships.getSelectedRoom () == 9) 	return Globals.GlobalVariables.medicalRoomWalls[wallId];
			return Globals.GlobalVariables.medicalRoomWalls[wallId];
		}

		/// <summary>
		/// Edge sprites for the room chosen in battleships, indexed the same way as GetWallSprite.
		/// </summary>
		public static Sprite GetWallEdgeSprite(int wallId){
			if (battleships.getSelectedRoom () == 0) 	return Globals.GlobalVariables.commandRoomEdgeWalls[wallId];
			if (battleships.getSelectedRoom () == 1) 	return Globals.GlobalVariables.crewRoomEdgeWalls[wallId];
			if (battleships.getSelectedRoom () == 2) 	return Globals.GlobalVariables.barEdgeWalls[wallId];
			if (battleships.getSelectedRoom () == 3) 	return Globals.GlobalVariables.bathroomEdgeWalls[wallId];
			if (battleships.getSelectedRoom () == 4) 	return Globals.GlobalVariables.briefingEdgeWalls[wallId];
			if (battleships.getSelectedRoom () == 5) 	return Globals.GlobalVariables.brigEdgeWalls[wallId];
			if (battleships.getSelectedRoom () == 6) 	return Globals.GlobalVariables.cafeteriaEdgeWalls[wallId];
			if (battleships.getSelectedRoom () == 7) 	return Globals.GlobalVariables.captainRoomEdgeWalls[wallId];
			if (battleships.getSelectedRoom () == 8) 	return Globals.GlobalVariables.generatorRoomEdgeWalls[wallId];
			if (battleships.getSelectedRoom () == 9) 	return Globals.GlobalVariables.medicalRoomEdgeWalls[wallId];
			return Globals.GlobalVariables.medicalRoomEdgeWalls[wallId];
		}

		/// <summary>
		/// These overloads take an explicit room id, so callers can draw walls for a room other
		/// than the one selected in the editor. checkForValidRoom uses the edge overload with the
		/// selected id.
		/// </summary>
		public static Sprite GetWallSprite(int wallId, int roomId){
			if (roomId == 0) 	return Globals.GlobalVariables.commandRoomWalls[wallId];
			if (roomId == 1) 	return Globals.GlobalVariables.crewRoomWalls[wallId];
			if (roomId == 2) 	return Globals.GlobalVariables.barWalls[wallId];
			if (roomId == 3) 	return Globals.GlobalVariables.bathroomWalls[wallId];
			if (roomId == 4) 	return Globals.GlobalVariables.briefingWalls[wallId];
			if (roomId == 5) 	return Globals.GlobalVariables.brigWalls[wallId];
			if (roomId == 6) 	return Globals.GlobalVariables.cafeteriaWalls[wallId];
			if (roomId == 7) 	return Globals.GlobalVariables.captainRoomWalls[wallId];
			if (roomId == 8) 	return Globals.GlobalVariables.generatorRoomWalls[wallId];
			if (roomId == 9) 	return Globals.GlobalVariables.medicalRoomWalls[wallId];
			return Globals.GlobalVariables.medicalRoomWalls[wallId];
		}

		public static Sprite GetWallEdgeSprite(int wallId, int roomId){
			if (roomId == 0) 	return Globals.GlobalVariables.commandRoomEdgeWalls[wallId];
			if (roomId == 1) 	return Globals.GlobalVariables.crewRoomEdgeWalls[wallId];
			if (roomId == 2) 	return Globals.GlobalVariables.barEdgeWalls[wallId];
			if (roomId == 3) 	return Globals.GlobalVariables.bathroomEdgeWalls[wallId];
			if (roomId == 4) 	return Globals.GlobalVariables.briefingEdgeWalls[wallId];
			if (roomId == 5) 	return Globals.GlobalVariables.brigEdgeWalls[wallId];
			if (roomId == 6) 	return Globals.GlobalVariables.cafeteriaEdgeWalls[wallId];
			if (roomId == 7) 	return Globals.GlobalVariables.captainRoomEdgeWalls[wallId];
			if (roomId == 8) 	return Globals.GlobalVariables.generatorRoomEdgeWalls[wallId];
			if (roomId == 9) 	return Globals.GlobalVariables.medicalRoomEdgeWalls[wallId];
			return Globals.GlobalVariables.medicalRoomEdgeWalls[wallId];
		}

		/// <summary>
		/// Border sprites go on the wall prefab's first child. checkForValidRoom asks for entry 0
		/// on the left wall and entry 1 on the right.
		/// </summary>
		public static Sprite GetWallBorderSprite(int wallId){
			if (battleships.getSelectedRoom () == 0) 	return Globals.GlobalVariables.commandRoomBorderWalls[wallId];
			if (battleships.getSelectedRoom () == 1) 	return Globals.GlobalVariables.crewRoomBorderWalls[wallId];
			if (battleships.getSelectedRoom () == 2) 	return Globals.GlobalVariables.barBorderWalls[wallId];
			if (battleships.getSelectedRoom () == 3) 	return Globals.GlobalVariables.bathroomBorderWalls[wallId];
			if (battleships.getSelectedRoom () == 4) 	return Globals.GlobalVariables.briefingBorderWalls[wallId];
			if (battleships.getSelectedRoom () == 5) 	return Globals.GlobalVariables.brigBorderWalls[wallId];
			if (battleships.getSelectedRoom () == 6) 	return Globals.GlobalVariables.cafeteriaBorderWalls[wallId];
			if (battleships.getSelectedRoom () == 7) 	return Globals.GlobalVariables.captainRoomBorderWalls[wallId];
			if (battleships.getSelectedRoom () == 8) 	return Globals.GlobalVariables.generatorRoomBorderWalls[wallId];
			if (battleships.getSelectedRoom () == 9) 	return Globals.GlobalVariables.medicalRoomBorderWalls[wallId];
			return Globals.GlobalVariables.medicalRoomBorderWalls[wallId];
		}

		public static Sprite GetWallBorderSprite(int wallId, int roomId){
			if (roomId == 0) 	return Globals.GlobalVariables.commandRoomBorderWalls[wallId];
			if (roomId == 1) 	return Globals.GlobalVariables.crewRoomBorderWalls[wallId];
			if (roomId == 2) 	return Globals.GlobalVariables.barBorderWalls[wallId];
			if (roomId == 3) 	return Globals.GlobalVariables.bathroomBorderWalls[wallId];
			if (roomId == 4) 	return Globals.GlobalVariables.briefingBorderWalls[wallId];
			if (roomId == 5) 	return Globals.GlobalVariables.brigBorderWalls[wallId];
			if (roomId == 6) 	return Globals.GlobalVariables.cafeteriaBorderWalls[wallId];
			if (roomId == 7) 	return Globals.GlobalVariables.captainRoomBorderWalls[wallId];
			if (roomId == 8) 	return Globals.GlobalVariables.generatorRoomBorderWalls[wallId];
			if (roomId == 9) 	return Globals.GlobalVariables.medicalRoomBorderWalls[wallId];
			return Globals.GlobalVariables.medicalRoomBorderWalls[wallId];
		}

		/// <summary>
		/// Returns true for any cost, so funds never turn a run red or block a build.
		/// </summary>
		private static bool checkEnoughFunds(uint aWallCost){
            return true;
		}

		/// <summary>
		/// Gathers the tiles of one built room for removal. It starts at the clicked tile, named
		/// roomId_floor_column, walks left down to column 0, then right up to maxSize. Each walk
		/// stops at the first column without a tile of that name. Because checkForValidRoom renamed
		/// the room's end tiles back to empty, the walk stops at them. The clicked tile must exist,
		/// or a null entry reaches removeRoom. The refund is the sum of getRoomCost over the tiles.
		/// </summary>
		public static void selectRoomTiles(int aRoomId, int aFloorId, int aPositionX, bool ignorePrompt){
			selectedRoom = new List<GameObject>(); // Reset the SelectedRoom
			int step = aPositionX - 1;
			selectedRoom.Add(GameObject.Find(aRoomId.ToString() + "_" + aFloorId.ToString() + "_" + aPositionX.ToString()));
			for (; step >= 0; step--){ // start with the positionX then go back until we hit the first wall of the room
				GameObject find = GameObject.Find(aRoomId.ToString() + "_" + aFloorId.ToString() + "_" + step.ToString());
				if (find){
					selectedRoom.Add(find); //add the tile to the list
				}else{
					break; //if we go over bounds ( so possible a whole row of emptys)
				}
			}
			step = aPositionX + 1;
			for (; step <= Commander.commanderShip.maxSize; step++){ //repeat the process but in the other direction
				GameObject find = GameObject.Find(aRoomId.ToString() + "_" + aFloorId.ToString() + "_" + step.ToString());
				if (find){
					selectedRoom.Add(find);
				}else{
					break;
				}
			}
			totalWallReimbursement = 0;
			foreach (GameObject tile in selectedRoom){ //the amount we will refund is the price of the # of rooms times the wall cost
				string [] positionSplit = tile.name.Split('_');
 				totalWallReimbursement += getRoomCost(Convert.ToInt32(positionSplit[0]));
			}
			// ignorePrompt lets a caller collect the tiles without raising the destroy
			// confirmation.
			if (!ignorePrompt){
				battleships.destroyPrompt = true;
			}
		}

		/// <summary>
		/// Undoes every tile gathered by selectRoomTiles. Order matters for each tile: walls are
		/// destroyed and children toggled while the tile still carries its room name, because both
		/// look things up by that name. Only then is the tile renamed empty_floor_column.
		/// </summary>
		public static void removeRoom(){
			totalWallReimbursement = 0;
			foreach (GameObject tile in selectedRoom){
				tile.GetComponent<SpriteRenderer>().sprite = emptyDeck; //use the always empty sprite
				string [] positionSplit = tile.name.Split('_');
				destroyWalls(tile.name);
				
				rooms.removeRoom(Convert.ToInt32(positionSplit[0]), Convert.ToInt32(positionSplit[1]), Convert.ToInt32(positionSplit[2])); //remove the references
				positionSplit[0] = "empty";
				alterTileSelection(tile, false); //remove the extra boxColliders
				tile.name = positionSplit[0] + "_" + positionSplit[1] + "_" + positionSplit[2]; //rename the tile
				// Child lists are copied before destroying, because destroying while iterating a
				// transform changes its set of children. DestroyImmediate removes them within this
				// call. Grandchildren of every child are destroyed; a child itself is destroyed
				// only when its name contains WALL (case-sensitive), toplight or _-1_.
				foreach (Transform child in tile.transform.Cast<Transform>().ToList()){ //destroy monitors / doors 
					foreach (Transform subchild in child.transform.Cast<Transform>().ToList()){
						UnityEngine.Object.DestroyImmediate(subchild.gameObject);
					}
					if (child.name.Contains("WALL") || child.name.ToLower().Contains("toplight") || child.name.ToLower().Contains("_-1_")){
						UnityEngine.Object.DestroyImmediate(child.gameObject);
					}
				}
			}
		}

		/// <summary>
		/// For a room tile r_f_c, looks up bottomWall_r_f_c, leftWall_r_f_(c-1) and
		/// rightWall_r_f_(c+1), matching how checkForValidRoom names them. Only the tiles next to
		/// each end therefore find a side wall. Unlike removeRoom's children, these use Destroy,
		/// which takes effect at the end of the frame.
		/// </summary>
		private static void destroyWalls(string aFloorName){
			string[] positionSplit = aFloorName.Split('_');
			GameObject bottomWall = GameObject.Find("bottomWall_" + aFloorName);
			aFloorName = positionSplit[0] + "_" + positionSplit[1] + "_" + (Convert.ToUInt16(positionSplit[2]) - 1).ToString();
			GameObject leftWall = GameObject.Find("leftWall_" + aFloorName);
			aFloorName = positionSplit[0] + "_" + positionSplit[1] + "_" + (Convert.ToUInt16(positionSplit[2]) + 1).ToString();
			GameObject rightWall = GameObject.Find("rightWall_" + aFloorName);
			if (bottomWall){
            	UnityEngine.Object.Destroy(bottomWall);
			}
			if (leftWall){
            	UnityEngine.Object.Destroy(leftWall);
			}
			if (rightWall){
            	UnityEngine.Object.Destroy(rightWall);
			}
		}
		/// <summary>
		/// Minimum run length for the selected room. Callers compare with &gt;, so a room needs one
		/// more tile than the number returned. Unknown ids return 0.
		/// </summary>
		public static int GetMinimumRoomSize()
        {
			int id = battleships.getSelectedRoom();
			if (id == 0){ return 11; } //Command
			if (id == 1){ return 6; } //CrewQuarters
			if (id == 2){ return 6; } //Bar
			if (id == 3){ return 9; } //Bathroom
			if (id == 4){ return 7; } //Briefing
			if (id == 5){ return 7; } //Brig
			if (id == 6){ return 9; } //Cafeteria
			if (id == 7){ return 7; } //Captain
			if (id == 8){ return 6; } //Engines
			if (id == 9){ return 9; } //Medical
			return 0;
		}

		/// <summary>
		/// Same table keyed by an explicit room id, for checks against a room other than the
		/// selected one.
		/// </summary>
		public static int GetMinimumRoomSize(int roomId)
		{
			if (roomId == 0){ return 11; } //Command
			if (roomId == 1){ return 6; } //CrewQuarters
			if (roomId == 2){ return 6; } //Bar
			if (roomId == 3){ return 9; } //Bathroom
			if (roomId == 4){ return 7; } //Briefing
			if (roomId == 5){ return 7; } //Brig
			if (roomId == 6){ return 9; } //Cafeteria
			if (roomId == 7){ return 7; } //Captain
			if (roomId == 8){ return 9; } //Engines
			if (roomId == 9){ return 9; } //Medical
			return 0;
		}



		/// <summary>
		/// Walk position of the room pending removal, read from the room id in the first gathered
		/// tile's name. Returns the command deck when nothing is gathered.
		/// </summary>
		public static WalkMap.walkPositions GetDestroyedRoomWalkPosition(){
			if (selectedRoom.Count > 0){
				return battleships.getWalkMap (Convert.ToInt32 (selectedRoom[0].name.Split ('_')[0]));
			}
			return WalkMap.walkPositions.COMMAND_DECK;
		}
		/// <summary>
		/// Returns the live run list, so callers see later changes, and changes they make affect
		/// the drag.
		/// </summary>
		public static List<SpriteRenderer> GetWallList(){
			return spriteWallList;
		}
		/// <summary>
		/// Asks rooms for the objects of the pending room, using the middle gathered tile at index
		/// Count / 2, whose floor and column lie inside the room. Returns null when nothing is
		/// gathered.
		/// </summary>
		public static List<ship_object> GetDestroyedRoomObjects(){
			if (selectedRoom.Count > 0){
				int position = selectedRoom.Count/2;
				string[] positionSplit = selectedRoom[position].name.Split('_');
				return rooms.GetObjectsInRoom(Convert.ToInt32(positionSplit[0]),Convert.ToInt32(positionSplit[1]),Convert.ToInt32(positionSplit[2]));
			}
			return null;
		}
		/// <summary>
		/// Run length times the per-tile cost of the selected room. getRoomCost returns 0 for every
		/// id, so this is 0.
		/// </summary>
		public static uint getWallCost()
        {
			return Convert.ToUInt32(spriteWallList.Count * getRoomCost(battleships.getSelectedRoom()));
		}

		/// <summary>
		/// Per-tile cost by room id; every id, known or not, maps to 0.
		/// </summary>
		public static uint getRoomCost(int aSelectedRoom){
			if (aSelectedRoom == 0) { return 0; }
			if (aSelectedRoom == 1) { return 0; }
			if (aSelectedRoom == 2) { return 0; }
			if (aSelectedRoom == 3) { return 0; }
			if (aSelectedRoom == 4) { return 0; }
			if (aSelectedRoom == 5) { return 0; }
			if (aSelectedRoom == 6) { return 0; }
			if (aSelectedRoom == 7) { return 0; }
			if (aSelectedRoom == 8) { return 0; }
			if (aSelectedRoom == 9) { return 0; }

			return 0;
		}
	}
}
