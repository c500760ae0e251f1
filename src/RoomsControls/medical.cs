/*
 * Runs a medical bay room that counts as complete only with a desk, a bed and a cabinet, and that
 * starts with 24 supplies. performActivity drives two crew roles one step per call. A medic takes
 * a desk, waits for a sleeping patient in a bed, then walks over and heals while supplies last. A
 * patient finds a free bed, lies down and rests, and the first user of the medic's target bed is
 * the patient being healed.
 */
namespace RoomsControls
{
    using CrewMembers;
    using PathFinding;
    using shipObjects;
    using System;
    using UnityEngine;

    public class medical : room
    {
        public medical() { }

        /// <summary>
        /// Sets room type 0x13 before updateRoomType runs. Supplies start full at 24, and each heal
        /// in HEALING_CREW uses one.
        /// </summary>
        public medical(int aLeftWall, int aRightWall, int aFloorType, int aFloor, int aId, int aSelectedWall)
        {
            this.leftWall = aLeftWall;
            this.rightWall = aRightWall;
            this.floorType = aFloorType;
            this.floor = aFloor;
            this.roomType = 0x13;
            this.id = aId;
            this.SelectedWallId = aSelectedWall;
            this.updateRoomType();
            this.currentSupplies = 0x18;
            this.maxSupplies = 0x18;
            this.name = "Medical Bay";
            base.RoomActivities.Add(new healing());
        }

        /// <summary>
        /// Starts from the full list and removes each kind found, so with all three present it
        /// returns an empty string; duplicate objects change nothing.
        /// </summary>
        public override string getRequiredMissingObjectList()
        {
            string str = "        Desk\n        Bed\n        Cabinet\n";
            foreach (ship_object obj2 in this.currentRoomObjects)
            {
                if (obj2 is medical_desk)
                {
                    str = str.Replace("        Desk\n", string.Empty);
                    continue;
                }
                if (obj2 is medical_bed)
                {
                    str = str.Replace("        Bed\n", string.Empty);
                    continue;
                }
                if (obj2 is medical_cabinet)
                {
                    str = str.Replace("        Cabinet\n", string.Empty);
                }
            }
            return str;
        }

        /// <summary>
        /// Needs at least one object of each of the three kinds. A room with no objects returns
        /// false, and base.invalidObject makes it return false as soon as the loop runs.
        /// </summary>
        public override bool checkMissingObjects()
        {
            bool flag = false;
            bool flag2 = false;
            bool flag3 = false;
            foreach (ship_object obj2 in this.currentRoomObjects)
            {
                if (base.invalidObject)
                {
                    return false;
                }
                if (obj2 is medical_desk)
                {
                    flag = true;
                    continue;
                }
                if (obj2 is medical_bed)
                {
                    flag2 = true;
                    continue;
                }
                if (obj2 is medical_cabinet)
                {
                    flag3 = true;
                }
            }
            return (((flag && flag2) && flag3) ? true : false);
        }

        public override activityTypes.activityType performActivity(activityTypes.activityType aActivity,LifeForm aLifeForm)
        {
            int num;
            // Tries up to five random objects. A pick counts only if it is an unbroken desk,
            // supplies remain, and the desk either has room for another user or already has this
            // medic as its first user. After five misses MEDIC is kept and the search repeats on
            // the next call.
            if (aActivity == activityTypes.activityType.MEDIC)
            {
                num = 0;
                while (num < 5)
                {
                    ship_object randomObject = rooms.GetRandomObject(this.currentRoomObjects);
                    if ((randomObject != null) && (((randomObject is medical_desk) && !randomObject.isBroken()) && (this.currentSupplies > 0)))
                    {
                        if ((randomObject.getActiveUserCount() < randomObject.maxUsers) || (randomObject.getFirstUser() == aLifeForm))
                        {
                            // The medic stands one row below the desk, which is the tile the
                            // MOVING_TO_MEDICAL_DESK arrival check expects.
                            aLifeForm.currentAnimation.setLocationTile(tileManager.findTile(randomObject.getLocX(), randomObject.getLocY() + 1, this.floor));
                            // Skips addUser when the medic already holds the desk, so the medic is
                            // not added twice.
                            if (randomObject.getFirstUser() != aLifeForm)
                            {
                                randomObject.addUser(aLifeForm);
                            }
                            aActivity = activityTypes.activityType.MOVING_TO_MEDICAL_DESK;
                            aLifeForm.targetObject = randomObject;
                            return aActivity;
                        }
                    }
                    num++;
                }
                return aActivity;
            }
            if (aActivity == activityTypes.activityType.MOVING_TO_MEDICAL_DESK)
            {
                if ((aLifeForm.xLoc == aLifeForm.targetObject.getLocX()) && (aLifeForm.yLoc == (aLifeForm.targetObject.getLocY() + 1)))
                {
                    aActivity = activityTypes.activityType.SIT_AT_MED_DESK;
                }
                return aActivity;
            }
            if (aActivity == activityTypes.activityType.SIT_AT_MED_DESK)
            {
                // Marks every object that lists this medic as a user as in use, not only the desk.
                foreach (ship_object obj2 in this.currentRoomObjects)
                {
                    if (obj2.checkUser(aLifeForm))
                    {
                        obj2.inUse = true;
                    }
                }
                aLifeForm.sitDownChair();
                aActivity = activityTypes.activityType.SITTING_AT_MED_DESK;
                return aActivity;
            }
            if (aActivity == activityTypes.activityType.SITTING_AT_MED_DESK)
            {
                foreach (ship_object current in this.currentRoomObjects)
                {
                    // Picks the first unbroken bed whose first user is SLEEPING. The medic leaves
                    // the chair and walks to the tile below that bed. With no such bed the medic
                    // stays seated.
                    if ((((current is medical_bed) && (current.getActiveUserCount() > 0)) && !current.isBroken()) && (current.getFirstUser().currentActivity == activityTypes.activityType.SLEEPING))
                    {
                        aLifeForm.targetObject = current;
                        aLifeForm.currentAnimation.fixSitChair(aLifeForm.currentSeat);
                        aLifeForm.currentAnimation.sittingInChair = false;
                        aLifeForm.currentAnimation.setLocationTile(tileManager.findTile(current.getLocX(), current.getLocY() + 1, this.floor));
                        aActivity = activityTypes.activityType.MOVING_TO_HEAL;
                        return aActivity;
                    }
                }
                return aActivity;
            }
            if (aActivity == activityTypes.activityType.MOVING_TO_HEAL)
            {
                if ((aLifeForm.xLoc == aLifeForm.targetObject.getLocX()) && (aLifeForm.yLoc == (aLifeForm.targetObject.getLocY() + 1)))
                {
                    aActivity = activityTypes.activityType.HEALING_CREW;
                }
                return aActivity;
            }
            if (aActivity == activityTypes.activityType.HEALING_CREW)
            {
                // A bed with no users sends the medic back to MEDIC.
                if (aLifeForm.targetObject.getActiveUserCount() <= 0)
                {
                    aActivity = activityTypes.activityType.MEDIC;
                    return aActivity;
                }
                LifeForm firstUser = aLifeForm.targetObject.getFirstUser();
                aLifeForm.currentAnimation.PlayFaceDown();
                // Each call that has supplies heals by the medic's HEALING skill and uses one
                // supply, so 24 supplies last 24 calls. At zero no heal happens, and the medic
                // stays until the patient no longer needs health.
                if (this.currentSupplies > 0)
                {
                    firstUser.currentNeeds.receiveHeal(aLifeForm.currentSkills[Stats.Skills.HEALING], firstUser);
                    this.currentSupplies--;
                    aLifeForm.AddXp(1.0);
                }
                if (!firstUser.currentNeeds.healthNeeded)
                {
                    aActivity = activityTypes.activityType.MEDIC;
                }
                return aActivity;
            }
            if (aActivity == activityTypes.activityType.WALK_TO_MEDICAL_BED)
            {
                num = 0;
                while (num < 5)
                {
                    ship_object aObject = rooms.GetRandomObject(this.currentRoomObjects);
                    // Patient side: up to five random tries for an unbroken bed with a free user
                    // slot. The patient is registered on the bed before walking, so the slot is
                    // held.
                    if ((aObject != null) && (((aObject is medical_bed) && !aObject.isBroken()) && (aObject.getActiveUserCount() < aObject.maxUsers)))
                    {
                        aLifeForm.currentAnimation.setLocationTile(tileManager.findTile(aObject.getLocX(), aObject.getLocY() + 1, this.floor));
                        aObject.addUser(aLifeForm);
                        aActivity = activityTypes.activityType.WALK_TO_BED;
                        aLifeForm.targetObject = aObject;
                        return aActivity;
                    }
                    num++;
                }
                return aActivity;
            }
            if (aActivity == activityTypes.activityType.WALK_TO_BED)
            {
                if ((aLifeForm.xLoc == aLifeForm.targetObject.getLocX()) && (aLifeForm.yLoc == (aLifeForm.targetObject.getLocY() + 1)))
                {
                    aActivity = activityTypes.activityType.SLEEPING;
                    aLifeForm.layDownMedical(aLifeForm.targetObject.getMyChair(aLifeForm));
                }
                return aActivity;
            }
            // Nothing here leaves SLEEPING. The patient rests on each call while holding the bed,
            // which is what the medic's bed scan looks for.
            if (aActivity != activityTypes.activityType.SLEEPING)
            {
                return aActivity;
            }
            foreach (ship_object obj3 in this.currentRoomObjects)
            {
                if (obj3.checkUser(aLifeForm))
                {
                    obj3.inUse = true;
                }
            }
            aLifeForm.currentNeeds.performRest(aLifeForm);
            return aActivity;
        }
    }
}
