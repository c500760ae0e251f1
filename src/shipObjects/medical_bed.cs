/*
 * Single-user medical bed. Each use tick wears the bed down while it is occupied, rolls for
 * breakage and switches its animation between a fine state and a broken state. Ordering a crew
 * member onto it sends them to walk to the bed, and its status text reports broken, in use or
 * empty.
 */
using System.Collections.Generic;
using Globals;
using CrewMembers;
using Research;
using RoomsControls;
using UnityEngine;

namespace shipObjects
{
    public class medical_bed : ship_object
    {
        Animator medicalBedAnimator;
        public medical_bed()
        {
            setSize(3);
            setMaxUsers(1);
            roomType = 18;
            objectType = ObjectList.ObjectTypes.MEDICAL_BED;
            interactionText.Add("Repair");
            name = "Medical Bed";
        }

        /// <summary>
        /// Unlike the base useObject, the breakage roll runs on every call, even while the bed is
        /// empty. Because checkIfBroken is evaluated before isBroken, the roll happens even when
        /// the bed is already broken.
        /// </summary>
        public override void useObject() {
            if (inUse) {
                reduceDurability ();
            }
            if (checkIfBroken () || isBroken ()) {
                PlayBroken ();
            } else {
                PlayFine ();
            }
        }

        public override void objectClick(GameObject gameObject, room aCurrentRoom)
        {
            currentRoom = aCurrentRoom;
        }

        public override void interactionOption(int interactionChoice)
        {
            if (interactionChoice == 0)
            {
                repairRequest(interactionChoice);
            }
        }

        /// <summary>
        /// The Animator is fetched lazily from the game object, and the call that caches it plays
        /// nothing, so the fine clip starts on the following call. Checking IsName first stops
        /// Play, which restarts from time 0, from resetting the clip every tick.
        /// </summary>
        private void PlayFine()
        {
            if (medicalBedAnimator != null)
            {
                if (!medicalBedAnimator.GetCurrentAnimatorStateInfo(0).IsName("MedicalBedAnimatorFine"))
                {
                    medicalBedAnimator.Play("MedicalBedAnimatorFine", -1, 0f);
                }
            }
            else if (getGameObject() != null && medicalBedAnimator == null)
            {
                medicalBedAnimator = getGameObject().GetComponent<Animator>();
            }
        }

        /// <summary>
        /// Works like PlayFine but for the broken clip, with the same one-call delay the first
        /// time.
        /// </summary>
        private void PlayBroken()
        {
            if (medicalBedAnimator != null)
            {
                if (!medicalBedAnimator.GetCurrentAnimatorStateInfo(0).IsName("MedicalBedAnimatorBroken"))
                {
                    medicalBedAnimator.Play("MedicalBedAnimatorBroken", -1, 0f);
                }
            }
            else if (getGameObject() != null && medicalBedAnimator == null)
            {
                medicalBedAnimator = getGameObject().GetComponent<Animator>();
            }
        }

        /// <summary>
        /// A crew member already walking to the bed only gets AlreadyPerformingOrder. For any other
        /// activity, the current activity is cleared, the held object released and travel stopped
        /// before the walk order is issued with the AI-ordered flag set.
        /// </summary>
        public override void CrewOverrideUseObject(LifeForm crewLifeForm, int roomId)
        {
            activityTypes.activityType lifeForm = crewLifeForm.currentActivity;
            if (lifeForm != activityTypes.activityType.WALK_TO_MEDICAL_BED)
            {
                crewLifeForm.clearActivity();
                crewLifeForm.RemoveCurrentObject();
                crewLifeForm.currentAnimation.stopTraveling();
                crewLifeForm.SetAIOrdered(true, false);
                crewLifeForm.performActivity(activityTypes.activityType.WALK_TO_MEDICAL_BED, roomId);
                return;
            }

            crewLifeForm.AlreadyPerformingOrder();
        }

        public override void CrewUseObjectHover(LifeForm currentCrewMember)
        {
            Cursor.SetCursor(GlobalVariables.healingCursor, Vector2.zero, CursorMode.Auto);
            CanvasControls.CanvasController.ShowInteractionTooltip("REST ORDER", "Order " + currentCrewMember.firstName + " to rest and heal");
        }

        /// <summary>
        /// Broken is checked ahead of occupancy, so a broken bed that has a user still reports
        /// BROKEN.
        /// </summary>
        public override string GetStatus()
        {
            if (isBroken ())
                return "BROKEN";
            if (inUse)
                return "IN USE";
            return "EMPTY";
        }

        /// <summary>
        /// With the single slot this returns the occupant's full name; with more slots, the last
        /// occupied slot enumerated would win.
        /// </summary>
        public override string GetCrewMemberUse()
        {
            string memberName = "NOT IN USE";
            foreach(KeyValuePair<int, int> pair in currentUsers)
            {
                LifeForm crewMember = CompleteCrew.GetCrewMember(pair.Value);
                if (crewMember != null)
                {
                    memberName = crewMember.firstName + " " + crewMember.lastName;
                }
            }
            return memberName;
        }
    }
}
