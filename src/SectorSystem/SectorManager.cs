/*
 * Keeps the sector map in static state that every caller shares: the UI references, up to seven
 * location icons, which shown icons have been visited, and counters of sectors and events since
 * leaving Earth. ResetLocations has to run before the completion and FTL methods, because it looks
 * up the UI objects and builds the visited list with one entry per shown icon. ChosenOption
 * records a target, and CompleteLocation marks it; once every shown icon is visited, it enables
 * FTL, awards achievements and completes the galaxy map location. The travel methods flip the
 * at-Earth flag and move cleared-sector counts, and save and load write and restore this state
 * under ES2 tags.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace SectorSystem
{
    public static class SectorManager
    {
        #region private Static variables
        private static Texture EarthBackground;
        private static Sprite EarthBackgroundSprite;
        /// <summary>
        /// These textures load when the class is first used. Completed icons get foundLocation and
        /// fresh ones get unknownLocation, and the save records whichever texture each icon holds.
        /// </summary>
        private static Texture2D foundLocation = Resources.Load("UI/SectorMap/SectorCompleted") as Texture2D;
        private static Texture2D unknownLocation = Resources.Load("UI/SectorMap/SectorUnknown") as Texture2D;
        private static SpriteRenderer ArkDocking;
        private static Image EngageFTLButton;
        private static Text EngageFTLText;
        private static Text SectorClearedText;
        private static Text MustClearSectorText;
        /// <summary>
        /// Starts true, so the first FTL request opens galaxy travel rather than the sector map.
        /// </summary>
        private static bool AtEarth = true;
        /// <summary>
        /// Raised once per fully cleared sector in AddAchievements. ReturnToEarth moves it into
        /// PreviouslyCompletedSectorsSinceEarth and then zeroes it.
        /// </summary>
        private static int SectorsClearedSinceEarth = 0;
        private static int PreviouslyCompletedSectorsSinceEarth = 0;
        private static GameObject ShipLocation;
        /// <summary>
        /// Maps icon index 0 to 6 to its scene object. An entry can hold null when the object was
        /// not found by name.
        /// </summary>
        private static Dictionary<int, GameObject> SectorLocations = new Dictionary<int, GameObject>();
        private static int CompletedEventsSinceEarth = 0;
        /// <summary>
        /// Set by ResetLocations. SaveSectorSystem checks it so that the UI references exist before
        /// they are read.
        /// </summary>
        private static bool initialized = false;
        /// <summary>
        /// Index of the icon last chosen on the map; CompleteLocation marks this icon.
        /// </summary>
        private static int targetLocation = 0;
        /// <summary>
        /// One entry per shown icon, in icon order; each stays false until that icon is completed.
        /// </summary>
        private static List<bool> VisitedLocations = new List<bool>();
        #endregion
        /*  Used to set all locations back to unknown when converting out of combat or out of the victory scene
            Initialize and setup item to reset locations etc*/
        #region public static methods
        public static void ResetLocations ()
        {
            //initialize and setup item to reset locations etc
            CanvasControls.CanvasController.SectorTravelCanvasActivation(true);
            // GameObject.Find only returns active objects, which is why the sector travel canvas
            // is switched on above and switched off again at the end.
            EngageFTLButton = GameObject.Find("EngageFTLButton").GetComponent<Image>();
            EngageFTLButton.enabled = false;
            EngageFTLText = GameObject.Find("EngageFTLText").GetComponent<Text>();
            EngageFTLText.enabled = false;
            SectorClearedText = GameObject.Find("SectorClearedText").GetComponent<Text>();
            SectorClearedText.enabled = false;
            MustClearSectorText = GameObject.Find("MustClearSectorText").GetComponent<Text>();
            // A fresh map starts with FTL hidden and the must-clear notice showing.
            // CompleteLocation swaps these once every icon is visited.
            MustClearSectorText.enabled = true;
            ShipLocation = GameObject.Find("ShipLocation");
            ShipLocation.transform.localPosition = new Vector3(0, 0);
            VisitedLocations.Clear();

            // The current galaxy location's event value sets how many icons are shown. For
            // example, 4 shows icons 0 to 3, hides 4 to 6, and leaves four false entries in
            // VisitedLocations.
            int maximumShownAtOnce = Map.GalaxyMap.GetCurrentLocation().GetEventValue();
            for(int i = 0; i < 7; i++)             
            {
                bool temp = false; //false = not visited, true = visited
                // Entries are cached across resets, and a key whose object was destroyed is looked
                // up again by name.
                if(!SectorLocations.ContainsKey(i))
                {
                    SectorLocations.Add(i, GameObject.Find("sectorLocation_" + i));
                }
                else if (SectorLocations[i] == null)
                {
                    SectorLocations[i] = GameObject.Find("sectorLocation_" + i);
                }
                if(SectorLocations[i] != null)
                {
                    SectorLocations[i].GetComponent<RawImage>().texture = unknownLocation;
                    SetupPositionsForLocations(i, temp, maximumShownAtOnce);
                }
            }
            initialized = true;
            CanvasControls.CanvasController.SectorTravelCanvasActivation(false);
        }
        /// <summary>
        /// Reactivates every cached icon before forgetting them, so the next ResetLocations can
        /// find the hidden ones by name again.
        /// </summary>
        public static void RemoveAllLocations()
        {
            foreach (KeyValuePair<int, GameObject> entry in SectorLocations)
            {
                if (entry.Value != null)
                {
                    entry.Value.SetActive(true);
                }
            }
            SectorLocations.Clear();
        }
        /* This method handles the code for closing the UI for the Sector Map */
        public static void CloseSectorMap()
        {
            CanvasControls.CanvasController.SectorTravelCanvasActivation(false);
        }
        /* Starts travel to a sector location */
        public static void StartTravel()
        {
            CanvasControls.CanvasController.SectorTravelCanvasActivation(true);
        }
        /* Called when a location icon is clicked on the Sector Map */
        public static void ChosenOption(int selectedOption)
        {
            // Closes the map and only records the choice; the icon is marked later by
            // CompleteLocation.
            CanvasControls.CanvasController.SectorTravelCanvasActivation(false);
            targetLocation = selectedOption;
        }
        #endregion
        //Used to determine if all locations in visited list is marked as true
        #region Private static methods
        private static bool IsAllLocationsVisited()
        {
            foreach(bool loc in VisitedLocations)
            {
                if (!loc)
                {
                    return false;
                }
            }
            return true;
        }
        /* Used to see if an option selected on the Sector Map is a valid location
        (not already visited) */
        public static bool IsValidLocation(int selectedOption)
        {
            // An empty list means the map was never set up, so it is built first. selectedOption
            // must still be below the number of shown icons or the indexer throws.
            if (VisitedLocations.Count == 0)
            {
                ResetLocations();
            }
            return !VisitedLocations[selectedOption];
        }
        private static void FindSectorObjects()
        {
            // The docking sprite is looked up once and then reused.
            if (ArkDocking == null)
            {
                ArkDocking = GameObject.Find("ArkDocking").GetComponent<SpriteRenderer>();
            }
        }
        /// <summary>
        /// Called once per cleared sector, so the five-sector check fires on the fifth clear since
        /// Earth and on each later one. Each Steam call runs only when Steam has started.
        /// </summary>
        private static void AddAchievements()
        {
            SectorsClearedSinceEarth++;
            if(SectorsClearedSinceEarth >= 5)
            {
                if (SteamManager.Initialized)
                {
                    SteamManager steam = GameObject.Find("SteamworksGameObject").GetComponent<SteamManager>();
                    Steamworks.SteamUserStats.SetAchievement("Risky Business");
                    Steamworks.SteamUserStats.StoreStats();
                }
            }
            // Having no living member, which includes an empty crew, earns the empty-ship
            // achievement.
            bool crewLeft = false;
            foreach(CrewMembers.LifeForm member in CrewMembers.CompleteCrew.currentCrew)
            {
                if (member.IsAlive)
                {
                    crewLeft = true;
                    break;
                }
            }
            if(!crewLeft)
            {
                if (SteamManager.Initialized)
                {
                    SteamManager steam = GameObject.Find("SteamworksGameObject").GetComponent<SteamManager>();
                    Steamworks.SteamUserStats.SetAchievement("EmptyShip");
                    Steamworks.SteamUserStats.StoreStats();
                }
            }
            // This achievement needs exactly two crew: one living Mechanic and one living
            // FlightCrew.
            if(CrewMembers.CompleteCrew.currentCrew.Count == 2)
            {
                bool mechCrew = false;
                bool flightCrew = false;
                foreach(CrewMembers.LifeForm member in CrewMembers.CompleteCrew.currentCrew)
                {
                    if (member is CrewMembers.Mechanic && member.IsAlive)
                    {
                        mechCrew = true;
                    }
                    else if(member is CrewMembers.FlightCrew && member.IsAlive)
                    {
                        flightCrew = true;
                    }
                }
                if(mechCrew && flightCrew)
                {
                    if (SteamManager.Initialized)
                    {
                        SteamManager steam = GameObject.Find("SteamworksGameObject").GetComponent<SteamManager>();
                        Steamworks.SteamUserStats.SetAchievement("EpicHandshake");
                        Steamworks.SteamUserStats.StoreStats();
                    }
                }
            }
        }
        #endregion
        #region public static methods
        /* used to complete a location when a GameEvent has been successfully completed */
        public static void CompleteLocation()
        {
            // Needs ResetLocations to have run, because it indexes the icon and the visited list
            // by targetLocation and uses the cached UI references.
            SectorLocations[targetLocation].GetComponent<RawImage>().texture = foundLocation;
            VisitedLocations[targetLocation] = true;
            CompletedEventsSinceEarth++;
            // Only the last icon of a sector triggers the FTL controls, the achievements and the
            // galaxy map completion, so these happen once per sector.
            if (IsAllLocationsVisited())
            {
                /* enable flight controls here */
                EngageFTLButton.enabled = true;
                SectorClearedText.enabled = true;
                EngageFTLText.enabled = true;
                MustClearSectorText.enabled = false;
                AddAchievements();
                Map.GalaxyMap.CompleteCurrentLocation();
            }
        }
        /* used to enable button to engage FTL from the sector map,
        used if a save is loaded and a state of the sector map was inbetween */
        public static void ResetTravel()
        {
            // Turns on only the button and its label; the cleared and must-clear texts keep
            // whatever state they had.
            EngageFTLButton.enabled = true;
            EngageFTLText.enabled = true;
        }
        /* Used to handle the scene change to engaging the FTL, either just the EarthCanvas one
        or both the Earth and Sector Map (only ran from EarthCanvasScript and SectorsTabListener)*/
        public static void EngageFTL(bool galaxyTravel)
        {
            EarthControls.EarthCanvasScript.CloseEarthControls();
            // At Earth, or when galaxy travel is requested, the galaxy travel view opens.
            // Otherwise the sector map opens with its tutorials, and the completed-sector tutorial
            // is added when every icon is visited.
            if (AtEarth || galaxyTravel)
            {
                Tutorials.TutorialManager.StartTutorial(Tutorials.TutorialTypes.FTLStartup);
                CanvasControls.CanvasController.GalaxyTravelActivation(true);
                CloseSectorMap();
            }
            else
            {
                if(IsAllLocationsVisited())
                {
                    Tutorials.TutorialManager.StartTutorial(Tutorials.TutorialTypes.CompletedSector);
                }
                Tutorials.TutorialManager.StartTutorial(Tutorials.TutorialTypes.SectorMap);
                StartTravel();
            }
        }
        public static void ArriveEarth()
        {
            // ArkDocking has to be looked up before it is enabled below.
            FindSectorObjects();
            CanvasControls.CanvasController.EarthCanvasActivation(true);
            CanvasControls.CanvasController.ShipReturnedPanelActivation(true);
            if (SteamManager.Initialized)
            {
                SteamManager steam = GameObject.Find("SteamworksGameObject").GetComponent<SteamManager>();
                Steamworks.SteamUserStats.SetAchievement("Better Safe Than Sorry");
                Steamworks.SteamUserStats.StoreStats();
            }
            ArkDocking.enabled = true;
            AtEarth = true;
        }
        private static void LeaveEarth()
        {
            FindSectorObjects();
            CanvasControls.CanvasController.EarthCanvasActivation(false);
            ArkDocking.enabled = false;

            AtEarth = false;
            // The event count is kept per trip from Earth, so leaving starts it again at zero.
            CompletedEventsSinceEarth = 0;
        }
        public static bool IsAtEarth()
        {
            return AtEarth;
        }
        /// <summary>
        /// Leaves Earth first if the ship is still there, then hides galaxy travel, restarts the
        /// hyperdrive particles, and hands the destination background to the commander controls.
        /// </summary>
        public static void JumpLocation(Texture jumpTexture, Sprite jumpSprite)
        {
            if (AtEarth)
            {
                LeaveEarth();
            }
            Player.commander_controls.SetNewSectorDestination();
            CanvasControls.CanvasController.GalaxyTravelActivation(false);
            ParticleSystem hyperDrive = GameObject.Find("Hyperdrive System").GetComponent<ParticleSystem>();
            hyperDrive.GetComponent<Renderer>().sortingLayerName = "ShipParticleEffects";
            // Clearing before Play restarts the effect from empty instead of adding to leftover
            // particles.
            hyperDrive.Clear();
            hyperDrive.startSpeed = 30f;
            hyperDrive.GetComponent<ParticleSystem>().Play();
            hyperDrive.GetComponent<HyperdriveScript>().PlaySfx();
            Player.commander_controls.NextTravelLocation = jumpTexture;
            Player.commander_controls.NextTravelSprite = jumpSprite;
        }
        public static void ResetEarth()
        {
            AtEarth = true;
        }
        public static int GetCompletedEventsSinceEarth()
        {
            return CompletedEventsSinceEarth;
        }
        public static int GetSectorsClearedSinceEarth()
        {
            return SectorsClearedSinceEarth;
        }
        public static int GetClearedBonus()
        {
            // Gives five per sector cleared on this trip; for example, 3 sectors give 15.
            return (SectorsClearedSinceEarth * 5);
        }
        public static int GetPreviousClearedBonus()
        {
            return (PreviouslyCompletedSectorsSinceEarth * 5);
        }
        public static void ReturnToEarth()
        {
            AtEarth = true;
            CanvasControls.CanvasController.GalaxyTravelActivation(false);
            Player.commander_controls.SetNewSectorDestination();
            ParticleSystem hyperDrive = GameObject.Find("Hyperdrive System").GetComponent<ParticleSystem>();
            hyperDrive.Clear();
            hyperDrive.GetComponent<Renderer>().sortingLayerName = "ShipParticleEffects";
            hyperDrive.startSpeed = 30f;
            hyperDrive.GetComponent<ParticleSystem>().Play();
            // The Earth background assets are loaded once and kept for later returns.
            if (EarthBackground == null)
            {
                EarthBackground = Resources.Load("EarthBG") as Texture;
                EarthBackgroundSprite = Resources.Load<Sprite>("EarthSpriteBG");
            }
            Player.commander_controls.NextTravelLocation = EarthBackground;
            Player.commander_controls.NextTravelSprite = EarthBackgroundSprite;
            // The trip's count moves to the previous counter before the reset, so
            // GetPreviousClearedBonus can still report it. For example, 4 sectors give a previous
            // bonus of 20 while the current count reads 0.
            PreviouslyCompletedSectorsSinceEarth = SectorsClearedSinceEarth;
            SectorsClearedSinceEarth = 0;
            CrewMembers.CompleteCrew.AddAdditionalRecruits(Player.Commander.commanderLevel);

        }
        public static int GetPreviouslyCompletedSectorsSinceEarth()
        {
            return PreviouslyCompletedSectorsSinceEarth;
        }
        #endregion
        /*  ES2 Save code */
        #region SaveSectorSystem
        public static void SaveSectorSystem(string fileName)
        {
            // A save made before the map was ever set up builds it first, so the UI references
            // read below exist.
            if (!initialized)
            {
                ResetLocations();
            }
            ES2.Save<bool>(AtEarth, fileName + "?tag=SectorMapAtEarth");
            ES2.Save<int>(SectorsClearedSinceEarth, fileName + "?tag=SectorMapSectorsClearedSinceEarth");
            ES2.Save<int>(PreviouslyCompletedSectorsSinceEarth, fileName + "?tag=SectorMapPreviouslyCompletedSectorsSinceEarth");
            ES2.Save<int>(CompletedEventsSinceEarth, fileName + "?tag=SectorMapCompletedEventsSinceEarth");
            ES2.Save<int>(targetLocation, fileName + "?tag=SectorMapTargetLocation");
            ES2.Save<bool>(VisitedLocations, fileName + "?tag=SectorMapVisitedLocations");
            // Falls back to a zero position when no ShipLocation object is found, so this tag is
            // written on every save.
            if(ShipLocation == null)
            {
                ShipLocation = GameObject.Find("ShipLocation");
            }
            if (ShipLocation != null)
            {
                ES2.Save<Vector3>(ShipLocation.transform.localPosition, fileName + "?tag=SectorMapShipLocation");
            }
            else
            {
                ES2.Save<Vector3>(new Vector3(0, 0, 0), fileName + "?tag=SectorMapShipLocation");
            }
            Dictionary<int, Vector3> shipPosition = new Dictionary<int, Vector3>();
            Dictionary<int, Texture2D> locationTextures = new Dictionary<int, Texture2D>();
            // Only icons with a live object are saved. They are keyed by index so that load can
            // match them back to the same icons.
            foreach (KeyValuePair<int, GameObject> entry in SectorLocations)
            {
                if(entry.Value != null)
                {
                    shipPosition.Add(entry.Key, entry.Value.transform.localPosition);
                    // The as cast stores null for any texture that is not a Texture2D.
                    locationTextures.Add(entry.Key, entry.Value.GetComponent<RawImage>().texture as Texture2D);
                }
            }
            ES2.Save<int, Vector3>(shipPosition, fileName + "?tag=SectorMapSectorLocationTransforms");
            ES2.Save<int, Texture2D>(locationTextures, fileName + "?tag=SectorMapSectorLocationTextures");
            FindSectorObjects();
            ES2.Save<bool>(ArkDocking.enabled, fileName + "?tag=SectorMapArkDocking");
            ES2.Save<bool>(EngageFTLButton.enabled, fileName + "?tag=SectorMapEngageFTLButton");
            ES2.Save<bool>(EngageFTLText.enabled, fileName + "?tag=SectorMapEngageFTLText");
            ES2.Save<bool>(SectorClearedText.enabled, fileName + "?tag=SectorMapSectorClearedText");
            ES2.Save<bool>(MustClearSectorText.enabled, fileName + "?tag=SectorMapMustClearSectorText");
        }
		/*ES2 Load code*/
        public static void ClearSectorSystem()
        {
            // Reactivates and forgets the old icons, then rebuilds the map fresh, so loading
            // starts from a known layout.
            RemoveAllLocations();
            ResetLocations();
        }
        public static void LoadSectorSystem(string fileName)
        {
            // The rebuild gives random positions, unknown textures and a new visited list. Each
            // saved value below replaces its part, and any guarded tag missing from the file
            // leaves the freshly reset value in place.
            ClearSectorSystem();
            AtEarth = ES2.Load<bool>(fileName + "?tag=SectorMapAtEarth");
            SectorsClearedSinceEarth = ES2.Load<int>(fileName + "?tag=SectorMapSectorsClearedSinceEarth");
            PreviouslyCompletedSectorsSinceEarth = ES2.Load<int>(fileName + "?tag=SectorMapPreviouslyCompletedSectorsSinceEarth");
            CompletedEventsSinceEarth = ES2.Load<int>(fileName + "?tag=SectorMapCompletedEventsSinceEarth");
            targetLocation = ES2.Load<int>(fileName + "?tag=SectorMapTargetLocation");
            VisitedLocations = ES2.LoadList<bool>(fileName + "?tag=SectorMapVisitedLocations");

            if (ES2.Exists(fileName + "?tag=SectorMapShipLocation"))
            {
                // ShipLocation was just found again by ResetLocations during the clear.
                ShipLocation.transform.localPosition = ES2.Load<Vector3>(fileName + "?tag=SectorMapShipLocation");
            }
            if (ES2.Exists(fileName + "?tag=SectorMapSectorLocationTransforms"))
            {
                Dictionary<int, Vector3> shipPosition = ES2.LoadDictionary<int, Vector3>(fileName + "?tag=SectorMapSectorLocationTransforms");
                foreach (KeyValuePair<int, Vector3> entry in shipPosition)
                {
                    // Saved indexes that have no current icon entry are skipped.
                    if (SectorLocations.ContainsKey(entry.Key))
                    {
                        SectorLocations[entry.Key].transform.localPosition = entry.Value;
                    }
                }
            }
            if (ES2.Exists(fileName + "?tag=SectorMapSectorLocationTextures"))
            {
                Dictionary<int, Texture2D> locationTextures = ES2.LoadDictionary<int, Texture2D>(fileName + "?tag=SectorMapSectorLocationTextures");
                foreach (KeyValuePair<int, Texture2D> entry in locationTextures)
                {
                    if (SectorLocations.ContainsKey(entry.Key))
                    {
                        SectorLocations[entry.Key].gameObject.GetComponent<RawImage>().texture = entry.Value;
                    }
                }
            }
            FindSectorObjects();
            if (ES2.Exists(fileName + "?tag=SectorMapArkDocking"))
            {
                ArkDocking.enabled = ES2.Load<bool>(fileName + "?tag=SectorMapArkDocking");
            }
            if (ES2.Exists(fileName + "?tag=SectorMapEngageFTLButton"))
            {
                EngageFTLButton.enabled = ES2.Load<bool>(fileName + "?tag=SectorMapEngageFTLButton");
            }
            if (ES2.Exists(fileName + "?tag=SectorMapEngageFTLText"))
            {
                EngageFTLText.enabled = ES2.Load<bool>(fileName + "?tag=SectorMapEngageFTLText");
            }
            if (ES2.Exists(fileName + "?tag=SectorMapSectorClearedText"))
            {
                SectorClearedText.enabled = ES2.Load<bool>(fileName + "?tag=SectorMapSectorClearedText");
            }
            // A loaded cleared sector replays the galaxy map arrival and completion that
            // CompleteLocation would have done.
            if (SectorClearedText.enabled)
            {
                Map.GalaxyMap.ArriveAtSelection();
                Map.GalaxyMap.CompleteCurrentLocation();
            }
            if (ES2.Exists(fileName + "?tag=SectorMapMustClearSectorText"))
            {
                MustClearSectorText.enabled = ES2.Load<bool>(fileName + "?tag=SectorMapMustClearSectorText");
            }
        }
        #endregion
        /// <summary>
        /// Places icon i when its index is under the shown count, and otherwise hides it. A visited
        /// entry is appended only for shown icons.
        /// </summary>
        private static void SetupPositionsForLocations(int i, bool defaultValueVisitedLocation, int maximumShownAtOnce)
        {
            if (i < maximumShownAtOnce)
            {
                SectorLocations[i].SetActive(true);
                // Draws a random start position within x -380 to 380 and y -190 to 190.
                Vector3 newPos = new Vector3(Globals.randomGenerator.randomInteger(-380, 380), Globals.randomGenerator.randomInteger(-190, 190));
                bool validLocation = false;
                int count = 0; //To prevent considerable CPU Stalls - Cap the number of loops
                while (!validLocation)
                {
                    if (i == 0) //Skip first location since no other positions to check
                    {
                        validLocation = true;
                    }
                    else
                    {
                        bool distanceTooClose = false;
                        for (int k = 0; k < i; k++) //Check for positions previously defined to see if too close to this new position
                        {
                            if (SectorLocations.Count > k && SectorLocations[k] != null)
                            {
                                // Rejects any position closer than 15 units to an earlier icon.
                                float temp = Vector3.Distance(newPos, SectorLocations[k].transform.position);
                                if (temp < 15)
                                {
                                    distanceTooClose = true;
                                    break;
                                }
                            }
                        }
                        if (distanceTooClose) //If too close to an existing location, then set new position and see if valid again
                        {
                            newPos = new Vector3(Globals.randomGenerator.randomInteger(-380, 380), Globals.randomGenerator.randomInteger(-190, 190));
                            count++;
                            if (count > 100) //Cap the loops. This is to prevent an inifinite loop but also prevent a surprise CPU stall
                            {
                                // After more than 100 redraws, the last drawn position is taken
                                // without a distance check.
                                validLocation = true;
                            }
                        }
                        else
                        { 
                            //Found a valid position to use
                            validLocation = true;
                        }
                    }
                }
                // This second pass redraws while any cached icon already sits at the same x and y,
                // including icons not yet placed in this reset. A redrawn position is not checked
                // for distance again.
                bool positionsMatch = true;
                while (positionsMatch)
                {
                    //Check final position:
                    // - is a unique position per location
                    // - setup new position if the position defined is not unique
                    positionsMatch = false;
                    foreach (KeyValuePair<int, GameObject> entry in SectorLocations)
                    {
                        if (entry.Value != null)
                        {
                            if (entry.Value.transform.localPosition.x == newPos.x && entry.Value.transform.localPosition.y == newPos.y)
                            {
                                newPos = new Vector3(Globals.randomGenerator.randomInteger(-380, 380), Globals.randomGenerator.randomInteger(-190, 190));
                                positionsMatch = true;
                                break;
                            }
                        }
                    }
                }
                SectorLocations[i].gameObject.transform.localPosition = newPos;
                // Appended in icon order, so VisitedLocations[i] matches icon i when all earlier
                // icons were found.
                VisitedLocations.Add(defaultValueVisitedLocation);
            }
            else
            {
                SectorLocations[i].SetActive(false);
            }

        }
    }
}
