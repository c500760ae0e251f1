/*
 * Medical desk worked by one crew member at a time. Each use tick plays the desk animation on
 * occupants, wears the desk down once per occupant, drops occupants who have left the room, then
 * rolls for breakage and sets the fine or broken animation. Orders to use the desk turn flight
 * crew into medics, and other crew are refused.
 */
using System.Collections.Generic;
using Globals;
using CrewMembers;
using Research;
using RoomsControls;
using UnityEngine;

namespace shipObjects
{
    public class medical_desk : ship_object
    {
        Animator medicalDeskAnimator;
        public medical_desk() {
            setSize(2);
            setMaxUsers(1);
            roomType = 18; objectType = ObjectList.ObjectTypes.MEDICAL_DESK; name = "Medical Desk";
            userLayerMod = userLayerMod - 5;
            interactionText.Add("Repair");
        }
        public override void useObject() {
            // A broken desk skips the occupant pass entirely, so it neither wears further nor
            // evicts users until it is repaired.
            if (inUse && !isBroken()) {
                // Users who left are gathered first and removed after the loop, because removeUser
                // writes into currentUsers and changing a Dictionary while enumerating it throws.
                List<LifeForm> usersToRemove = new List<LifeForm> ();
                foreach (KeyValuePair<int, int> user in currentUsers) {
                    LifeForm currentCrewMember = CompleteCrew.GetCrewMember (user.Value);

                    if (currentCrewMember != null) {
                        currentCrewMember.currentAnimation.PlayUseMedicalDesk ();
                        reduceDurability ();
                    }
                    // An occupant counts as gone when rooms.IsInARoom reports them outside the
                    // desk's current room.
                    if (!rooms.IsInARoom (currentCrewMember, currentRoom)) {
                        usersToRemove.Add (currentCrewMember);
                    }
                }
                foreach (LifeForm userToRemove in usersToRemove) {
                    removeUser (userToRemove);
                }
            }
            // The breakage roll runs on every call, whatever the occupancy.
            if (checkIfBroken () || isBroken ()) {
                PlayBroken ();
            } else {
                PlayFine ();
            }
        }
        public override void objectClick(GameObject gameObject, room aCurrentRoom) { currentRoom = aCurrentRoom; }

        /// <summary>
        /// Only FlightCrew can take the medic order; anyone else gets CantPerformAIOrder and their
        /// activity is left untouched.
        /// </summary>
        public override void CrewOverrideUseObject(LifeForm crewLifeForm, int roomId)
        {
            if (!(crewLifeForm is FlightCrew))
            {
                crewLifeForm.CantPerformAIOrder();
                return;
            }
            switch (crewLifeForm.currentActivity)
            {
                // These activities make up the medic chain, from walking to the desk through to
                // healing someone. Issuing the order again would send the crew member back to
                // MEDIC through the default branch, so they get AlreadyPerformingOrder instead.
                case activityTypes.activityType.MEDIC:
                case activityTypes.activityType.MOVING_TO_MEDICAL_DESK:
                case activityTypes.activityType.SIT_AT_MED_DESK:
                case activityTypes.activityType.SITTING_AT_MED_DESK:
                case activityTypes.activityType.MOVING_TO_HEAL:
                case activityTypes.activityType.HEALING_CREW:
                    crewLifeForm.AlreadyPerformingOrder();
                    break;
                default:
                    crewLifeForm.clearActivity();
                    crewLifeForm.RemoveCurrentObject();
                    crewLifeForm.currentAnimation.stopTraveling();
                    crewLifeForm.SetAIOrdered(true, false);
                    crewLifeForm.performActivity(activityTypes.activityType.MEDIC, roomId);
                    break;
            }
        }

        public override void interactionOption(int interactionChoice) {if(interactionChoice == 0){ repairRequest(interactionChoice); } }

        /// <summary>
        /// Uses the same lazy Animator lookup as PlayFine: the call that caches the component plays
        /// nothing, and the IsName check stops the broken clip from restarting every tick.
        /// </summary>
        private void PlayBroken()
        {
            if (medicalDeskAnimator != null)
            {
                if(!medicalDeskAnimator.GetCurrentAnimatorStateInfo(0).IsName("MedicalDeskAnimatorBroken"))
                    medicalDeskAnimator.Play("MedicalDeskAnimatorBroken", -1, 0f);
            }
            else if (getGameObject() != null && medicalDeskAnimator == null)
            {
                medicalDeskAnimator = getGameObject().GetComponent<Animator>();
            }
        }

        private void PlayFine()
        {
            if (medicalDeskAnimator != null)
            {
                if (!medicalDeskAnimator.GetCurrentAnimatorStateInfo(0).IsName("MedicalDeskAnimatorFine"))
                    medicalDeskAnimator.Play("MedicalDeskAnimatorFine", -1, 0f);
            }
            else if (getGameObject() != null && medicalDeskAnimator == null)
            {
                medicalDeskAnimator = getGameObject().GetComponent<Animator>();
            }
        }
        /// <summary>
        /// The tooltip adds the crew member's current HEALING value read from currentSkills.
        /// </summary>
        public override void CrewUseObjectHover(LifeForm currentCrewMember)
        {
            Cursor.SetCursor(GlobalVariables.healingCursor, Vector2.zero, CursorMode.Auto);
            CanvasControls.CanvasController.ShowInteractionTooltip("HEAL OTHERS ORDER", "Order " + currentCrewMember.firstName + " to heal others\nHeal Skill: " + currentCrewMember.currentSkills[Stats.Skills.HEALING]);
        }

        /// <summary>
        /// Broken is reported ahead of occupancy.
        /// </summary>
        public override string GetStatus()
        {
            if (isBroken())
                return "BROKEN";
            if (inUse)
                return "IN USE";
            return "EMPTY";
        }

        public override string GetCrewMemberUse()
        {
            string memberName = "NOT IN USE";
            foreach(KeyValuePair<int, int> pair in currentUsers)
            {
                LifeForm crewMember = CompleteCrew.GetCrewMember(pair.Value);
                if(crewMember != null)
                {
                    memberName = crewMember.firstName + " " + crewMember.lastName;
                }
            }
            return memberName;
        }

    }
}
