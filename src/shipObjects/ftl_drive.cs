/*
 * A unique, size-3 object of room type 16 that wears down only while the commander's ship is
 * warping and that mechanics can be ordered to repair. Each useObject call first picks an
 * animation from the warp flag and the broken state. Then, while in use and not broken, it passes
 * every attached crew member's REPAIR skill to repairingObject. When not in use, it drops users
 * who are no longer in the room. CrewOverrideUseObject turns player orders into MAINTAIN_ENGINES
 * work for mechanics only, and GetStatus reports the broken, warping or online state.
 */
using CrewMembers;
using Globals;
using RoomsControls;
using UnityEngine;

namespace shipObjects
{
    public class ftl_drive : ship_object
    {
        /// <summary>
        /// Starts at 1 and is never changed in this class; GetFTLSpeed only reads it.
        /// </summary>
        private uint ftlSpeed = 1;
        
        public ftl_drive()
        {
            setSize(3);
            roomType = 16;
            objectType = Globals.ObjectList.ObjectTypes.FTL_DRIVE;

            isUnique = true;
            name = "FTL Drive";
            interactionText.Add("Repair");
            setMaxUsers(1);
        }

        /// <summary>
        /// Only Mechanic crew get the engine cursor and the order tooltip; for anyone else this
        /// method shows nothing.
        /// </summary>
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

        public uint GetFTLSpeed()
        {
            return ftlSpeed;
        }

        public override void interactionOption(int interactionChoice)
        {
            // Index 0 is the "Repair" entry added in the constructor; any other index is ignored.
            if (interactionChoice == 0)
            {
                repairRequest(interactionChoice);
            }
        }

        public override void useObject()
        {
            // Durability only drains while warping; when idle, the drive just shows its broken or
            // waiting animation.
            if (Player.commander_controls.IsWarping)
            {
                reduceDurability();

                // checkIfBroken is evaluated first, so it runs on every call; isBroken is only
                // consulted when checkIfBroken returns false.
                if (checkIfBroken() || isBroken())
                {
                    playAnimation("FTL_drive_broken");
                }
                else
                {
                    playAnimation("FTL_drive_operate");
                }
            }
            else
            {
                if (checkIfBroken() || isBroken())
                {
                    playAnimation("FTL_drive_broken");
                }
                else
                {
                    playAnimation("FTL_drive_wait");
                }
            }

            // A drive that reports broken gets no repair in this call; user ids that no longer
            // resolve to a crew member are skipped.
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
                // currentRoom stays null until something assigns it, and in that case no users are
                // cleared.
                if (currentRoom != null)
                {
                    if (!rooms.IsInARoom(getFirstUser(), this.currentRoom))
                        ClearCurrentUsers();
                }
            }
        }

        /// <summary>
        /// The clip is restarted from time 0 only when base layer 0 is not already in that state,
        /// so repeated calls with the same name don't keep rewinding the animation.
        /// </summary>
        private void playAnimation(string animationString)
        {
            var currentAnimator = this.getGameObject().GetComponent<Animator>();
            if (!currentAnimator.GetCurrentAnimatorStateInfo(0).IsName(animationString))
            {
                currentAnimator.Play(animationString, -1, 0f);
            }
        }

        /// <summary>
        /// Animator speed tracks game speed, e.g. gameSpeed 2 plays the clips twice as fast;
        /// objects without an Animator are left alone.
        /// </summary>
        public override void UpdateObjectSpeed(int gameSpeed)
        {
            var currentAnimator = this.getGameObject().GetComponent<Animator>();
            if (currentAnimator != null)
            {
                currentAnimator.speed = (float) gameSpeed;
            }
        }

        public override void CrewOverrideUseObject(LifeForm crewLifeForm, int roomId)
        {
            // Only Mechanic crew accept this order; everyone else is told they can't perform it.
            if (!(crewLifeForm is Mechanic))
            {
                crewLifeForm.CantPerformAIOrder();
            }
            else
            {
                // Crew already on engine, shield-storage or weapon-storage work keep their current
                // job and only get the "already performing" response.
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
                        // The old activity, held object and travel are cleared first, so the new
                        // MAINTAIN_ENGINES order for roomId starts from a clean state.
                        crewLifeForm.clearActivity();
                        crewLifeForm.RemoveCurrentObject();
                        crewLifeForm.currentAnimation.stopTraveling();
                        crewLifeForm.SetAIOrdered(true, false);
                        crewLifeForm.performActivity(activityTypes.activityType.MAINTAIN_ENGINES, roomId);
                        break;
                }
            }
        }

        public override string GetStatus()
        {
            // Broken outranks warping, so a broken drive reports "BROKEN" even during a warp.
            if (isBroken()) return "BROKEN";
            if (Player.commander_controls.IsWarping)
                return "WARP ACTIVATED";
            return "ONLINE";
        }

       
    }
}
