using System.Collections.Generic;
using System.Xml;
using shipObjects;
using UnityEngine;

namespace Globals
{
    /// <summary>
    /// Static registry mapping each ObjectTypes value to its ObjectTooltipData;
    /// InitializeObjectTypes must run before lookups, or ObjectTypeData will be empty.
    /// </summary>
    public static class ObjectList
    {
        /// <summary>
        /// Filled only by InitializeObjectTypes; it holds at most one entry per ObjectTypes value,
        /// and types absent from the XML have no entry, so callers indexing it directly would get a
        /// KeyNotFoundException for those.
        /// </summary>
        public static Dictionary<ObjectTypes, ObjectTooltipData> ObjectTypeData = new Dictionary<ObjectTypes, ObjectTooltipData>();

        /// <summary>
        /// Every member has an explicit value, running without gaps from 0 to 69, so each name
        /// keeps the same integer no matter where it sits in the list.
        /// </summary>
        public enum ObjectTypes
        {
            COMMAND_CONSOLE_UP               =  0,
            GALAXY_MAP                       =  1,
            CREW_BED                         =  2,
            CAFE_TABLE                       =  3,
            FOOD_REPLICATOR                  =  4,
            JUKEBOX                          =  5,
            BAR_TABLE                        =  6,
            VR_TRAINING                      =  7,
            KILL_CHART                       =  8,
            FULL_BAR                         =  9,
            CAPTAIN_BED                      = 10,
            CAPTAIN_CONSOLE                  = 11,
            SHOWER_UP                        = 12,
            SHOWER_SIDE                      = 13,
            PODIUM                           = 14,
            BRIEFING_ROOM_CHAIR              = 15,
            BRIEFING_ROOM_SCREEN_WALL        = 16,
            MEDICAL_DESK                     = 17,
            MEDICAL_CABINET                  = 18,
            MEDICAL_BED                      = 19,
            GENERATOR_SMALL                  = 20,
            BATHROOM_STALL_UP                = 21,
            FUEL_TANK                        = 22,
            FTL_DRIVE                        = 23,
            WEAPON_COMMAND_CONSOLE_UP        = 24,
            GAME_BOARD                       = 25,
            FLIGHT_STICK                     = 26,
            COMMANDER_CHAIR                  = 27,
            ELECTRIC_CELL_WALL               = 28,
            CAPTAIN_DESK                     = 29,
            CAPTAIN_MUSIC_DESK               = 30,
            BAR_SCHEDULE_WALL                = 31,
            BRIG_SCHEDULE_WALL               = 32,
            COMMAND_SCHEDULE_WALL            = 33,
            ENGINES_SCHEDULE_WALL            = 34,
            MEDICAL_SCHEDULE_WALL            = 35,
            LOCKERS                          = 36,
            /// <summary>
            /// The _DOWN members (37 to 40) are separate values from their _UP counterparts at 0,
            /// 12, 21 and 24, so each facing gets its own dictionary entry.
            /// </summary>
            COMMAND_CONSOLE_DOWN             = 37,
            SHOWER_DOWN                      = 38,
            BATHROOM_STALL_DOWN              = 39,
            WEAPON_COMMAND_CONSOLE_DOWN      = 40,
            CREW_BED_DOUBLE                  = 41,
            BAR_STANDARD_WALL_LIGHT          = 42,
            BATHROOM_STANDARD_WALL_LIGHT     = 43,
            BRIEFING_ROOM_STANDARD_WALL_LIGHT= 44,
            CAFETERIA_STANDARD_WALL_LIGHT    = 45,
            CAPTAIN_ROOM_STANDARD_WALL_LIGHT = 46,
            COMMAND_DECK_STANDARD_WALL_LIGHT = 47,
            CREW_QUARTERS_STANDARD_WALL_LIGHT= 48,
            ENGINES_STANDARD_WALL_LIGHT      = 49,
            MEDICAL_STANDARD_WALL_LIGHT      = 50,
            BAR_TV                           = 51,
            CREW_POSTER_FEMALE_BATHING_SUIT  = 52,
            CREW_POSTER_RECRUITMENT          = 53,
            CREW_POSTER_WORKOUT              = 54,
            STANDARD_WALL_LIGHT              = 55,
            PLASTIC_PLANT                    = 56,
            TOP_ONLY_WALL_LIGHT              = 57,
            TOP_AND_BOTTOM_WALL_LIGHT        = 58,
            NEON_TOP_AND_BOTTOM_WALL_LIGHT   = 59,
            SHIELD_STORAGE                   = 60,
            WEAPON_STORAGE                   = 61,
            AUTO_PILOT_MONITOR               = 62,
            TARGETING_MONITOR                = 63,
            TRASH_CAN                        = 64,
            VENDING_MACHINE                  = 65,
            PLASTIC_CACTUS                   = 66,
            PLASTIC_FLOWER_TREE              = 67,
            PLASTIC_SHRUB                    = 68,
            SCANNING_MONITOR                 = 69,
        }

        /// <summary>
        /// Room numbers (WalkMap) of the rooms some objects belong to, for ship_object.roomType.
        /// </summary>
        public static class roomTypes
        {
            /// <summary>
            /// Casting a WalkMap enum member gives a compile-time constant, which const requires;
            /// these ints track WalkMap's numbering if that enum changes.
            /// </summary>
            public const int DORM = (int)WalkMap.walkPositions.CREW_QUARTERS;
            public const int OFFICER = (int)WalkMap.walkPositions.COMMAND_DECK;
        }

        /// <summary>
        /// Idempotent loader: it parses the XML only while the dictionary is empty, so repeat calls
        /// return without work once anything has been added.
        /// </summary>
        public static void InitializeObjectTypes()
        {
            // If the XML has no ShipObject nodes, nothing is added and the next call parses the
            // file again.
            if (ObjectTypeData.Count == 0)
            {
                // The TextAsset must exist under a Resources folder at GameData/ShipObjectDefs,
                // because the next lines read its text with no null check.
                TextAsset objectDefsXML = Resources.Load("GameData/ShipObjectDefs", typeof(TextAsset)) as TextAsset;
                XmlDocument objectDefs = new XmlDocument();
                objectDefs.LoadXml(objectDefsXML.text);

                // The absolute path selects only ShipObject elements that are direct children of a
                // root element named ShipObjects; elements nested deeper are ignored.
                XmlNodeList objectDefList = objectDefs.SelectNodes("/ShipObjects/ShipObject");

                foreach (XmlNode objectDefNode in objectDefList)
                {
                    // The dictionary key is whatever ObjectType this constructor reads from the
                    // node.
                    ObjectTooltipData objectInfo = new ObjectTooltipData(objectDefNode);

                    // On duplicate types the first definition in document order wins and later
                    // ones are silently dropped, which avoids the ArgumentException that Add
                    // throws for an existing key.
                    if (!ObjectTypeData.ContainsKey(objectInfo.ObjectType))
                    {
                        ObjectTypeData.Add(objectInfo.ObjectType, objectInfo);
                    }
                }
            }
        }
    }
}
