/*
 * Runs a bathroom: the constructor sets its walls, floor and type code, two checks require both a
 * bathroom_stall and a shower, and performActivity sends a lifeform down either the shower path or
 * the toilet path. Both paths start at WALK_TO_BATHROOM and claim a random working fixture once
 * the lifeform is inside the room. The lifeform then walks to the tile one row above the fixture
 * and switches to SHOWERING or USING_TOILET. The claimed fixture is kept in the lifeform's
 * targetObject and in the fixture's user list, which the arrival step scans to mark the fixture in
 * use.
 */
using shipObjects;
using shipSelection;
using UnityEngine;
using CrewMembers;
using PathFinding;

namespace RoomsControls
{
    public class bathroom : room
    {
        public bathroom()
            : base()
        {
        }

        public bathroom(int aLeftWall, int aRightWall, int aFloorType, int aFloor, int aId, int aSelectedWall)
            : base()
        {
            leftWall = aLeftWall;
            rightWall = aRightWall;
            floorType = aFloorType;
            floor = aFloor;
            // The type code is assigned before updateRoomType() is called; unlike the bar, this
            // room sets no supply stock.
            roomType = 7;
            id = aId;
            SelectedWallId = aSelectedWall;
            updateRoomType();
            name = "Bathroom";
        }

        /// <summary>
        /// Removes each required line whose fixture is present. Example: a room with a shower but
        /// no stall returns just the Toilet line; with both fixtures it returns an empty string.
        /// </summary>
        public override string getRequiredMissingObjectList()
        {
            string missingText = "        Toilet\n        Shower\n";

            foreach (ship_object currentObject in currentRoomObjects)
            {
                if (currentObject is bathroom_stall)
                {
                    missingText = missingText.Replace("        Toilet\n", string.Empty);
                }
                else if (currentObject is shower)
                {
                    missingText = missingText.Replace("        Shower\n", string.Empty);
                }
            }
            return missingText;
        }

        /// <summary>
        /// True only when a stall and a shower are both found and the room's invalidObject flag is
        /// unset during the scan; an empty room returns false.
        /// </summary>
        public override bool checkMissingObjects()
        {
            bool hasBathroomStall = false;
            bool hasShower = false;

            foreach (ship_object currentObject in currentRoomObjects)
            {
                if (invalidObject)
                {
                    return false;
                }
                if (currentObject is bathroom_stall)
                {
                    hasBathroomStall = true;
                }
                else if (currentObject is shower)
                {
                    hasShower = true;
                }
            }
            if (hasBathroomStall && hasShower)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Cleanliness is checked before the toilet need, so a lifeform needing both is routed to
        /// the shower first. The current-activity tests keep a lifeform that is already showering
        /// or on the toilet in its own path, even once the matching need flag is off. If neither
        /// applies, the activity is returned unchanged.
        /// </summary>
        public override activityTypes.activityType performActivity(activityTypes.activityType aActivity, LifeForm aLifeForm)
        {
            if (aLifeForm.currentNeeds.cleanlinessNeeded || aLifeForm.currentActivity == activityTypes.activityType.SHOWERING)
            {
                aActivity = checkShower(aActivity, aLifeForm);
            }
            else if (aLifeForm.currentNeeds.bathroomNeeded || aLifeForm.currentActivity == activityTypes.activityType.USING_TOILET)
            {
                aActivity = checkRestroom(aActivity, aLifeForm);
            }
            return aActivity;
        }

        /// <summary>
        /// Toilet path: WALK_TO_BATHROOM claims a stall, BEGIN_TOILET walks to it and switches to
        /// USING_TOILET on arrival, and USING_TOILET applies the need on each call.
        /// </summary>
        private activityTypes.activityType checkRestroom(activityTypes.activityType aActivity, LifeForm aLifeForm)
        {
            if (aActivity == activityTypes.activityType.WALK_TO_BATHROOM)
            {
                if (rooms.IsInARoom(aLifeForm, this))
                {
                    // Fifteen random picks are made for a stall, three times the five used for
                    // showers; a pick is accepted while the stall has fewer active users than
                    // maxUsers.
                    for (int itter = 0; itter < 15; itter++)
                    {
                        ship_object toiletObject = rooms.GetRandomObject(currentRoomObjects);
                        if (toiletObject == null)
                        {
                            continue;
                        }
                        if (toiletObject is bathroom_stall && !toiletObject.isBroken() && toiletObject.getActiveUserCount() < toiletObject.maxUsers)
                        {
                            // Any object claimed earlier is released first, so that object no
                            // longer lists this lifeform once the stall is claimed.
                            if (aLifeForm.targetObject != null)
                            {
                                aLifeForm.targetObject.removeUser(aLifeForm);
                            }
                            // The standing tile is the stall's x, and its y plus one, on this
                            // floor; it is the same tile the BEGIN_TOILET arrival test compares
                            // against.
                            aLifeForm.currentAnimation.setLocationTile(tileManager.findTile(toiletObject.getLocX(), toiletObject.getLocY() + 1, floor));
                            toiletObject.addUser(aLifeForm);
                            aActivity = activityTypes.activityType.BEGIN_TOILET;
                            aLifeForm.targetObject = toiletObject;
                            return aActivity;
                        }
                    }
                }
            }
            else if (aActivity == activityTypes.activityType.BEGIN_TOILET)
            {
                // On arrival, the first object that lists this lifeform is marked in use and the
                // activity becomes USING_TOILET; off the tile, the walk target is sent again on
                // every call.
                if (aLifeForm.xLoc == aLifeForm.targetObject.getLocX() && aLifeForm.yLoc == aLifeForm.targetObject.getLocY() + 1)
                {
                    int seatNumber = 0;
                    foreach (ship_object currentObject in currentRoomObjects)
                    {
                        if (currentObject.checkUser(aLifeForm))
                        {
                            seatNumber = currentObject.currentUsers.Count;
                            aActivity = activityTypes.activityType.USING_TOILET;
                            currentObject.inUse = true;
                            break;
                        }
                    }
                }
                else
                {
                    aLifeForm.currentAnimation.setLocationTile(tileManager.findTile(aLifeForm.targetObject.getLocX(), aLifeForm.targetObject.getLocY() + 1, floor));
                }
            }
            else if (aActivity == activityTypes.activityType.USING_TOILET)
            {
                // useToilet runs on every call while the activity stays USING_TOILET; this method
                // does not move the lifeform out of that state.
                aLifeForm.currentNeeds.useToilet(aLifeForm);
            }
            return aActivity;
        }

        /// <summary>
        /// Shower path: the same claim, walk and arrive steps as the toilet path, but ending in
        /// SHOWERING.
        /// </summary>
        private activityTypes.activityType checkShower(activityTypes.activityType aActivity, LifeForm aLifeForm)
        {
            if (aActivity == activityTypes.activityType.WALK_TO_BATHROOM)
            {
                if (rooms.IsInARoom(aLifeForm, this))
                {
                    for (int itter = 0; itter < 5; itter++)
                    {
                        ship_object toiletObject = rooms.GetRandomObject(currentRoomObjects);
                        if (toiletObject == null)
                        {
                            continue;
                        }
                        // A shower is taken only when no one is using it (zero active users),
                        // while a stall allows up to maxUsers. Five random picks are tried before
                        // WALK_TO_BATHROOM is returned unchanged.
                        if (toiletObject is shower && !toiletObject.isBroken() && toiletObject.getActiveUserCount() == 0)
                        {
                            if (aLifeForm.targetObject != null)
                            {
                                aLifeForm.targetObject.removeUser(aLifeForm);
                            }
                            aLifeForm.currentAnimation.setLocationTile(tileManager.findTile(toiletObject.getLocX(), toiletObject.getLocY() + 1, floor));
                            toiletObject.addUser(aLifeForm);
                            aActivity = activityTypes.activityType.BEGIN_SHOWER;
                            aLifeForm.targetObject = toiletObject;
                            return aActivity;
                        }
                    }
                }
            }
            else if (aActivity == activityTypes.activityType.BEGIN_SHOWER)
            {
                // Arrival is the tile one row above the shower. Once there, the object listing
                // this lifeform is marked in use and the activity becomes SHOWERING; otherwise the
                // walk target is set again.
                if (aLifeForm.xLoc == aLifeForm.targetObject.getLocX() && aLifeForm.yLoc == aLifeForm.targetObject.getLocY() + 1)
                {
                    foreach (ship_object currentObject in currentRoomObjects)
                    {
                        if (currentObject.checkUser(aLifeForm))
                        {
                            aActivity = activityTypes.activityType.SHOWERING;
                            currentObject.inUse = true;
                            break;
                        }
                    }
                }
                else
                {
                    aLifeForm.currentAnimation.setLocationTile(tileManager.findTile(aLifeForm.targetObject.getLocX(), aLifeForm.targetObject.getLocY() + 1, floor));
                }
            }
            else if (aActivity == activityTypes.activityType.SHOWERING)
            {
            }
            // SHOWERING comes back unchanged, since that branch does nothing.
            return aActivity;
        }
    }
}
