/*
 * Defines the brig, a room with no activity handling of its own: the constructor fixes its walls,
 * floor, type code and name, and the two checks require both an electric_cell and a brig_schedule.
 */
using shipObjects;
using shipSelection;
using UnityEngine;
using CrewMembers;
using PathFinding;

namespace RoomsControls
{
    public class brig : room
    {
        public brig()
            : base()
        {
        }

        public brig(int aLeftWall, int aRightWall, int aFloorType, int aFloor, int aId, int aSelectedWall)
            : base()
        {
            leftWall = aLeftWall;
            rightWall = aRightWall;
            floorType = aFloorType;
            floor = aFloor;
            roomType = 11;
            id = aId;
            SelectedWallId = aSelectedWall;
            updateRoomType();
            name = "Brig";
        }

        /// <summary>
        /// Example: a brig holding only an electric_cell returns the Brig Schedule line; with both
        /// objects it returns an empty string.
        /// </summary>
        public override string getRequiredMissingObjectList()
        {
            string missingText = "        Electric Cell\n        Brig Schedule\n";

            foreach (ship_object currentObject in currentRoomObjects)
            {
                if (currentObject is electric_cell)
                {
                    missingText = missingText.Replace("        Electric Cell\n", string.Empty);
                }
                else if (currentObject is brig_schedule)
                {
                    missingText = missingText.Replace("        Brig Schedule\n", string.Empty);
                }
            }
            return missingText;
        }

        /// <summary>
        /// Returns true only when both objects are found and the room's invalidObject flag is unset
        /// during the scan; an empty brig returns false.
        /// </summary>
        public override bool checkMissingObjects()
        {
            bool hasElectricCell = false;
            bool hasBrigSchedule = false;

            foreach (ship_object currentObject in currentRoomObjects)
            {
                if (invalidObject)
                {
                    return false;
                }
                if (currentObject is electric_cell)
                {
                    hasElectricCell = true;
                }
                else if (currentObject is brig_schedule)
                {
                    hasBrigSchedule = true;
                }
            }
            if (hasElectricCell && hasBrigSchedule)
            {
                return true;
            }
            return false;
        }
    }
}
