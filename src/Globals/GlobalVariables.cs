/*
 * Keeps application-wide settings and shared asset references in static fields, and fills the
 * asset fields from Unity's Resources folders when LoadGlobalResources runs. All state is static
 * and shared by any caller. Settings such as the view index, toggles, resolution table, volumes
 * and crew-behaviour switches get their defaults from static initialisers. The asset fields stay
 * null until the loader has run, so it must be called before other code reads them. The loader
 * assigns textures, prefabs, sprites, sprite arrays, audio clips and materials, then sets the
 * default cursor and hides the canvas controller's interaction tip.
 */
using Globals;
using UnityEngine;

namespace Globals
{
    /// <summary>
    /// contains all globally used variables across the whole Application
    /// 
    /// </summary>
    public static class GlobalVariables
    {
        /// <summary>
        /// Starts true. It is a plain field and nothing in this class updates it, so whatever
        /// tracks window focus must write it.
        /// </summary>
        public static bool ApplicationFocused = true;

        // textures for cursors
        public static Texture2D emptyBlackTexture, blueVerticalBar, grayVerticalBar, transparentWindow, defaultCursor, destroyIcon, buildIcon,
                                MoveObjectCursor, hoverCursor, drinkingCursor, eatingCursor, healingCursor, playingCursor;

        /// <summary>
        /// These console and activity cursor textures, like the ones declared above, are null until
        /// LoadGlobalResources loads each one from its own file in the battleship/cursor folder.
        /// </summary>
        public static Texture2D repairingCursor, restroomCursor, showeringCursor, sleepingCursor, flightCursor, shieldCursor, weaponCursor, leaderCursor, enginesCursor;

        //textures for player powerarmors
        public static Texture2D heavyPowerArmorTexture, lightPowerArmorTexture, mediumPowerArmorTexture;

        // empty progess bar
        public static Texture2D emptyProgressBar, filledProgressBar;

        // GameObject Crew Prefab
        public static GameObject flightCrew, mechanic, pilot;

        //SPACESHIP PART GAMEOBJECTS FOR BLUEPRINTS
        // borders
        public static GameObject leftWallBorder, rightWallBorder, commandRoomBottomWallBorder, crewQuartersBottomWallBorder, barBottomWallBorder, bathroomBottomWallBorder, briefingBottomWallBorder, cafeteriaBottomWallBorder,
                                    captainBottomWallBorder, enginesBottomWallBorder, medicalBottomWallBorder, brigBottomWallBorder;

        // floors
        public static GameObject emptyFloor, emptyFloorLit, emptyLeftWall, emptyRightWall;

        // hangar
        public static GameObject hangarFloor, hangarFloorLit, stairsUp, stairsDown, stairsUpHangar, hangarBay, hangarLeftWall, hangarRightWall;

        // seperation pieces (glass, shutter etc)
        public static GameObject floorSeparation;

        //tunnel for player between ships.
        public static GameObject tunnel;

        //ship and bottom panel
        public static GameObject shipContainer, smallShipContainer, largeShipContainer;

        // schedule panel gameObject
        public static GameObject hangarSchedule;

        //used to show if the object is undergoing maintenance or not.
        public static Sprite maintenanceIcon, brokenIcon;

        //the sprites used for the bathroom discharging wastes.
        public static Sprite bathroomClosed, bathroomOpen;

        //sprites needed when a room gets destroyed
        public static Sprite bathroomTopBroken, bathroomBottomBroken, showerTopBroken, showerBottomBroken, foodReplicatorEmpty, foodReplicatorInUse;

        /// <summary>
        /// Two frames of the jukebox sheet. LoadGlobalResources assigns index 0 to the off state
        /// and index 1 to the on state.
        /// </summary>
        public static Sprite jukeBoxOff, jukeBoxOn;

        //static sprites for the walls in each room
        public static Sprite[] barWalls, bathroomWalls, briefingWalls, brigWalls, cafeteriaWalls, captainRoomWalls, commandRoomWalls,
                                crewRoomWalls, generatorRoomWalls, medicalRoomWalls;

        // static sprites for the edge walls of each room
        public static Sprite[] barEdgeWalls, bathroomEdgeWalls, briefingEdgeWalls, brigEdgeWalls, cafeteriaEdgeWalls, captainRoomEdgeWalls, commandRoomEdgeWalls,
                                crewRoomEdgeWalls, generatorRoomEdgeWalls, medicalRoomEdgeWalls;

        // ship git gameobjects for spawning menuestuff
        public static Sprite StarterShip;
        /// <summary>
        /// Loaded with Resources.Load&lt;Sprite&gt; as a single sprite, not as a sheet through
        /// LoadAll, so it stays null if no sprite exists at its path.
        /// </summary>
        public static Sprite MediumShip;
        /// <summary>
        /// One sprite per ship size, all three loaded together near the end of LoadGlobalResources.
        /// </summary>
        public static Sprite LargeShip;

        // the sprites for the wall borders of the rooms
        public static Sprite[] barBorderWalls, bathroomBorderWalls, briefingBorderWalls, brigBorderWalls, cafeteriaBorderWalls, crewRoomBorderWalls,
                               captainRoomBorderWalls, commandRoomBorderWalls, generatorRoomBorderWalls, medicalRoomBorderWalls;

        //statusmonitors when they are full
        public static Sprite[] ScreenWeapEnergy, ScreenWeapOutput, FoodOutputStatusMonitor, ScreenShieldEnergy, DrinksOtputStatusMonitor, MedicalOutputStatusMonitor,
                                EmptyShieldStorageSprites, EmptyWeaponStorageSprites;

        // Player prefab for projectiles.
        public static GameObject PlayerProjectile;

        // combat prefabs
        public static GameObject barIcon, MoveObject;

        //audios
        public static AudioClip tunnelOpeningSfx, tunnelClosingSfx, flushSfx, bathroomDoorClose, showerSfx,
                                menuClick, menuFailClick, menuHover, urinatingSfx, walkingSfx, PlayerHullHit, 
                                PlayerShieldHit, DestroyObjectSound, consoleSfx, foodReplicatorSfx, repairArmorClip, EventOnSfx,
                                AlarmSfx;

        /// <summary>
        /// The class only stores these two sprite materials, loaded from the Rendering folder.
        /// Choosing between the default and the diffuse material is left to the code that renders
        /// sprites.
        /// </summary>
        public static Material DefaultSpriteMaterial, DiffuseSpriteMaterial;

        // view state of current canvas (0 = ship, 1 = space, ...)
        private static int currentView = 0;
        /// <summary>
        /// Public wrapper over the private currentView field. The setter stores any int with no
        /// range check, so values beyond those listed in the comment above mean whatever their
        /// readers decide.
        /// </summary>
        public static int GuiView
        {
            set { currentView = value; }
            get { return currentView; }
        }

        /// <summary>
        /// All four toggles are mutable statics. Auto save and camera pushing start off, while the
        /// tutorial and screen shake start on.
        /// </summary>
        public static bool autoSaveEnabled = false, // is auto save enabled
                           tutorialEnabled = true, // is tutorial enabled
                           screenShakeEnabled = true, // is screenShake enabled
                           PushCameraEnabled = false; // is pushing the camera out of window enabled

        // graphics settings
        public static bool FullScreenMode = false;
        /// <summary>
        /// The two arrays are read as pairs by index, so they must keep the same length (seven
        /// each) and the same order. Every pair is 16:9: index 0 gives 640x360 and index 6 gives
        /// 1920x1080. readonly fixes only the array references; the elements can still be changed.
        /// </summary>
        public static readonly int[] widthResolutions = { 640, 1024, 1152, 1280, 1408,1792,1920 },
                            heightResolutions = { 360, 576, 648, 720, 792,1008,1080 };
        /// <summary>
        /// Index into the two arrays above, valid from 0 to 6. The default of 3 selects
        /// widthResolutions[3] = 1280 and heightResolutions[3] = 720.
        /// </summary>
        public static int resolutionSetting = 3; // default show in resolution 1280x720

        // DEFAULT SOUND VOLUME
        public static float musicVolume = 0.5f, //(VOLUME)
                    sfxVolume = 1f, ambianceVolume = 1f,
                    cameraSensitivity = 50f;

        //is the intro in the beginning skipped or not
         public static bool IntroSkipped = false;

        // booleans considering the behavior of crew member always staying in their scheduled location or not

        public static bool CanLeaveScheduledPosition = false; // this boolean controls if the crew in general can leave their room to walk around. (to increase immersion)
        /// <summary>
        /// The default of false keeps a crew member's AI order in place when a combat event occurs.
        /// </summary>
        public static bool RemoveAIOrderOnCombat = false; // this boolean controls if the crew's AI Order should be removed if a combat event occures or not.
        /// <summary>
        /// Stored as a double on a 0 to 100 scale, not as a 0 to 1 fraction, so 70 means seventy
        /// percent.
        /// </summary>
        public static double LeavePositionPercentage = 70; // the percentage a crew have when deciding to stay in the current room or go treking around the ship.

        /// <summary>
        /// loading all the sprites we need from the Resources Folder
        /// </summary>
        public static void LoadGlobalResources()
        {
            // SOUND EFFECTS FOR UI
            menuClick = Resources.Load<AudioClip>("Sound/Menu/click_menu");

            // The three menu clips are loaded with the generic Resources.Load<AudioClip>. It
            // returns null, rather than throwing, when no clip exists at the path.
            menuFailClick = Resources.Load<AudioClip>("Sound/Menu/click_fail_menu");

            // The hover clip comes from the same Sound/Menu folder as the two click clips.
            menuHover = Resources.Load<AudioClip>("Sound/Menu/rollover_menu");

            // REPAIR ARMOR
            repairArmorClip = Resources.Load<AudioClip>("Sound/Hangar/hangar_repair");

            // COMMAND CONSOLE SFX
            consoleSfx = Resources.Load<AudioClip>("Sound/Rooms/CommandDeck/ShieldConsoleUse");

            // FOOD REPLICATOR SFX
            foodReplicatorSfx = Resources.Load<AudioClip>("Sound/Rooms/Cafeteria/FoodCreation");

            // EVENT_ON
            EventOnSfx = Resources.Load<AudioClip>("Sound/Events/MonitorOn");

            // AlarmSfx
            AlarmSfx = Resources.Load<AudioClip>("Sound/alarm");

            // LOAD COLOR BARS
            blueVerticalBar = Resources.Load("_SciFi_GUISkin_/bars/BarBabyBlue") as Texture2D;

            // Pairs with blueVerticalBar above. The non-generic Load followed by "as Texture2D"
            // yields null both when the path is missing and when the asset found there is not a
            // texture.
            grayVerticalBar = Resources.Load("_SciFi_GUISkin_/bars/BarEmpty") as Texture2D;

            // Window Background
            transparentWindow = Resources.Load("_SciFi_GUISkin_/Skin_Assets/window/window_transparent") as Texture2D;

            // black texture
            emptyBlackTexture = Resources.Load("empty_black_bg") as Texture2D;

            // delete gameobject cursor
            destroyIcon = Resources.Load("battleship/cursor/destroyCursor") as Texture2D;

            // build gameobj cursor
            buildIcon = Resources.Load("battleship/cursor/buildCursor") as Texture2D;

            // default cursor
            defaultCursor = Resources.Load("battleship/cursor/defaultCursor") as Texture2D;

            // hover cursor
            hoverCursor = Resources.Load("battleship/cursor/selectedCursor") as Texture2D;

            // None of the activity cursors from here down to MoveObjectCursor is applied in this
            // method; only defaultCursor is set, at the very end.
            drinkingCursor = Resources.Load("battleship/cursor/DrinkingCursor") as Texture2D;

            eatingCursor = Resources.Load("battleship/cursor/EatingCursor") as Texture2D;

            healingCursor = Resources.Load("battleship/cursor/HealingCursor") as Texture2D;

            playingCursor = Resources.Load("battleship/cursor/PlayingCursor") as Texture2D;

            repairingCursor = Resources.Load("battleship/cursor/RepairingCursor") as Texture2D;

            restroomCursor = Resources.Load("battleship/cursor/RestroomCursor") as Texture2D;

            showeringCursor = Resources.Load("battleship/cursor/ShoweringCursor") as Texture2D;

            sleepingCursor = Resources.Load("battleship/cursor/SleepingCursor") as Texture2D;

            // The leader cursor is loaded from the megaphone file, and the next three come from
            // the shield, weapon and flight console files.
            leaderCursor = Resources.Load("battleship/cursor/CursorMegaphone") as Texture2D;

            shieldCursor = Resources.Load("battleship/cursor/CursorShieldConsole") as Texture2D;

            weaponCursor = Resources.Load("battleship/cursor/CursorWeaponConsole") as Texture2D;

            flightCursor = Resources.Load("battleship/cursor/CursorFlightConsole") as Texture2D;

            enginesCursor = Resources.Load("battleship/cursor/EnginesCursor") as Texture2D;

            // This is a cursor texture. It is separate from the MoveObject GameObject prefab
            // loaded near the end of the method.
            MoveObjectCursor = Resources.Load("battleship/cursor/MoveObjectCursor") as Texture2D;


            // Load armor textures
            mediumPowerArmorTexture = Resources.Load("powerArmors/mediumPowerArmorTexture") as Texture2D;

            // Each of these loads is independent, so their order does not matter. Only the final
            // cursor and canvas calls depend on earlier loads having run.
            heavyPowerArmorTexture = Resources.Load("powerArmors/heavyPowerArmorTexture") as Texture2D;

            lightPowerArmorTexture = Resources.Load("powerArmors/lightPowerArmorTexture") as Texture2D;

            #region Room Prefabs

            // get walls
            leftWallBorder = Resources.Load("battleship/LeftWallProto") as GameObject;
            // LoadAll returns every sprite stored at the path, one per slice of a sliced sheet.
            // That is why each room's wall field is an array rather than a single sprite.
            barWalls = Resources.LoadAll<Sprite>("battleship/tiles/barWallSet1");
            bathroomWalls = Resources.LoadAll<Sprite>("battleship/tiles/bathroomWallSet1");
            briefingWalls = Resources.LoadAll<Sprite>("battleship/tiles/briefingRoomWallSet1");
            brigWalls = Resources.LoadAll<Sprite>("battleship/tiles/brigWallSet1");
            cafeteriaWalls = Resources.LoadAll<Sprite>("battleship/tiles/cafeteriaWallSet1");
            captainRoomWalls = Resources.LoadAll<Sprite>("battleship/tiles/captainWallRoomSet1");
            commandRoomWalls = Resources.LoadAll<Sprite>("battleship/tiles/commandRoomWallSet1");
            crewRoomWalls = Resources.LoadAll<Sprite>("battleship/tiles/crewRoomWallSet1");
            generatorRoomWalls = Resources.LoadAll<Sprite>("battleship/tiles/generatorWallSet1");
            medicalRoomWalls = Resources.LoadAll<Sprite>("battleship/tiles/medicalRoomWallSet");

            // edge walls
            barEdgeWalls = Resources.LoadAll<Sprite>("battleship/tiles/barWallEdgeSet1");
            // The edge-wall sets follow the same LoadAll pattern, giving one sprite array per room
            // type.
            bathroomEdgeWalls = Resources.LoadAll<Sprite>("battleship/tiles/bathroomWallEdgeSet1");
            briefingEdgeWalls = Resources.LoadAll<Sprite>("battleship/tiles/briefingWallEdgeSet1");
            brigEdgeWalls = Resources.LoadAll<Sprite>("battleship/tiles/briefingWallEdgeSet1");
            cafeteriaEdgeWalls = Resources.LoadAll<Sprite>("battleship/tiles/cafeteriaWallEdgeSet1");
            captainRoomEdgeWalls = Resources.LoadAll<Sprite>("battleship/tiles/commandWallEdgeSet1");
            commandRoomEdgeWalls = Resources.LoadAll<Sprite>("battleship/tiles/commandWallEdgeSet1");
            crewRoomEdgeWalls = Resources.LoadAll<Sprite>("battleship/tiles/crewWallEdgeSet1");
            generatorRoomEdgeWalls = Resources.LoadAll<Sprite>("battleship/tiles/generatorWallEdgeSet1");
            medicalRoomEdgeWalls = Resources.LoadAll<Sprite>("battleship/tiles/medicalWallEdgeSet1");

            // get borders
            barBorderWalls = Resources.LoadAll<Sprite>("battleship/tiles/barWallBorder");
            // The border sprite arrays follow the same per-room LoadAll pattern as the walls and
            // edge walls above.
            bathroomBorderWalls = Resources.LoadAll<Sprite>("battleship/tiles/bathroomWallBorder");
            briefingBorderWalls = Resources.LoadAll<Sprite>("battleship/tiles/briefingWallBorder");
            brigBorderWalls = Resources.LoadAll<Sprite>("battleship/tiles/medicalRoomWallSet");
            cafeteriaBorderWalls = Resources.LoadAll<Sprite>("battleship/tiles/cafeteriaWallBorder");
            crewRoomBorderWalls = Resources.LoadAll<Sprite>("battleship/tiles/crewRoomWallBorder");
            captainRoomBorderWalls = Resources.LoadAll<Sprite>("battleship/tiles/medicalRoomWallSet");
            commandRoomBorderWalls = Resources.LoadAll<Sprite>("battleship/tiles/commandRoomWallBorder");
            generatorRoomBorderWalls = Resources.LoadAll<Sprite>("battleship/tiles/generatorWallBorder");
            medicalRoomBorderWalls = Resources.LoadAll<Sprite>("battleship/tiles/medicalRoomWallBorder");

            // get interior border prefabs
            rightWallBorder = Resources.Load("battleship/RightWallProto") as GameObject;

            // borders
            commandRoomBottomWallBorder = Resources.Load("battleship/tiles/bottomWalls/commandBottomWall_border") as GameObject;
            // Bottom wall borders are single prefabs loaded with the non-generic Load and cast to
            // GameObject, unlike the sprite arrays above. A missing path leaves the field null.
            crewQuartersBottomWallBorder = Resources.Load("battleship/tiles/bottomWalls/crewBottomWall_border") as GameObject;
            barBottomWallBorder = Resources.Load("battleship/tiles/bottomWalls/barBottomWall_border") as GameObject;
            bathroomBottomWallBorder = Resources.Load("battleship/tiles/bottomWalls/bathroomBottomWall_border") as GameObject;
            briefingBottomWallBorder = Resources.Load("battleship/tiles/bottomWalls/briefingBottomWall_border") as GameObject;
            cafeteriaBottomWallBorder = Resources.Load("battleship/tiles/bottomWalls/cafeteriaBottomWall_border") as GameObject;
            captainBottomWallBorder = Resources.Load("battleship/tiles/bottomWalls/commandBottomWall_border") as GameObject;
            enginesBottomWallBorder = Resources.Load("battleship/tiles/bottomWalls/generatorBottomWall_border") as GameObject;
            medicalBottomWallBorder = Resources.Load("battleship/tiles/bottomWalls/medicalBottomWall_border") as GameObject;
            brigBottomWallBorder = Resources.Load("battleship/tiles/bottomWalls/commandBottomWall_border") as GameObject;

            // empty progress bars
            emptyProgressBar = Resources.Load("_SciFi_GUISkin_/bars/progress_bar_background") as Texture2D;

            // Paired with emptyProgressBar. Both are textures from the same bars folder as the
            // vertical bars loaded earlier.
            filledProgressBar = Resources.Load("_SciFi_GUISkin_/bars/progress_bar") as Texture2D;

         
            // room floor prefabs
            emptyFloor = Resources.Load("battleship/emptyFloor") as GameObject;

            // This is the lit variant of emptyFloor; the hangar floor below has a lit variant too.
            emptyFloorLit = Resources.Load("battleship/emptyFloorLit") as GameObject;

            // The left and right empty walls are separate prefabs, loaded from the battleship root
            // folder like the floors.
            emptyLeftWall = Resources.Load("battleship/emptyLeftWall") as GameObject;
            emptyRightWall = Resources.Load("battleship/emptyRightWall") as GameObject;

            // The hangar pieces are loaded as prefabs alongside the ordinary room pieces.
            hangarFloor = Resources.Load("battleship/hangarFloor") as GameObject;
            hangarFloorLit = Resources.Load("battleship/hangarFloorLit") as GameObject;

            // There are three stair prefabs: stairsUpHangar is kept apart from the plain stairsUp.
            stairsUp = Resources.Load("battleship/stairsUp") as GameObject;
            stairsUpHangar = Resources.Load("battleship/stairsUpHangar") as GameObject;
            stairsDown = Resources.Load("battleship/stairsDown") as GameObject;

            // The hangar bay and its two side walls are loaded last among the hangar pieces.
            hangarBay = Resources.Load("battleship/hangarBay") as GameObject;
            hangarLeftWall = Resources.Load("battleship/hangarLeftWall") as GameObject;
            hangarRightWall = Resources.Load("battleship/HangarRightWall") as GameObject;

            // some separation
            floorSeparation = Resources.Load("battleship/floorSeparation") as GameObject;

            /// Ship Sprite Container
            shipContainer = Resources.Load("battleship/ShipSprite") as GameObject;
            // Setting name dereferences the loaded object. A missing prefab therefore throws a
            // NullReferenceException here, instead of leaving a null field as the other loads do.
            // The rename changes the loaded prefab asset itself.
            shipContainer.name = "ShipSprite";

            smallShipContainer = Resources.Load("battleship/scoutShipSprite") as GameObject;
            // The small container is given the same name as the standard one.
            smallShipContainer.name = "ShipSprite";

            largeShipContainer = Resources.Load("battleship/heavyBattleCruiserShipSprite") as GameObject;
            // After these three renames, all three ship containers report "ShipSprite" as their
            // name, so the name alone cannot tell which size a container is.
            largeShipContainer.name = "ShipSprite";

            // The tunnel prefab; its sound clips, tunnelOpeningSfx and tunnelClosingSfx, are
            // loaded further down.
            tunnel = Resources.Load("battleship/Tunnel") as GameObject;

        
            // schedule prefab
            hangarSchedule = Resources.Load("battleship/objects/hangarSchedulingPanel") as GameObject;

            // crew member ( 3x are the same )
            flightCrew = Resources.Load("battleship/Crew/flightCrew") as GameObject;

            mechanic = Resources.Load("battleship/Crew/mechanic") as GameObject;

            // Each crew role has its own path and its own field.
            pilot = Resources.Load("battleship/Crew/pilot") as GameObject;

            #endregion

            #region Icons

            // maintenance icon
            maintenanceIcon = Resources.LoadAll<Sprite>("battleShip/icons")[3];

            // brokenIcon
            brokenIcon = Resources.LoadAll<Sprite>("battleShip/icons")[2];

            // bathroom toilet opening and closing sprites
            bathroomClosed = Resources.LoadAll<Sprite>("battleShip/objects/bathroomObjects")[1];

            // bathroomOpen takes index 0 and bathroomClosed takes index 1 of the same sheet. Each
            // LoadAll call loads the whole sheet again, and a sheet with fewer sprites than the
            // index throws an IndexOutOfRangeException.
            bathroomOpen = Resources.LoadAll<Sprite>("battleShip/objects/bathroomObjects")[0];

            // food replicator sprites for cafeteria

            foodReplicatorEmpty = Resources.LoadAll<Sprite>("battleShip/objects/foodMachine")[0];
            // The same indexing applies to the food machine sheet: index 0 is empty and index 1 is
            // in use.
            foodReplicatorInUse = Resources.LoadAll<Sprite>("battleShip/objects/foodMachine")[1];

            // broken bathroom / showerjukeBox

            bathroomTopBroken = Resources.LoadAll<Sprite>("battleShip/objects/brokenObjects/Objects Sheet Broken 1")[1];
            // From the broken-objects sheet, indices 1 to 4 are taken in the order bathroom top,
            // bathroom bottom, shower top, shower bottom. Index 0 of that sheet is not read here.
            bathroomBottomBroken = Resources.LoadAll<Sprite>("battleShip/objects/brokenObjects/Objects Sheet Broken 1")[2];

            showerTopBroken = Resources.LoadAll<Sprite>("battleShip/objects/brokenObjects/Objects Sheet Broken 1")[3];
            // This is the highest index read from that sheet, so the sheet needs at least five
            // sprites for this line to succeed.
            showerBottomBroken = Resources.LoadAll<Sprite>("battleShip/objects/brokenObjects/Objects Sheet Broken 1")[4];

            // jukebox
            jukeBoxOff = Resources.LoadAll<Sprite>("battleShip/objects/jukeBox")[0];
            // Like the other indexed loads, this throws if the jukebox sheet has fewer than two
            // sprites.
            jukeBoxOn = Resources.LoadAll<Sprite>("battleShip/objects/jukeBox")[1];


            // doors 
            tunnelOpeningSfx = Resources.Load<AudioClip>("Sound/Doors/tunnelOpen");
            // The closing clip pairs with the opening clip above; both are stored for the tunnel.
            tunnelClosingSfx = Resources.Load<AudioClip>("Sound/Doors/tunnelClose");

            // toilet flush
            flushSfx = Resources.Load<AudioClip>("Sound/toilet_flush");

            // bathroomdoor
            bathroomDoorClose = Resources.Load<AudioClip>("Sound/bathroom_door_close");

            // shower running
            showerSfx = Resources.Load<AudioClip>("Sound/shower_running");

            // urinating
            urinatingSfx = Resources.Load<AudioClip>("Sound/urinate");

            // walking

            walkingSfx = Resources.Load<AudioClip>("Sound/Sci-Fi Sound Pack Vol.1/Unit/footsteps_lending_carpet_1");

            // combat related audios

            // hull hit sound
            PlayerHullHit = Resources.Load<AudioClip>("UI/CombatCanvas/EnemyHit_0");

            // shield hit sound
            PlayerShieldHit = Resources.Load<AudioClip>("UI/CombatCanvas/shield_hit_005");

            // destroyObjectSound
            DestroyObjectSound = Resources.Load<AudioClip>("Sound/Build/RemoveObjectOrRoom");
           
            // ship icons on menu
            StarterShip = Resources.Load<Sprite>("battleShip/StarterShipTop");
            MediumShip = Resources.Load<Sprite>("battleShip/Carrier 1");
            LargeShip = Resources.Load<Sprite>("battleShip/LargeBattlecruiserTop");

            // room static monitor graphs
            ScreenWeapEnergy = Resources.LoadAll<Sprite>("battleShip/objects/Monitors/ScreenWeapEnergy");
            // Each monitor field is a LoadAll array with one entry per slice of that monitor's
            // sheet.
            ScreenWeapOutput = Resources.LoadAll<Sprite>("battleShip/objects/Monitors/ScreenWeapOutput");

            FoodOutputStatusMonitor = Resources.LoadAll<Sprite>("battleShip/objects/Monitors/FoodOutputStatusMonitor");

            ScreenShieldEnergy = Resources.LoadAll<Sprite>("battleShip/objects/Monitors/ScreenShieldEnergy");

            // The field keeps its own spelling while the asset path reads
            // DrinksOutputStatusMonitor, so searching by either one will not find the other.
            DrinksOtputStatusMonitor = Resources.LoadAll<Sprite>("battleShip/objects/Monitors/DrinksOutputStatusMonitor");

            MedicalOutputStatusMonitor = Resources.LoadAll<Sprite>("battleShip/objects/Monitors/MedicalOutputStatusMonitor");

            // Engine Sprites ( empty charges )
            EmptyShieldStorageSprites = Resources.LoadAll<Sprite>("battleShip/objects/Engines/ShieldStorageEmpty");

            // These empty storage frames for weapons match EmptyShieldStorageSprites above, and
            // both come from the Engines folder.
            EmptyWeaponStorageSprites = Resources.LoadAll<Sprite>("battleShip/objects/Engines/WeaponStorageEmpty");

            // weapon projectile
            PlayerProjectile = Resources.Load("battleShip/Turret/projectile") as GameObject;

            // room Icon Prefab
            barIcon = Resources.Load("UI/CrewManagement/CrewManagementBarLevel") as GameObject;

            //move object icon
            MoveObject = Resources.Load("battleShip/objects/MoveObject") as GameObject;


            // load material for sprite rendering
            DefaultSpriteMaterial = Resources.Load<Material>("Rendering/DefaultSprite");
            // This is the last asset loaded, so every asset field is assigned before the cursor
            // and canvas steps below.
            DiffuseSpriteMaterial = Resources.Load<Material>("Rendering/SpriteDiffuse");

            #endregion

            // load the default cursor
            Cursor.SetCursor(defaultCursor, Vector2.zero, CursorMode.Auto);

            // Before this call, the cursor is switched to defaultCursor with its hotspot at the
            // texture's top-left corner (Vector2.zero); Unity falls back to the system cursor if
            // that texture failed to load. This call comes last and reaches into
            // CanvasControls.CanvasController, so that class must already be usable when the
            // loader runs.
            CanvasControls.CanvasController.HideInteractionTip();
        }
    }
}
