using System;
using System.Collections.Generic;
using UnityEngine;

namespace Map
{
    /// <summary>
    /// The galaxy behind the jump screen (JumpSelection): 64x64 locations keyed "column_row", the
    /// location the ship is at, the one the player has selected, and the events already met in the
    /// current sector. The statics outlive scene changes, so a lost ship's new one finds the same
    /// galaxy; ClearGalaxyMap starts a new one.
    /// </summary>
    public static class GalaxyMap
    {
        internal const int Size = 64;
        /// <summary>
        /// Earth is 31_31, a middle cell and the one JumpSelection.CenterLocation measures from.
        /// </summary>
        internal const int EarthX = 31;
        internal const int EarthY = 31;
        internal const int BackgroundImageCount = 4;

        public static Texture EarthBGTexture = Resources.Load<Texture2D>("EarthBG");
        public static Sprite CompletedLocationSprite = Resources.Load<Sprite>("UI/GalaxyMap/GalaxyCompleted");
        private static Sprite EarthLocationSprite = Resources.Load<Sprite>("UI/GalaxyMap/GalaxyEarth");
        private static Sprite FailedLocationSprite = Resources.Load<Sprite>("UI/GalaxyMap/GalaxyFailed");
        private static Sprite UnknownLocationSprite = Resources.Load<Sprite>("UI/GalaxyMap/GalaxyUnknown");

        private static Dictionary<string, MapLocation> Locations = new Dictionary<string, MapLocation>();
        private static MapLocation CurrentLocation = null;
        private static MapLocation SelectedLocation = null;
        private static List<uint> SectorEvents = new List<uint>();

        /// <summary>
        /// The galaxy exists from the first use: a save, or the sector map reading the current
        /// location, can come before the jump screen is first shown.
        /// </summary>
        static GalaxyMap()
        {
            InitializeGalaxyMap();
        }

        /// <summary>
        /// Builds the galaxy with the ship at Earth and Earth selected. JumpSelection calls this
        /// each time its screen first starts, so a galaxy already built (or loaded) is kept.
        /// </summary>
        public static void InitializeGalaxyMap()
        {
            if (Locations.Count == 0)
            {
                for (int x = 0; x < Size; x++)
                {
                    for (int y = 0; y < Size; y++)
                    {
                        Locations.Add(x + "_" + y, new MapLocation(x, y));
                    }
                }
                CurrentLocation = Locations[EarthX + "_" + EarthY];
                SelectedLocation = CurrentLocation;
            }
        }

        /// <summary>
        /// Starts a new galaxy at Earth rather than leaving none: the return to the menu calls
        /// SectorManager.ClearSectorSystem next, which reads the current location.
        /// </summary>
        public static void ClearGalaxyMap()
        {
            Locations.Clear();
            SectorEvents.Clear();
            InitializeGalaxyMap();
        }

        /// <summary>
        /// Jumps between two cells, one cell in any of the eight directions per jump.
        /// </summary>
        internal static int Jumps(int x1, int y1, int x2, int y2)
        {
            return Math.Max(Math.Abs(x1 - x2), Math.Abs(y1 - y2));
        }

        public static void SelectLocation(int x, int y)
        {
            SelectedLocation = Locations[x + "_" + y];
        }

        public static MapLocation GetSelectedLocation()
        {
            return SelectedLocation;
        }

        public static MapLocation GetCurrentLocation()
        {
            return CurrentLocation;
        }

        public static bool IsSelectedLocation(string key)
        {
            return Locations[key] == SelectedLocation;
        }

        public static bool IsEarthSelected()
        {
            return SelectedLocation.IsEarth;
        }

        /// <summary>
        /// Whether the jump screen shows the location: Earth, the current location, every cleared
        /// or failed one, and every cell next to Earth or to a cleared location. So the reachable
        /// space grows outward from Earth one ring per cleared sector, and there is always somewhere
        /// new to go from Earth. The jump itself refuses the current, cleared and failed ones
        /// (JumpSelection.OnJumpSelection).
        /// </summary>
        public static bool CheckValidTravelLocation(string key)
        {
            MapLocation location = Locations[key];
            if (location.IsEarth || location.IsCleared() || location.IsFailed() || location == CurrentLocation)
            {
                return true;
            }
            for (int x = location.GetX() - 1; x <= location.GetX() + 1; x++)
            {
                for (int y = location.GetY() - 1; y <= location.GetY() + 1; y++)
                {
                    MapLocation neighbour;
                    if (Locations.TryGetValue(x + "_" + y, out neighbour) && (neighbour.IsEarth || neighbour.IsCleared()))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// The button sprite for a shown location. Cleared comes first: JumpSelection redraws the
        /// whole map while the selected cleared location lacks CompletedLocationSprite. The
        /// selection itself is marked by the button's child objects.
        /// </summary>
        public static Sprite UpdateSelectionImage(string key)
        {
            MapLocation location = Locations[key];
            if (location.IsCleared())
            {
                return CompletedLocationSprite;
            }
            if (location.IsEarth)
            {
                return EarthLocationSprite;
            }
            if (location.IsFailed())
            {
                return FailedLocationSprite;
            }
            return UnknownLocationSprite;
        }

        /// <summary>
        /// The sector backdrops SectorBG_0 to SectorBG_3, beside Resources/EarthBG.
        /// </summary>
        public static Texture GetBackgroundImage(int backgroundImageId)
        {
            return Resources.Load<Texture2D>("SectorBG_" + backgroundImageId);
        }

        /// <summary>
        /// The star sprites SectorSpriteBG_0 to SectorSpriteBG_3, beside Resources/EarthSpriteBG.
        /// </summary>
        public static Sprite GetBackgroundSpriteImage(int backgroundImageId)
        {
            return Resources.Load<Sprite>("SectorSpriteBG_" + backgroundImageId);
        }

        /// <summary>
        /// Jumps from the current location to the selected one, as a number.
        /// </summary>
        public static string GetDistanceFromLocation()
        {
            return Jumps(CurrentLocation.GetX(), CurrentLocation.GetY(), SelectedLocation.GetX(), SelectedLocation.GetY()).ToString();
        }

        /// <summary>
        /// The warp has ended: the ship is now at the selected location.
        /// </summary>
        public static void ArriveAtSelection()
        {
            CurrentLocation = SelectedLocation;
        }

        public static void CompleteCurrentLocation()
        {
            CurrentLocation.Cleared = true;
        }

        /// <summary>
        /// The ship was destroyed or abandoned: its location is failed for good, and the next ship
        /// starts at Earth.
        /// </summary>
        public static void LoseCurrentLocation()
        {
            CurrentLocation.Failed = true;
            CurrentLocation = Locations[EarthX + "_" + EarthY];
            SelectedLocation = CurrentLocation;
        }

        /// <summary>
        /// True once any sector has been cleared or lost. Until then an arrival gets the starter
        /// event (EventManager.StartEvent).
        /// </summary>
        public static bool HasVisitedSector()
        {
            foreach (MapLocation location in Locations.Values)
            {
                if (location.IsCleared() || location.IsFailed())
                {
                    return true;
                }
            }
            return false;
        }

        public static bool IsEventInSector(uint eventId)
        {
            return SectorEvents.Contains(eventId);
        }

        public static void AddEventToSector(uint eventId)
        {
            SectorEvents.Add(eventId);
        }

        public static void ClearSectorList()
        {
            SectorEvents.Clear();
        }

        /// <summary>
        /// Keeps the current location, the cleared and failed ones, and the events met in the
        /// current sector. The rest of the galaxy follows from the cells.
        /// </summary>
        public static void SaveGalaxyMap(string file)
        {
            List<string> clearedLocations = new List<string>();
            List<string> failedLocations = new List<string>();
            foreach (KeyValuePair<string, MapLocation> entry in Locations)
            {
                if (entry.Value.IsCleared())
                {
                    clearedLocations.Add(entry.Key);
                }
                if (entry.Value.IsFailed())
                {
                    failedLocations.Add(entry.Key);
                }
            }
            // These tag names must match those in LoadGalaxyMap exactly.
            ES2.Save<string>(CurrentLocation.GetX() + "_" + CurrentLocation.GetY(), file + "?tag=GalaxyMapCurrentLocation");
            ES2.Save<string>(clearedLocations, file + "?tag=GalaxyMapClearedLocations");
            ES2.Save<string>(failedLocations, file + "?tag=GalaxyMapFailedLocations");
            ES2.Save<uint>(SectorEvents, file + "?tag=GalaxyMapSectorEvents");
        }

        /// <summary>
        /// The selection is not kept: it starts at the loaded current location, as after an
        /// arrival. So the arrival that SectorManager.LoadSectorSystem replays for a cleared sector
        /// stays where the ship is.
        /// </summary>
        public static void LoadGalaxyMap(string file)
        {
            ClearGalaxyMap();
            foreach (string key in ES2.LoadList<string>(file + "?tag=GalaxyMapClearedLocations"))
            {
                Locations[key].Cleared = true;
            }
            foreach (string key in ES2.LoadList<string>(file + "?tag=GalaxyMapFailedLocations"))
            {
                Locations[key].Failed = true;
            }
            CurrentLocation = Locations[ES2.Load<string>(file + "?tag=GalaxyMapCurrentLocation")];
            SelectedLocation = CurrentLocation;
            SectorEvents = ES2.LoadList<uint>(file + "?tag=GalaxyMapSectorEvents");
        }
    }
}
