/*
 * A size-3 "Shield Generator" of room type 16 that gives a shields bonus of 10 while working and 0
 * while broken. It wears down whenever the commander ship's currentShield is above zero. Each
 * useObject call resets the bonus, chooses an animation from the shield and broken state, and then
 * either repairs using the attached mechanic's REPAIR skill or, when idle, drops users who left
 * the room. Only Mechanic crew accept player orders, which become MAINTAIN_ENGINES unless they are
 * already doing engine or storage work.
 */
using System;
using CrewMembers;
using Globals;
using RoomsControls;
using UnityEngine;

namespace shipObjects
{
    public class generator : ship_object
    {
        public generator()
        {
            setSize(3);
            roomType = 16;
            objectType = Globals.ObjectList.ObjectTypes.GENERATOR_SMALL;

            name = "Shield Generator";
            interactionText.Add("Repair");
            setMaxUsers(1);
            // Initial bonus; useObject overwrites it on every call, and GetProductionAmount shows
            // it as "+10 BONUS TO SHIELDS".
            ConsoleBonus = 10;
        }

        public override void interactionOption(int interactionChoice)
        {
            // Index 0 is the "Repair" entry added in the constructor.
            if (interactionChoice == 0)
            {
                repairRequest(interactionChoice);
            }
        }

        public override void CrewUseObjectHover(LifeForm currentCrewMember)
        {
            // Non-mechanics get no cursor change or tooltip.
            if (currentCrewMember is Mechanic)
            {
                Cursor.SetCursor(GlobalVariables.enginesCursor, Vector2.zero, CursorMode.Auto);
                CanvasControls.CanvasController.ShowInteractionTooltip("MAINTAIN ORDER",
                    "Order " + currentCrewMember.firstName + " to maintain engine room\n" +
                    "Repair Skill: " + currentCrewMember.currentSkills[Stats.Skills.REPAIR]);
            }
        }

        public override void useObject()
        {
            // The bonus is read from the broken state before this call's wear, so the call that
            // breaks the generator still leaves it at 10.
            ConsoleBonus = isBroken() ? Convert.ToUInt32(0) : Convert.ToUInt32(10);
            
            // check if we are storing power
            if (Player.Commander.commanderShip.currentShield > 0)
            {
                // Durability only drains while the ship has shields above zero.
                reduceDurability();

                // checkIfBroken always runs since it comes first in the condition; isBroken is the
                // fallback.
                if (checkIfBroken() || isBroken())
                {
                    playAnimation("Generator_small_broken");
                }
                else
                {
                    playAnimation("Generator_small_operate");
                }
            }
            else
            {
                if (checkIfBroken() || isBroken())
                {
                    playAnimation("Generator_small_broken");
                }
                else
                {
                    playAnimation("Generator_small_wait");
                }
            }

            // Repair only runs for a generator that does not report broken, using each resolved
            // user's REPAIR skill.
            if (inUse)
            {
                if (!isBroken())
                {
                    foreach (var user in currentUsers)
                    {
                        LifeForm currentCrewMember = CompleteCrew.GetCrewMember(user.Value);
                        if (currentCrewMember != null)
                        {
                            // do actual repair here
                            repairingObject(currentCrewMember.currentSkills[Stats.Skills.REPAIR]);
                        }
                    }
                }
            }
            else
            {
                // Users are cleared only once currentRoom is set and the first user has left it.
                if (currentRoom != null)
                {
                    if (!rooms.IsInARoom(getFirstUser(), this.currentRoom))
                        ClearCurrentUsers();
                }
            }
        }

        public override void CrewOverrideUseObject(LifeForm crewLifeForm, int roomId)
        {
            // Only Mechanic crew can take this order.
            if (!(crewLifeForm is Mechanic))
            {
                crewLifeForm.CantPerformAIOrder();
            }
            else
            {
                // Mechanics already on any engine, shield-storage or weapon-storage activity are
                // left on it.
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
                        // The current activity, object and travel are cleared, and then
                        // MAINTAIN_ENGINES is issued for roomId.
                        crewLifeForm.clearActivity();
                        crewLifeForm.RemoveCurrentObject();
                        crewLifeForm.currentAnimation.stopTraveling();
                        crewLifeForm.SetAIOrdered(true, false);
                        crewLifeForm.performActivity(activityTypes.activityType.MAINTAIN_ENGINES, roomId);
                        break;
                }
            }
        }

        /// <summary>
        /// Animations change only when locationY is 0 and layer 0 is not already in the requested
        /// state, so a running clip is not rewound.
        /// </summary>
        private void playAnimation(string animationString)
        {
            var currentAnimator = getGameObject().GetComponent<Animator>();
            if (!currentAnimator.GetCurrentAnimatorStateInfo(0).IsName(animationString) && locationY == 0)
            {
                currentAnimator.Play(animationString, -1, 0f);
            }
        }

        /// <summary>
        /// Animator speed equals gameSpeed; objects with no Animator are left alone.
        /// </summary>
        public override void UpdateObjectSpeed(int gameSpeed)
        {
            var currentAnimator = getGameObject().GetComponent<Animator>();
            if (currentAnimator != null)
            {
                currentAnimator.speed = (float) gameSpeed;
            }
        }

        public override string GetStatus()
        {
            // Reports only "BROKEN" or "ONLINE".
            if (isBroken()) return "BROKEN";
            return "ONLINE";
        }

        public override string GetProductionAmount()
        {
            // For example, a working generator reads "+10 BONUS TO SHIELDS".
            return string.Format("+{0} BONUS TO SHIELDS", ConsoleBonus);
        }
    }
}
