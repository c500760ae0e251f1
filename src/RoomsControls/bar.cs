/*
 * Runs a bar room: the constructor fixes its walls, floor, type code and a stock of 24 supplies,
 * two checks report whether a bar_object has been placed, and performActivity drives crew through
 * a step-by-step state machine. Each call to performActivity takes the lifeform's current activity
 * and returns the next one. Bartending goes BARTEND, MOVING_TO_BAR, PERFORM_BARTENDING. Relaxing
 * goes from RELAXING to a counter or table seat, then USING_FULL_BAR or USING_BAR_TABLE, then
 * sitting. Chosen objects are stored in the lifeform's targetObject and in the objects' user
 * lists, which later steps read to test arrival and to find the seat. Only drinks served at the
 * full bar draw down currentSupplies.
 */
using shipObjects;
using shipSelection;
using UnityEngine;
using CrewMembers;
using PathFinding;

namespace RoomsControls
{
    public class bar : room
    {
        public bar()
            : base()
        {
        }

        /// <summary>
        /// Builds a placed bar from its wall columns, floor style, floor number, id and selected
        /// wall; the parameterless constructor leaves every field at the base defaults.
        /// </summary>
        public bar(int aLeftWall, int aRightWall, int aFloorType, int aFloor, int aId, int aSelectedWall)
            : base()
        {
            leftWall = aLeftWall;
            rightWall = aRightWall;
            floorType = aFloorType;
            floor = aFloor;
            id = aId;
            // roomType is assigned before updateRoomType() is called, so the value is already in
            // place when that call runs; moving the call above this line would run it with the
            // base value.
            roomType = 5;
            updateRoomType();
            // The bar starts full: current and maximum supplies are both 24, and each drink served
            // in the USING_FULL_BAR step removes one.
            currentSupplies = 24;
            maxSupplies = 24;
            SelectedWallId = aSelectedWall;
            name = "Bar";
        }

        /// <summary>
        /// Starts from the full list of required items and strips each line whose object is
        /// present, so an empty result means nothing is missing. For a room holding only a
        /// bar_table, the result is still the Full Bar line.
        /// </summary>
        public override string getRequiredMissingObjectList()
        {
            string missingText = "        Full Bar\n";

            foreach (ship_object currentObject in currentRoomObjects)
            {
                if (currentObject is bar_object)
                {
                    // Replace does nothing once the line is gone, so several bar_objects in the
                    // room give the same result as one.
                    missingText = missingText.Replace("        Full Bar\n", string.Empty);
                }
            }
            return missingText;
        }

        /// <summary>
        /// Returns true only when at least one bar_object is present and the room's invalidObject
        /// flag is not set while the objects are scanned; an empty room returns false because
        /// hasBarObject is never set.
        /// </summary>
        public override bool checkMissingObjects()
        {
            bool hasBarObject = false;

            foreach (ship_object currentObject in currentRoomObjects)
            {
                // invalidObject belongs to the room, not to currentObject, so the first pass
                // through the loop decides it; with no objects the flag is never read.
                if (invalidObject)
                {
                    return false;
                }
                if (currentObject is bar_object)
                {
                    hasBarObject = true;
                }
            }
            if (hasBarObject)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Advances one step per call: each branch matches the incoming activity, may claim an
        /// object or move the lifeform's walk target, and returns either the next activity or the
        /// same one when the step cannot finish yet. An activity the bar does not handle comes back
        /// unchanged.
        /// </summary>
        public override activityTypes.activityType performActivity(activityTypes.activityType aActivity, LifeForm aLifeForm)
        {
            if( aActivity == activityTypes.activityType.BARTEND )
            {
                // Up to five random picks look for a working bar_object with a free slot; if every
                // pick misses, BARTEND is returned unchanged and the lifeform gets no target.
                for (int itter = 0; itter < 5; itter++)
                {
                    ship_object barObject = rooms.GetRandomObject(currentRoomObjects);
                    if (barObject == null)
                    {
                        continue;
                    }
                    if (barObject is bar_object && !barObject.isBroken())
                    {
                        if (barObject.getActiveUserCount() < barObject.maxUsers)
                        {
                            // The standing tile is one row above the object (its y plus one) on
                            // this room's floor; the arrival checks in later steps compare the
                            // lifeform's position with that same tile, so both must change
                            // together.
                            aLifeForm.currentAnimation.setLocationTile(tileManager.findTile(barObject.getLocX(), barObject.getLocY() + 1, floor));
                            barObject.addUser(aLifeForm);
                            aActivity = activityTypes.activityType.MOVING_TO_BAR;
                            aLifeForm.targetObject = barObject;
                            return aActivity;
                        }
                    }
                }
            }
            else if (aActivity == activityTypes.activityType.MOVING_TO_BAR)
            {
                // Arrival means the lifeform stands on the tile set in the BARTEND step; until
                // then MOVING_TO_BAR is returned as is and the walk target is not sent again,
                // unlike the table and counter moves below.
                if (aLifeForm.xLoc == aLifeForm.targetObject.getLocX() && aLifeForm.yLoc == aLifeForm.targetObject.getLocY() + 1)
                {
                    aActivity = activityTypes.activityType.PERFORM_BARTENDING;
                    aLifeForm.currentAnimation.playFaceForward();
                }
            }
            else if (aActivity == activityTypes.activityType.PERFORM_BARTENDING)
            {
                // Once bartending, every call hands the work to performingJob and keeps the
                // activity unchanged.
                aLifeForm.performingJob();
            }
            else if( aActivity == activityTypes.activityType.RELAXING )
            {
                bool foundSeat = false;

                // Seats are handed out only to a lifeform already inside this room; otherwise
                // RELAXING is returned untouched.
                if (rooms.IsInARoom(aLifeForm, this))
                {
                    // Counter seats are tried first and in list order, so the earliest working
                    // bar_object with room for another user wins. No supply check is made here,
                    // because supplies are spent when the drink is served.
                    foreach( ship_object currentObject in currentRoomObjects )
                    {
                        if( currentObject is bar_object && !currentObject.isBroken() )
                        {
                            if (currentObject.getActiveUserCount() < currentObject.maxUsers)
                            {
                                foundSeat = true;
                                aLifeForm.currentAnimation.setLocationTile(tileManager.findTile(currentObject.getLocX(), currentObject.getLocY() + 1, floor));
                                currentObject.addUser(aLifeForm);
                                aActivity = activityTypes.activityType.MOVING_TO_FULL_BAR;
                                aLifeForm.targetObject = currentObject;
                                return aActivity;
                            }
                        }
                    }
                    // Only when every bar_object is broken or full does the search fall through to
                    // five random picks for a bar_table, which also needs currentSupplies above
                    // zero. Example: with 0 supplies, no table seat is granted even if a table is
                    // empty.
                    for (int itter = 0; itter < 5; itter++)
                    {
                        ship_object tableObject = rooms.GetRandomObject(currentRoomObjects);
                        if (tableObject == null)
                        {
                            continue;
                        }
                        if (tableObject is bar_table && !tableObject.isBroken() && currentSupplies > 0)
                        {
                            if (tableObject.getActiveUserCount() < tableObject.maxUsers)
                            {
                                foundSeat = true;
                                aLifeForm.currentAnimation.setLocationTile(tileManager.findTile(tableObject.getLocX(), tableObject.getLocY() + 1, floor));
                                tableObject.addUser(aLifeForm);
                                aActivity = activityTypes.activityType.MOVING_TO_BAR_TABLE;
                                aLifeForm.targetObject = tableObject;
                                return aActivity;
                            }
                        }
                    }
                    // Every successful branch has already returned, so reaching this point means
                    // no seat was found. The lifeform's activity is cleared and it is sent to
                    // relax in the closest room that getClosestRoomId reports for code 3.
                    if (!foundSeat)
                    {
                        aLifeForm.clearActivity();
                        aLifeForm.performActivity(activityTypes.activityType.RELAXING, rooms.getClosestRoomId(3, aLifeForm));
                    }
                }
            }
            else if (aActivity == activityTypes.activityType.MOVING_TO_BAR_TABLE)
            {
                if (aLifeForm.xLoc == aLifeForm.targetObject.getLocX() && aLifeForm.yLoc == aLifeForm.targetObject.getLocY() + 1)
                {
                    aActivity = activityTypes.activityType.USING_BAR_TABLE;
                }
                else
                {
                    // The lifeform is not there yet, so the walk target is set again to the
                    // table's standing tile on each call until the position matches.
                    aLifeForm.currentAnimation.setLocationTile(tileManager.findTile(aLifeForm.targetObject.getLocX(), aLifeForm.targetObject.getLocY() + 1, floor));
                }
            }
            else if (aActivity == activityTypes.activityType.MOVING_TO_FULL_BAR)
            {
                if (aLifeForm.xLoc == aLifeForm.targetObject.getLocX() && aLifeForm.yLoc == aLifeForm.targetObject.getLocY() + 1)
                {
                    aActivity = activityTypes.activityType.USING_FULL_BAR;
                }
                else
                {
                    aLifeForm.currentAnimation.setLocationTile(tileManager.findTile(aLifeForm.targetObject.getLocX(), aLifeForm.targetObject.getLocY() + 1, floor));
                }
            }
            else if (aActivity == activityTypes.activityType.USING_BAR_TABLE)
            {
                // Finds the object that lists this lifeform as a user, seats it in the chair index
                // that object reports, and marks the object in use. If no object lists it,
                // USING_BAR_TABLE is returned again. No supplies are taken at a table.
                int seatNumber = 0;
                foreach (ship_object currentObject in currentRoomObjects)
                {
                    if (currentObject.checkUser(aLifeForm))
                    {
                        seatNumber = currentObject.getMyChair(aLifeForm);
                        aActivity = activityTypes.activityType.SIT_BAR_CHAIR;
                        aLifeForm.sitChair(seatNumber);
                        currentObject.inUse = true;
                        break;
                    }
                }
            }
            else if (aActivity == activityTypes.activityType.USING_FULL_BAR)
            {
                int seatNumber = 0;
                foreach (ship_object currentObject in currentRoomObjects)
                {
                    // A counter seat serves a drink only while supplies remain. Each success
                    // removes one, so 24 supplies allow 24 counter seatings before USING_FULL_BAR
                    // stops advancing.
                    if (currentObject.checkUser(aLifeForm) && currentSupplies > 0)
                    {
                        currentSupplies--;
                        seatNumber = currentObject.getMyChair(aLifeForm);
                        aActivity = activityTypes.activityType.SIT_FULL_BAR;
                        aLifeForm.sitUpChair(seatNumber);
                        currentObject.inUse = true;
                        break;
                    }
                }
            }
            return aActivity;
        }
    }
}
