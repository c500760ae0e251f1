using UnityEngine;
using Globals;
using CrewMembers;
using CanvasControls;
using RoomsControls;
using PathFinding;
using Research;

namespace shipObjects
{
    /// <summary>
    /// A wall-mounted officer-room monitor with no seat. Its animation follows crew presence in its
    /// room and combat, and useObject restores durability on every call, so it never stays broken.
    /// </summary>
    public class scanning_monitor : ship_object
    {
        Animator scanningAnimator; //scanning monitor animator component
        AudioSource audioSource;

        //initialize object
        public scanning_monitor()
        {
            setSize(2);
            roomType = ObjectList.roomTypes.OFFICER;
            objectType = ObjectList.ObjectTypes.SCANNING_MONITOR;
            isWallObject = true;
            name = "Scanning Monitor";

            //if in upper deck
            if (getGameObject() != null && locationY == 0)
            {
                initializeComponents();
            }
        }

        //update object speed to original
        public override void UpdateObjectSpeed(int gameSpeed)
        {
            // Components are also fetched here because the constructor does so only for upper-deck
            // objects whose game object already exists.
            initializeComponents();
            if(scanningAnimator != null)
            {
                //update speed
                scanningAnimator.speed = gameSpeed;
            }
        }

        void initializeComponents()
        {
            //if components are null
            if (scanningAnimator == null)
            {
                // The audio source is fetched only together with the animator, so it is re-read on
                // each call while the animator is still null.
                scanningAnimator = getGameObject().GetComponent<Animator>();
                audioSource = getGameObject().GetComponent<AudioSource>();
            }
        }

        //loop to run the scanning monitor
        public override void useObject()
        {
            //if a crew member is in same room
            if (IsCrewInRoom())
            {
                //if combat canvas is active
                if (CanvasController.IsCombatCanvasEnabled() == true)
                {
                    //play scanning animation
                    if (getGameObject().GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("scanningMonitorOnTarget") == false)
                    {
                        // Play restarts from time 0, so it is called only when the state differs;
                        // otherwise the loop would sit on its first frame.
                        getGameObject().GetComponent<Animator>().Play("scanningMonitorOnTarget", -1, 0f);
                    }
                }else
                {
                    //if animation isn't already playing
                    if (getGameObject().GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("scanningMonitorOffTarget") == false)
                    {
                        getGameObject().GetComponent<Animator>().Play("scanningMonitorOffTarget", -1, 0f);

                    }
                }
            }else
            {
                //if animation isn't already playing
                if (getGameObject().GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("scanningMonitorOff") == false)
                {
                        getGameObject().GetComponent<Animator>().Play("scanningMonitorOff", -1, 0f);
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
                // Stops at the first crew member found in currentRoom. With no crew, or no match,
                // the monitor counts as unmanned and reads OFFLINE.
                if(rooms.IsInARoom(crew, currentRoom) == true)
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
            }else
            {
                return "OFFLINE";
            }
        }

        //return object total production
        public override string GetProductionAmount()
        {
            //if researched combat scanning
            if(ResearchSystem.IsUnlockedShipControlResearch(ResearchShipControls.BattleShipScanner))
            {
                // The bonus text depends only on the BattleShipScanner research, not on crew
                // presence or status.
                return "<color=green>+</color>3 SCANNING BONUS";
            }       
            return "REQUIRES COMBAT SCANNER TECHNOLOGY";
        }
    }
}
