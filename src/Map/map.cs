using System;
using System.Collections.Generic;
using UnityEngine;

namespace Map
{
    /// <summary>
    /// The scouting map the squadrons fly over: a grid of nodes keyed "x_y", each a scene object
    /// "map_x_y" one unit from the next, centred on (-1000, -1000) where commander_controls.showMap
    /// points the camera. Row 0 is the top row, as on the galaxy grid. A node may hold pirates or
    /// aliens, which a scan reveals.
    /// </summary>
    public static class map
    {
        public enum MapLocations
        {
            NOLOCATION,
            PIRATES,
            ALIENS
        }

        /// <summary>
        /// 23 columns and 20 rows: the commander ship's start node 11_19 is the middle of the
        /// bottom row.
        /// </summary>
        public const int MapWidth = 23;
        public const int MapHeight = 20;

        private static Dictionary<string, MapLocations> LocationTypes = new Dictionary<string, MapLocations>();
        private static HashSet<string> ScannedLocations = new HashSet<string>();

        /// <summary>
        /// Lays the nodes out in the scene and places what is on them, nothing scanned yet. The map
        /// id seeds the placement, so map 0 is the same in every game: a node holds pirates one
        /// time in ten, aliens one time in ten, and nothing otherwise.
        /// </summary>
        public static void initializeMap(int mapId)
        {
            System.Random random = new System.Random(mapId);
            LocationTypes.Clear();
            ScannedLocations.Clear();
            for (int x = 0; x < MapWidth; x++)
            {
                for (int y = 0; y < MapHeight; y++)
                {
                    string location = x + "_" + y;
                    GameObject.Find("map_" + location).transform.position = getWorldPosition(x, y);

                    int roll = random.Next(10);
                    LocationTypes.Add(location, roll == 0 ? MapLocations.PIRATES : roll == 1 ? MapLocations.ALIENS : MapLocations.NOLOCATION);
                }
            }
        }

        public static Vector3 getMapLocation(string location)
        {
            return GameObject.Find("map_" + location).transform.position;
        }

        public static Vector3 getWorldPosition(int x, int y)
        {
            return new Vector3(-1000f + x - (MapWidth - 1) / 2f, -1000f - y + (MapHeight - 1) / 2f, 0);
        }

        /// <summary>
        /// The straight-line distance between two nodes in node spacings, flown at one spacing an
        /// hour: 3 across and 4 down is 5 hours.
        /// </summary>
        public static double GetTravelDistance(string from, string to)
        {
            string[] fromNode = from.Split('_');
            string[] toNode = to.Split('_');
            double xDistance = Convert.ToInt32(fromNode[0]) - Convert.ToInt32(toNode[0]);
            double yDistance = Convert.ToInt32(fromNode[1]) - Convert.ToInt32(toNode[1]);
            return Math.Sqrt(xDistance * xDistance + yDistance * yDistance);
        }

        /// <summary>
        /// A node on the map other than the commander ship's own: a leg to it would take no time.
        /// </summary>
        public static bool checkValidTravelLocation(int x, int y)
        {
            return x >= 0 && x < MapWidth && y >= 0 && y < MapHeight &&
                (x + "_" + y) != Player.Commander.currentShipLocation;
        }

        /// <summary>
        /// What a scan found at the node. An unscanned node reports NOLOCATION: nothing is known
        /// there yet.
        /// </summary>
        public static MapLocations GetMapLocationType(string location)
        {
            return ScannedLocations.Contains(location) ? LocationTypes[location] : MapLocations.NOLOCATION;
        }

        public static void ScanLocation(string location)
        {
            ScannedLocations.Add(location);
        }
    }
}
