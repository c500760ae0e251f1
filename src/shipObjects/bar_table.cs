/*
 * Models a bar table that up to two crew members sit at to gain fun. While the table is in use,
 * useObject adds up the bonuses of all objects in the room, raises each listed user's fun, wears
 * the table down once per user, and then decides whether the table is still in use.
 * CrewOverrideUseObject handles a player's order: it seats the crew member at the table if they
 * are in the target room and a slot is free, and otherwise sends them to relax. GetStatus and
 * GetCrewMemberUse report state for display, and GetCrewMemberUse also clears inUse when it finds
 * no living user.
 */
using System.Collections.Generic;
using CanvasControls;
using CrewMembers;
using Globals;
using PathFinding;
using RoomsControls;
using UnityEngine;

namespace shipObjects
{
    public class bar_table : ship_object
    {
        public bar_table()
        {
            setSize(3);
            setMaxUsers(2);
            roomType = 4;
            name = "Bar Table";
            userLayerMod = userLayerMod - 2;
            // Index 0 of this list is the choice that interactionOption routes to repairRequest.
            interactionText.Add("Repair");
        }

        public override void useObject()
        {
            if (inUse)
            {
                // Sums GetBonus over every object in the room, the table itself included, and
                // applies the total to each user.
                double bonus = 0;

                foreach (var currentObject in currentRoom.currentRoomObjects)
                {
                    bonus += currentObject.GetBonus();
                }

                // Takes the values of currentUsers (crew IDs, looked up through CompleteCrew) into
                // a plain list before they are processed.
                var userIds = new List<int>();

                foreach (var currentUser in currentUsers)
                {
                    userIds.Add(currentUser.Value);
                }

                foreach (var currentUserID in userIds)
                {
                    var crewMember = CompleteCrew.GetCrewMember(currentUserID);

                    //If the user doesn't have a reference, do nothing
                    if (crewMember != null)
                    {
                        // Users sit alone or chat: fun is added whenever at least one user is
                        // active, and the chat animation plays only when more than one is.
                        if (getActiveUserCount() >= 1)
                        {
                            if (getActiveUserCount() > 1)
                            {
                                crewMember.currentAnimation.playChatSitChair(crewMember.currentSeat);
                            }

                            const double basePoints = 0.154;
                            // Fun grows with the number of active users; for example, two users
                            // and a room bonus of 0.1 give 0.154 * 2 + 0.1 = 0.408 per call.
                            crewMember.currentNeeds.increaseFun(basePoints * getActiveUserCount() + bonus, crewMember);
                        }

                        // This runs once for each user who has a reference, so two users wear the
                        // table down twice per call.
                        reduceDurability();
                        checkIfBroken();
                    }
                }

                bool stillPresent = false;

                foreach (var currentUser in currentUsers)
                {
                    var crewMember = CompleteCrew.GetCrewMember(currentUser.Value);

                    //If the user doesn't have a reference, do nothing
                    if (crewMember != null)
                    {
                        stillPresent = true;

                        // inUse is cleared only when the crew member's x and y both differ from
                        // the table's location.
                        if (crewMember.xLoc != getLocX() && crewMember.yLoc != getLocY())
                        {
                            inUse = false;
                        }
                    }
                }

                // If no ID resolves to a crew member, the table stops counting as in use.
                if (!stillPresent)
                {
                    inUse = false;
                }
            }
        }

        public override void objectClick(GameObject gameObject, room aCurrentRoom)
        {
            currentRoom = aCurrentRoom;
            var interactionList = new List<string>();
        }

        public override void interactionOption(int interactionChoice)
        {
            if (interactionChoice == 0)
            {
                repairRequest(interactionChoice);
            }
        }

        public override void CrewOverrideUseObject(LifeForm crewLifeForm, int roomId)
        {
            // An order is ignored if the crew member is already relaxing or busy with a bar table
            // or full bar.
            switch (crewLifeForm.currentActivity)
            {
                case activityTypes.activityType.RELAXING:
                case activityTypes.activityType.MOVING_TO_BAR_TABLE:
                case activityTypes.activityType.USING_BAR_TABLE:
                case activityTypes.activityType.SIT_BAR_CHAIR:
                case activityTypes.activityType.MOVING_TO_FULL_BAR:
                case activityTypes.activityType.USING_FULL_BAR:
                case activityTypes.activityType.SIT_FULL_BAR:
                    crewLifeForm.AlreadyPerformingOrder();
                    break;
                default:
                    crewLifeForm.clearActivity();
                    crewLifeForm.currentAnimation.stopTraveling();
                    crewLifeForm.RemoveCurrentObject();
                    crewLifeForm.SetAIOrdered(true, false);

                    // The crew member is seated only if they are already in the target room and
                    // the table has a free slot; otherwise they are told to relax.
                    if (rooms.getRoomId(crewLifeForm.xLoc, crewLifeForm.floor) == roomId &&
                        getActiveUserCount() < maxUsers)
                    {
                        // The crew member is placed on the tile one step above the table in y, on
                        // their own floor.
                        crewLifeForm.currentAnimation.setLocationTile(tileManager.findTile(getLocX(), getLocY() + 1, crewLifeForm.floor));
                        addUser(crewLifeForm);
                        crewLifeForm.targetObject = this;
                        crewLifeForm.performActivity(activityTypes.activityType.MOVING_TO_BAR_TABLE, roomId);
                    }
                    else
                    {
                        crewLifeForm.performActivity(activityTypes.activityType.RELAXING, roomId);
                    }

                    break;
            }
        }

        public override void CrewUseObjectHover(LifeForm currentCrewMember)
        {
            Cursor.SetCursor(GlobalVariables.drinkingCursor, Vector2.zero, CursorMode.Auto);
            CanvasController.ShowInteractionTooltip("RELAX ORDER", "Order " + currentCrewMember.firstName + " to relax");
        }

        public override string GetStatus()
        {
            // A broken table reports BROKEN even while it is in use.
            if (isBroken())
            {
                return "BROKEN";
            }

            if (inUse)
            {
                return "IN USE";
            }

            return "EMPTY";
        }

        public override string GetCrewMemberUse()
        {
            string userList = "NOT IN USE";
            int listCount = 0;

            foreach (KeyValuePair<int, int> user in currentUsers)
            {
                LifeForm crew = CompleteCrew.GetCrewMember(user.Value);
                if (crew != null)
                {
                    // The default text is replaced by the first user who has a reference, even a
                    // dead one. Only living users add names, so if the users found are all dead
                    // the result is an empty string.
                    if (listCount > 0)
                    {
                        userList += ",";
                    }
                    else
                    {
                        userList = string.Empty;
                    }
                    if (crew.IsAlive)
                    {
                        userList += crew.lastName;
                        listCount += 1;
                    }
                }
            }

            // If no living user was listed, the table is marked as not in use.
            if (listCount == 0)
            {
                inUse = false;
            }

            return userList;
        }
    }
}
