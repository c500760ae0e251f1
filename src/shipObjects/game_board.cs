/*
 * A two-seat relaxation object of room type 2 that raises the fun need of the crew using it. Each
 * useObject call while in use totals the bonus of swimsuit posters in the same room. It then gives
 * every resolved user 0.154 per active user plus that bonus, and wears the board once per user.
 * Any crew member can be ordered to relax here, unless they are already relaxing or at a game
 * board. GetStatus and GetCrewMemberUse turn the board's state into display text.
 */
using System;
using System.Collections.Generic;
using CrewMembers;
using Globals;
using RoomsControls;
using UnityEngine;

namespace shipObjects
{
    public class game_board : ship_object
    {
        // generic constructor
        public game_board()
        {
            setSize(3);
            roomType = 2;
            objectType = ObjectList.ObjectTypes.GAME_BOARD;

            // Lowers the user layer offset by 2 from the value ship_object sets.
            userLayerMod = userLayerMod - 2;

            setMaxUsers(2);

            interactionText.Add("Repair");
            name = "Game Board";
        }

        public override void useObject ()
        {
            // object will be performing a process for all users
            if (inUse) {
                // count the swimsuit posters in the room to provide a boost based on their bonus
                double bonusBySwimsuitPoster = 0;
                // Needs currentRoom to be set, as objectClick does. Only
                // poster_female_bathing_suit objects count, at 0.25 each, so two posters add 0.5.
                foreach (ship_object anObject in currentRoom.currentRoomObjects) {
                    if (anObject is poster_female_bathing_suit)
                        bonusBySwimsuitPoster += anObject.GetBonus();
                }

                // User ids are copied into a list first, so the loop works on a snapshot of
                // currentUsers.
                List<int> usersList = new List<int> ();

                foreach (KeyValuePair<int,int> user in currentUsers)
                {
                    usersList.Add(user.Value);
                }

                foreach (int aUser in usersList)
                {
                    LifeForm currentCrewMember = CompleteCrew.GetCrewMember (aUser);
                    if (currentCrewMember != null)
                    {
                        // For example, with two active users and one swimsuit poster, each user
                        // gains 0.154 × 2 + 0.25 = 0.558 fun and plays the chat-sitting animation.
                        if (getActiveUserCount () >= 1) {
                            // with more than one player the crew member chats while sitting
                            if (getActiveUserCount () > 1)
                                currentCrewMember.currentAnimation.playChatSitChair(currentCrewMember.currentSeat);

                            currentCrewMember.currentNeeds.increaseFun (0.154 * getActiveUserCount () + bonusBySwimsuitPoster, currentCrewMember);
                        }
                        // Wear is applied once per resolved user, so two players wear the board
                        // twice per call; this happens even when the active count is 0.
                        reduceDurability ();
                        checkIfBroken ();
                    }
                }


                }
        }

        /// <summary>
        /// The stored room is what useObject scans for posters.
        /// </summary>
        public override void objectClick (GameObject gameObject, room aCurrentRoom)
        {
            currentRoom = aCurrentRoom;
        }

        public override void interactionOption (int interactionChoice)
        {
            if (interactionChoice == 0)
            {
                repairRequest (interactionChoice);
            }
        }

        public override void CrewOverrideUseObject(LifeForm crewLifeForm, int roomId)
        {

            // There is no crew-class check; crew already moving to, using or sitting at a game
            // board, or relaxing, keep what they are doing.
            switch (crewLifeForm.currentActivity)
            {
                case activityTypes.activityType.MOVING_TO_GAME_BOARD:
                case activityTypes.activityType.USING_GAME_BOARD:
                case activityTypes.activityType.SIT_GAME_BOARD:
                case activityTypes.activityType.RELAXING:
                    crewLifeForm.AlreadyPerformingOrder();
                    break;
                default:
                    crewLifeForm.clearActivity();
                    crewLifeForm.RemoveCurrentObject();
                    crewLifeForm.currentAnimation.stopTraveling();
                    // The fixingNeed flag is set before the RELAXING order is issued for roomId.
                    crewLifeForm.currentNeeds.fixingNeed = true;
                    crewLifeForm.SetAIOrdered(true, false);
                    crewLifeForm.performActivity(activityTypes.activityType.RELAXING, roomId);
                    break;
            }
        }

        public override void CrewUseObjectHover(LifeForm currentCrewMember)
        {
            Cursor.SetCursor(GlobalVariables.playingCursor, Vector2.zero, CursorMode.Auto);
            CanvasControls.CanvasController.ShowInteractionTooltip("RELAX ORDER",
                "Order " + currentCrewMember.firstName + " to relax");
        }

        public override string GetStatus ()
        {
            // Broken outranks in use, and in use outranks empty.
            if (isBroken ())
                return "BROKEN";
            if (inUse)
                return "IN USE";
            return "EMPTY";
        }

        public override string GetCrewMemberUse ()
        {
            // Stays "NOT IN USE" when no user resolves. The first resolved user replaces the
            // placeholder, and each later one is appended after a comma with no space.
            string memberNames = "NOT IN USE";
            int doubleCheck = 0;
            foreach (KeyValuePair<int,int> user in currentUsers)
            {
                LifeForm currentMember = CrewMembers.CompleteCrew.GetCrewMember (user.Value);
                if (currentMember != null) {
                    if (doubleCheck > 0)
                        memberNames += ",";
                    else
                        memberNames = String.Empty;
                    
                    memberNames += currentMember.lastName;
                    doubleCheck++;
                }
            }

            return memberNames;
        }
    }
}
