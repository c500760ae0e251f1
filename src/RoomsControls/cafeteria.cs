/*
 * Runs a cafeteria with a stock of 24 meals: the constructor sets walls, floor, type code and
 * supplies, two checks require a food replicator and a cafe table, and performActivity moves a
 * diner through WALK_TO_CAFE, GET_FOOD, WAIT_ON_FOOD, MOVE_TO_CAFE_TABLE and EATING. Each call
 * returns the next activity, or the same one when a step cannot finish. The lifeform's
 * targetObject first holds the claimed replicator and is then swapped for the table. Each object's
 * user list tells the seating step which chair to use.
 */
using shipObjects;
using shipSelection;
using UnityEngine;
using CrewMembers;
using PathFinding;

namespace RoomsControls
{
    public class cafeteria : room
    {
        public cafeteria()
            : base()
        {
        }

        public cafeteria(int aLeftWall, int aRightWall, int aFloorType, int aFloor, int aId, int aSelectedWall)
            : base()
        {
            leftWall = aLeftWall;
            rightWall = aRightWall;
            floorType = aFloorType;
            floor = aFloor;
            roomType = 13;
            id = aId;
            updateRoomType();
            // Supplies start full at 24; one is spent each time a replicator's CreateFood
            // succeeds.
            currentSupplies = 24;
            maxSupplies = 24;
            SelectedWallId = aSelectedWall;
            name = "Cafeteria";
        }

        /// <summary>
        /// Example: with a replicator placed and no table, the result is the Cafe Table line alone.
        /// </summary>
        public override string getRequiredMissingObjectList()
        {
            string missingText = "        Food Replicator\n        Cafe Table\n";

            foreach (ship_object currentObject in currentRoomObjects)
            {
                if (currentObject is food_replicator)
                {
                    missingText = missingText.Replace("        Food Replicator\n", string.Empty);
                }
                else if (currentObject is cafe_table)
                {
                    missingText = missingText.Replace("        Cafe Table\n", string.Empty);
                }
            }
            return missingText;
        }

        /// <summary>
        /// True only when both kinds are found and the room's invalidObject flag stays unset during
        /// the scan; an empty room returns false.
        /// </summary>
        public override bool checkMissingObjects()
        {
            bool hasFoodReplicator = false;
            bool hasCafeTable = false;

            foreach (ship_object currentObject in currentRoomObjects)
            {
                if (invalidObject)
                {
                    return false;
                }
                if (currentObject is food_replicator)
                {
                    hasFoodReplicator = true;
                }
                else if (currentObject is cafe_table)
                {
                    hasCafeTable = true;
                }
            }
            if (hasFoodReplicator && hasCafeTable)
            {
                return true;
            }
            return false;
        }

        public override activityTypes.activityType performActivity(activityTypes.activityType aActivity, LifeForm aLifeForm)
        {
            if (aActivity == activityTypes.activityType.WALK_TO_CAFE)
            {
                if (rooms.IsInARoom(aLifeForm, this))
                {
                    // Only a lifeform inside the room gets a replicator. Five random picks look
                    // for an unbroken one with no active user, and only while currentSupplies is
                    // above zero, so a cafeteria at 0 supplies leaves WALK_TO_CAFE unchanged.
                    for (int itter = 0; itter < 5; itter++)
                    {
                        ship_object replicatorObject = rooms.GetRandomObject(currentRoomObjects);
                        if (replicatorObject == null)
                        {
                            continue;
                        }
                        if (replicatorObject is food_replicator && !replicatorObject.isBroken() && currentSupplies > 0 && replicatorObject.getActiveUserCount() == 0)
                        {
                            aLifeForm.currentAnimation.setLocationTile(tileManager.findTile(replicatorObject.getLocX(), replicatorObject.getLocY() + 1, floor));
                            replicatorObject.addUser(aLifeForm);
                            aActivity = activityTypes.activityType.GET_FOOD;
                            aLifeForm.targetObject = replicatorObject;
                            return aActivity;
                        }
                    }
                }
            }
            else if (aActivity == activityTypes.activityType.GET_FOOD)
            {
                if (aLifeForm.xLoc == aLifeForm.targetObject.getLocX() && aLifeForm.yLoc == aLifeForm.targetObject.getLocY() + 1)
                {
                    aLifeForm.targetObject.inUse = true;
                    // targetObject is cast to food_replicator because WALK_TO_CAFE only stores
                    // replicators there. If CreateFood returns false, no supply is spent and
                    // GET_FOOD is returned again, so the attempt repeats on the next call.
                    if (((food_replicator)aLifeForm.targetObject).CreateFood())
                    {
                        currentSupplies--;
                        aActivity = activityTypes.activityType.WAIT_ON_FOOD;
                    }
                }
                else
                {
                    aLifeForm.currentAnimation.setLocationTile(tileManager.findTile(aLifeForm.targetObject.getLocX(), aLifeForm.targetObject.getLocY() + 1, floor));
                }
            }
            else if (aActivity == activityTypes.activityType.WAIT_ON_FOOD)
            {
                // Five random picks look for an unbroken cafe_table with fewer active users than
                // maxUsers; while none is found, the diner stays in WAIT_ON_FOOD.
                for (int itter = 0; itter < 5; itter++)
                {
                    ship_object tableObject = rooms.GetRandomObject(currentRoomObjects);
                    if (tableObject == null)
                    {
                        continue;
                    }
                    if (tableObject is cafe_table && !tableObject.isBroken() && tableObject.getActiveUserCount() < tableObject.maxUsers)
                    {
                        // The room at the lifeform's current column on this floor is asked to
                        // remove the lifeform from its objects before the table is claimed.
                        rooms.getRoom(rooms.getRoomId(aLifeForm.xLoc, floor)).removeUserFromObject(aLifeForm);
                        aLifeForm.currentAnimation.setLocationTile(tileManager.findTile(tableObject.getLocX(), tableObject.getLocY() + 1, floor));
                        tableObject.addUser(aLifeForm);
                        // targetObject still points at the replicator here, so it must be released
                        // before targetObject is reassigned to the table on the next lines;
                        // swapping them would leave the replicator listing this user.
                        aLifeForm.targetObject.removeUser(aLifeForm);
                        aActivity = activityTypes.activityType.MOVE_TO_CAFE_TABLE;
                        aLifeForm.targetObject = tableObject;
                        return aActivity;
                    }
                }
            }
            else if (aActivity == activityTypes.activityType.MOVE_TO_CAFE_TABLE)
            {
                // On the table's standing tile, the object listing this lifeform gives the chair
                // index, the lifeform sits there, the object is marked in use and the activity
                // becomes EATING. Off the tile, the activity stays MOVE_TO_CAFE_TABLE.
                if (aLifeForm.xLoc == aLifeForm.targetObject.getLocX() && aLifeForm.yLoc == aLifeForm.targetObject.getLocY() + 1)
                {
                    int seatNumber = 0;
                    foreach (ship_object currentObject in currentRoomObjects)
                    {
                        if (currentObject.checkUser(aLifeForm))
                        {
                            seatNumber = currentObject.getMyChair(aLifeForm);
                            aActivity = activityTypes.activityType.EATING;
                            if (currentObject.inUse)
                            {
                                aLifeForm.sitChair(seatNumber);
                            }
                            else
                            {
                                aLifeForm.sitChair(seatNumber);
                            }
                            currentObject.inUse = true;
                            break;
                        }
                    }
                }
            }
            else if (aActivity == activityTypes.activityType.EATING)
            {
                // eatFood runs on every call while the activity is EATING; this method does not
                // change the activity out of that state.
                aLifeForm.currentNeeds.eatFood(aLifeForm);
            }
            return aActivity;
        }
    }
}
