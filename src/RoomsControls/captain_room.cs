/*
 * Defines the captain's room, which only checks its furnishings: the constructor fixes walls,
 * floor, type code and name, and the two checks require a captain_bed, captain_console,
 * captain_music_desk and captain_desk, with no activity handling here.
 */
using shipObjects;
using shipSelection;
using UnityEngine;

namespace RoomsControls
{
    public class captain_room : room
    {
        public captain_room()
            : base()
        {
        }

        public captain_room(int aLeftWall, int aRightWall, int aFloorType, int aFloor, int aId, int aSelectedWall)
            : base()
        {
            leftWall = aLeftWall;
            rightWall = aRightWall;
            floorType = aFloorType;
            floor = aFloor;
            roomType = 15;
            id = aId;
            SelectedWallId = aSelectedWall;
            updateRoomType();
            name = "Captain's Room";
        }

        public override string getRequiredMissingObjectList()
        {
            // Each entry keeps its eight-space prefix, which stops the Desk removal from matching
            // inside the Music Desk line, where only one space sits before Desk. Example: a room
            // with a bed and a desk returns the Console and Music Desk lines.
            string missingText = "        Bed\n        Console\n        Music Desk\n        Desk\n";

            foreach (ship_object currentObject in currentRoomObjects)
            {
                if (currentObject is captain_bed)
                {
                    missingText = missingText.Replace("        Bed\n", string.Empty);
                }
                else if (currentObject is captain_console)
                {
                    missingText = missingText.Replace("        Console\n", string.Empty);
                }
                else if (currentObject is captain_music_desk)
                {
                    missingText = missingText.Replace("        Music Desk\n", string.Empty);
                }
                else if (currentObject is captain_desk)
                {
                    missingText = missingText.Replace("        Desk\n", string.Empty);
                }
            }
            return missingText;
        }

        /// <summary>
        /// True only when all four kinds are found and the room's invalidObject flag stays unset
        /// during the scan; any missing piece returns false.
        /// </summary>
        public override bool checkMissingObjects()
        {
            bool hasCaptainBed = false;
            bool hasCaptainConsole = false;
            bool hasCaptainMusicDesk = false;
            bool hasCaptainDesk = false;

            foreach (ship_object currentObject in currentRoomObjects)
            {
                if (invalidObject)
                {
                    return false;
                }
                if (currentObject is captain_bed)
                {
                    hasCaptainBed = true;
                }
                else if (currentObject is captain_console)
                {
                    hasCaptainConsole = true;
                }
                else if (currentObject is captain_music_desk)
                {
                    hasCaptainMusicDesk = true;
                }
                else if (currentObject is captain_desk)
                {
                    hasCaptainDesk = true;
                }
            }
            if (hasCaptainBed && hasCaptainConsole && hasCaptainMusicDesk && hasCaptainDesk)
            {
                return true;
            }
            return false;
        }
    }
}
