/*
 * A three-tile bar that raises the fun need of crew standing beside it and animates while crew are
 * in its room. useObject works on currentRoom, which objectClick sets. It adds fun for each user
 * on the serving tile while supplies last, wears the bar down and drops users who leave the room.
 * CrewOverrideUseObject turns a player order into either a walk to the bar or relaxing in the
 * room, and the status methods build UI text from inUse and currentUsers.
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
    public class bar_object : ship_object
    {
        public bar_object()
        {
            setSize(3);
            setMaxUsers(3);
            roomType = 4;
            name = "Full Bar";
            userLayerMod -= 2;
            isUnique = true;
            interactionText.Add("Repair");
            IsUniqueLoc = true;
            uniqueLoc = 0;
        }

        //OVERRIDE UPDATEOBJECTSPEED
        public override void UpdateObjectSpeed(int gameSpeed)
        {
            // The animator speed follows game speed, so a speed of 0 freezes the animation.
            getGameObject().GetComponent<Animator>().speed = gameSpeed;
        }
        //END

        //OVERRIDE USE FUNCTION
        public override void useObject()
        {
            if(inUse)
            {
                // Each object in the room adds its GetBonus to the fun gain; for example, two
                // plastic plants at 0.5 each make every increase 2.2 + 1.0 = 3.2.
                double bonus = 0.0f;
                foreach(ship_object anObject in currentRoom.currentRoomObjects)
                {
                    bonus += anObject.GetBonus();
                }

                List<LifeForm> toRemove = new List<LifeForm>();
                List<int> removeLocation = new List<int>();

                // User crew ids are copied first and removals are collected in toRemove, so
                // removeUser isn't called while currentUsers is being looped over.
                foreach(KeyValuePair<int, int> aKeyValue in currentUsers)
                {
                    removeLocation.Add(aKeyValue.Value);
                }

                //THIS CHECKS TO SEE IF CIVLIANS ARE NEARBY THIS OBJECT
                foreach(int aKeyValue in removeLocation)
                {
                    LifeForm lifeFormValue = CompleteCrew.GetCrewMember(aKeyValue);
                    // A user drinks only when standing on the tile one above the bar's y, the room
                    // has supplies and fun is at most 99; each drink also costs durability.
                    if(lifeFormValue != null && lifeFormValue.xLoc == getLocX() && lifeFormValue.yLoc == getLocY() + 1
                        && getRoom().currentSupplies > 0 && lifeFormValue.currentNeeds.getFun() <= 99)
                    {
                        lifeFormValue.currentAnimation.playDrinkBar();
                        lifeFormValue.currentNeeds.increaseFun((2.2 + bonus), lifeFormValue);
                        reduceDurability();
                        checkIfBroken();
                    }

                    //IF CREW IS NO LONGER IN ROOM
                    if(!rooms.IsInARoom(lifeFormValue, currentRoom))
                    {
                        toRemove.Add(lifeFormValue);
                    }
                }

                foreach(LifeForm aKeyValue in toRemove)
                {
                    removeUser(aKeyValue);
                }
            }

            // The on animation runs while any crew member is in the room, whether or not they use
            // the bar.
            bool crewin = false;
            foreach(LifeForm aLifeForm in CompleteCrew.currentCrew)
            {
                if(rooms.IsInARoom(aLifeForm, currentRoom))
                {
                    crewin = true;
                }
            }

            if(crewin)
            {
                // Play is called only when the wanted state isn't already running, since calling
                // it every time would restart the clip from time 0.
                if(!getGameObject().GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("FullBarOn"))
                    getGameObject().GetComponent<Animator>().Play("FullBarOn", -1, 0.0f);
            }
            else
            {
                if(!getGameObject().GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("FullBarOff"))
                    getGameObject().GetComponent<Animator>().Play("FullBarOff", -1, 0.0f);
            }

            // inUse is cleared when no user resolves to a crew member, or when a user's x and y
            // both differ from the bar's.
            bool usersExist = false;
            foreach(KeyValuePair<int, int> aKeyValue in currentUsers)
            {
                LifeForm lifeFormValue = CompleteCrew.GetCrewMember(aKeyValue.Value);
                if(lifeFormValue != null)
                {
                    usersExist = true;

                    if(lifeFormValue.xLoc != getLocX() && lifeFormValue.yLoc != getLocY())
                        inUse = false;
                }
            }
            if(!usersExist)
                inUse = false;
        }
        //END

        //OVERRIDE OBJECTCLICK
        public override void objectClick(GameObject gameObject, room aCurrentRoom)
        {
            currentRoom = aCurrentRoom;
        }
        //END

        //INTERACTION OPTION SELECT
        public override void interactionOption(int interactionChoice)
        {
            if(interactionChoice == (int)ObjectInteractions.REPAIR)
                repairRequest(interactionChoice);
        }

        //END

        //OVERRIDE CREW OVERRIDE USE OBJECT
        public override void CrewOverrideUseObject(LifeForm crewLifeForm, int roomId)
        {
            // Crew already relaxing or busy at a bar table or full bar just report that they're
            // already doing it. Anyone else drops their current activity and goes to the bar if
            // they're in roomId and fewer than maxUsers are active; otherwise they're told to
            // relax in that room.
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
                    crewLifeForm.RemoveCurrentObject();
                    crewLifeForm.currentAnimation.stopTraveling();
                    crewLifeForm.SetAIOrdered(true, false);

                    if(rooms.getRoomId(crewLifeForm.xLoc, crewLifeForm.floor) == roomId
                        && getActiveUserCount() < maxUsers)
                    {
                        // The crew member is placed on the tile one above the bar, the same tile
                        // useObject checks before letting them drink.
                        crewLifeForm.currentAnimation.setLocationTile(tileManager.findTile(getLocX(), getLocY() + 1, crewLifeForm.floor));
                        addUser(crewLifeForm);
                        crewLifeForm.targetObject = this;
                        crewLifeForm.performActivity(activityTypes.activityType.MOVING_TO_FULL_BAR, roomId);
                    }
                    else
                    {
                        crewLifeForm.performActivity(activityTypes.activityType.RELAXING, roomId);
                    }
                    break;
            }
        }
        //END

        //OVERRIDE CREW USE OBJECT HOVER
        public override void CrewUseObjectHover(LifeForm currentCrewMember)
        {
            Cursor.SetCursor(GlobalVariables.drinkingCursor, Vector2.zero, CursorMode.Auto);
            CanvasController.ShowInteractionTooltip("RELAX ORDER", "Order " + currentCrewMember.firstName + " to relax");
        }
        //END

        public override string GetStatus()
        {
            // Broken takes priority over the use state.
            if(this.isBroken())
                return "BROKEN";
            else
            {
                if(inUse)
                    return "IN USE";
                else
                    return "EMPTY";
            }
        }

        /// <summary>
        /// Joins the last names of living users with commas. The text is reset at the first user
        /// that resolves, so NOT IN USE shows only when none resolve. With three names, the text is
        /// wrapped in a size 12 rich-text tag so it fits.
        /// </summary>
        public override string GetCrewMemberUse()
        {
            string text = "NOT IN USE";
            int nameCount = 0;
            foreach(KeyValuePair<int, int> aKeyValue in currentUsers)
            {
                LifeForm lifeFormValue = CompleteCrew.GetCrewMember(aKeyValue.Value);

                if(lifeFormValue != null)
                {
                    if(nameCount > 0)
                        text += ",";
                    else
                        text = string.Empty;

                    if(lifeFormValue.IsAlive)
                    {
                        text += lifeFormValue.lastName;
                        nameCount++;
                    }
                }
            }

            if(nameCount == 3)
                text = "<size=12>" + text + "</size>";

            return text;

        }
    }
}
