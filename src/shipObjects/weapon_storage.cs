/*
 * A size-2 weapon-energy store in room type 16, filled by a mechanic and emptied by the player
 * into the commander ship's weapon power. While it is in use and not broken, each useObject call
 * adds a skill-, morale- and perk-based amount per user to currentStorage, capped at maxStorage,
 * and wears the object. Otherwise it clears users who left the room. The "Boost Weapons" option
 * transfers only up to the ship's missing weapon power and keeps any surplus. Every path ends in
 * UpdateImageValue, which picks one of 28 fill sprites (0 to 27) from the fill level.
 */
using System;
using CrewMembers;
using Globals;
using RoomsControls;
using UnityEngine;

namespace shipObjects
{
    public class weapon_storage : ship_object
    {
        /// <summary>
        /// Null until the first UpdateImageValue call, which sets it to the child
        /// "WeaponStorageEmptyEnergy" renderer.
        /// </summary>
        public SpriteRenderer MySpriteRenderer;

        public weapon_storage()
        {
            setSize(2);
            roomType = 16;
            objectType = Globals.ObjectList.ObjectTypes.WEAPON_STORAGE;

            name = "Weapons Storage";
            interactionText.Add("Boost Weapons");
            setMaxUsers(1);
            // Lowers the user layer offset by 5 from the ship_object value.
            userLayerMod = userLayerMod - 5;
        }

        public bool isMaxStorage()
        {
            // Same test as IsFull: true only when storage equals maxStorage exactly.
            return (currentStorage == maxStorage);
        }

        public override void useObject()
        {
            // Filling needs the storage to be both in use and not broken; otherwise the else
            // branch runs.
            if (inUse && !isBroken())
            {
                foreach (var user in currentUsers)
                {
                    LifeForm currentCrewMember = CompleteCrew.GetCrewMember(user.Value);
                    if (currentCrewMember != null)
                    {
                        currentCrewMember.currentAnimation.playMechanicFillStorage();
                        // Converting to uint throws if the skill is negative.
                        uint repairSkill = Convert.ToUInt32(currentCrewMember.currentSkills[Stats.Skills.REPAIR]);
                        // Tested before this call's addition, so the filling call still earns 1
                        // XP.
                        if (currentStorage < maxStorage)
                        {
                            currentCrewMember.AddXp(1);   
                        }

                        // The multiplier starts at 1, or 1.25 with WorkingIntelligently, and
                        // shifts by +0.25 (LeadByExample) or −0.25 (Loner) only when other crew
                        // are on objects in the room, so it stays between 0.75 and 1.5.
                        double multiplier = currentCrewMember.MyPerks.Contains(Perks.WorkingIntelligently) ? 1.25 : 1;

                        // // LEAD BY EXAMPLE
                        multiplier += currentRoom.IsOtherCrewOnObjects(this) && currentCrewMember.MyPerks.Contains(Perks.LeadByExample) ? 0.25 : 0;

                        // // Loner Issue
                        multiplier -= currentRoom.IsOtherCrewOnObjects(this) && currentCrewMember.MyIssues.Contains(Issues.Loner) ? 0.25 : 0;

                        // Example: skill 6, morale 80 and multiplier 1 give 4.8, which rounds to 5
                        // and adds 50; a result of 0 still adds 10.
                        uint valueBeingAdded = Convert.ToUInt32(repairSkill * (currentCrewMember.GetMorale() / 100d) * multiplier);
                        currentStorage += valueBeingAdded > 0 ? valueBeingAdded * 10 : 10;
                        // The cap keeps the sprite index in UpdateImageValue at 0 or above.
                        if (currentStorage > maxStorage)
                        {
                            currentStorage = maxStorage;
                        }
                        reduceDurability();
                        checkIfBroken();

                        // Use ends only when the crew member's x and y both differ from the
                        // object's position.
                        if (currentCrewMember.xLoc != this.getLocX() && currentCrewMember.yLoc != this.getLocY())
                        {
                            inUse = false;
                        }
                    }
                }
            }
            else
            {
                // No users are cleared while currentRoom is null.
                if (currentRoom != null)
                {
                    if (!rooms.IsInARoom(getFirstUser(), this.currentRoom))
                        ClearCurrentUsers();
                }
            }
            // adjust the visual value of the storage object
            UpdateImageValue();
        }

        public override void CrewUseObjectHover(LifeForm currentCrewMember)
        {
            if (currentCrewMember is Mechanic)
            {
                Cursor.SetCursor(GlobalVariables.enginesCursor, Vector2.zero, CursorMode.Auto);
                CanvasControls.CanvasController.ShowInteractionTooltip("MAINTAIN ORDER",
                    "Order " + currentCrewMember.firstName + " to maintain engine room\n" +
                    "Repair Skill: " + currentCrewMember.currentSkills[Stats.Skills.REPAIR]);
            }
        }

        void UpdateImageValue()
        {
            // The first call enables the object's own renderer, then rebinds the field to the
            // child overlay and draws it 3 sorting steps higher.
            if (MySpriteRenderer == null)
            {
                MySpriteRenderer = getGameObject().GetComponent<SpriteRenderer>();
                MySpriteRenderer.enabled = true;
                var emptyValueImage = getGameObject().transform.Find("WeaponStorageEmptyEnergy").gameObject;
                MySpriteRenderer = emptyValueImage.GetComponent<SpriteRenderer>();
                MySpriteRenderer.sortingOrder = MySpriteRenderer.sortingOrder + 3;
            }

            // The overlay is hidden only at exactly full storage.
            MySpriteRenderer.enabled = !(currentStorage == maxStorage);
            // The index is 27 − round(fill × 27): for example, 50 of 100 gives 27 − 14 = 13 (13.5
            // rounds to even), empty gives 27 and full gives 0. maxStorage must be above zero.
            int imageValue = 27 -
                             Convert.ToInt32((double) currentStorage / maxStorage * 27);


            MySpriteRenderer.sprite = GlobalVariables.EmptyWeaponStorageSprites[imageValue];
        }

        public override void interactionOption(int interactionChoice)
        {
            if (interactionChoice == 0)
            {
                uint fullWeaponCharge = Player.Commander.commanderShip.fullWeaponPower -
                                        Player.Commander.commanderShip.currentWeaponPower;

                // Example: full power 100 and current 40 leave 60 missing. Storage of 80 moves 60
                // and keeps 20, while storage of 30 moves 30 and drops to 0.
                Player.Commander.commanderShip.currentWeaponPower += Math.Min(Convert.ToUInt32(currentStorage), fullWeaponCharge);

                // reduce the storage by what the weapons took
                currentStorage = currentStorage < fullWeaponCharge ? 0 : currentStorage - fullWeaponCharge;

                // adjust the visual value of the storage object
                UpdateImageValue();
            }
        }

        public override void UpdateObjectSpeed(int gameSpeed)
        {
            // Animator speed equals gameSpeed; objects with no Animator are skipped.
            var currentAnimator = getGameObject().GetComponent<Animator>();
            if (currentAnimator != null)
            {
                currentAnimator.speed = (float) gameSpeed;
            }
        }

        public bool IsFull()
        {
            return currentStorage == maxStorage;
        }


        public override string GetCrewMemberUse()
        {
            // Reports the first resolved user's full name, or "NOT IN USE" when none resolves.
            foreach (var user in currentUsers)
            {
                LifeForm currentMember = CompleteCrew.GetCrewMember(user.Value);
                if (currentMember != null)
                    return (currentMember.firstName + " " + currentMember.lastName);
            }

            return "NOT IN USE";
        }

        public override string GetStatus()
        {
            // Broken outranks in use.
            if (isBroken()) return "BROKEN";
            if (inUse)
                return "STORING WEAPON ENERGY";
            return "ONLINE";
        }

        public override string GetProductionAmount()
        {
            // For example, "40/100 Stored Weapons".
            return string.Format("{0}/{1} Stored Weapons", currentStorage, maxStorage);
        }

        public override void CrewOverrideUseObject(LifeForm crewLifeForm, int roomId)
        {
            // Non-mechanics get the "can't perform" response.
            if (!(crewLifeForm is Mechanic))
            {
                crewLifeForm.CantPerformAIOrder();
            }
            else
            {
                // Mechanics already on engine or storage work keep it; others are reset and sent
                // to MAINTAIN_ENGINES in roomId.
                switch (crewLifeForm.currentActivity)
                {
                    case activityTypes.activityType.MAINTAIN_ENGINES:
                    case activityTypes.activityType.MOVING_TO_ENGINES:
                    case activityTypes.activityType.FIXING_ENGINES:
                    case activityTypes.activityType.MOVING_TO_SHIELD_STORAGE:
                    case activityTypes.activityType.USING_SHIELD_STORAGE:
                    case activityTypes.activityType.MOVING_TO_WEAPON_STORAGE:
                    case activityTypes.activityType.USING_WEAPON_CONSOLE:
                        crewLifeForm.AlreadyPerformingOrder();
                        break;
                    default:
                        crewLifeForm.clearActivity();
                        crewLifeForm.RemoveCurrentObject();
                        crewLifeForm.currentAnimation.stopTraveling();
                        crewLifeForm.SetAIOrdered(true, false);
                        crewLifeForm.performActivity(activityTypes.activityType.MAINTAIN_ENGINES, roomId);
                        break;
                }
            }
        }
    }
}
