/*
 * Builds the player's battleship in the scene and keeps its floor map up to date. It instantiates
 * the ship prefab, lays out rows of floor tiles for up to four floors with stairs, tunnels and
 * hangar bays, and writes every tile into the commander ship's floor map before walk maps and
 * pathfinding are refreshed. Floor tiles are named "type_floor_position", and the floor-map
 * builder, the name lookup and the floor-type query all parse those names back. It also moves the
 * ship-view camera from keys, middle-mouse drag and the scroll wheel, advancing tutorial
 * objectives. It maps room selection indexes to walk-map ids, names and object lists, and loads or
 * saves default and previous room layouts.
 */
using UnityEngine;
using System.Linq;

namespace shipSelection
{
    /// <summary>
    /// Every member is static, so one set of ship, camera and selection state is shared by every
    /// caller, and all methods act on that state.
    /// </summary>
    public static class battleships
    {

        /// <summary>
        /// Starts on wall selection. Callers read it through getCurrentBuildSelection.
        /// </summary>
        public static BuildSelections currentBuildSelection = BuildSelections.WallSelection;
        /// <summary>
        /// Room selection index. changeRoomSelection(bool) keeps it within 0–9 by wrapping.
        /// getWalkMap and GetWalkMapInt turn it into a walk-map enum or an even walk-map number.
        /// </summary>
        public static int selectedRoom = 0;
        public static bool destroyPrompt = false;
        /// <summary>
        /// When true, drawShipCreation opens the "BEGIN RECRUITMENT?" window.
        /// </summary>
        private static bool confirmShipLayout = false;
        private static System.Collections.Generic.List<string> missingRooms = new System.Collections.Generic.List<string>();
        /// <summary>
        /// Counts the personal ships placed so far. It is also the index of the next "hangar_N" bay
        /// that purchasePersonalShip fills, and it is capped at 7.
        /// </summary>
        private static int totalShips = 0;
        /// <summary>
        /// Mouse position from the previous camera frame. A middle-mouse drag is detected by
        /// comparing the current pointer against this value on each axis.
        /// </summary>
        private static Vector3 previousRightClickLocation;
        /// <summary>
        /// Rebuilt from scratch by loadBattleships.
        /// </summary>
        public static System.Collections.Generic.List<battleship> gameShips = new System.Collections.Generic.List<battleship>();
        /// <summary>
        /// After LoadBattleshipSprite this holds the scene clone, not the Resources prefab, so
        /// RemoveBattleship destroys the clone and everything parented under it.
        /// </summary>
        private static GameObject battleshipObject;
        /// <summary>
        /// Evaluated once, when the class is first initialized, so it reflects the screen size at
        /// that moment and not later window resizes.
        /// </summary>
        private static Rect purchaseObjectRect = new Rect((Screen.width*0.35f), (Screen.height*0.735f), (Screen.width*0.4f), (Screen.height*0.20f));

        /// <summary>
        /// These three lists start on the command deck sprites and on the wall sprites for
        /// selection 0. updateRoomList reassigns them whenever one of the getters runs.
        /// </summary>
        private static System.Collections.Generic.List<Sprite> objectList = shipObjects.ship_objects.commandDeckSprites;
        private static System.Collections.Generic.List<Sprite> wallList = ship_Selection.getWallSprites(selectedRoom);
        private static System.Collections.Generic.List<Sprite> previewWallList = ship_Selection.getPreviewWallSprites(selectedRoom);
        /// <summary>
        /// Stays empty until updateRoomList first assigns the list for the selected room.
        /// </summary>
        static System.Collections.Generic.List<Globals.ObjectList.ObjectTypes> objectTypesList = new System.Collections.Generic.List<Globals.ObjectList.ObjectTypes>();
        /// <summary>
        /// Cache of every floor tile found by the first createFloorMap scan. Later scans iterate
        /// this list instead of searching the scene again.
        /// </summary>
        static System.Collections.Generic.List<GameObject> FloorPlanObjects = new System.Collections.Generic.List<GameObject>();
        /// <summary>
        /// Maps a tile name to its GameObject. When two tiles share a name, only the first one
        /// found is kept.
        /// </summary>
        static System.Collections.Generic.Dictionary<string, GameObject> FloorPlanObjectLookup = new System.Collections.Generic.Dictionary<string,GameObject>();

        /// <summary>
        /// False until createFloorMap completes a full scene scan. LoadBattleshipSprite and both
        /// initializeShipLocations overloads reset it, which forces the next createFloorMap to
        /// rescan.
        /// </summary>
        private static bool ShipFloorMapInitialized = false;
        // camera movement:
        private static bool WPressed = false;
        /// <summary>
        /// Together with WPressed, these record which movement keys have been used at least once.
        /// They are set only by keyboard input, never by drag panning. Being private, they are
        /// never reset anywhere in the class.
        /// </summary>
        private static bool APressed = false;
        private static bool SPressed = false;
        private static bool DPressed = false;
        /// <summary>
        /// Record whether a zoom step in each direction has actually happened. Both must be true to
        /// complete the zoom tutorial objective, in either order.
        /// </summary>
        private static bool HasZoomedIn = false;
        private static bool HasZoomedOut = false;

        //this method allows other pages to update the cameras movement along with the current ship camera
        public static void battleShipUpdate()
        {
            // Movement is scaled by Time.deltaTime, so callers are expected to run this once per
            // frame.
            cameraMovement();
        }

        //removes the battle ship gameobject from the page caches
        public static void RemoveBattleship()
        {
            // DestroyImmediate also removes the tile container and ship sprite, because
            // LoadBattleshipSprite parents them under this object.
            if (battleshipObject != null)
            {
                GameObject.DestroyImmediate(battleshipObject);
            }
        }

        public static System.Collections.Generic.List<GameObject> GetFloorPlanObjects()
        {
            // Returns the live cached list, not a copy. Later clears and rescans change what a
            // caller holding it sees.
            return FloorPlanObjects;
        }

        public static GameObject GetGameObjectFromFloorPlan(string name)
        {
            // Returns null for an unknown name, and for every name before createFloorMap has
            // filled the lookup.
            if (FloorPlanObjectLookup.ContainsKey(name))
            {
                return FloorPlanObjectLookup[name];
            }

            return null;
        }

        //loads the battleship gameobject into the scene and adds decorations like stairs and cargo bays
        public static void LoadBattleshipSprite(bool isGameLoad, int shipLoadId)
        {
            // The caches are emptied because the old tiles are about to be replaced. The next
            // createFloorMap must rescan the scene to find the new tiles by name.
            ShipFloorMapInitialized = false;
            FloorPlanObjects.Clear();
            FloorPlanObjectLookup.Clear();
            // The crew limit counts again from the beds of the ship built below.
            CrewMembers.CompleteCrew.NewShipCreation();

            // The prefab is loaded from Resources and then swapped for its scene clone at the
            // origin. From the Instantiate call on, battleshipObject refers to the clone.
            battleshipObject = Resources.Load<GameObject>("battleship/BattleShip2");
            battleshipObject.name = "Battleship";
            Vector3 spwanBattleshipPos = new Vector3(0, 0);
            battleshipObject = GameObject.Instantiate(battleshipObject, spwanBattleshipPos, Quaternion.identity) as GameObject;

            // A single container for all floor tiles, tunnels and hangar bays. Because it is
            // parented to the ship, destroying the ship removes the whole layout.
            GameObject shipParentObject = new GameObject();
            shipParentObject.name = "BattleshipTileContainer";
            shipParentObject.transform.parent = battleshipObject.transform;

            // Only ids 0–2 are handled. Any other id leaves just the ship prefab and an empty
            // container, with no tiles and no floor map.
            switch (shipLoadId)
            {
                case 0:             //small ship
                    //initializes stairs and cargo bays for the small Light Ship
                    initializeShipLocations(3, 35, new System.Collections.Generic.List<int> { -1 }, new System.Collections.Generic.List<int> { 1 }, -1, false, shipParentObject);
                    // The small ship gets floor 3 (35 tiles, stairs down at position 1) and floor
                    // 4 (38 tiles, stairs up at position 1, tunnel at 22). This pairs the stairs
                    // vertically at position 1. A list entry of -1 matches nothing, because
                    // positions start at 0.
                    initializeShipLocations(4, 38, new System.Collections.Generic.List<int> { 1 }, new System.Collections.Generic.List<int> { -1 }, 22, false, shipParentObject);
                    // Adds the small-ship skin, offset for ship selection 0.
                    initializeShipContainer(battleshipObject, Globals.GlobalVariables.smallShipContainer, 0);
                    // The floor map is built from the bare tiles first, so walk maps and
                    // pathfinding exist before any layout is applied.
                    createFloorMap();
                    RoomsControls.rooms.updateWalkMaps();
                    RoomsControls.rooms.UpdatePathFinding();

                    //load previous ship and room layout
                    if (ship_Selection.DefaultShipLayout && !isGameLoad)
                    {
                        // Rooms are created before their objects. AddRoomObject draws nothing when
                        // the room lookup at a position yields null.
                        LoadDefaultRoomLayout();
                        LoadDefaultRoomObjects();
                    }
                    else if (ship_Selection.PreviousShipLayout && !isGameLoad)
                    {
                        // Reached only when the default layout is off. On a saved-game load
                        // (isGameLoad), neither layout is applied here.
                        LoadPreviousShipLayout();
                    }

                    //refresh object locations
                    createFloorMap();
                    // By now the second createFloorMap pass has re-read the names of the cached
                    // tiles. Tiles renamed by the loaded layout are therefore mapped as their new
                    // type before walk maps and pathfinding are rebuilt.
                    RoomsControls.rooms.updateWalkMaps();
                    RoomsControls.rooms.UpdatePathFinding();
                    break;

                case 1:             //medium ship
                    //initializes stairs and cargo bays for the medium medium ship
                    initializeShipLocations(1, 15, new System.Collections.Generic.List<int> { -1 }, new System.Collections.Generic.List<int> { 1 }, -1, false, shipParentObject);
                    // The medium ship chains its stairs across floors. Floor 1 goes down at
                    // position 1. Floor 2 goes up at 1 and down at 2. Floor 3 goes up at 2 and
                    // down at 1 and 24.
                    initializeShipLocations(2, 24, new System.Collections.Generic.List<int> { 1 }, new System.Collections.Generic.List<int> { 2 }, -1, false, shipParentObject);
                    initializeShipLocations(3, 62, new System.Collections.Generic.List<int> { 2 }, new System.Collections.Generic.List<int> { 1, 24 }, -1, false, shipParentObject);
                    // Floor 4 is a hangar floor with 53 positions, of which only 1–51 get tiles.
                    // Its up stairs at 1 and 24 meet floor 3's down stairs, and its tunnel is at
                    // 22.
                    initializeShipLocations(4, 53, new System.Collections.Generic.List<int> { 1, 24 }, new System.Collections.Generic.List<int> { -1 }, 22, true, shipParentObject);
                    // Seven hangar bays on floor 4, named hangar_0 to hangar_6. These are the
                    // slots purchasePersonalShip fills.
                    initializeHangarBays(7, 4, shipParentObject);
                    // Ship selection 1 places the medium-ship skin at its own offset.
                    initializeShipContainer(battleshipObject, Globals.GlobalVariables.shipContainer, 1);
                    createFloorMap();
                    RoomsControls.rooms.updateWalkMaps();
                    RoomsControls.rooms.UpdatePathFinding();

                    //load previous ship and room layout
                    if (ship_Selection.DefaultShipLayout && !isGameLoad)
                    {
                        LoadDefaultRoomLayout();
                        LoadDefaultRoomObjects();
                    }
                    else if (ship_Selection.PreviousShipLayout && !isGameLoad)
                    {
                        LoadPreviousShipLayout();
                    }

                    //refresh object locations
                    createFloorMap();
                    RoomsControls.rooms.updateWalkMaps();
                    RoomsControls.rooms.UpdatePathFinding();
                    break;

                case 2:             //large ship
                    //initializes stairs and cargo bays for the large large ship
                    initializeShipLocations(1, 28, new System.Collections.Generic.List<int> { -1 }, new System.Collections.Generic.List<int> { 1, 26 }, -1, false, shipParentObject);
                    initializeShipLocations(2, 53, new System.Collections.Generic.List<int> { 1, 26 }, new System.Collections.Generic.List<int> { 2, 25 }, -1, false, shipParentObject);
                    initializeShipLocations(3, 62, new System.Collections.Generic.List<int> { 2, 25 }, new System.Collections.Generic.List<int> { 1, 26 }, -1, false, shipParentObject);
                    initializeShipLocations(4, 53, new System.Collections.Generic.List<int> { 1, 26 }, new System.Collections.Generic.List<int> { -1 }, 22, true, shipParentObject);
                    // Eight hangar bays for the large ship, named hangar_0 to hangar_7.
                    initializeHangarBays(8, 4, shipParentObject);
                    // Ship selection 2 selects the large-ship skin offset in
                    // initializeShipContainer.
                    initializeShipContainer(battleshipObject, Globals.GlobalVariables.largeShipContainer, 2);
                    createFloorMap();
                    RoomsControls.rooms.updateWalkMaps();
                    RoomsControls.rooms.UpdatePathFinding();

                    //load previous ship and room layout
                    if (ship_Selection.DefaultShipLayout && !isGameLoad)
                    {
                        LoadDefaultRoomLayout();
                        LoadDefaultRoomObjects();
                    }
                    else if (ship_Selection.PreviousShipLayout && !isGameLoad)
                    {
                        LoadPreviousShipLayout();
                    }

                    //refresh object locations
                    createFloorMap();
                    RoomsControls.rooms.updateWalkMaps();
                    RoomsControls.rooms.UpdatePathFinding();
                    break;
            }
        }

        //handles camera movement function
        private static void battleshipCameraMovement()
        {
            // Once the commander ship is destroyed, no camera input is handled at all, including
            // zoom.
            if (Player.Commander.commanderShip.ShipDestroyed)
                return;

            //position of the camera
            Vector3 posN = Camera.main.transform.position;
            // The pointer is compared against the previous frame's value to detect drag direction.
            Vector3 mousePosition = Input.mousePosition;

            // These flags are set only during a middle-mouse drag. Any pixel of movement sets a
            // flag, and each flag adds a fixed 0.1 step to the target, no matter how far the mouse
            // moved.
            bool panLeft = false;
            bool panRight = false;
            bool panUp = false;
            bool panDown = false;

            //to avoid confusion, the Y position is the position top to bottom of the camera
            //the Z position is the zoom level and cannot be changed as well as the X value
            if (Globals.GlobalVariables.ApplicationFocused && Input.GetKey(KeyCode.Mouse2))
            {
                // With push-camera off, the view follows the drag: the mouse moving from x 395 to
                // 400 sets panRight. With it on, every direction is inverted, so the same motion
                // sets panLeft.
                if (Globals.GlobalVariables.PushCameraEnabled == false)
                {
                    if (mousePosition.x > previousRightClickLocation.x)
                    {
                        panRight = true;
                    }
                    if (mousePosition.x < previousRightClickLocation.x)
                    {
                        panLeft = true;
                    }

                    if (mousePosition.y > previousRightClickLocation.y)
                    {
                        panUp = true;
                    }
                    if (mousePosition.y < previousRightClickLocation.y)
                    {
                        panDown = true;
                    }
                }
                else
                {
                    // Inverted mapping: the camera moves against the pointer, as if the scene were
                    // being pushed.
                    if (mousePosition.x > previousRightClickLocation.x)
                    {
                        panLeft = true;
                    }
                    if (mousePosition.x < previousRightClickLocation.x)
                    {
                        panRight = true;
                    }

                    if (mousePosition.y > previousRightClickLocation.y)
                    {
                        panDown = true;
                    }
                    if (mousePosition.y < previousRightClickLocation.y)
                    {
                        panUp = true;
                    }
                }

                // Completed on every frame in which the drag produced movement, not just the
                // first.
                if (panLeft || panRight || panDown || panUp)
                {
                    Tutorials.TutorialManager.CompleteTutorialObjective(Tutorials.TutorialObjectives.ClickDragCameraMovement);
                }
            }

            // None of the key-driven moves run while the change-name panel is open. The diagonal
            // keys step both axes but do not count toward the WASD tutorial.
            if (Globals.GlobalVariables.ApplicationFocused && !CanvasControls.CanvasController.IsChangeNamePanelEnabled() && Input.GetKey(KeyCode.Q))        //both x and y position needs altering (top-left corner)
            {
                posN.x = alterXTranslation(posN.x, true);
                posN.y = alterYTranslation(posN.y, false);
            }

            if (Globals.GlobalVariables.ApplicationFocused && !CanvasControls.CanvasController.IsChangeNamePanelEnabled() && Input.GetKey(KeyCode.E))        //both x and y position needs altering (top-right corner)
            {
                posN.x = alterXTranslation(posN.x, false);
                posN.y = alterYTranslation(posN.y, false);
            }

            if (Globals.GlobalVariables.ApplicationFocused && !CanvasControls.CanvasController.IsChangeNamePanelEnabled() && Input.GetKey(KeyCode.Z))        //both x and y position needs altering (bottom-left corner)
            {
                posN.x = alterXTranslation(posN.x, true);
                posN.y = alterYTranslation(posN.y, true);
            }

            if (Globals.GlobalVariables.ApplicationFocused && !CanvasControls.CanvasController.IsChangeNamePanelEnabled() && Input.GetKey(KeyCode.C))        //both x and y position needs altering (bottom-right corner)
            {
                posN.x = alterXTranslation(posN.x, false);
                posN.y = alterYTranslation(posN.y, true);
            }

            // Because && binds tighter than ||, panUp moves the target even while the change-name
            // panel is open. W and Q held together each add 0.1, so y moves 0.2 that frame.
            if (Globals.GlobalVariables.ApplicationFocused && !CanvasControls.CanvasController.IsChangeNamePanelEnabled() && (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow)) || panUp)
            {        //Y position needs altering (up arrow or W)
                posN.y = alterYTranslation(posN.y, false);
                // Only real key presses count toward the WASD objective. A drag pan also enters
                // this block but skips the flag.
                if (!panUp)
                {
                    WPressed = true;
                    CheckTutorialButtonsPressed();
                }
            }

            if (Globals.GlobalVariables.ApplicationFocused && !CanvasControls.CanvasController.IsChangeNamePanelEnabled() && (Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.DownArrow)) || panDown)
            {      //Y position needs altering (down arrow or S)
                posN.y = alterYTranslation(posN.y, true);
                if (!panDown)
                {
                    SPressed = true;
                    CheckTutorialButtonsPressed();
                }
            }

            if (Globals.GlobalVariables.ApplicationFocused && !CanvasControls.CanvasController.IsChangeNamePanelEnabled() && (Input.GetKey(KeyCode.D)|| Input.GetKey(KeyCode.RightArrow)) || panRight)
            {     //X position needs altering (right arrow or D)
                posN.x = alterXTranslation(posN.x, false);
                if (!panRight)
                {
                    DPressed = true;
                    CheckTutorialButtonsPressed();
                }
            }

            if (Globals.GlobalVariables.ApplicationFocused && !CanvasControls.CanvasController.IsChangeNamePanelEnabled() && (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow)) || panLeft)
            { //X position needs altering (left arrow or A)
                posN.x = alterXTranslation(posN.x, true);

                if (!panLeft)
                {
                    APressed = true;
                    CheckTutorialButtonsPressed();
                }
            }

            // Any scroll in a frame changes zoom by exactly one level, whatever the wheel delta.
            // Negative scroll zooms out.
            if (Globals.GlobalVariables.ApplicationFocused && Input.GetAxisRaw("Mouse ScrollWheel") < 0)
            {
                zoomOut();
            }
            else if (Globals.GlobalVariables.ApplicationFocused && Input.GetAxisRaw("Mouse ScrollWheel") > 0)
            {
                zoomIn();
            }

            //finally moves the camera to the new position
            Camera.main.transform.position = Vector3.MoveTowards(Camera.main.transform.position, posN, Globals.GlobalVariables.cameraSensitivity * Time.deltaTime);
            // The MoveTowards call above limits travel to cameraSensitivity × deltaTime per frame.
            // For example, with a product of 0.05, the camera covers half of a 0.1 step that
            // frame, and z is kept because posN starts from the current position. The pointer is
            // stored on every frame, even without a drag, so a new drag measures from the last
            // frame's pointer.
            previousRightClickLocation = mousePosition;
        }

        //checks if all camera tutorial buttons pressed. called only if a button has been pressed for the first time
        private static void CheckTutorialButtonsPressed()
        {
            // The four flags are never cleared, so once all are set, every later first-frame key
            // check calls the objective completion again.
            if (WPressed && APressed && SPressed && DPressed)
            {
                Tutorials.TutorialManager.CompleteTutorialObjective(Tutorials.TutorialObjectives.WASDCameraMovement);
            }
        }

        //zooms in the camera by 1 amount
        public static void zoomIn()
        {
            // The zoom is read from and written back to the PixelPerfectCamera component on the
            // main camera. The valid range in this class is 3 to 7.
            int currentZoomLevel = Camera.main.GetComponent<PixelPerfectCamera>().cameraZoom;

            // At or above 7 the level is clamped and no tutorial flag is set. A stored 10 becomes
            // 7, and a stored 6 becomes 7 with HasZoomedIn set.
            if (currentZoomLevel >= 7)
            {
                currentZoomLevel = 7;
            }
            else
            {
                currentZoomLevel++;

                // The objective completes on the first zoom-in that follows any successful
                // zoom-out.
                HasZoomedIn = true;
                if (HasZoomedOut)
                {
                    Tutorials.TutorialManager.CompleteTutorialObjective(Tutorials.TutorialObjectives.ZoomInOut);
                }
            }

            Camera.main.GetComponent<PixelPerfectCamera>().cameraZoom = currentZoomLevel;
        }

        //zooms the camera out by 1 amount
        public static void zoomOut()
        {
            // Mirror of zoomIn, with a lower bound of 3. A stored 4 becomes 3, and a stored 1 is
            // clamped up to 3 without counting as a zoom step.
            int currentZoomLevel = Camera.main.GetComponent<PixelPerfectCamera>().cameraZoom;

            // Clamped calls do not set HasZoomedOut, so hitting the limit never advances the
            // tutorial.
            if (currentZoomLevel <= 3)
            {
                currentZoomLevel = 3;
            }
            else
            {
                currentZoomLevel--;

                HasZoomedOut = true;
                if (HasZoomedIn)
                {
                    Tutorials.TutorialManager.CompleteTutorialObjective(Tutorials.TutorialObjectives.ZoomInOut);
                }
            }

            Camera.main.GetComponent<PixelPerfectCamera>().cameraZoom = currentZoomLevel;
        }

        //handles the map camera on the galactic map, not implemented yet
        private static void mapCameraMovement()
        {

        }

        //handles the camera movement for the currently selected page
        private static void cameraMovement()
        {
            // Only the battleship camera is driven here.
            battleshipCameraMovement();
        }

        //handles the x alteration of the camera
        private static float alterXTranslation(float xPosition, bool decreaseX)
        {
            // Each call moves x by 0.1 inside [-10, 20] in ship view, or inside [-1005, -995]
            // while the galaxy map is shown. For example, 19.95 increased gives 20.05, which is
            // above 20, so the result is 20.
            if (decreaseX)
            {
                // The galaxy bounds are checked against the new value only. From a ship-view x of
                // 5, a decrease on the galaxy map just steps to 4.9, while an increase snaps
                // straight to -995.
                if (Player.commander_controls.showGalaxyMap && xPosition - 0.1f < -1005f)
                {
                    xPosition = -1005f;
                }
                else if (xPosition - 0.1f < -10f && !Player.commander_controls.showGalaxyMap)
                {
                    xPosition = -10f;
                }
                else
                {
                    xPosition -= 0.1f;
                }
            }
            else
            {
                // Same snapping rule on the upper side. In ship view the upper x limit is 20.
                if (Player.commander_controls.showGalaxyMap && xPosition + 0.1f > -995)
                {
                    xPosition = -995f;
                }
                else if (xPosition + 0.1f > 20f && !Player.commander_controls.showGalaxyMap)
                {
                    xPosition = 20f;
                }
                else
                {
                    xPosition += 0.1f;
                }
            }

            return xPosition;
        }

        //handles the y alteration of the camera
        private static float alterYTranslation(float yPosition, bool decreaseY)
        {
            // Same stepping as alterXTranslation, but ship view limits y to [-10, 5]. For example,
            // 4.95 increased is clamped to 5.
            if (decreaseY)
            {
                if (Player.commander_controls.showGalaxyMap && yPosition - 0.1f < -1005f)
                {
                    yPosition = -1005f;
                }
                else if (yPosition - 0.1f < -10f && !Player.commander_controls.showGalaxyMap)
                {
                    yPosition = -10f;
                }
                else
                {
                    yPosition -= 0.1f;
                }
            }
            else
            {
                // The galaxy-map range for y matches the x range, [-1005, -995].
                if (Player.commander_controls.showGalaxyMap && yPosition + 0.1f > -995)
                {
                    yPosition = -995f;
                }
                else if (yPosition + 0.1f > 5f && !Player.commander_controls.showGalaxyMap)
                {
                    yPosition = 5f;
                }
                else
                {
                    yPosition += 0.1f;
                }
            }

            return yPosition;
        }

        //fills the list of selectable battleships
        public static void loadBattleships()
        {
            // Clearing first means repeated calls leave exactly these three entries, in this
            // order, rather than stacking duplicates.
            gameShips.Clear();
            gameShips.Add(new battleship(2000u, 909u, 100u, 65, 2, 1.25, 2u, 0, false, Research.ResearchShipControls.ScoutShip, "SS Alexander"));
            gameShips.Add(new battleship(7000u, 3640u, 150u, 85, 4, 1.25, 3u, 7, true, Research.ResearchShipControls.MediumTransportShip, "BS Invader"));
            gameShips.Add(new battleship(9000u, 7280u, 250u, 100, 4, 1.25, 4u, 7, true, Research.ResearchShipControls.HeavyBattleCruiser, "BC Vigilant"));
        }

        //gets the roomId from the roomName
        public static int GetWalkMapInt(int aSelectedRoom)
        {
            // Selections 0–9 map to even numbers twice their value (3 → 6). Anything else,
            // negatives included, maps to 20. These even values are what updateRoomList switches
            // on and what SelectedRoomName pairs with room names.
            switch (aSelectedRoom)
            {
                case 0:
                    return 0;
                case 1:
                    return 2;
                case 2:
                    return 4;
                case 3:
                    return 6;
                case 4:
                    return 8;
                case 5:
                    return 10;
                case 6:
                    return 12;
                case 7:
                    return 14;
                case 8:
                    return 16;
                case 9:
                    return 18;
                default:
                    return 20;
            }
        }

        //get the walkMap selection from the selection id
        public static Globals.WalkMap.walkPositions getWalkMap(int aSelectedRoom)
        {
            // Uses the same order as GetWalkMapInt. Any value outside 0–9 falls to HANGAR, so an
            // out-of-range id still gets an unlock check.
            switch (aSelectedRoom)
            {
                case 0:
                    return Globals.WalkMap.walkPositions.COMMAND_DECK;
                case 1:
                    return Globals.WalkMap.walkPositions.CREW_QUARTERS;
                case 2:
                    return Globals.WalkMap.walkPositions.BAR;
                case 3:
                    return Globals.WalkMap.walkPositions.BATHROOM;
                case 4:
                    return Globals.WalkMap.walkPositions.BRIEFING_ROOM;
                case 5:
                    return Globals.WalkMap.walkPositions.BRIG;
                case 6:
                    return Globals.WalkMap.walkPositions.CAFETERIA;
                case 7:
                    return Globals.WalkMap.walkPositions.CAPTAIN_ROOM;
                case 8:
                    return Globals.WalkMap.walkPositions.ENGINES;
                case 9:
                    return Globals.WalkMap.walkPositions.MEDICAL;
                default:
                    return Globals.WalkMap.walkPositions.HANGAR;
            }
        }

        //returns the room selected
        public static string SelectedRoomName(int aSelectedRoom, bool formatting)
        {
            // Names come in pairs: indexes 2k and 2k+1 share a name, so GetWalkMapInt(k) yields
            // room k's name. For example, selection 4 gives 8, which gives "Briefing Room".
            // Anything above 19 or below 0 is "Hangar".
            if (formatting)
            {
                switch (aSelectedRoom)
                {
                    case 0:
                        return "Command Room";
                    case 1:
                        return "Command Room";
                    case 2:
                        return "Crew Quarters";
                    case 3:
                        return "Crew Quarters";
                    case 4:
                        return "Bar";
                    case 5:
                        return "Bar";
                    case 6:
                        return "Bathroom";
                    case 7:
                        return "Bathroom";
                    case 8:
                        return "Briefing Room";
                    case 9:
                        return "Briefing Room";
                    case 10:
                        return "Brig";
                    case 11:
                        return "Brig";
                    case 12:
                        return "Cafeteria";
                    case 13:
                        return "Cafeteria";
                    case 14:
                        return "Captain's Room";
                    case 15:
                        return "Captain's Room";
                    case 16:
                        return "Engines";
                    case 17:
                        return "Engines";
                    case 18:
                        return "Medical Bay";
                    case 19:
                        return "Medical Bay";
                    default:
                        return "Hangar";
                }
            }
            else
            {
                // The unformatted names differ from the formatted ones only for 18 and 19, which
                // give "Medical" instead of "Medical Bay".
                switch (aSelectedRoom)
                {
                    case 0:
                        return "Command Room";
                    case 1:
                        return "Command Room";
                    case 2:
                        return "Crew Quarters";
                    case 3:
                        return "Crew Quarters";
                    case 4:
                        return "Bar";
                    case 5:
                        return "Bar";
                    case 6:
                        return "Bathroom";
                    case 7:
                        return "Bathroom";
                    case 8:
                        return "Briefing Room";
                    case 9:
                        return "Briefing Room";
                    case 10:
                        return "Brig";
                    case 11:
                        return "Brig";
                    case 12:
                        return "Cafeteria";
                    case 13:
                        return "Cafeteria";
                    case 14:
                        return "Captain's Room";
                    case 15:
                        return "Captain's Room";
                    case 16:
                        return "Engines";
                    case 17:
                        return "Engines";
                    case 18:
                        return "Medical";
                    case 19:
                        return "Medical";
                    default:
                        return "Hangar";
                }
            }
        }

        //changes the room selection left and right
        public static void changeRoomSelection(bool aForwardMove)
        {
            // The object choice is reset so an index from the previous room's object list is not
            // carried into the new room.
            shipObjects.ship_objects.selectedObject = 0;

            if (aForwardMove)
            {
                selectedRoom++;
            }
            else
            {
                selectedRoom--;
            }

            // Wraps within 0–9. Stepping forward from 9 gives 10, which becomes 0, and stepping
            // back from 0 gives 9.
            if (selectedRoom < 0)
            {
                selectedRoom = 9;
            }
            else if (selectedRoom > 9)
            {
                selectedRoom = 0;
            }

            // Locked rooms are skipped by stepping again in the same direction. If rooms 0 and 1
            // are locked, forward from 9 ends on 2.
            if (!RoomsControls.rooms.IsRoomUnlocked(getWalkMap(selectedRoom)))
            {
                changeRoomSelection(aForwardMove);
            }
        }

        //changes the room selection to the parameter selection
        public static void changeRoomSelection(int selectedRoomId)
        {
            // The selection changes only if the room is unlocked. Otherwise it stays as it was.
            // There is no range check, so for example 12 is tested as HANGAR.
            if (RoomsControls.rooms.IsRoomUnlocked(getWalkMap(selectedRoomId)))
            {
                selectedRoom = selectedRoomId;
            }
        }

        //returns the current room selected
        public static int getSelectedRoom()
        {
            return selectedRoom;
        }

        private static void drawWindow(int aWindowID)
        {
            
        }

        //get the floor type from a given x and y location
        public static string GetFloorTypeFromLocation(int xTileLoc, int yTileLoc, int aFloor)
        {
            // Looks up the first cached tile on floor aFloor at position xTileLoc and returns its
            // type prefix. yTileLoc is used only for the entrance test. The result is an empty
            // string before the map is initialized or when no tile matches.
            string floorType = string.Empty;
            if (ShipFloorMapInitialized)
            {
                foreach (GameObject gameObj in FloorPlanObjects)
                {
                    // Destroyed tiles still in the cache test false and are skipped. Each
                    // remaining name must split into at least three parts, with integer floor and
                    // position parts.
                    if (gameObj)
                    {
                        string[] objectSplit = gameObj.name.Split('_');
                        int floorId = System.Convert.ToInt32(objectSplit[1]);
                        int objectId = System.Convert.ToInt32(objectSplit[2]);

                        if (floorId == aFloor && objectId == xTileLoc)
                        {
                            floorType = objectSplit[0];
                            break;
                        }
                    }
                }
                int retval = 0;
                // A numeric room tile that is also a room entrance returns its room id plus one.
                // For example, "4_3_12" at an entrance returns "5".
                if (!string.IsNullOrEmpty(floorType) && int.TryParse(floorType, out retval) && RoomsControls.rooms.checkIfRoomEntrance(xTileLoc, yTileLoc, aFloor))
                {
                    retval++;
                }
                int tempVal = 0;
                // A numeric room id is returned as the number in retval. Non-numeric types such as
                // "up" or "tunnel" fall through unchanged.
                if ((int.TryParse(floorType, out tempVal)))
                {
                    return retval.ToString();
                }
            }


            return floorType;
        }

        //creates the floor map from the floor tiles on each floor
        public static void createFloorMap()
        {
            // The tile types scanned are room ids "0"–"9" followed by empty, up, down, hangar and
            // tunnel. The first character group of every tile name must be one of these to reach
            // the floor map.
            System.Collections.Generic.List<string> roomList = new System.Collections.Generic.List<string>();

            for (int roomId = 0; roomId < 10; roomId++)
            {
                roomList.Add(roomId.ToString());
            }
            roomList.Add("empty");
            roomList.Add("up");
            roomList.Add("down");
            roomList.Add("hangar");
            roomList.Add("tunnel");

            //try to iterate throught first for created gameobjects
            //if it fails then we need to find the game objects and set them in memory
            if (ShipFloorMapInitialized)
            {
                // Cached pass: each cached tile's current name is re-read. A tile renamed since
                // the scan is therefore mapped under its new type, while its object reference
                // stays in the cache.
                foreach (string room in roomList)
                {
                    foreach (GameObject gameObj in FloorPlanObjects)
                    {
                        if (gameObj)
                        {
                            string[] objectSplit = gameObj.name.Split('_');
                            int floorId = System.Convert.ToInt32(objectSplit[1]);
                            int objectId = System.Convert.ToInt32(objectSplit[2]);

                            // Stair tiles need their sprite renderer because hangar stairs write
                            // different floor-map values than plain stairs.
                            if (room == "up" && objectSplit[0] == room)
                            {
                                updateUpLocation(floorId, objectId, gameObj.GetComponent<SpriteRenderer>());
                            }
                            else if (room == "down" && objectSplit[0] == room)
                            {
                                updateDownLocation(floorId, objectId, gameObj.GetComponent<SpriteRenderer>());
                            }
                            else if (objectSplit[0] == room)
                            {
                                updateRoomLocation(floorId, objectId, room);
                            }

                        }
                    }
                }
            }
            else
            {
                // First pass: a GameObject.Find for every type, floor 1–4 and position below
                // maxSize. With a maxSize of 62 that is 15 × 4 × 62 = 3720 lookups, which is why
                // the results are cached.
                foreach (string room in roomList)
                {
                    for (int place = 1; place <= 4; place++)
                    {
                        for (int j = 0; j < Player.Commander.commanderShip.maxSize; j++)
                        {
                            GameObject roomObject = GameObject.Find(room + "_" + place + "_" + j);
                            if (roomObject)
                            {
                                FloorPlanObjects.Add(roomObject);
                                // The list keeps every match, but the lookup keeps only the first
                                // object with a given name.
                                if (!FloorPlanObjectLookup.ContainsKey(roomObject.name))
                                {
                                    FloorPlanObjectLookup.Add(roomObject.name, roomObject);
                                }

                                if (room == "up")
                                {
                                    updateUpLocation(place, j, roomObject.GetComponent<SpriteRenderer>());
                                }
                                else if (room == "down")
                                {
                                    updateDownLocation(place, j, roomObject.GetComponent<SpriteRenderer>());
                                }
                                else
                                {
                                    updateRoomLocation(place, j, room);
                                }
                            }
                        }
                    }
                }

                // Later calls take the cached path until a load or reset clears this flag.
                ShipFloorMapInitialized = true;

            }

            // Room entrances and walls are recomputed after every rebuild, so they follow the
            // floor map just written.
            RoomsControls.rooms.updateAllRoomEntrances();
            RoomsControls.rooms.updateAllRoomWalls();
        }

        //handles the exceptions for up tiles
        private static void updateUpLocation(int aFloor, int aPosition, SpriteRenderer floorSpriteRender)
        {
            // Writes index 0–4 of the floor-map column at this position. The stair marker goes
            // into index 0 on floor 4 of a hangar ship, and into index 3 otherwise.
            battleship newShip = Player.Commander.commanderShip;
            if (aFloor == 4 && newShip.HasHangar)
            {
                newShip.updateFloorMap(aPosition, 0, aFloor, 97, 97);
            }
            else
            {
                newShip.updateFloorMap(aPosition, 3, aFloor, 97, 97);
            }

            // With a hangar sprite, indexes 1–4 are rewritten, which replaces any stair marker in
            // index 3. With a plain sprite, index 3 is left alone, so it keeps the marker.
            if (floorSpriteRender.sprite.name.Contains("hangar"))
            {
                newShip.updateFloorMap(aPosition, 1, aFloor, 100, 20);
                newShip.updateFloorMap(aPosition, 2, aFloor, 100, 20);
                newShip.updateFloorMap(aPosition, 3, aFloor, 99, 23);
                newShip.updateFloorMap(aPosition, 4, aFloor, 99, 23);
            }
            else
            {
                newShip.updateFloorMap(aPosition, 1, aFloor, 99, 22);
                newShip.updateFloorMap(aPosition, 2, aFloor, 99, 22);
                newShip.updateFloorMap(aPosition, 4, aFloor, 100, 22);
            }
        }

        //handles the exceptions for down tiles
        private static void updateDownLocation(int aFloor, int aPosition, SpriteRenderer floorSpriteRender)
        {
            // Same layout as updateUpLocation, with a different stair marker in index 0 or 3.
            battleship newShip = Player.Commander.commanderShip;

            if (aFloor == 4 && newShip.HasHangar)
            {

                newShip.updateFloorMap(aPosition, 0, aFloor, 98, 97);
            }
            else
            {
                newShip.updateFloorMap(aPosition, 3, aFloor, 98, 97);
            }

            // The hangar-sprite branch again overwrites index 3, so a down marker stored there is
            // replaced.
            if (floorSpriteRender.sprite.name.Contains("hangar"))
            {
                newShip.updateFloorMap(aPosition, 1, aFloor, 100, 20);
                newShip.updateFloorMap(aPosition, 2, aFloor, 100, 20);
                newShip.updateFloorMap(aPosition, 3, aFloor, 99, 23);
                newShip.updateFloorMap(aPosition, 4, aFloor, 99, 23);
            }
            else
            {
                newShip.updateFloorMap(aPosition, 1, aFloor, 99, 22);
                newShip.updateFloorMap(aPosition, 2, aFloor, 99, 22);
                newShip.updateFloorMap(aPosition, 4, aFloor, 100, 22);
            }
        }

        //updates the room location
        public static void updateRoomLocation(int aFloor, int aPosition, string aRoom)
        {
            // Writes indexes 0–4 of the floor-map column for one tile position, according to the
            // tile's type.
            battleship newShip = Player.Commander.commanderShip;

            // Index 0 is reset for every type first. Only the tunnel branches write it again.
            newShip.updateFloorMap(aPosition, 0, aFloor, 99, 99);

            // Empty tiles, hangar tiles and tunnels each get fixed values. A tunnel's values also
            // depend on whether the ship has a hangar.
            if (aRoom == "empty")
            {
                newShip.updateFloorMap(aPosition, 1, aFloor, 99, 22);
                newShip.updateFloorMap(aPosition, 2, aFloor, 99, 22);
                newShip.updateFloorMap(aPosition, 3, aFloor, 99, 22);
                newShip.updateFloorMap(aPosition, 4, aFloor, 100, 22);
            }
            else if (aRoom == "hangar")
            {
                newShip.updateFloorMap(aPosition, 1, aFloor, 100, 20);
                newShip.updateFloorMap(aPosition, 2, aFloor, 100, 20);
                newShip.updateFloorMap(aPosition, 3, aFloor, 99, 23);
                newShip.updateFloorMap(aPosition, 4, aFloor, 99, 23);
            }
            else if (aRoom == "tunnel")
            {
                if (newShip.HasHangar)
                {
                    newShip.updateFloorMap(aPosition, 0, aFloor, 99, 22);
                    newShip.updateFloorMap(aPosition, 1, aFloor, 100, 22);
                    newShip.updateFloorMap(aPosition, 2, aFloor, 100, 22);
                    newShip.updateFloorMap(aPosition, 3, aFloor, 99, 23);
                    newShip.updateFloorMap(aPosition, 4, aFloor, 99, 23);
                }
                else
                {
                    newShip.updateFloorMap(aPosition, 0, aFloor, 99, 22);
                    newShip.updateFloorMap(aPosition, 1, aFloor, 99, 22);
                    newShip.updateFloorMap(aPosition, 2, aFloor, 99, 22);
                    newShip.updateFloorMap(aPosition, 3, aFloor, 100, 22);
                    newShip.updateFloorMap(aPosition, 4, aFloor, 100, 22);
                }
            }
            else
            {
                // Any other type must be a numeric room id, or Convert.ToInt32 throws.
                // createFloorMap routes "up" and "down" elsewhere for this reason. For room "4",
                // indexes 1–3 get (4, 8), using GetWalkMapInt.
                newShip.updateFloorMap(aPosition, 1, aFloor, System.Convert.ToInt32(aRoom), GetWalkMapInt(System.Convert.ToInt32(aRoom)));
                newShip.updateFloorMap(aPosition, 2, aFloor, System.Convert.ToInt32(aRoom), GetWalkMapInt(System.Convert.ToInt32(aRoom)));
                newShip.updateFloorMap(aPosition, 3, aFloor, System.Convert.ToInt32(aRoom), GetWalkMapInt(System.Convert.ToInt32(aRoom)));
                // Index 4 gets the same fixed value as the empty tiles, whatever the room.
                newShip.updateFloorMap(aPosition, 4, aFloor, 100, 22);
            }
        }

        //gets the not created rooms
        private static System.Collections.Generic.List<string> getNonCreatedRoomList()
        {
            // Adds the unformatted name for each room id 0–9, then removes it as soon as any tile
            // named "id_floor_place" exists. Floors 1–3 are searched, up to maxSize positions
            // each.
            System.Collections.Generic.List<string> rooms = new System.Collections.Generic.List<string>();
            for (int roomId = 0; roomId < 10; roomId++)
            {
                rooms.Add(SelectedRoomName(roomId, false));

                for (int floorId = 1; floorId < 4; floorId++)
                {
                    for (int place = 0; place < Player.Commander.commanderShip.maxSize; place++)
                    {
                        GameObject roomObject = GameObject.Find(roomId + "_" + floorId + "_" + place);
                        if (roomObject && rooms.Contains(SelectedRoomName(roomId, false)))
                        {
                            rooms.Remove(SelectedRoomName(roomId, false));
                        }
                    }
                }
            }

            return rooms;
        }

        //loads the previous ship layout
        public static void LoadPreviousShipLayout()
        {
            // Layouts are saved per ship size and told apart by file extension. Ship ids outside
            // 0–2 keep the "*.PSL" pattern.
            if (ship_Selection.PreviousShipLayout)
            {
                //first read through directory for the previous layout file
                var dir = new System.IO.DirectoryInfo(Application.persistentDataPath);
                string extension = "*.PSL";

                switch (ship_Selection.selectedShip)
                {
                    case 0:
                        extension = "*.PSL";
                        break;
                    case 1:
                        extension = "*.PML";
                        break;
                    case 2:
                        extension = "*.PHL";
                        break;
                }

                // The newest matching file in persistentDataPath wins, judged by last write time,
                // whatever its name.
                var myFileInfos = dir.GetFiles(extension).OrderByDescending(f => f.LastWriteTime).ToList();

                //if there is no files avaliable, then just use default settings
                if(myFileInfos.Count > 0)
                {
                    // Only the file name, not the full path, is passed on. Rooms are loaded before
                    // the objects placed in them.
                    string ShipFile = myFileInfos[0].Name;

                    RoomsControls.rooms.LoadRooms(ShipFile);
                    shipObjects.ship_objects.LoadPreviousShipObjects(ShipFile);
                }
            }
        }

        //saves the previous ship layout
        public static void SavePreviousShipLayout()
        {
            // The extension is chosen from the commander ship's id using the same mapping as the
            // loader, and ids outside 0–2 keep ".PSL". The saved name is therefore
            // "PreviousLoadout" plus that extension.
            string extension = ".PSL";
            switch (Player.Commander.commanderShip.GetShipId())
            {
                case 0:
                    extension = ".PSL";
                    break;
                case 1:
                    extension = ".PML";
                    break;
                case 2:
                    extension = ".PHL";
                    break;
            }
            // Any existing save under that name is deleted first. Both the room and the object
            // data are then written to the same name, rooms first.
            if (ES2.Exists("PreviousLoadout" + extension))
            {
                ES2.Delete("PreviousLoadout" + extension);
            }

            RoomsControls.rooms.SaveRooms("PreviousLoadout" + extension);
            shipObjects.ship_objects.SaveShipObjects("PreviousLoadout" + extension);
        }

        //loads the default room layout for the ship
        public static void LoadDefaultRoomLayout()
        {
            // Repeats the flag check so direct callers also respect the default-layout setting.
            if (!ship_Selection.DefaultShipLayout)
                return;

            // Each ship id has a fixed list of addRoom calls, labelled by the comments beside
            // them. Ids outside 0–2 add no rooms.
            switch (ship_Selection.selectedShip)
            {
                case 0:
                    //command room
                    RoomsControls.rooms.addRoom(23, 36, 0, 4, true);
                    RoomsControls.rooms.addRoom(21, 33, 1, 3, true);

                    //crew quarters
                    RoomsControls.rooms.addRoom(2, 9, 2, 3, true);

                    //bar
                    RoomsControls.rooms.addRoom(2, 11, 3, 4, true);

                    //cafeteria
                    RoomsControls.rooms.addRoom(11, 21, 6, 4, true);

                    //captains room
                    RoomsControls.rooms.addRoom(9, 21, 8, 3, true);
                    break;

                case 1:
                    //command room
                    RoomsControls.rooms.addRoom(3, 22, 0, 2, true);
                    RoomsControls.rooms.addRoom(25, 39, 1, 3, true);

                    //crew quarters
                    RoomsControls.rooms.addRoom(3, 13, 2, 3, true);

                    //bar
                    RoomsControls.rooms.addRoom(13, 23, 3, 3, true);

                    //cafeteria
                    RoomsControls.rooms.addRoom(2, 13, 6, 1, true);

                    //bathroom
                    RoomsControls.rooms.addRoom(39, 51, 8, 3, true);

                    //medical bay
                    RoomsControls.rooms.addRoom(51, 60, 9, 3, true);
                    break;

                case 2:
                    //command room
                    RoomsControls.rooms.addRoom(2, 25, 0, 1, true);
                    RoomsControls.rooms.addRoom(27, 38, 1, 2, true);
                    RoomsControls.rooms.addRoom(40, 60, 1, 3, true);

                    //crew quarters
                    RoomsControls.rooms.addRoom(3, 13, 2, 2, true);

                    //bar
                    RoomsControls.rooms.addRoom(13, 24, 3, 2, true);

                    //cafeteria
                    RoomsControls.rooms.addRoom(27, 40, 6, 3, true);

                    //bathroom
                    RoomsControls.rooms.addRoom(3, 24, 8, 3, true);

                    //medical bay
                    RoomsControls.rooms.addRoom(38, 51, 9, 2, true);
                    break;
            }
        }

        //loads the default room objects for the ship
        public static void LoadDefaultRoomObjects()
        {
            // Unlike LoadDefaultRoomLayout, this method does not check the default-layout flag, so
            // callers must. LoadBattleshipSprite does. Ids outside 0–2 place nothing.
            switch (ship_Selection.selectedShip)
            {
                case 0:
                    //command deck
                    AddRoomObject(4, 31, 2, GameObject.Find("0_4_31_2"), Globals.ObjectList.ObjectTypes.COMMAND_CONSOLE_DOWN);
                    // Each target tile is found by a name built from room id, floor, x and y. For
                    // example, "0_4_26_0" pairs with floor 4, x 26, y 0. If no object has that
                    // name, Find returns null, and the null is passed on.
                    AddRoomObject(4, 26, 0, GameObject.Find("0_4_26_0"), Globals.ObjectList.ObjectTypes.COMMAND_CONSOLE_UP);
                    AddRoomObject(4, 33, 2, GameObject.Find("0_4_33_2"), Globals.ObjectList.ObjectTypes.WEAPON_COMMAND_CONSOLE_DOWN);
                    AddRoomObject(4, 28, 0, GameObject.Find("0_4_28_0"), Globals.ObjectList.ObjectTypes.WEAPON_COMMAND_CONSOLE_UP);
                    AddRoomObject(4, 26, 2, GameObject.Find("0_4_26_2"), Globals.ObjectList.ObjectTypes.GALAXY_MAP);
                    AddRoomObject(4, 30, 0, GameObject.Find("0_4_30_0"), Globals.ObjectList.ObjectTypes.COMMANDER_CHAIR);
                    AddRoomObject(4, 33, 0, GameObject.Find("0_4_33_0"), Globals.ObjectList.ObjectTypes.FLIGHT_STICK);
                    // A y of -1 marks a wall object. Its target name omits the y part, as in
                    // "0_4_32".
                    AddRoomObject(4, 32, -1, GameObject.Find("0_4_32"), Globals.ObjectList.ObjectTypes.AUTO_PILOT_MONITOR);

                    //crew quarters
                    AddRoomObject(3, 24, 0, GameObject.Find("1_3_24_0"), Globals.ObjectList.ObjectTypes.CREW_BED_DOUBLE);
                    AddRoomObject(3, 30, 0, GameObject.Find("1_3_30_0"), Globals.ObjectList.ObjectTypes.CREW_BED_DOUBLE);
                    AddRoomObject(3, 24, 2, GameObject.Find("1_3_24_2"), Globals.ObjectList.ObjectTypes.CREW_BED_DOUBLE);
                    AddRoomObject(3, 27, 0, GameObject.Find("1_3_27_0"), Globals.ObjectList.ObjectTypes.LOCKERS);
                    AddRoomObject(3, 30, 2, GameObject.Find("1_3_30_2"), Globals.ObjectList.ObjectTypes.GAME_BOARD);

                    //bar
                    AddRoomObject(3, 6, 0, GameObject.Find("2_3_6_0"), Globals.ObjectList.ObjectTypes.FULL_BAR);
                    AddRoomObject(3, 6, -1, GameObject.Find("2_3_6"), Globals.ObjectList.ObjectTypes.BAR_TV);
                    AddRoomObject(3, 9, 0, GameObject.Find("2_3_4_0"), Globals.ObjectList.ObjectTypes.JUKEBOX);

                    //bathroom
                    AddRoomObject(4, 5, 0, GameObject.Find("3_4_5_0"), Globals.ObjectList.ObjectTypes.SHOWER_UP);
                    AddRoomObject(4, 8, 0, GameObject.Find("3_4_8_0"), Globals.ObjectList.ObjectTypes.BATHROOM_STALL_UP);
                    AddRoomObject(4, 8, 2, GameObject.Find("3_4_8_2"), Globals.ObjectList.ObjectTypes.BATHROOM_STALL_DOWN);

                    //cafeteria
                    AddRoomObject(4, 15, 0, GameObject.Find("6_4_15_0"), Globals.ObjectList.ObjectTypes.FOOD_REPLICATOR);
                    AddRoomObject(4, 18, 0, GameObject.Find("6_4_18_0"), Globals.ObjectList.ObjectTypes.CAFE_TABLE);
                    AddRoomObject(4, 14, 2, GameObject.Find("6_4_14_2"), Globals.ObjectList.ObjectTypes.CAFE_TABLE);
                    AddRoomObject(4, 18, 2, GameObject.Find("6_4_18_2"), Globals.ObjectList.ObjectTypes.CAFE_TABLE);

                    //engines room
                    AddRoomObject(3, 15, 0, GameObject.Find("8_3_15_0"), Globals.ObjectList.ObjectTypes.GENERATOR_SMALL);
                    AddRoomObject(3, 18, 0, GameObject.Find("8_3_18_0"), Globals.ObjectList.ObjectTypes.FUEL_TANK);
                    AddRoomObject(3, 18, 2, GameObject.Find("8_3_18_2"), Globals.ObjectList.ObjectTypes.FTL_DRIVE);
                    AddRoomObject(3, 12, 0, GameObject.Find("8_3_12_0"), Globals.ObjectList.ObjectTypes.WEAPON_STORAGE);
                    AddRoomObject(3, 12, 2, GameObject.Find("8_3_12_2"), Globals.ObjectList.ObjectTypes.SHIELD_STORAGE);
                    break;

                case 1:
                    //command deck
                    AddRoomObject(2, 6, 0, GameObject.Find("0_2_6_0"), Globals.ObjectList.ObjectTypes.COMMAND_CONSOLE_UP);
                    AddRoomObject(2, 8, 0, GameObject.Find("0_2_8_0"), Globals.ObjectList.ObjectTypes.COMMAND_CONSOLE_UP);
                    AddRoomObject(2, 10, 0, GameObject.Find("0_2_10_0"), Globals.ObjectList.ObjectTypes.COMMAND_CONSOLE_UP);
                    AddRoomObject(2, 6, 2, GameObject.Find("0_2_6_2"), Globals.ObjectList.ObjectTypes.WEAPON_COMMAND_CONSOLE_DOWN);
                    AddRoomObject(2, 8, 2, GameObject.Find("0_2_8_2"), Globals.ObjectList.ObjectTypes.WEAPON_COMMAND_CONSOLE_DOWN);
                    AddRoomObject(2, 10, 2, GameObject.Find("0_2_10_2"), Globals.ObjectList.ObjectTypes.WEAPON_COMMAND_CONSOLE_DOWN);
                    AddRoomObject(2, 14, 2, GameObject.Find("0_2_14_2"), Globals.ObjectList.ObjectTypes.GALAXY_MAP);
                    AddRoomObject(2, 13, 0, GameObject.Find("0_2_13_0"), Globals.ObjectList.ObjectTypes.COMMANDER_CHAIR);
                    AddRoomObject(2, 16, 0, GameObject.Find("0_2_16_0"), Globals.ObjectList.ObjectTypes.FLIGHT_STICK);
                    AddRoomObject(2, 19, 0, GameObject.Find("0_2_19_0"), Globals.ObjectList.ObjectTypes.FLIGHT_STICK);
                    AddRoomObject(2, 19, 2, GameObject.Find("0_2_19_2"), Globals.ObjectList.ObjectTypes.FLIGHT_STICK);
                    AddRoomObject(2, 13, -1, GameObject.Find("0_2_13"), Globals.ObjectList.ObjectTypes.AUTO_PILOT_MONITOR);
                    AddRoomObject(2, 11, -1, GameObject.Find("0_2_11"), Globals.ObjectList.ObjectTypes.TARGETING_MONITOR);
                    AddRoomObject(2, 15, -1, GameObject.Find("0_2_15"), Globals.ObjectList.ObjectTypes.TARGETING_MONITOR);


                    //crew quarters
                    AddRoomObject(3, 29, 0, GameObject.Find("1_3_29_0"), Globals.ObjectList.ObjectTypes.CREW_BED_DOUBLE);
                    AddRoomObject(3, 32, 0, GameObject.Find("1_3_32_0"), Globals.ObjectList.ObjectTypes.CREW_BED_DOUBLE);
                    AddRoomObject(3, 35, 0, GameObject.Find("1_3_35_0"), Globals.ObjectList.ObjectTypes.CREW_BED_DOUBLE);
                    AddRoomObject(3, 29, 2, GameObject.Find("1_3_29_2"), Globals.ObjectList.ObjectTypes.CREW_BED_DOUBLE);
                    AddRoomObject(3, 35, 2, GameObject.Find("1_3_35_2"), Globals.ObjectList.ObjectTypes.CREW_BED_DOUBLE);
                    AddRoomObject(3, 29, -1, GameObject.Find("1_3_29"), Globals.ObjectList.ObjectTypes.CREW_POSTER_RECRUITMENT);
                    AddRoomObject(3, 31, -1, GameObject.Find("1_3_31"), Globals.ObjectList.ObjectTypes.CREW_POSTER_FEMALE_BATHING_SUIT);
                    AddRoomObject(3, 33, -1, GameObject.Find("1_3_33"), Globals.ObjectList.ObjectTypes.CREW_POSTER_FEMALE_BATHING_SUIT);
                    AddRoomObject(3, 35, -1, GameObject.Find("1_3_35"), Globals.ObjectList.ObjectTypes.CREW_POSTER_WORKOUT);

                    //bar
                    AddRoomObject(3, 7, 0, GameObject.Find("2_3_7_0"), Globals.ObjectList.ObjectTypes.FULL_BAR);
                    AddRoomObject(3, 7, -1, GameObject.Find("2_3_7"), Globals.ObjectList.ObjectTypes.BAR_TV);
                    AddRoomObject(3, 5, 0, GameObject.Find("2_3_5_0"), Globals.ObjectList.ObjectTypes.JUKEBOX);
                    AddRoomObject(3, 6, 2, GameObject.Find("2_3_6_2"), Globals.ObjectList.ObjectTypes.BAR_TABLE);
                    AddRoomObject(3, 10, 0, GameObject.Find("2_3_10_0"), Globals.ObjectList.ObjectTypes.BAR_TABLE);
                    AddRoomObject(3, 9, 2, GameObject.Find("2_3_10_2"), Globals.ObjectList.ObjectTypes.BAR_TABLE);

                    //bathroom
                    AddRoomObject(3, 16, 0, GameObject.Find("3_3_16_0"), Globals.ObjectList.ObjectTypes.SHOWER_UP);
                    AddRoomObject(3, 16, 2, GameObject.Find("3_3_16_2"), Globals.ObjectList.ObjectTypes.SHOWER_DOWN);
                    AddRoomObject(3, 20, 0, GameObject.Find("3_3_20_0"), Globals.ObjectList.ObjectTypes.BATHROOM_STALL_UP);
                    AddRoomObject(3, 20, 2, GameObject.Find("3_3_20_2"), Globals.ObjectList.ObjectTypes.BATHROOM_STALL_DOWN);

                    //cafeteria
                    AddRoomObject(1, 9, 0, GameObject.Find("6_1_9_0"), Globals.ObjectList.ObjectTypes.FOOD_REPLICATOR);
                    AddRoomObject(1, 5, 2, GameObject.Find("6_1_5_2"), Globals.ObjectList.ObjectTypes.CAFE_TABLE);
                    AddRoomObject(1, 9, 2, GameObject.Find("6_1_9_2"), Globals.ObjectList.ObjectTypes.CAFE_TABLE);
                    AddRoomObject(1, 7, 0, GameObject.Find("6_1_7_0"), Globals.ObjectList.ObjectTypes.TRASH_CAN);
                    AddRoomObject(1, 5, 0, GameObject.Find("6_1_5_0"), Globals.ObjectList.ObjectTypes.VENDING_MACHINE);

                    //engines room
                    AddRoomObject(3, 42, 0, GameObject.Find("8_3_42_0"), Globals.ObjectList.ObjectTypes.GENERATOR_SMALL);
                    AddRoomObject(3, 45, 0, GameObject.Find("8_3_45_0"), Globals.ObjectList.ObjectTypes.FUEL_TANK);
                    AddRoomObject(3, 48, 0, GameObject.Find("8_3_48_0"), Globals.ObjectList.ObjectTypes.FTL_DRIVE);
                    AddRoomObject(3, 42, 2, GameObject.Find("8_3_42_2"), Globals.ObjectList.ObjectTypes.SHIELD_STORAGE);
                    AddRoomObject(3, 47, 2, GameObject.Find("8_3_47_2"), Globals.ObjectList.ObjectTypes.WEAPON_STORAGE);

                    //medical bay
                    AddRoomObject(3, 54, 0, GameObject.Find("9_3_54_0"), Globals.ObjectList.ObjectTypes.MEDICAL_DESK);
                    AddRoomObject(3, 56, 0, GameObject.Find("9_3_56_0"), Globals.ObjectList.ObjectTypes.MEDICAL_CABINET);
                    AddRoomObject(3, 57, 2, GameObject.Find("9_3_57_2"), Globals.ObjectList.ObjectTypes.MEDICAL_BED);

                    break;

                case 2:
                    //command deck
                    AddRoomObject(1, 5, 0, GameObject.Find("0_1_5_0"), Globals.ObjectList.ObjectTypes.COMMAND_CONSOLE_UP);
                    AddRoomObject(1, 7, 0, GameObject.Find("0_1_7_0"), Globals.ObjectList.ObjectTypes.COMMAND_CONSOLE_UP);
                    AddRoomObject(1, 9, 0, GameObject.Find("0_1_9_0"), Globals.ObjectList.ObjectTypes.COMMAND_CONSOLE_UP);
                    AddRoomObject(1, 11, 0, GameObject.Find("0_1_11_0"), Globals.ObjectList.ObjectTypes.COMMAND_CONSOLE_UP);
                    AddRoomObject(1, 13, 0, GameObject.Find("0_1_13_0"), Globals.ObjectList.ObjectTypes.WEAPON_COMMAND_CONSOLE_UP);
                    AddRoomObject(1, 8, 2, GameObject.Find("0_1_8_2"), Globals.ObjectList.ObjectTypes.WEAPON_COMMAND_CONSOLE_DOWN);
                    AddRoomObject(1, 10, 2, GameObject.Find("0_1_10_2"), Globals.ObjectList.ObjectTypes.WEAPON_COMMAND_CONSOLE_DOWN);
                    AddRoomObject(1, 16, 2, GameObject.Find("0_1_16_2"), Globals.ObjectList.ObjectTypes.WEAPON_COMMAND_CONSOLE_DOWN);
                    AddRoomObject(1, 5, 2, GameObject.Find("0_1_5_2"), Globals.ObjectList.ObjectTypes.GALAXY_MAP);
                    AddRoomObject(1, 15, 0, GameObject.Find("0_1_15_0"), Globals.ObjectList.ObjectTypes.COMMANDER_CHAIR);
                    AddRoomObject(1, 19, 0, GameObject.Find("0_1_19_0"), Globals.ObjectList.ObjectTypes.FLIGHT_STICK);
                    AddRoomObject(1, 22, 0, GameObject.Find("0_1_22_0"), Globals.ObjectList.ObjectTypes.FLIGHT_STICK);
                    AddRoomObject(1, 19, 2, GameObject.Find("0_1_19_2"), Globals.ObjectList.ObjectTypes.FLIGHT_STICK);
                    AddRoomObject(1, 22, 2, GameObject.Find("0_1_22_2"), Globals.ObjectList.ObjectTypes.FLIGHT_STICK);
                    AddRoomObject(1, 13, -1, GameObject.Find("0_1_13"), Globals.ObjectList.ObjectTypes.AUTO_PILOT_MONITOR);
                    AddRoomObject(1, 9, -1, GameObject.Find("0_1_9"), Globals.ObjectList.ObjectTypes.TARGETING_MONITOR);
                    AddRoomObject(1, 11, -1, GameObject.Find("0_1_11"), Globals.ObjectList.ObjectTypes.TARGETING_MONITOR);
                    AddRoomObject(1, 15, -1, GameObject.Find("0_1_15"), Globals.ObjectList.ObjectTypes.TARGETING_MONITOR);
                    AddRoomObject(1, 17, -1, GameObject.Find("0_1_17"), Globals.ObjectList.ObjectTypes.TARGETING_MONITOR);

                    //crew quarters
                    AddRoomObject(2, 30, 2, GameObject.Find("1_2_30_2"), Globals.ObjectList.ObjectTypes.GAME_BOARD);
                    AddRoomObject(2, 31, 0, GameObject.Find("1_2_31_0"), Globals.ObjectList.ObjectTypes.CREW_BED_DOUBLE);
                    AddRoomObject(2, 34, 2, GameObject.Find("1_2_34_2"), Globals.ObjectList.ObjectTypes.CREW_BED_DOUBLE);
                    AddRoomObject(2, 34, 0, GameObject.Find("1_2_34_0"), Globals.ObjectList.ObjectTypes.LOCKERS);

                    AddRoomObject(3, 44, 0, GameObject.Find("1_3_44_0"), Globals.ObjectList.ObjectTypes.CREW_BED_DOUBLE);
                    AddRoomObject(3, 47, 0, GameObject.Find("1_3_47_0"), Globals.ObjectList.ObjectTypes.CREW_BED_DOUBLE);
                    AddRoomObject(3, 53, 0, GameObject.Find("1_3_53_0"), Globals.ObjectList.ObjectTypes.CREW_BED_DOUBLE);
                    AddRoomObject(3, 56, 0, GameObject.Find("1_3_56_0"), Globals.ObjectList.ObjectTypes.CREW_BED_DOUBLE);
                    AddRoomObject(3, 50, 0, GameObject.Find("1_3_50_0"), Globals.ObjectList.ObjectTypes.LOCKERS);
                    AddRoomObject(3, 44, 2, GameObject.Find("1_3_44_2"), Globals.ObjectList.ObjectTypes.CREW_BED_DOUBLE);
                    AddRoomObject(3, 56, 2, GameObject.Find("1_3_56_2"), Globals.ObjectList.ObjectTypes.CREW_BED_DOUBLE);
                    AddRoomObject(3, 47, 2, GameObject.Find("1_3_47_2"), Globals.ObjectList.ObjectTypes.GAME_BOARD);
                    AddRoomObject(3, 53, 2, GameObject.Find("1_3_53_2"), Globals.ObjectList.ObjectTypes.GAME_BOARD);

                    //bar
                    AddRoomObject(2, 8, 0, GameObject.Find("2_2_8_0"), Globals.ObjectList.ObjectTypes.FULL_BAR);
                    AddRoomObject(2, 8, -1, GameObject.Find("2_2_8"), Globals.ObjectList.ObjectTypes.BAR_TV);
                    AddRoomObject(2, 6, 0, GameObject.Find("2_2_6_0"), Globals.ObjectList.ObjectTypes.JUKEBOX);
                    AddRoomObject(2, 6, 2, GameObject.Find("2_2_6_2"), Globals.ObjectList.ObjectTypes.BAR_TABLE);
                    AddRoomObject(2, 10, 2, GameObject.Find("2_2_10_2"), Globals.ObjectList.ObjectTypes.BAR_TABLE);

                    //bathroom
                    AddRoomObject(2, 16, 0, GameObject.Find("3_2_16_0"), Globals.ObjectList.ObjectTypes.SHOWER_UP);
                    AddRoomObject(2, 16, 2, GameObject.Find("3_2_16_2"), Globals.ObjectList.ObjectTypes.SHOWER_DOWN);
                    AddRoomObject(2, 20, 0, GameObject.Find("3_2_20_0"), Globals.ObjectList.ObjectTypes.BATHROOM_STALL_UP);
                    AddRoomObject(2, 20, 2, GameObject.Find("3_2_20_2"), Globals.ObjectList.ObjectTypes.BATHROOM_STALL_DOWN);

                    //cafeteria
                    AddRoomObject(3, 30, 0, GameObject.Find("6_3_30_0"), Globals.ObjectList.ObjectTypes.FOOD_REPLICATOR);
                    AddRoomObject(3, 37, 0, GameObject.Find("6_3_37_0"), Globals.ObjectList.ObjectTypes.FOOD_REPLICATOR);
                    AddRoomObject(3, 31, 2, GameObject.Find("6_3_31_2"), Globals.ObjectList.ObjectTypes.CAFE_TABLE);
                    AddRoomObject(3, 35, 2, GameObject.Find("6_3_35_2"), Globals.ObjectList.ObjectTypes.CAFE_TABLE);
                    AddRoomObject(3, 32, 0, GameObject.Find("6_3_32_0"), Globals.ObjectList.ObjectTypes.TRASH_CAN);
                    AddRoomObject(3, 37, 2, GameObject.Find("6_3_37_2"), Globals.ObjectList.ObjectTypes.TRASH_CAN);
                    AddRoomObject(3, 34, 0, GameObject.Find("6_3_34_0"), Globals.ObjectList.ObjectTypes.VENDING_MACHINE);

                    //engines room
                    AddRoomObject(3, 7, 0, GameObject.Find("8_3_7_0"), Globals.ObjectList.ObjectTypes.GENERATOR_SMALL);
                    AddRoomObject(3, 10, 0, GameObject.Find("8_3_10_0"), Globals.ObjectList.ObjectTypes.GENERATOR_SMALL);
                    AddRoomObject(3, 16, 0, GameObject.Find("8_3_16_0"), Globals.ObjectList.ObjectTypes.FUEL_TANK);
                    AddRoomObject(3, 19, 0, GameObject.Find("8_3_19_0"), Globals.ObjectList.ObjectTypes.FUEL_TANK);
                    AddRoomObject(3, 13, 0, GameObject.Find("8_3_13_0"), Globals.ObjectList.ObjectTypes.FTL_DRIVE);
                    AddRoomObject(3, 7, 2, GameObject.Find("8_3_7_2"), Globals.ObjectList.ObjectTypes.WEAPON_STORAGE);
                    AddRoomObject(3, 9, 2, GameObject.Find("8_3_9_2"), Globals.ObjectList.ObjectTypes.WEAPON_STORAGE);
                    AddRoomObject(3, 11, 2, GameObject.Find("8_3_11_2"), Globals.ObjectList.ObjectTypes.WEAPON_STORAGE);
                    AddRoomObject(3, 15, 2, GameObject.Find("8_3_15_2"), Globals.ObjectList.ObjectTypes.SHIELD_STORAGE);
                    AddRoomObject(3, 17, 2, GameObject.Find("8_3_17_2"), Globals.ObjectList.ObjectTypes.SHIELD_STORAGE);
                    AddRoomObject(3, 19, 2, GameObject.Find("8_3_19_2"), Globals.ObjectList.ObjectTypes.SHIELD_STORAGE);

                    //medical bay
                    AddRoomObject(2, 42, 0, GameObject.Find("9_2_42_0"), Globals.ObjectList.ObjectTypes.MEDICAL_DESK);
                    AddRoomObject(2, 48, 0, GameObject.Find("9_2_48_0"), Globals.ObjectList.ObjectTypes.MEDICAL_CABINET);
                    AddRoomObject(2, 45, 0, GameObject.Find("9_2_45_0"), Globals.ObjectList.ObjectTypes.MEDICAL_BED);
                    AddRoomObject(2, 42, 2, GameObject.Find("9_2_42_2"), Globals.ObjectList.ObjectTypes.MEDICAL_BED);
                    AddRoomObject(2, 46, 2, GameObject.Find("9_2_46_2"), Globals.ObjectList.ObjectTypes.MEDICAL_BED);
                    break;
            }
        }

        //adds a room object to the ship
        public static void AddRoomObject(int floorId, int xPos, int yPos, GameObject gameObject, Globals.ObjectList.ObjectTypes objectType)
        {
            // The room is looked up from the x position and floor. The target tile GameObject is
            // not used for this lookup.
            int roomId = RoomsControls.rooms.getRoomId(xPos, floorId);
            // The object's prefab is loaded from the Resources path for its type and instantiated
            // here, before the room check.
            GameObject aType = GameObject.Instantiate(Resources.Load(shipObjects.ship_objects.GetGameObjectString(objectType))) as GameObject;
            RoomsControls.room currentRoom = RoomsControls.rooms.getRoom(roomId);
            // Any negative y marks a wall-mounted object. The default layouts pass -1 for these.
            bool isWallTile = yPos < 0;
            if (currentRoom != null)
            {
                // Nothing is drawn when the position belongs to no room.
                shipObjects.ship_object_creation.drawFinalObject(currentRoom, gameObject, xPos, yPos, floorId, isWallTile, shipObjects.ship_objects.getObjectClass(objectType), objectType, aType);
            }
        }

        //draws the ship creation window
        public static void drawShipCreation()
        {
            // GUI.Window is Unity immediate-mode GUI, so this must be called from an OnGUI pass.
            if (confirmShipLayout)
            {
                // The window is half the screen in each dimension, spans 25% to 75% of the width,
                // and starts 10% down from the top.
                GUI.Window(1, new Rect((Screen.width * 0.25f), (Screen.height * 0.10f), Screen.width * 0.5f, Screen.height * 0.5f), drawWindow, "BEGIN RECRUITMENT?");
            }

            // GUI.enabled is set back to true so that GUI drawn afterwards is not left disabled.
            GUI.enabled = true;
        }

        //updates the room list
        private static void updateRoomList()
        {
            // Switches on the walk-map number, so selection 2 gives 4, which selects the bar
            // lists. The value 20, from an out-of-range selection, matches no case and keeps the
            // previous object lists.
            switch (GetWalkMapInt(selectedRoom))
            {
                case 4:
                    objectList = shipObjects.ship_objects.barSprites;
                    objectTypesList = shipObjects.ship_objects.barObjectTypes;
                    break;
                case 6:
                    objectList = shipObjects.ship_objects.bathroomSprites;
                    objectTypesList = shipObjects.ship_objects.bathroomObjectTypes;
                    break;
                case 8:
                    objectList = shipObjects.ship_objects.briefingRoomSprites;
                    objectTypesList = shipObjects.ship_objects.briefingObjectTypes;
                    break;
                case 0:
                    objectList = shipObjects.ship_objects.commandDeckSprites;
                    objectTypesList = shipObjects.ship_objects.commandDeckObjectTypes;
                    break;
                case 10:
                    objectList = shipObjects.ship_objects.brigSprites;
                    objectTypesList = shipObjects.ship_objects.brigObjectTypes;
                    break;
                case 12:
                    objectList = shipObjects.ship_objects.cafeteriaSprites;
                    objectTypesList = shipObjects.ship_objects.cafeteriaObjectTypes;
                    break;
                case 14:
                    objectList = shipObjects.ship_objects.captainRoomSprites;
                    objectTypesList = shipObjects.ship_objects.captainRoomObjectTypes;
                    break;
                case 2:
                    objectList = shipObjects.ship_objects.crewQuartersSprites;
                    objectTypesList = shipObjects.ship_objects.crewQuartersObjectTypes;
                    break;
                case 16:
                    objectList = shipObjects.ship_objects.engineSprites;
                    objectTypesList = shipObjects.ship_objects.engineObjectTypes;
                    break;
                case 18:
                    objectList = shipObjects.ship_objects.medicalSprites;
                    objectTypesList = shipObjects.ship_objects.medicalObjectTypes;
                    break;
            }
            // The wall lists are refreshed for every selection, including ones that matched no
            // case above.
            wallList = ship_Selection.getWallSprites(selectedRoom);
            previewWallList = ship_Selection.getPreviewWallSprites(selectedRoom);
        }

        //returns the currently selected room object types
        public static System.Collections.Generic.List<Globals.ObjectList.ObjectTypes> GetObjectTypeList()
        {
            // All four getters recompute the lists first, so each one reflects the latest
            // selectedRoom. Each returns the shared list reference.
            updateRoomList();
            return objectTypesList;
        }

        //returns the currently selected room sprite list
        public static System.Collections.Generic.List<Sprite> GetObjectList()
        {
            updateRoomList();
            return objectList;
        }

        //returns the currently selected wall list
        public static System.Collections.Generic.List<Sprite> GetWallList()
        {
            updateRoomList();
            return wallList;
        }

        //return the selected walls as a preview layout
        public static System.Collections.Generic.List<Sprite> GetPreviewWallList()
        {
            updateRoomList();
            return previewWallList;
        }

        //updates the currently selected object textures
        public static Texture2D[] UpdateObjectTextures()
        {
            // Each call allocates new textures, one per sprite, in the order of the current object
            // list.
            updateRoomList();

            int count = 0;
            Texture2D[] retval = new Texture2D[objectList.Count];

            foreach (Sprite sprite in objectList)
            {
                // Copies the sprite's region out of its atlas. A sprite with a textureRect of (64,
                // 0, 32, 48) becomes a 32 × 48 texture of those pixels. Unity's GetPixels needs
                // the source texture to be readable.
                Texture2D extractedTexture = new Texture2D((int)sprite.rect.width, (int)sprite.rect.height);
                Color[] pixels = sprite.texture.GetPixels((int)sprite.textureRect.x, (int)sprite.textureRect.y, (int)sprite.textureRect.width, (int)sprite.textureRect.height);
                extractedTexture.SetPixels(pixels);
                extractedTexture.Apply();
                retval[count] = extractedTexture;
                count++;
            }

            return retval;
        }

        //adds a personal ship to the battleships hangar bay
        public static void purchasePersonalShip(int aShipId, Texture aShipTexture)
        {
            // At most seven ships are placed. The bay used is "hangar_" plus totalShips, so the
            // first purchase fills hangar_0.
            if (totalShips < 7)
            {
                // Relies on the bay named by the current count existing in the scene. Hangar bays
                // are created with names hangar_0 upward.
                GameObject shipObject = GameObject.Find("hangar_" + totalShips);

                SpriteRenderer shipSprite = shipObject.GetComponent<SpriteRenderer>();

                BoxCollider2D shipCollider = shipObject.GetComponent<BoxCollider2D>();

                shipSprite.enabled = true;

                // The ship id picks the power-armor type and its hangar sprite, which is frame 21
                // of the matching sprite array.
                switch (aShipId)
                {
                    case 0:
                        // addShip receives the same bay object, looked up again by name, along
                        // with the slot index.
                        shipSprite.sprite = ship_Selection.lightMechArmor[21];
                        Player.Commander.addShip(new LightPowerArmor(), GameObject.Find("hangar_" + totalShips), totalShips, aShipTexture);
                        break;

                    case 1:
                        shipSprite.sprite = ship_Selection.mediumMechArmor[21];
                        Player.Commander.addShip(new MediumPowerArmor(), GameObject.Find("hangar_" + totalShips), totalShips, aShipTexture);
                        break;

                    case 2:
                        shipSprite.sprite = ship_Selection.heavyMechArmor[21];
                        Player.Commander.addShip(new HeavyPowerArmor(), GameObject.Find("hangar_" + totalShips), totalShips, aShipTexture);
                        break;

                    default:

                        break;

                }

                shipSprite.enabled = true;
                shipCollider.enabled = true;
                // Advances to the next bay. When this reaches 7, further purchases do nothing.
                totalShips++;
            }
            else
            {
                //warning no more hangar bays
            }
        }

        //gets current build selection
        public static BuildSelections getCurrentBuildSelection()
        {
            // Returns the shared static value that other pages may also set directly.
            return currentBuildSelection;
        }

        //repositions the existing floor tiles of the ship
        public static void initializeShipLocations()
        {
            // Clears the caches so the next createFloorMap rescans the moved tiles by name.
            FloorPlanObjects.Clear();
            FloorPlanObjectLookup.Clear();
            ShipFloorMapInitialized = false;
            GameObject roomObject = null;
            // Scans floors 1–4 and positions 0–69 by name. At each slot the first of empty,
            // hangar, up or down that exists is moved. Tiles already renamed to a room id are not
            // matched.
            for (int floor = 1; floor < 5; floor++)
            {
                for (int j = 0; j < 70; j++)
                {
                    roomObject = GameObject.Find("empty_" + floor + "_" + j);

                    //then check if the object is a hangar object
                    if (roomObject == null)
                    {
                        roomObject = GameObject.Find("hangar_" + floor + "_" + j);
                    }

                    //then check if the object is a stair object
                    if (roomObject == null)
                    {
                        roomObject = GameObject.Find("up_" + floor + "_" + j);
                    }

                    if (roomObject == null)
                    {
                        roomObject = GameObject.Find("down_" + floor + "_" + j);
                    }

                    //then we check if the game object exists
                    //if it does then we need to edit its position
                    if (roomObject != null)
                    {
                        Vector3 pos = roomObject.transform.position;
                        // Only x is reset, using the same formula as tile creation. Position 10
                        // gives −3.06 + 3.2 = 0.14, and y and z are kept.
                        pos.x = (float)(-3.06 + 0.32 * j);
                        roomObject.transform.position = pos;
                    }

                }
            }
        }

        //initialize the ship locations using variables
        public static void initializeShipLocations(int floor, int floorSize, System.Collections.Generic.List<int> floorUpLoc, System.Collections.Generic.List<int> floorDownLoc, int tunnelLoc, bool isHangar, GameObject aParent)
        {
            // Creates one row of floor tiles for one floor under aParent. The floor-map cache is
            // cleared and marked stale, so createFloorMap must run afterwards to register the new
            // tiles.
            FloorPlanObjects.Clear();
            ShipFloorMapInitialized = false;
            GameObject myFloor = null;
            GameObject upDownFloor = null;
            string floorType = string.Empty;
            float floorYPosition = 0;

            // Each floor has a fixed height. A floor number outside 1–4 leaves the row at y = 0.
            switch (floor)
            {
                case 1:
                    floorYPosition = 2.64f;
                    break;

                case 2:
                    floorYPosition = 0.08f;
                    break;

                case 3:
                    floorYPosition = -2.24f;
                    break;

                case 4:
                    floorYPosition = -5.12f;
                    break;
            }

            // Each position yields one tile named type_floor_position. The type is empty or
            // hangar, overridden by up, down or tunnel. For example, small-ship floor 4, position
            // 22 becomes "tunnel_4_22", and floor 3, position 1 becomes "down_3_1".
            for (int j = 0; j < floorSize; j++)
            {
                // Tiles are 0.32 apart starting at x −3.06. The depth j/1000 gives each tile a
                // slightly different z, so position 20 sits at (3.34, y, 0.02).
                Vector3 floorPos = new Vector3((float)(-3.06 + 0.32 * j), floorYPosition, System.Convert.ToSingle(j / 1000f));

                if (isHangar)
                {
                    // Hangar rows skip position 0 and the last position. For 53 positions, tiles
                    // occupy 1–51, with the left wall at 1 and the right wall at 51.
                    if (j == 0 || j > floorSize - 2)
                    {
                        continue;
                    }
                    if (j == 1)
                    {
                        myFloor = GameObject.Instantiate(Globals.GlobalVariables.hangarLeftWall, floorPos, Quaternion.identity) as GameObject;
                    }
                    else if (j == floorSize - 2)
                    {
                        myFloor = GameObject.Instantiate(Globals.GlobalVariables.hangarRightWall, floorPos, Quaternion.identity) as GameObject;
                    }
                    else
                    {
                        myFloor = GameObject.Instantiate(Globals.GlobalVariables.hangarFloorLit, floorPos, Quaternion.identity) as GameObject;
                    }
                    floorType = "hangar";
                }
                else
                {
                    // Since j stays below floorSize, only position 0 is skipped here. The right
                    // wall lands on the last position.
                    if (j == 0 || j > floorSize)
                    {
                        continue;
                    }
                    // The wall pieces are shifted left by 0.16 and 0.162, so they sit off the
                    // regular 0.32 grid.
                    if (j == 1)
                    {
                        Vector3 leftWallPos = floorPos;
                        leftWallPos.x -= 0.16f;
                        myFloor = GameObject.Instantiate(Globals.GlobalVariables.emptyLeftWall, leftWallPos, Quaternion.identity) as GameObject;
                    }
                    else
                        if (j == floorSize - 1)
                        {
                            Vector3 rightWallPos = floorPos;
                            rightWallPos.x -= 0.162f;
                            myFloor = GameObject.Instantiate(Globals.GlobalVariables.emptyRightWall, rightWallPos, Quaternion.identity) as GameObject;
                        }
                        else if (j % 3 == 0)
                        {
                            // Every third position that is not a wall uses the lit floor. For a
                            // 35-tile row that is 3, 6, … 33.
                            myFloor = GameObject.Instantiate(Globals.GlobalVariables.emptyFloorLit, floorPos, Quaternion.identity) as GameObject;
                        }
                        else
                        {
                            myFloor = GameObject.Instantiate(Globals.GlobalVariables.emptyFloor, floorPos, Quaternion.identity) as GameObject;
                        }
                    floorType = "empty";
                }

                //first check of the current floor is a stairs location
                //then check if the current floor is a down location
                if (floorUpLoc.Contains(j))
                {
                    // Up takes precedence over down when a position is in both lists, and a tunnel
                    // is placed only where neither applies.
                    floorType = "up";
                    if (isHangar)
                    {
                        upDownFloor = GameObject.Instantiate(Globals.GlobalVariables.stairsUpHangar, floorPos, Quaternion.identity) as GameObject;
                    }
                    else
                    {
                        upDownFloor = GameObject.Instantiate(Globals.GlobalVariables.stairsUp, floorPos, Quaternion.identity) as GameObject;
                    }
                    // The stairs are parented to the floor tile, so they are destroyed or moved
                    // with it. They sit 0.48 above the tile on hangar floors and 0.48 below it
                    // elsewhere.
                    upDownFloor.transform.parent = myFloor.transform;
                    Vector3 upFloorPos = upDownFloor.transform.position;

                    if (isHangar)
                    {
                        upFloorPos.y += 0.48f;
                    }
                    else
                    {
                        upFloorPos.y -= 0.48f;
                    }

                    upDownFloor.transform.position = upFloorPos;
                }
                else if (floorDownLoc.Contains(j))
                {
                    // Down stairs use one prefab for both floor kinds. Only the vertical offset
                    // differs.
                    floorType = "down";
                    upDownFloor = GameObject.Instantiate(Globals.GlobalVariables.stairsDown, floorPos, Quaternion.identity) as GameObject;
                    upDownFloor.transform.parent = myFloor.transform;
                    Vector3 downFloorPos = upDownFloor.transform.position;
                    if (isHangar)
                    {
                        downFloorPos.y += 0.48f;
                    }
                    else
                    {
                        downFloorPos.y -= 0.48f;
                    }
                    upDownFloor.transform.position = downFloorPos;
                }
                //if not check to see if its a tunnel location
                else if (j == tunnelLoc)
                {
                    // The tunnel is parented to the container rather than to the tile, and renamed
                    // to a plain "Tunnel". The tile itself carries the "tunnel_" name.
                    floorType = "tunnel";
                    GameObject tunnel = GameObject.Instantiate(Globals.GlobalVariables.tunnel, floorPos, Quaternion.identity) as GameObject;
                    tunnel.name = "Tunnel";
                    tunnel.transform.parent = aParent.transform;
                    Vector3 tunnelPos = tunnel.transform.position;
                    if (isHangar)
                    {
                        tunnelPos.y += 0.64f;
                    }
                    else
                    {
                        // On non-hangar floors the tunnel gets sorting order 17. Unity draws
                        // higher sorting orders on top, so it covers the tile's child set to 15
                        // below.
                        tunnel.GetComponent<SpriteRenderer>().sortingOrder = 17;
                        tunnelPos.y -= 0.32f;
                    }

                    tunnel.transform.position = tunnelPos;

                    // Only tiles that have a "tile_3" child are adjusted.
                    if (myFloor.transform.FindChild("tile_3") != null)
                    {
                        myFloor.transform.FindChild("tile_3").gameObject.GetComponent<SpriteRenderer>().sortingOrder = 15;
                    }
                }

                //set the specific name of the floor
                myFloor.name = floorType + "_" + floor + "_" + j;
                // myFloor always holds a tile here, because positions that produced none were
                // skipped with continue earlier in the loop.
                myFloor.transform.parent = aParent.transform;
            }
        }

        //initialize hangar bays on a ship and parent them to a battleship
        public static void initializeHangarBays(int numberOfBays, int hangarFloor, GameObject parentObject)
        {
            // Creates numberOfBays bays, named hangar_0 upward, which are the names
            // purchasePersonalShip looks up.
            for (int j = 0; j < numberOfBays; j++)
            {
                // Bays are 2.15 apart starting at x −2.15. Floor 4 gives y = 4.80 − 10.24 = −5.44,
                // so bay 6 sits at (10.75, −5.44).
                Vector3 hangarPosition = new Vector3((float)(-2.15 + 2.15 * j), (float)(4.80 - (hangarFloor * 2.56)));
                GameObject hangarBay = GameObject.Instantiate(Globals.GlobalVariables.hangarBay, hangarPosition, Quaternion.identity) as GameObject;
                hangarBay.transform.parent = parentObject.transform;
                hangarBay.transform.position = hangarPosition;
                hangarBay.name = "hangar_" + j;
            }
        }

        //initializes the ship skin and parity it to the battleship
        public static void initializeShipContainer(GameObject parentObject, GameObject shipContainer, int shipSelection)
        {
            // Each ship selection has its own skin offset. A selection outside 0–2 places the skin
            // at the origin.
            Vector3 roomPostiton;
            roomPostiton = new Vector3();
            if (shipSelection == 0)
            {
                roomPostiton = new Vector3(4.36f, -3.11f);
            }
            else if (shipSelection == 1)
            {
                roomPostiton = new Vector3(7.05f, -0.15f);
            }
            else if (shipSelection == 2)
            {
                roomPostiton = new Vector3(8.68f, -0.64f);
            }

            GameObject newShip = GameObject.Instantiate(shipContainer, roomPostiton, Quaternion.identity) as GameObject;
            newShip.transform.parent = parentObject.transform;
            newShip.transform.position = roomPostiton;
            // The skin is parented under the ship and named "ShipSprite", so RemoveBattleship
            // destroys it together with the ship.
            newShip.name = "ShipSprite";
        }
    }
}
