using UnityEngine;
using Globals;
using CrewMembers;
using RoomsControls;
using CanvasControls;

namespace shipObjects
{
    /// <summary>
    /// A wall-mounted officer-room monitor with no seat. It switches on while any crew member is in
    /// its room, and useObject restores durability on every call, so it never stays broken.
    /// </summary>
    public class targeting_monitor : ship_object
    {
        Animator targetingAnimator; //targeting monitor animator component
        AudioSource audioSource;

        //initialize object
        public targeting_monitor()
        {
            setSize(2);
            roomType = ObjectList.roomTypes.OFFICER;
            objectType = ObjectList.ObjectTypes.TARGETING_MONITOR;
            isWallObject = true;
            name = "Targeting Monitor";

            //if in upper deck
            if (getGameObject() != null && locationY == 0)
            {
                initializeComponents();
            }
        }

        //update object speed to original
        public override void UpdateObjectSpeed(int gameSpeed)
        {
            // Fetched here too, since the constructor does so only for upper-deck objects whose
            // game object already exists.
            initializeComponents();
            if(targetingAnimator != null)
            {
                //update speed
                targetingAnimator.speed = gameSpeed;
            }
        }

        void initializeComponents()
        {
            //if components are null
            if (targetingAnimator == null)
            {
                targetingAnimator = getGameObject().GetComponent<Animator>();
                audioSource = getGameObject().GetComponent<AudioSource>();
            }
        }

        //loop to run the targeting monitor
        public override void useObject()
        {
            //if a crew member is in same room
            if (IsCrewInRoom())
            {
                //if animation isn't already playing
                if (getGameObject().GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("targetingMonitorOn") == false)
                {
                    // Play restarts from time 0, so it runs only when the state differs; otherwise
                    // the loop would sit on its first frame.
                    getGameObject().GetComponent<Animator>().Play("targetingMonitorOn", -1, 0f);
                }
            }
            else
            {
                //if animation isn't already playing
                if (getGameObject().GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("targetingMonitorOff") == false)
                {
                    getGameObject().GetComponent<Animator>().Play("targetingMonitorOff", -1, 0f);
                }
            }

            //make object not broken
            durability = maxDurability;
        }

        //determine if any crew is in the current room
        bool IsCrewInRoom()
        {
            bool isInRoom = false;
            foreach (LifeForm crew in CompleteCrew.currentCrew)
            {
                // Stops at the first crew member in currentRoom. An empty crew list leaves the
                // monitor off and OFFLINE.
                if (rooms.IsInARoom(crew, currentRoom) == true)
                {
                    isInRoom = true;
                    break;
                }
            }
            return isInRoom;
        }

        //object status
        public override string GetStatus()
        {
            //if crew is in the room
            if (IsCrewInRoom() == true)
            {
                return "ONLINE";
            }
            else
            {
                return "OFFLINE";
            }
        }

        //return object total production
        public override string GetProductionAmount()
        {
            // Constant text: the bonus shown doesn't depend on crew, research or status.
            return "<color=green>+</color>3 TARGETING BONUS";
        }
    }
}
