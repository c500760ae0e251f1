/*
 * A size-2 store of shield energy in room type 16 that a mechanic fills and the player empties
 * into the commander ship's shields. While it is in use and not broken, each useObject call adds
 * an amount based on each user's REPAIR skill, morale and perks to currentStorage, capped at
 * maxStorage, and wears the object down. When not in use, or when broken, it instead drops users
 * who left the room. The "Boost Shields" option moves only as much energy as the ship's shields
 * are missing and keeps the rest. Both paths end in UpdateImageValue, which picks one of 29 fill
 * sprites (0 to 28) from the fill level.
 */
using System;
using CrewMembers;
using Globals;
using RoomsControls;
using UnityEngine;

namespace shipObjects
{
    public class shield_storage : ship_object
    {
        /// <summary>
        /// Left null until the first UpdateImageValue call, which points it at the child
        /// "ShieldStorageEmptyEnergy" renderer.
        /// </summary>
        public SpriteRenderer MySpriteRenderer;

        public shield_storage()
        {
            setSize(2);
            roomType = 16;
            objectType = Globals.ObjectList.ObjectTypes.SHIELD_STORAGE;

            name = "Shields Storage";
            interactionText.Add("Boost Shields");
            setMaxUsers(1);
            // Lowers the user layer offset by 5 from the ship_object value.
            userLayerMod = userLayerMod - 5;
        }

        public bool isMaxStorage()
        {
            // Same comparison as IsFull; both are true only at exactly maxStorage.
            return (currentStorage == maxStorage);
        }

      
        public override void useObject()
        {
            // Both conditions are needed to fill; a broken storage falls through to the
            // user-clearing branch.
            if (inUse && !isBroken())
            {
                foreach (var user in currentUsers)
                {
                    LifeForm currentCrewMember = CompleteCrew.GetCrewMember(user.Value);
                    if (currentCrewMember != null)
                    {
                        currentCrewMember.currentAnimation.playMechanicFillStorage();
                        // The skill must be non-negative, since the conversion to uint throws on
                        // negative values.
                        uint repairSkill = Convert.ToUInt32(currentCrewMember.currentSkills[Stats.Skills.REPAIR]);
                        // XP is checked before this call's addition, so the call that fills the
                        // storage still grants 1 XP.
                        if (currentStorage < maxStorage)
                        {
                            currentCrewMember.AddXp(1);   
                        }
                        // The multiplier ranges from 0.75 to 1.5: it is 1 or 1.25 with
                        // WorkingIntelligently, plus 0.25 for LeadByExample and minus 0.25 for
                        // Loner, both only when other crew are on objects in the room.
                        double multiplier = currentCrewMember.MyPerks.Contains(Perks.WorkingIntelligently) ? 1.25 : 1;

                        // // LEAD BY EXAMPLE
                        multiplier += currentRoom.IsOtherCrewOnObjects(this) && currentCrewMember.MyPerks.Contains(Perks.LeadByExample) ? 0.25 : 0;

                        // // Loner Issue
                        multiplier -= currentRoom.IsOtherCrewOnObjects(this) && currentCrewMember.MyIssues.Contains(Issues.Loner) ? 0.25 : 0;

                        // Example: skill 8, morale 50 and multiplier 1.25 give 8 × 0.5 × 1.25 = 5,
                        // which adds 50. A product that rounds to 0 (skill or morale 0) still adds
                        // the minimum of 10.
                        uint valueBeingAdded = Convert.ToUInt32(repairSkill * (currentCrewMember.GetMorale() / 100d) * multiplier);
                        currentStorage += valueBeingAdded > 0 ? valueBeingAdded * 10 : 10;
                        // Capping keeps currentStorage from going above maxStorage, which
                        // UpdateImageValue relies on to keep its sprite index from going negative.
                        if (currentStorage > maxStorage)
                        {
                            currentStorage = maxStorage;
                        }
                        reduceDurability();
                        checkIfBroken();

                        // inUse is cleared only when both x and y differ from the object's
                        // position; being off on a single axis keeps it in use.
                        if (currentCrewMember.xLoc != this.getLocX() && currentCrewMember.yLoc != this.getLocY())
                        {
                            inUse = false;
                        }
                    }
                }
            }
            else
            {
                // currentRoom must be set before users outside the room can be cleared.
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

        /// <summary>
        /// On the first call, the object's own renderer is enabled, then the field is switched to
        /// the child's renderer, whose sorting order is raised by 3. The overlay is hidden at full
        /// storage. The index is 28 − round(fill × 28): for example, 50 of 100 gives 14, empty
        /// gives 28 and full gives 0. maxStorage must be above zero for this division to work.
        /// </summary>
        void UpdateImageValue()
        {
            if (MySpriteRenderer == null)
            {
                MySpriteRenderer = getGameObject().GetComponent<SpriteRenderer>();
                MySpriteRenderer.enabled = true;
                var emptyValueImage = getGameObject().transform.Find("ShieldStorageEmptyEnergy").gameObject;
                MySpriteRenderer = emptyValueImage.GetComponent<SpriteRenderer>();
                MySpriteRenderer.sortingOrder = MySpriteRenderer.sortingOrder + 3;
            }

            MySpriteRenderer.enabled = !(currentStorage == maxStorage);

            int imageValue = 28 -
                             Convert.ToInt32((double) currentStorage / maxStorage * 28);

            MySpriteRenderer.sprite = GlobalVariables.EmptyShieldStorageSprites[imageValue];
        }

        public override void interactionOption(int interactionChoice)
        {
            if (interactionChoice == 0)
            {
                // shields missing until the ship is full
                uint fullShields = Player.Commander.commanderShip.fullShields - Player.Commander.commanderShip.currentShield;

                //increase shields
                Player.Commander.commanderShip.currentShield += Math.Min(Convert.ToUInt32(currentStorage), fullShields);

                // Example: fullShields 100 and currentShield 70 leave 30 missing. Storage of 50
                // gives the ship 30 and keeps 20, while storage of 20 gives 20 and drops to 0.
                currentStorage = currentStorage < fullShields ? 0 : currentStorage - fullShields;

                // adjust the visual value of the storage object
                UpdateImageValue();
            }
        }

        public override void UpdateObjectSpeed(int gameSpeed)
        {
            // Animator speed is set to gameSpeed when an Animator exists.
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
            // Returns the first resolved user's first and last name, or "NOT IN USE" when none
            // resolves.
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
                return "STORING SHIELD ENERGY";
            return "ONLINE";
        }

        public override void CrewOverrideUseObject(LifeForm crewLifeForm, int roomId)
        {
            // Only Mechanic crew accept the order.
            if (!(crewLifeForm is Mechanic))
            {
                crewLifeForm.CantPerformAIOrder();
            }
            else
            {
                // Mechanics already on engine or storage work keep it; anyone else is reset and
                // sent to MAINTAIN_ENGINES in roomId.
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

        public override string GetProductionAmount()
        {
            // For example, "40/100 Stored Shields".
            return string.Format("{0}/{1} Stored Shields", currentStorage, maxStorage);
        }
    }
}
