/*
 * Runs a briefing room: the constructor fixes its walls, floor and type code, two checks require a
 * podium, a briefing chair and a briefing screen, and beginMission launches a mission for the
 * pilots standing in the room. Crew reach their seats through performActivity, which claims a free
 * chair on ATTENDING_BRIEFING and seats the lifeform once it stands on that chair's tile. Being in
 * the room means being on the same floor, with x between the walls inclusive and y below 4; this
 * test is written out both in beginMission and in IsPilotInRoom.
 */
using shipObjects;
using shipSelection;
using System.Collections.Generic;
using UnityEngine;
using CrewMembers;
using PathFinding;

namespace RoomsControls
{
    public class briefing_room : room
    {
        private const int SHIP_ASSIGNMENT = 0;
        private const int PILOT_ASSIGNMENT = 1;
        private List<LifeForm> pilotsInRoom = new List<LifeForm>();

        public briefing_room()
            : base()
        {
        }

        public briefing_room(int aLeftWall, int aRightWall, int aFloorType, int aFloor, int aId, int aSelectedWall)
            : base()
        {
            leftWall = aLeftWall;
            rightWall = aRightWall;
            floorType = aFloorType;
            floor = aFloor;
            // The type code is in place before updateRoomType() is called.
            roomType = 9;
            id = aId;
            SelectedWallId = aSelectedWall;
            updateRoomType();
            name = "Briefing Room";
        }

        /// <summary>
        /// Each present object strips its own line from the three-line list; an empty result means
        /// the podium, chair and screen are all placed.
        /// </summary>
        public override string getRequiredMissingObjectList()
        {
            string missingText = "        Podium\n        Briefing Chair\n        Briefing Screen\n";

            foreach (ship_object currentObject in currentRoomObjects)
            {
                if (currentObject is podium)
                {
                    missingText = missingText.Replace("        Podium\n", string.Empty);
                }
                else if (currentObject is briefing_room_chair)
                {
                    missingText = missingText.Replace("        Briefing Chair\n", string.Empty);
                }
                else if (currentObject is briefing_room_screen)
                {
                    missingText = missingText.Replace("        Briefing Screen\n", string.Empty);
                }
            }
            return missingText;
        }

        /// <summary>
        /// True only when all three kinds are found and the room's invalidObject flag stays unset
        /// during the scan.
        /// </summary>
        public override bool checkMissingObjects()
        {
            bool hasPodium = false;
            bool hasBriefingChair = false;
            bool hasBriefingScreen = false;

            foreach (ship_object currentObject in currentRoomObjects)
            {
                if (invalidObject)
                {
                    return false;
                }
                if (currentObject is podium)
                {
                    hasPodium = true;
                }
                else if (currentObject is briefing_room_chair)
                {
                    hasBriefingChair = true;
                }
                else if (currentObject is briefing_room_screen)
                {
                    hasBriefingScreen = true;
                }
            }
            if (hasPodium && hasBriefingChair && hasBriefingScreen)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Works in two passes. It first gathers every Pilot in CompleteCrew.currentCrew that
        /// stands inside this room. It then clears each gathered pilot's activity and sends only
        /// those flying one of the mission's fighters toward the room getClosestRoomId returns for
        /// code 21. A pilot in the room who is not assigned is left with a cleared activity.
        /// Finally the mission is flagged active and launching and handed to
        /// missions.AssignMission, whether or not any pilot matched.
        /// </summary>
        public void beginMission(missionTypes.mission createdMission)
        {
            List<LifeForm> pilots = new List<LifeForm>();
            foreach (LifeForm currentLifeForm in CompleteCrew.currentCrew)
            {
                if (currentLifeForm is Pilot && (currentLifeForm.floor == this.floor && currentLifeForm.xLoc >= this.leftWall && currentLifeForm.xLoc <= this.rightWall) && currentLifeForm.yLoc < 4)
                {
                    pilots.Add(currentLifeForm);
                }
            }
            foreach (LifeForm currentLifeForm in pilots)
            {
                currentLifeForm.clearActivity();
                foreach (Fighter currentFighter in createdMission.assignedFighters)
                {
                    // The object casts make this a reference comparison: the pilot must be the
                    // very same instance that the fighter returns from getPilot.
                    if ((object)currentLifeForm == (object)currentFighter.getPilot())
                    {
                        currentLifeForm.performActivity(activityTypes.activityType.BEGIN_MISSION, rooms.getClosestRoomId(21, currentLifeForm));
                    }
                }
            }
            createdMission.isActive = true;
            createdMission.launching = true;
            missionTypes.missions.AssignMission(createdMission);
        }

        /// <summary>
        /// Example: with walls 10 and 14 on floor 2, a pilot at x 14, y 3 on floor 2 is inside,
        /// while one at y 4 or at x 15 is not.
        /// </summary>
        public bool IsPilotInRoom(LifeForm aPilot)
        {
            if (leftWall <= aPilot.xLoc && rightWall >= aPilot.xLoc && floor == aPilot.floor && aPilot.yLoc < 4)
            {
                return true;
            }
            return false;
        }

        public override activityTypes.activityType performActivity(activityTypes.activityType aActivity, LifeForm aLifeForm)
        {
            if (aActivity == activityTypes.activityType.ATTENDING_BRIEFING)
            {
                // Five random picks look for an unbroken briefing_room_chair with no active user;
                // if all of them miss, ATTENDING_BRIEFING comes back unchanged.
                for (int itter = 0; itter < 5; itter++)
                {
                    ship_object briefingObject = rooms.GetRandomObject(currentRoomObjects);
                    if (briefingObject == null)
                    {
                        continue;
                    }
                    if (briefingObject is briefing_room_chair && !briefingObject.isBroken() && briefingObject.getActiveUserCount() == 0)
                    {
                        aLifeForm.currentAnimation.setLocationTile(tileManager.findTile(briefingObject.getLocX(), briefingObject.getLocY() + 1, floor));
                        briefingObject.addUser(aLifeForm);
                        aActivity = activityTypes.activityType.SITTING_BRIEFING_ROOM;
                        aLifeForm.targetObject = briefingObject;
                        return aActivity;
                    }
                }
            }
            else if (aActivity == activityTypes.activityType.SITTING_BRIEFING_ROOM)
            {
                // Arrival is the chair's x with its y plus one. The activity is not advanced here,
                // so every later call made on that tile marks the claimed objects in use and calls
                // sitBriefingChair again.
                if (aLifeForm.xLoc == aLifeForm.targetObject.getLocX() && aLifeForm.yLoc == aLifeForm.targetObject.getLocY() + 1)
                {
                    // There is no break, so every object listing this lifeform is marked in use,
                    // not only the first.
                    foreach (ship_object currentObject in currentRoomObjects)
                    {
                        if (currentObject.checkUser(aLifeForm))
                        {
                            currentObject.inUse = true;
                        }
                    }
                    aLifeForm.sitBriefingChair();

                }
            }
            return aActivity;
        }
    }
}
