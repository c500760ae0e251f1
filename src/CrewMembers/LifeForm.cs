/*
 * Simulates one crew member on every game tick. update() handles death first, then advances needs,
 * sends the member to serve an urgent need, and moves the current activity toward its target room
 * or object; when nothing is running it falls back to checkSchedule(). checkSchedule() reads the
 * entry for the current shift from mySchedule and either sends the member off to relax or walks
 * them to their work activity and starts it, while OnWorkTask and activityStillValid decide when a
 * running activity must be dropped. Activity state lives in currentActivity, isPerformingActivity,
 * targetObject and endTargetRoom, which all these methods share, and clearActivity and
 * stopEverything release the seats and objects that state holds. The remaining members derive walk
 * speed, morale, level and XP, speech bubbles, sprite sorting order, and perks and issues ranked
 * from the attribute values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Barks;
using CanvasControls;
using Globals;
using Player;
using PathFinding;
using RoomsControls;
using shipObjects;
using shipSelection;
using Tutorials;
using UnityEngine;

namespace CrewMembers
{
    /// <summary>
    /// Several methods test this instance against Pilot, Mechanic and FlightCrew with is-checks and
    /// change their behaviour to match.
    /// </summary>
    public class LifeForm
    {
        /// <summary>
        /// Private, so within this class only GetMorale uses it, where it caps morale at
        /// AttributeMax * 5 = 100.
        /// </summary>
        private const int AttributeMax = 20;

        /// <summary>
        /// As filled by UpdatePerksAndIssues it holds at most two entries. AddXp and
        /// PerformRepairActivity read it for their multipliers, and GetPerkText indexes into it.
        /// </summary>
        public List<Perks> MyPerks = new List<Perks>();

        public List<Issues> MyIssues = new List<Issues>();

        /// <summary>
        /// Read through the indexer, so GetLevel throws KeyNotFoundException unless all six skills
        /// it sums have entries. The REPAIR value also sets how much a member repairs per tick.
        /// </summary>
        public Dictionary<Stats.Skills, double> currentSkills = new Dictionary<Stats.Skills, double>();

        /// <summary>
        /// The indexer reads below need the PHYSICALITY, PUNCTUALITY, WORK_ETHIC and INTELLECT
        /// keys. getPerks and getIssues each replace this dictionary with a copy re-ordered by
        /// value.
        /// </summary>
        public Dictionary<Stats.Attributes, double> currentAttributes = new Dictionary<Stats.Attributes, double>();

        public string firstName;

        public string lastName;

        public int xLoc;

        public int yLoc;

        public int floor = 4;

        /// <summary>
        /// checkSchedule compares this with roomLocation to decide whether a relaxing member has
        /// arrived; setTargetRoom sets it.
        /// </summary>
        public int targetRoom;

        public int roomLocation = 22;

        public needs currentNeeds = new needs();

        /// <summary>
        /// The state that update, checkSchedule, OnWorkTask, activityStillValid and clearActivity
        /// all share. Room objects and PerformRepairActivity return the next value for it.
        /// </summary>
        public activityTypes.activityType currentActivity = activityTypes.activityType.IDLING;

        /// <summary>
        /// The room an activity was started for. Once the member stands in a room with the same id,
        /// or with the same walls and floor, update hands control to that room's performActivity.
        /// </summary>
        public room endTargetRoom = new room();

        public crew_schedule mySchedule = new crew_schedule();

        /// <summary>
        /// The seat index handed back to fixSitChair when the member stands up. The sit methods set
        /// it, and activityStillValid resets it to 0 for console and chair states.
        /// </summary>
        public int currentSeat;

        public float walkSpeed = 1f;

        public crewAnimationMovement currentAnimation;

        /// <summary>
        /// update does nothing until this is true; ResetLifeForm sets it back to false.
        /// </summary>
        public bool initialized;

        /// <summary>
        /// update sets this to false once, when health reaches zero. Barks and order replies check
        /// it, so dead members stay silent.
        /// </summary>
        public bool IsAlive = true;

        /// <summary>
        /// True while an activity is running. While it is false, update calls checkSchedule on
        /// every tick.
        /// </summary>
        public bool isPerformingActivity;

        /// <summary>
        /// The object being used or repaired. clearActivity, stopEverything and RemoveCurrentObject
        /// release it through removeUser, but none of them sets the field to null; only
        /// ResetLifeForm does.
        /// </summary>
        public ship_object targetObject;

        public Fighter targetFighter;

        public bool assignedToMission;

        /// <summary>
        /// Counts ticks spent seated at a bar or game board with fun above 99. Once it passes a
        /// random threshold, the member leaves to relax.
        /// </summary>
        public int funCounter;

        /// <summary>
        /// Gates the punctuality delay and the one-time check-schedule animation at the start of a
        /// work shift. Within this class only ResetLifeForm clears it.
        /// </summary>
        public bool hasCheckedSchedule;

        /// <summary>
        /// Set when the player directs this member. It makes OnWorkTask and activityStillValid
        /// accept any activity, and a pressing need or a finished repair clears it.
        /// </summary>
        public bool AIOrdered { get; private set; }

        public int SpriteId;

        public int SpriteSheetId;

        /// <summary>
        /// Counts ticks spent wandering, or relaxing in place. At 15 the member stops and re-reads
        /// the schedule.
        /// </summary>
        public int wanderShipTime;

        /// <summary>
        /// Experience toward the next level. GetXpToLevel compares it with the threshold, and
        /// UpgradeSkill reduces it.
        /// </summary>
        public double myXp;

        public GameObject LevelUpGameObject;

        public TextMesh DialogueObject;

        /// <summary>
        /// Seconds of game-scaled time that the current bubble text stays visible.
        /// </summary>
        private float DialogueTimer;

        /// <summary>
        /// Game-scaled seconds until the member may bark again. It is set to a random 45 to 65
        /// after each bubble.
        /// </summary>
        private float LastDialogueSpeech;

        /// <summary>
        /// True while the countdown for visible text is running.
        /// </summary>
        private bool DialogueTimerStarted;

        public int MyId;

        /// <summary>
        /// Returns the member to an idle, unscheduled state. A fresh schedule is built and
        /// initialized for this instance first, so the next checkSchedule can index it. AIOrdered,
        /// funCounter, experience, perks and IsAlive keep their values; needs are replaced with a
        /// new needs object.
        /// </summary>
        public void ResetLifeForm()
        {
            mySchedule = new crew_schedule();
            mySchedule.initialize_schedule(this);
            wanderShipTime = 0;
            hasCheckedSchedule = false;
            assignedToMission = false;
            targetObject = null;
            isPerformingActivity = false;
            initialized = false;
            endTargetRoom = new room();
            currentSeat = 0;
            targetRoom = 0;
            currentActivity = activityTypes.activityType.IDLING;
            currentNeeds = new needs();
        }

        public void initializeWalkSpeed()
        {
            // Each point of physicality adds a hundredth to a 1.1 base, so physicality 20 gives
            // 1.1 + 0.2 = 1.3. Throws if the PHYSICALITY key is missing.
            walkSpeed = (float)(1.1 + currentAttributes[Stats.Attributes.PHYSICALITY] / 100.0);
        }

        /// <summary>
        /// update calls this while no activity is running. A free-time shift sends the member to
        /// relax. A work shift first plays a one-time check-schedule animation, then walks the
        /// member to the scheduled room and starts the scheduled activity once they are there.
        /// While the combat canvas is active, a member not already doing their combat-shift job
        /// drops what they are doing and restarts the current shift's activity. A pilot whose
        /// pilotInFlight() is true is skipped.
        /// </summary>
        public void checkSchedule()
        {
            if (this is Pilot && ((Pilot)this).pilotInFlight())
                return;

            // The shift value also serves as the index into current_schedule.
            var schedule = time.gameTime.getCurrentShift();
            if (mySchedule.current_schedule[(int)schedule] is freeTime)
            {
                // Only on the switch into relaxing are the fun counter reset and a destination
                // picked; later ticks keep the current trip.
                if (currentActivity != activityTypes.activityType.RELAXING)
                {
                    funCounter = 0;
                    MoveToRelax();
                }

                currentActivity = activityTypes.activityType.RELAXING;
                // Once targetRoom matches roomLocation, relaxing starts in the room at the
                // member's x and floor. If the member is neither there nor travelling, a new relax
                // destination is chosen.
                if (targetRoom == roomLocation)
                {
                    var roomNumber = rooms.getRoomId(xLoc, floor);
                    performActivity(activityTypes.activityType.RELAXING, roomNumber);
                }
                else if (!currentAnimation.isTraveling()) MoveToRelax();
            }
            else
            {
                // Members with punctuality below 10 may be late for a work shift: each tick, a 1
                // to 10 roll that reaches the punctuality value returns early. With punctuality 4,
                // any roll of 4 or more skips the tick, so the member is late on most ticks. At 10
                // or above the delay never applies, and once hasCheckedSchedule is set no roll is
                // made.
                var punctuality = currentAttributes[Stats.Attributes.PUNCTUALITY];
                if (punctuality < 10 && !hasCheckedSchedule && !CanvasController.IsCombatCanvasActive())
                {
                    var randomChance = Globals.randomGenerator.randomInteger(1, 10);
                    if (randomChance >= punctuality) return;
                }

                // The check-schedule animation repeats every tick until playCheckSchedule returns
                // false, and only then is hasCheckedSchedule set. Either way, travel stops and the
                // tick ends here.
                if (!hasCheckedSchedule && !isPerformingActivity && !CanvasController.IsCombatCanvasActive())
                {
                    if (!currentAnimation.playCheckSchedule()) hasCheckedSchedule = true;

                    currentAnimation.stopTraveling();
                    return;
                }

                // The member is not yet in the scheduled room. If they are standing still, the
                // room for the job type is resolved, written back into the schedule entry so later
                // comparisons use it, and travel starts.
                if (mySchedule.current_schedule[(int)schedule].roomId != rooms.getRoomId(xLoc, floor) &&
                    !CanvasController.IsCombatCanvasActive())
                {
                    if (!currentAnimation.isTraveling())
                    {
                        var roomNumber = 0;
                        // All four console and chair jobs map to the command deck room.
                        if (mySchedule.current_schedule[(int)schedule].type == activityTypes.activityType.USE_SHIELD_CONSOLE ||
                            mySchedule.current_schedule[(int)schedule].type == activityTypes.activityType.USE_WEAPON_CONSOLE ||
                            mySchedule.current_schedule[(int)schedule].type == activityTypes.activityType.USE_FLIGHT_CONSOLE ||
                            mySchedule.current_schedule[(int)schedule].type == activityTypes.activityType.USE_COMMAND_CHAIR)
                        {
                            roomNumber = rooms.getRoomCommandDeckID();
                            mySchedule.current_schedule[(int)schedule].roomId = roomNumber;
                        }
                        else if (mySchedule.current_schedule[(int)schedule].type == activityTypes.activityType.MAINTAIN_ENGINES)
                        {
                            roomNumber = rooms.getRoomEnginesID();
                            mySchedule.current_schedule[(int)schedule].roomId = roomNumber;
                        }
                        else if (mySchedule.current_schedule[(int)schedule].type == activityTypes.activityType.MEDIC)
                        {
                            roomNumber = rooms.getRoomMedicalID();
                            mySchedule.current_schedule[(int)schedule].roomId = roomNumber;
                        }
                        else if (mySchedule.current_schedule[(int)schedule].type == activityTypes.activityType.BARTEND)
                        {
                            roomNumber = rooms.getRoomBarID();
                            mySchedule.current_schedule[(int)schedule].roomId = roomNumber;
                        }
                        else if (mySchedule.current_schedule[(int)schedule].type == activityTypes.activityType.MAINTAIN_SHIPS)
                        {
                            roomNumber = rooms.getHangarID();
                            mySchedule.current_schedule[(int)schedule].roomId = roomNumber;
                        }
                        else if (mySchedule.current_schedule[(int)schedule].type == activityTypes.activityType.PERFORM_MAINTENANCE)
                        {
                            // Maintenance has no fixed room. PerformRepairActivity picks a repair
                            // target or a random room itself and sets isPerformingActivity, which
                            // leaves roomNumber at 0.
                            currentActivity = PerformRepairActivity(activityTypes.activityType.PERFORM_MAINTENANCE, this);
                        }

                        // Travel starts only when getRoom finds a room for the resolved id. Job
                        // types not listed above leave the id at 0.
                        var currentRoom = rooms.getRoom(roomNumber);
                        if (currentRoom != null) currentAnimation.setRoomTile(currentRoom.id);
                    }
                }
                else if (!isPerformingActivity && !CanvasController.IsCombatCanvasActive())
                {
                    // The member is already in the scheduled room and idle. Walking stops and the
                    // activity starts there, and each branch refreshes the stored room id before
                    // starting.
                    currentAnimation.stopTraveling();
                    if (mySchedule.current_schedule[(int)schedule].type == activityTypes.activityType.USE_SHIELD_CONSOLE)
                    {
                        mySchedule.current_schedule[(int)schedule].roomId = rooms.getRoomCommandDeckID();
                        performActivity(activityTypes.activityType.USE_SHIELD_CONSOLE, mySchedule.current_schedule[(int)schedule].roomId);
                    }
                    else if (mySchedule.current_schedule[(int)schedule].type == activityTypes.activityType.USE_WEAPON_CONSOLE)
                    {
                        mySchedule.current_schedule[(int)schedule].roomId = rooms.getRoomCommandDeckID();
                        performActivity(activityTypes.activityType.USE_WEAPON_CONSOLE, mySchedule.current_schedule[(int)schedule].roomId);
                    }
                    else if (mySchedule.current_schedule[(int)schedule].type == activityTypes.activityType.USE_FLIGHT_CONSOLE)
                    {
                        mySchedule.current_schedule[(int)schedule].roomId = rooms.getRoomCommandDeckID();
                        performActivity(activityTypes.activityType.USE_FLIGHT_CONSOLE, mySchedule.current_schedule[(int)schedule].roomId);
                    }
                    else if (mySchedule.current_schedule[(int)schedule].type == activityTypes.activityType.USE_COMMAND_CHAIR)
                    {
                        mySchedule.current_schedule[(int)schedule].roomId = rooms.getRoomCommandDeckID();
                        performActivity(activityTypes.activityType.USE_COMMAND_CHAIR, mySchedule.current_schedule[(int)schedule].roomId);
                    }
                    else if (mySchedule.current_schedule[(int)schedule].type == activityTypes.activityType.MAINTAIN_ENGINES)
                    {
                        mySchedule.current_schedule[(int)schedule].roomId = rooms.getRoomEnginesID();
                        performActivity(activityTypes.activityType.MAINTAIN_ENGINES, mySchedule.current_schedule[(int)schedule].roomId);
                    }
                    else if (mySchedule.current_schedule[(int)schedule].type == activityTypes.activityType.MEDIC)
                    {
                        mySchedule.current_schedule[(int)schedule].roomId = rooms.getRoomMedicalID();
                        performActivity(activityTypes.activityType.MEDIC, mySchedule.current_schedule[(int)schedule].roomId);
                    }
                    else if (mySchedule.current_schedule[(int)schedule].type == activityTypes.activityType.BARTEND)
                    {
                        mySchedule.current_schedule[(int)schedule].roomId = rooms.getRoomBarID();
                        performActivity(activityTypes.activityType.BARTEND, mySchedule.current_schedule[(int)schedule].roomId);
                    }
                    else if (mySchedule.current_schedule[(int)schedule].type == activityTypes.activityType.PERFORM_MAINTENANCE)
                    {
                        // Unlike the other job types, maintenance keeps the room id already stored
                        // in the schedule entry.
                        performActivity(activityTypes.activityType.PERFORM_MAINTENANCE, mySchedule.current_schedule[(int)schedule].roomId);
                    }
                    else if (mySchedule.current_schedule[(int)schedule].type == activityTypes.activityType.MAINTAIN_SHIPS)
                    {
                        mySchedule.current_schedule[(int)schedule].roomId = rooms.getHangarID();
                        performActivity(activityTypes.activityType.MAINTAIN_SHIPS, mySchedule.current_schedule[(int)schedule].roomId);
                    }
                }
                else if (CanvasController.IsCombatCanvasActive() && !OnWorkTask(activities.workShifts.COMBAT))
                {
                    // During combat, a member who is not on their combat-shift task drops any
                    // non-free activity. The job restarted is the current shift's, not the combat
                    // shift's, and here maintenance is given the hangar id.
                    if (mySchedule.current_schedule[(int)schedule].type != activityTypes.activityType.FREE) clearActivity();
                    if (mySchedule.current_schedule[(int)schedule].type == activityTypes.activityType.USE_SHIELD_CONSOLE)
                    {
                        mySchedule.current_schedule[(int)schedule].roomId = rooms.getRoomCommandDeckID();
                        performActivity(activityTypes.activityType.USE_SHIELD_CONSOLE, mySchedule.current_schedule[(int)schedule].roomId);
                    }
                    else if (mySchedule.current_schedule[(int)schedule].type == activityTypes.activityType.USE_WEAPON_CONSOLE)
                    {
                        mySchedule.current_schedule[(int)schedule].roomId = rooms.getRoomCommandDeckID();
                        performActivity(activityTypes.activityType.USE_WEAPON_CONSOLE, mySchedule.current_schedule[(int)schedule].roomId);
                    }
                    else if (mySchedule.current_schedule[(int)schedule].type == activityTypes.activityType.USE_FLIGHT_CONSOLE)
                    {
                        mySchedule.current_schedule[(int)schedule].roomId = rooms.getRoomCommandDeckID();
                        performActivity(activityTypes.activityType.USE_FLIGHT_CONSOLE, mySchedule.current_schedule[(int)schedule].roomId);
                    }
                    else if (mySchedule.current_schedule[(int)schedule].type == activityTypes.activityType.USE_COMMAND_CHAIR)
                    {
                        mySchedule.current_schedule[(int)schedule].roomId = rooms.getRoomCommandDeckID();
                        performActivity(activityTypes.activityType.USE_COMMAND_CHAIR, mySchedule.current_schedule[(int)schedule].roomId);
                    }
                    else if (mySchedule.current_schedule[(int)schedule].type == activityTypes.activityType.MAINTAIN_ENGINES)
                    {
                        mySchedule.current_schedule[(int)schedule].roomId = rooms.getRoomEnginesID();
                        performActivity(activityTypes.activityType.MAINTAIN_ENGINES, mySchedule.current_schedule[(int)schedule].roomId);
                    }
                    else if (mySchedule.current_schedule[(int)schedule].type == activityTypes.activityType.MEDIC)
                    {
                        mySchedule.current_schedule[(int)schedule].roomId = rooms.getRoomMedicalID();
                        performActivity(activityTypes.activityType.MEDIC, mySchedule.current_schedule[(int)schedule].roomId);
                    }
                    else if (mySchedule.current_schedule[(int)schedule].type == activityTypes.activityType.BARTEND)
                    {
                        mySchedule.current_schedule[(int)schedule].roomId = rooms.getRoomBarID();
                        performActivity(activityTypes.activityType.BARTEND, mySchedule.current_schedule[(int)schedule].roomId);
                    }
                    else if (mySchedule.current_schedule[(int)schedule].type == activityTypes.activityType.PERFORM_MAINTENANCE)
                    {
                        mySchedule.current_schedule[(int)schedule].roomId = rooms.getHangarID();
                        performActivity(activityTypes.activityType.PERFORM_MAINTENANCE, mySchedule.current_schedule[(int)schedule].roomId);
                    }
                    else if (mySchedule.current_schedule[(int)schedule].type == activityTypes.activityType.MAINTAIN_SHIPS)
                    {
                        mySchedule.current_schedule[(int)schedule].roomId = rooms.getHangarID();
                        performActivity(activityTypes.activityType.MAINTAIN_SHIPS, mySchedule.current_schedule[(int)schedule].roomId);
                    }
                }
            }
        }

        /// <summary>
        /// Chooses between two relax destinations: a roll of 1 from randomInteger(1, 3) takes the
        /// closest room found for argument 5, and any other roll takes the closest for argument 3.
        /// A result of 0 means none was found, so the member wanders instead, which also sets
        /// isPerformingActivity.
        /// </summary>
        private void MoveToRelax()
        {
            if (Globals.randomGenerator.randomInteger(1, 3) == 1)
            {
                var hangarId = rooms.getClosestRoomId(5, this);
                if (hangarId == 0) performActivity(activityTypes.activityType.WANDER_SHIP, 0);
                else currentAnimation.setRoomTile(hangarId);
            }
            else
            {
                var crewQuarterId = rooms.getClosestRoomId(3, this);
                if (crewQuarterId == 0) performActivity(activityTypes.activityType.WANDER_SHIP, 0);
                else currentAnimation.setRoomTile(crewQuarterId);
            }
        }

        /// <summary>
        /// Reports whether currentActivity belongs to the job scheduled for the given shift. A
        /// player order or work leave always counts as on task. Each job accepts its order state,
        /// its walking state and its working state, so a member still walking to a console is not
        /// interrupted. Job types with no case here, free time among them, give false.
        /// </summary>
        private bool OnWorkTask(activities.workShifts workShift)
        {
            if (AIOrdered || currentNeeds.isOnWorkLeave()) return true;

            if (mySchedule.current_schedule[(int)workShift].type == activityTypes.activityType.USE_SHIELD_CONSOLE)
                switch (currentActivity)
                {
                    case activityTypes.activityType.MOVING_TO_CONSOLE:
                    case activityTypes.activityType.USE_SHIELD_CONSOLE:
                    case activityTypes.activityType.USING_SHIELD_CONSOLE:
                        return true;

                    default:
                        return false;
                }

            if (mySchedule.current_schedule[(int)workShift].type == activityTypes.activityType.USE_WEAPON_CONSOLE)
                switch (currentActivity)
                {
                    case activityTypes.activityType.USE_WEAPON_CONSOLE:
                    case activityTypes.activityType.MOVING_TO_WEAPON_CONSOLE:
                    case activityTypes.activityType.USING_WEAPON_CONSOLE:
                        return true;

                    default:
                        return false;
                }

            if (mySchedule.current_schedule[(int)workShift].type == activityTypes.activityType.USE_FLIGHT_CONSOLE)
                switch (currentActivity)
                {
                    case activityTypes.activityType.USE_FLIGHT_CONSOLE:
                    case activityTypes.activityType.MOVING_TO_FLIGHT_CONSOLE:
                    case activityTypes.activityType.USING_FLIGHT_CONSOLE:
                        return true;

                    default:
                        return false;
                }

            if (mySchedule.current_schedule[(int)workShift].type == activityTypes.activityType.USE_COMMAND_CHAIR)
                switch (currentActivity)
                {
                    case activityTypes.activityType.USE_COMMAND_CHAIR:
                    case activityTypes.activityType.MOVING_TO_COMMAND_CHAIR:
                    case activityTypes.activityType.USING_COMMAND_CHAIR:
                        return true;

                    default:
                        return false;
                }

            // Engine duty also accepts the storage states listed below.
            if (mySchedule.current_schedule[(int)workShift].type == activityTypes.activityType.MAINTAIN_ENGINES)
                switch (currentActivity)
                {
                    case activityTypes.activityType.MAINTAIN_ENGINES:
                    case activityTypes.activityType.MOVING_TO_ENGINES:
                    case activityTypes.activityType.FIXING_ENGINES:
                    case activityTypes.activityType.MOVING_TO_SHIELD_STORAGE:
                    case activityTypes.activityType.USING_SHIELD_STORAGE:
                    case activityTypes.activityType.MOVING_TO_WEAPON_STORAGE:
                    case activityTypes.activityType.USING_WEAPON_CONSOLE:
                        return true;

                    default:
                        return false;
                }

            if (mySchedule.current_schedule[(int)workShift].type == activityTypes.activityType.MEDIC)
                switch (currentActivity)
                {
                    case activityTypes.activityType.MEDIC:
                    case activityTypes.activityType.MOVING_TO_MEDICAL_DESK:
                    case activityTypes.activityType.SIT_AT_MED_DESK:
                    case activityTypes.activityType.SITTING_AT_MED_DESK:
                    case activityTypes.activityType.MOVING_TO_HEAL:
                    case activityTypes.activityType.HEALING_CREW:
                        return true;

                    default:
                        return false;
                }

            if (mySchedule.current_schedule[(int)workShift].type == activityTypes.activityType.PERFORM_MAINTENANCE)
                switch (currentActivity)
                {
                    case activityTypes.activityType.MOVING_TO_REPAIR_OBJECT:
                    case activityTypes.activityType.BEGIN_REPAIR_OBJECT:
                    case activityTypes.activityType.MOVING_TO_RANDOM_ROOM:
                    case activityTypes.activityType.PERFORM_MAINTENANCE:
                        return true;

                    default:
                        return false;
                }

            if (mySchedule.current_schedule[(int)workShift].type == activityTypes.activityType.MAINTAIN_SHIPS)
                switch (currentActivity)
                {
                    case activityTypes.activityType.MOVING_TO_FIX_SHIP:
                    case activityTypes.activityType.FIXING_SHIP:
                    case activityTypes.activityType.MAINTAIN_SHIPS:
                        return true;

                    default:
                        return false;
                }

            return false;
        }

        /// <summary>
        /// Sets the player-order flag. Only a new order for a living member, not one restored from
        /// a save, shows the acknowledgement bark and completes the tutorial objective.
        /// Deactivating just clears the flag.
        /// </summary>
        public void SetAIOrdered(bool activation, bool isFromSave)
        {
            if (activation && !isFromSave && IsAlive)
            {
                DialogueObject.text = BarkSystem.GetActivityText(activityTypes.activityType.AI_ORDERED, this);

                // Tutorial stuff...
                TutorialManager.CompleteTutorialObjective(TutorialObjectives.DirectCrewMember);
            }

            AIOrdered = activation;
        }

        /// <summary>
        /// Reply lines for refused or repeated orders; dead members say nothing. CheckDialogue then
        /// times the text like any other bubble.
        /// </summary>
        public void CantPerformAIOrder()
        {
            if (IsAlive) DialogueObject.text = BarkSystem.GetActivityText(activityTypes.activityType.CANT_DO_AI_ORDER, this);
        }

        public void AlreadyPerformingOrder()
        {
            if (IsAlive) DialogueObject.text = BarkSystem.GetActivityText(activityTypes.activityType.ALREADY_DOING_THAT, this);
        }

        /// <summary>
        /// Reused on every CheckDialogue call. Only x and y are written, so z stays 0.
        /// </summary>
        private Vector3 myDialoguePos = new Vector3(0, 0);

        /// <summary>
        /// Handles the speech bubble every frame. The text sits above the parent sprite, at the
        /// sprite's height plus 0.05. Any non-empty text starts a 3-second countdown in game-scaled
        /// time, so at game speed 2 it lasts 1.5 real seconds. When the countdown ends, the text is
        /// cleared and a 45 to 65 second silence begins. After the silence, a living member gets a
        /// bark for currentActivity, which the next call times like any other text.
        /// </summary>
        public void CheckDialogue()
        {
            if (DialogueObject != null)
            {
                myDialoguePos.x = (DialogueObject.transform.parent).transform.position.x;
                myDialoguePos.y = (DialogueObject.transform.parent).transform.position.y +
                                  ((DialogueObject.transform.parent).GetComponent<SpriteRenderer>().bounds.size.y +
                                  0.05f);
                DialogueObject.transform.position = myDialoguePos;
                // Text set from outside, for example by SetAIOrdered, is caught here too and gets
                // the same 3 seconds.
                if (!string.IsNullOrEmpty(DialogueObject.text) && !DialogueTimerStarted)
                {
                    DialogueTimerStarted = true;
                    DialogueTimer = 3.0f;
                }
                else if (!string.IsNullOrEmpty(DialogueObject.text) && DialogueTimerStarted && DialogueTimer > 0)
                {
                    DialogueTimer -= Time.deltaTime * time.gameTime.getGameSpeed();
                    if (DialogueTimer <= 0)
                    {
                        DialogueTimerStarted = false;
                        DialogueObject.text = string.Empty;
                        LastDialogueSpeech = Globals.randomGenerator.randomInteger(45, 65);
                    }
                }
                else if (LastDialogueSpeech <= 0 && IsAlive)
                {
                    DialogueObject.text = BarkSystem.GetActivityText(currentActivity, this);
                    LastDialogueSpeech = Globals.randomGenerator.randomInteger(45, 65);
                }
                else if (LastDialogueSpeech > 0)
                {
                    // The silence only counts down while no text is shown, because the branches
                    // above take every non-empty text.
                    LastDialogueSpeech -= Time.deltaTime * time.gameTime.getGameSpeed();
                }
            }
        }

        /// <summary>
        /// Moves the sprite object directly and leaves the tile fields xLoc, yLoc and floor
        /// unchanged; the parameters shadow those fields.
        /// </summary>
        public void MoveToWorldLocation(float xLoc, float yLoc)
        {
            currentAnimation.getMyGameObject().transform.position = new Vector3(xLoc, yLoc);
        }

        public string GetCurrentActivityString()
        {
            return activities.GetActivityTypeString(currentActivity);
        }

        /// <summary>
        /// Sends the member toward aTargetRoom to do aActivity there. Room 0, or an id that getRoom
        /// cannot resolve, turns the request into wandering, which overwrites currentActivity with
        /// WANDER_SHIP. On success the room is stored in endTargetRoom so that update can hand over
        /// to that room on arrival.
        /// </summary>
        public void performActivity(activityTypes.activityType aActivity, int aTargetRoom)
        {
            if (aTargetRoom != 0)
            {
                currentActivity = aActivity;
                var tempRoom = rooms.getRoom(aTargetRoom);
                if (tempRoom == null)
                {
                    PerformWander(true);
                    return;
                }

                currentAnimation.setRoomTile(tempRoom.id);
                endTargetRoom = tempRoom;
                isPerformingActivity = true;
            }
            else
            {
                PerformWander(true);
            }
        }

        /// <summary>
        /// Picks a random tile, on another floor if allowed, and marks the wander as running.
        /// update ends it after 15 ticks.
        /// </summary>
        public void PerformWander(bool changeFloorAllowed)
        {
            currentActivity = activityTypes.activityType.WANDER_SHIP;
            currentAnimation.setLocationTile(tileManager.findRandomTile(changeFloorAllowed, this));
            isPerformingActivity = true;
        }

        /// <summary>
        /// Computes draw order from the tile row: yLoc * 5 plus a modifier, plus 1. The modifier
        /// adds the target object's userLayerMod while that object is in use. It also adds 5 for a
        /// Default-layer member who is outside any room and not on the onDoorway tile, unless
        /// hangar is true. For example, yLoc 2 with modifier 5 gives 16, and yLoc 0 always gives 2.
        /// Repair and healing states add 3, and moving right adds 1.
        /// </summary>
        public void updateSortingOrder(SpriteRenderer aSpriteRenderer, Transform aTransform)
        {
            var modifier = 0;
            if (targetObject != null)
            {
                if (targetObject.inUse) modifier += targetObject.userLayerMod;
            }

            if (aSpriteRenderer.gameObject.layer == LayerMask.NameToLayer("Default"))
            {
                var hangar = Commander.commanderShip.HasHangar && floor == 4;
                if (!hangar)
                {
                    var onDoorway = xLoc == 22 && floor == 4 && yLoc <= 3;
                    if (!rooms.IsInARoom(this) && !onDoorway) modifier += 5;
                }
            }

            aSpriteRenderer.sortingOrder = (yLoc == 0 ? 1 : yLoc * 5 + modifier) + 1;
            if (currentActivity == activityTypes.activityType.BEGIN_REPAIR_OBJECT ||
                currentActivity == activityTypes.activityType.FIXING_SHIP ||
                currentActivity == activityTypes.activityType.HEALING_CREW) aSpriteRenderer.sortingOrder += 3;
            if (currentAnimation.IsMovingRight()) aSpriteRenderer.sortingOrder += 1;
            // Child sprites get yLoc * 5 plus the modifier, without the base +1 or the repair +3.
            // In the same example they sort at 15, so the body at 16 draws in front of them;
            // moving right adds 1 to both.
            foreach (Transform transform in aTransform)
                if (transform.GetComponent<SpriteRenderer>() != null)
                {
                    transform.GetComponent<SpriteRenderer>().sortingOrder = yLoc * 5 + modifier;
                    if (currentAnimation.IsMovingRight())
                    {
                        var spriteRenderer = transform.GetComponent<SpriteRenderer>();
                        spriteRenderer.sortingOrder += 1;
                    }
                }
        }

        /// <summary>
        /// The main per-tick driver; it does nothing until initialized is true. The order of steps
        /// matters: death first, then needs, then urgent-need handling, then progress on the
        /// current activity, and checkSchedule only when nothing is running.
        /// </summary>
        public void update()
        {
            if (initialized)
            {
                // A member at zero health is stopped and shown dead on every tick. IsAlive flips
                // only once, so the Steam achievement is set and stored at most once per member,
                // and only when Steam is initialized.
                if (currentNeeds.getHealth() <= 0)
                {
                    //Dead
                    stopEverything();
                    currentAnimation.PlayDead(this);
                    if (IsAlive)
                    {
                        IsAlive = false;
                        if (SteamManager.Initialized)
                        {
                            var steamManager = GameObject.Find("SteamworksGameObject").GetComponent<SteamManager>();
                            Steamworks.SteamUserStats.SetAchievement("GoneButNotForgotten");
                            Steamworks.SteamUserStats.StoreStats();
                        }
                    }
                }
                else
                {
                    // Pilots in flight skip the needs update, so their needs are not advanced
                    // here.
                    if (this is Pilot)
                    {
                        if (!((Pilot)this).pilotInFlight()) currentNeeds.needs_update(this);
                    }
                    else
                    {
                        currentNeeds.needs_update(this);
                    }

                    currentNeeds.checkIfClearNeed(currentActivity, AIOrdered);
                    // When a need must be served and combat is not enabled, the member stands up,
                    // leaves the object in the current room, and loses any player order. They then
                    // head for the first pressing need in this order: food, cleanliness, bathroom,
                    // sleep, health. Cleanliness and bathroom share one destination activity, and
                    // a closest-room result of 0 makes performActivity wander instead.
                    if (currentNeeds.checkIfNeedRequired(mySchedule.current_schedule[(int)time.gameTime.getCurrentShift()], this) &&
                        !CanvasController.IsCombatCanvasEnabled())
                    {
                        if (currentAnimation.sittingInChair) currentAnimation.fixSitChair(currentSeat);
                        if (targetObject != null)
                        {
                            var currentRoom = rooms.getRoom(rooms.getRoomId(xLoc, floor));
                            if (currentRoom != null) currentRoom.removeUserFromObject(this);
                        }

                        AIOrdered = false;

                        if (currentNeeds.foodNeeded)
                            performActivity(activityTypes.activityType.WALK_TO_CAFE, rooms.getClosestRoomId(13, this));
                        else if (currentNeeds.cleanlinessNeeded)
                            performActivity(activityTypes.activityType.WALK_TO_BATHROOM, rooms.getClosestRoomId(7, this));
                        else if (currentNeeds.bathroomNeeded)
                            performActivity(activityTypes.activityType.WALK_TO_BATHROOM, rooms.getClosestRoomId(7, this));
                        else if (currentNeeds.sleepNeeded)
                            performActivity(activityTypes.activityType.WALK_TO_CREW_QUARTERS, rooms.getClosestRoomId(3, this));
                        else if (currentNeeds.healthNeeded)
                            performActivity(activityTypes.activityType.WALK_TO_MEDICAL_BED, rooms.getClosestRoomId(19, this));
                    }
                    else if (isPerformingActivity)
                    {
                        // In combat, a member who is not on their combat-shift job drops
                        // everything and the tick ends.
                        if (CanvasController.IsCombatCanvasActive() &&
                            !OnWorkTask(activities.workShifts.COMBAT))
                        {
                            stopEverything();
                            return;
                        }
                        // Wandering, or relaxing after arrival, is limited to 15 ticks. Then the
                        // member stops and is marked WALKING, and because isPerformingActivity is
                        // now false, the next tick re-reads the schedule.
                        if (currentActivity == activityTypes.activityType.WANDER_SHIP ||
                            (currentActivity == activityTypes.activityType.RELAXING && !currentAnimation.isTraveling()))
                        {
                            wanderShipTime++;
                            if (wanderShipTime >= 15)
                            {
                                stopEverything();
                                currentActivity = activityTypes.activityType.WALKING;
                                wanderShipTime = 0;
                                return;
                            }
                        }

                        var currentroom = rooms.getRoom(xLoc, floor);
                        // PerformRepairActivity advances the repair states each tick. Other
                        // activities wait until the member stands in endTargetRoom, matched by id
                        // or by identical walls and floor, and then let that room return the next
                        // state.
                        if (currentActivity == activityTypes.activityType.MOVING_TO_REPAIR_OBJECT ||
                            currentActivity == activityTypes.activityType.BEGIN_REPAIR_OBJECT ||
                            currentActivity == activityTypes.activityType.PERFORM_MAINTENANCE ||
                            currentActivity == activityTypes.activityType.MOVING_TO_RANDOM_ROOM)
                            currentActivity = PerformRepairActivity(currentActivity, this);
                        else if (endTargetRoom != null && currentroom != null)
                            if (endTargetRoom.id == currentroom.id ||
                                endTargetRoom.leftWall == currentroom.leftWall &&
                                endTargetRoom.rightWall == currentroom.rightWall &&
                                endTargetRoom.floor == currentroom.floor)
                            {
                                endTargetRoom = currentroom;
                                currentActivity = currentroom.performActivity(currentActivity, this);
                                // At a bar or game board with fun above 99, fixingNeed is cleared
                                // and funCounter grows by one per tick. The member leaves once the
                                // counter passes a threshold re-rolled between 8 and 20 each tick,
                                // provided no need is due. clearActivity does not change
                                // currentActivity, so the switch below still sees the seated state
                                // and uses it to pick where to relax next.
                                if (currentActivity == activityTypes.activityType.SIT_FULL_BAR ||
                                    currentActivity == activityTypes.activityType.SIT_BAR_CHAIR ||
                                    currentActivity == activityTypes.activityType.SIT_GAME_BOARD)
                                    if (currentNeeds.getFun() > 99)
                                    {
                                        funCounter = funCounter + 1;
                                        currentNeeds.fixingNeed = false;
                                        if (funCounter > Globals.randomGenerator.randomInteger(8, 20) &&
                                            !currentNeeds.checkIfNeedRequired(
                                                mySchedule.current_schedule[(int)time.gameTime.getCurrentShift()], this))
                                        {
                                            clearActivity();

                                            switch (currentActivity)
                                            {
                                                case activityTypes.activityType.SIT_GAME_BOARD:
                                                    performActivity(activityTypes.activityType.RELAXING,
                                                        rooms.getClosestRoomId(5, this));
                                                    break;

                                                case activityTypes.activityType.SIT_FULL_BAR:
                                                case activityTypes.activityType.SIT_BAR_CHAIR:
                                                    performActivity(activityTypes.activityType.RELAXING,
                                                        rooms.getClosestRoomId(3, this));
                                                    break;
                                            }

                                            funCounter = 0;
                                        }
                                    }
                            }

                        // An activity that activityStillValid rejects is ended. The member is
                        // released from objects in the current room when getRoomId does not return
                        // -1, and the next tick falls through to checkSchedule.
                        if (!activityStillValid())
                        {
                            if (rooms.getRoomId(xLoc, floor) != -1) rooms.getRoom(rooms.getRoomId(xLoc, floor)).removeUserFromObject(this);
                            isPerformingActivity = false;
                        }
                    }
                    else
                    {
                        checkSchedule();
                    }
                }
            }
        }

        /// <summary>
        /// Decides whether the running activity may continue, and releases things as a side effect.
        /// In free time without a player order, job states are invalid, and console and chair
        /// states also reset the seat to 0 and stand the member up; unlisted free-time states stay
        /// valid. On a work shift without an order, anything off the scheduled task stops
        /// everything. Otherwise, unless an order is active or a need is being served,
        /// clearActivity decides: leisure states are released and become invalid. Player-ordered
        /// activities are always valid.
        /// </summary>
        private bool activityStillValid()
        {
            var schedule = time.gameTime.getCurrentShift();
            if (mySchedule.current_schedule[(int)schedule] is freeTime && !AIOrdered)
            {
                switch (currentActivity)
                {
                    case activityTypes.activityType.MOVING_TO_CONSOLE:
                    case activityTypes.activityType.USE_SHIELD_CONSOLE:
                    case activityTypes.activityType.USING_SHIELD_CONSOLE:
                    case activityTypes.activityType.SITTING_AT_MED_DESK:
                    case activityTypes.activityType.USE_WEAPON_CONSOLE:
                    case activityTypes.activityType.MOVING_TO_WEAPON_CONSOLE:
                    case activityTypes.activityType.USING_WEAPON_CONSOLE:
                    case activityTypes.activityType.USE_FLIGHT_CONSOLE:
                    case activityTypes.activityType.MOVING_TO_FLIGHT_CONSOLE:
                    case activityTypes.activityType.USING_FLIGHT_CONSOLE:
                    case activityTypes.activityType.USE_COMMAND_CHAIR:
                    case activityTypes.activityType.MOVING_TO_COMMAND_CHAIR:
                        currentSeat = 0;
                        currentAnimation.fixSitChair(currentSeat);
                        return false;

                    case activityTypes.activityType.MAINTAIN_ENGINES:
                    case activityTypes.activityType.MOVING_TO_ENGINES:
                    case activityTypes.activityType.FIXING_ENGINES:
                    case activityTypes.activityType.MEDIC:
                    case activityTypes.activityType.MOVING_TO_MEDICAL_DESK:
                    case activityTypes.activityType.SIT_AT_MED_DESK:
                    case activityTypes.activityType.PERFORM_MAINTENANCE:
                    case activityTypes.activityType.MOVING_TO_REPAIR_OBJECT:
                    case activityTypes.activityType.BEGIN_REPAIR_OBJECT:
                        return false;
                }
            }
            else if (!AIOrdered && !OnWorkTask(time.gameTime.getCurrentShift()))
            {
                stopEverything();
                return false;
            }
            else if (!AIOrdered && !currentNeeds.fixingNeed)
            {
                if (!clearActivity()) return false;
            }

            return true;
        }

        /// <summary>
        /// Frees targetObject for others and stands the member up if seated. The targetObject
        /// reference itself is kept.
        /// </summary>
        public void RemoveCurrentObject()
        {
            if (targetObject != null)
            {
                targetObject.inUse = false;
                targetObject.removeUser(this);
                if (currentAnimation.sittingInChair) currentAnimation.fixSitChair(currentSeat);
            }
        }

        /// <summary>
        /// For leisure, briefing and docked states, releases what the state holds and returns false
        /// to mark it ended. For every other state it does nothing and returns true. Seated states
        /// also restore the seat animation, and the briefing seat uses fixChairUp. Showering and
        /// toilet use release the object but leave isPerformingActivity set. currentActivity itself
        /// is never changed here.
        /// </summary>
        public bool clearActivity()
        {
            switch (currentActivity)
            {
                case activityTypes.activityType.SIT_BAR_CHAIR:
                case activityTypes.activityType.USING_GAME_BOARD:
                case activityTypes.activityType.SIT_GAME_BOARD:
                    currentAnimation.fixSitChair(currentSeat);
                    if (targetObject != null) targetObject.removeUser(this);
                    isPerformingActivity = false;
                    return false;

                case activityTypes.activityType.SIT_FULL_BAR:
                    currentAnimation.fixSitChair(currentSeat);
                    if (targetObject != null) targetObject.removeUser(this);
                    isPerformingActivity = false;
                    return false;

                case activityTypes.activityType.RELAXING:
                case activityTypes.activityType.MOVING_TO_BAR_TABLE:
                case activityTypes.activityType.USING_BAR_TABLE:
                case activityTypes.activityType.MOVING_TO_FULL_BAR:
                case activityTypes.activityType.USING_FULL_BAR:
                    if (targetObject != null) targetObject.removeUser(this);
                    isPerformingActivity = false;
                    return false;

                case activityTypes.activityType.ATTENDING_BRIEFING:
                    if (targetObject != null) targetObject.removeUser(this);
                    isPerformingActivity = false;
                    return false;

                case activityTypes.activityType.SITTING_BRIEFING_ROOM:
                    currentAnimation.fixChairUp();
                    if (targetObject != null) targetObject.removeUser(this);
                    isPerformingActivity = false;
                    return false;

                case activityTypes.activityType.SHOWERING:
                case activityTypes.activityType.USING_TOILET:
                    if (targetObject != null) targetObject.removeUser(this);
                    return false;

                case activityTypes.activityType.DOCKED:
                    isPerformingActivity = false;
                    return false;


                default:
                    return true;
            }
        }

        /// <summary>
        /// Ends any activity: clearActivity's result is ignored, the target object is released,
        /// isPerformingActivity is cleared, and the seated flag is dropped without playing a
        /// stand-up animation.
        /// </summary>
        public void stopEverything()
        {
            clearActivity();
            if (targetObject != null) targetObject.removeUser(this);
            isPerformingActivity = false;
            currentAnimation.sittingInChair = false;
        }

        /// <summary>
        /// Ends an activity that was serving a need: objects in the current room are released and
        /// any player order is cleared. The member's location must resolve to a room, because the
        /// getRoom result is used without a null check.
        /// </summary>
        public void clearFixingNeed()
        {
            rooms.getRoom(rooms.getRoomId(xLoc, floor)).removeUserFromObject(this);
            isPerformingActivity = false;
            if (AIOrdered) AIOrdered = false;
        }

        public void setTargetRoom(int aTargetRoom)
        {
            targetRoom = aTargetRoom;
        }

        /// <summary>
        /// Updates only the tile fields; the sprite is moved separately, for example by
        /// MoveToWorldLocation.
        /// </summary>
        public void setLocation(int aXPosition, int aYPosition, int aFloor)
        {
            xLoc = aXPosition;
            yLoc = aYPosition;
            floor = aFloor;
        }

        /// <summary>
        /// Lists the three highest attributes as lines of NAME_rank, with rank 0 the highest and
        /// WORK_ETHIC written as WORK ETHIC. As a side effect, currentAttributes is replaced by a
        /// copy ordered by value, descending. For example, PHYSICALITY 18, INTELLECT 15 and
        /// TEAMWORK 12 on top give PHYSICALITY_0, INTELLECT_1 and TEAMWORK_2. An empty dictionary
        /// returns the initial string unchanged.
        /// </summary>
        public string getPerks()
        {
            currentAttributes = (from entry in currentAttributes orderby entry.Value descending select entry).ToDictionary(pair => pair.Key, pair => pair.Value);

            var attributeCounter = 0;
            var s = "22";
            {
                foreach (var item in currentAttributes)
                {
                    var attribute = item.Key.ToString();
                    if (item.Key == Stats.Attributes.WORK_ETHIC) attribute = "WORK ETHIC";
                    if (attributeCounter == 0)
                        s = attribute + "_" + attributeCounter;
                    else
                        s = s + "\n" + attribute + "_" + attributeCounter;
                    // Breaking after rank 2 caps the list at three lines.
                    if (attributeCounter >= 2) break;
                    attributeCounter++;
                }
            }
            return s;
        }

        /// <summary>
        /// Display text for the perk at position perkId in MyPerks. An index outside the list
        /// throws ArgumentOutOfRangeException, and a perk without a case gives an empty string. The
        /// percentages are display text only; the multipliers this class applies are 1.25 for
        /// QuickLeaner in AddXp and for WorkingIntelligently in repairs.
        /// </summary>
        public string GetPerkText(int perkId)
        {
            switch (MyPerks[perkId])
            {
                case Perks.BornLeader:
                    return "<size=18>BORN LEADER</size>\n25% bonus when leading others.";

                case Perks.EagerToWork:
                    return "<size=18>EAGER WORKER</size>\n25% less reduction in fun.";

                case Perks.Energetic:
                    return "<size=18>ENERGETIC</size>\n25% bonus from sleep.";

                case Perks.FastEater:
                    return "<size=18>FAST EATER</size>\n25% bonus to hunger gain when consuming food.";

                case Perks.QuickHealer:
                    return "<size=18>QUICK HEALER</size>\n25% bonus when healing.";

                case Perks.QuickLeaner:
                    return "<size=18>QUICK LEARNER</size>\n25% bonus experience when working.";

                case Perks.HardWorker:
                    return "<size=18>HARD WORKER</size>\n25% less reduction of energy.";

                case Perks.Hygienic:
                    return "<size=18>HYGIENIC</size>\n25% less reduction in hygiene loss.";

                case Perks.LeadByExample:
                    return "<size=18>LEAD BY EXAMPLE</size>\n25% bonus when working with others.";

                case Perks.WorkingIntelligently:
                    return "<size=18>INTELLIGENT WORKER</size>\n25% bonus to output while performing work.";
            }

            return string.Empty;
        }

        /// <summary>
        /// Works the same way for MyIssues. SlowLearner's 25% matches the 0.75 factor in AddXp.
        /// </summary>
        public string GetIssueText(int issueId)
        {
            switch (MyIssues[issueId])
            {
                case Issues.AlwaysHungry:
                    return "<size=18>ALWAYS HUNGRY</size>\n50% increase in hunger loss.";

                case Issues.WeakBladder:
                    return "<size=18>WEAK BLADDER</size>\n25% increase in bladder loss.";

                case Issues.Lazy:
                    return "<size=18>LAZY</size>\n25% increase in energy loss.";

                case Issues.DiseaseProne:
                    return "<size=18>DISEASE PRONE</size>\n25% increase in health loss.";

                case Issues.Loner:
                    return "<size=18>LONER</size>\n25% penalty when working with others.";

                case Issues.SlowLearner:
                    return "<size=18>SLOW LEARNER</size>\n25% less experience when working.";

                case Issues.Slob:
                    return "<size=18>SLOB</size>\n25% increase in reduction of hygiene.";

                case Issues.SlowEater:
                    return "<size=18>SLOW EATER</size>\n25% less increase when food consumed.";

                case Issues.Lethargic:
                    return "<size=18>LETHARGIC</size>\n25% less energy gain while sleeping.";

                case Issues.AvoidsWork:
                    return "<size=18>AVOIDS WORK</size>\n25% increase in fun reduction.";
            }

            return string.Empty;
        }

        /// <summary>
        /// The mirror of getPerks: it lists the three lowest attributes, with rank 0 the lowest,
        /// and leaves currentAttributes in ascending order.
        /// </summary>
        public string getIssues()
        {
            currentAttributes = (from entry in currentAttributes orderby entry.Value ascending select entry).ToDictionary(pair => pair.Key, pair => pair.Value);

            var s = "22";
            var attributeCounter = 0;
            foreach (var item in currentAttributes)
            {
                var attribute = item.Key.ToString();
                if (item.Key == Stats.Attributes.WORK_ETHIC) attribute = "WORK ETHIC";
                if (attributeCounter == 0)
                    s = attribute + "_" + attributeCounter;
                else
                    s = s + "\n" + attribute + "_" + attributeCounter;
                if (attributeCounter >= 2) break;
                attributeCounter++;
            }

            return s;
        }

        /// <summary>
        /// Weighted sum of the needs, with weights 0.50, 0.20, 0.15, 0.05, 0.20 and 0.10, which add
        /// up to 1.2. Each term is rounded by Convert.ToInt32, halves to even, and the total is
        /// capped at AttributeMax * 5 = 100. With every need at 100 the terms give 50+20+15+5+20+10
        /// = 120, capped to 100. With every need at 50 they give 25+10+8+2+10+5 = 60.
        /// </summary>
        public double GetMorale()
        {
            double morale = 0;
            morale += Convert.ToInt32(currentNeeds.getFun() * 0.50);
            morale += Convert.ToInt32(currentNeeds.getHunger() * 0.20);
            morale += Convert.ToInt32(currentNeeds.getEnergy() * 0.15);
            morale += Convert.ToInt32(currentNeeds.getCleanliness() * 0.05);
            morale += Convert.ToInt32(currentNeeds.getHealth() * 0.20);
            morale += Convert.ToInt32(currentNeeds.getBladder() * 0.10);
            if (morale > AttributeMax * 5) morale = AttributeMax * 5;
            return morale;
        }

        public void sitUpChair()
        {
            // Standing up from shield or weapon console use passes false; every other state passes
            // true.
            if (currentActivity == activityTypes.activityType.USING_SHIELD_CONSOLE || currentActivity == activityTypes.activityType.USING_WEAPON_CONSOLE)
                currentAnimation.playSitChairUp(false);
            else
                currentAnimation.playSitChairUp(true);
        }

        public void sitBriefingChair()
        {
            currentAnimation.playSitBriefingRoom();
        }

        public void sitDownChair()
        {
            currentAnimation.playSitChairDown();
        }

        /// <summary>
        /// The sit methods play the seat animation and store the seat in currentSeat, so that
        /// fixSitChair can restore it later; layDown and layDownMedical do not record the seat.
        /// </summary>
        public void sitChair(int availableSeat)
        {
            currentAnimation.playSitTableChair(availableSeat);
            currentSeat = availableSeat;
        }

        public void SitFlightChair(int availableSeat)
        {
            currentAnimation.playSitFlightStickChair(availableSeat);
            currentSeat = availableSeat;
        }

        public void SitCommandChair(int availableSeat)
        {
            currentAnimation.playSitCommandChair(availableSeat);
            currentSeat = availableSeat;
        }

        public void sitUpChair(int availableSeat)
        {
            currentAnimation.PlaySitUpTableChair(availableSeat);
            currentSeat = availableSeat;
        }

        public void layDown(int availableSeat)
        {
            currentAnimation.playLayDown(availableSeat);
        }

        public void layDownMedical(int availableSeat)
        {
            currentAnimation.playLayDownMedical(availableSeat);
        }

        /// <summary>
        /// Lowers fun for one tick of work. Plastic plant, shrub, cactus and flower tree objects in
        /// the current room add their bonus to work ethic in the divisor: 20 / (bonus + work ethic)
        /// / 100. With no plants and work ethic 10, fun drops by 0.02; a plant bonus of 10 halves
        /// that to 0.01.
        /// </summary>
        public void performingJob()
        {
            double totalBonus = 0;
            var currentRoom = rooms.getRoom(xLoc, floor);
            if (currentRoom != null)
                foreach (var shipObject in currentRoom.currentRoomObjects)
                    if (shipObject is plastic_plant || shipObject is plastic_shrub || shipObject is plastic_cactus || shipObject is plastic_flowerTree)
                        totalBonus += shipObject.GetBonus();

            currentNeeds.ReduceFun(20 / (totalBonus + currentAttributes[Stats.Attributes.WORK_ETHIC]) / 100);
        }

        /// <summary>
        /// Returns the first frame of the sprite set for SpriteId, chosen by crew kind; any other
        /// kind uses the flight crew set.
        /// </summary>
        public Sprite getCharacterSpritePortrait()
        {
            if (this is FlightCrew)
                return CompleteCrew.flightCrewSprites[SpriteId][0];
            if (this is Mechanic)
                return CompleteCrew.mechanicSprites[SpriteId][0];
            if (this is Pilot)
                return CompleteCrew.pilotSprites[SpriteId][0];
            return CompleteCrew.flightCrewSprites[SpriteId][0];
        }

        /// <summary>
        /// Searches the commander ship's hangar for the fighter piloted by this member, and returns
        /// null when there is none.
        /// </summary>
        public Fighter getMyAssignedFighter()
        {
            foreach (var temp in Commander.commanderShip.shipHangar.hangarFighters)
                if (temp.getPilot() == this)
                    return temp;

            return null;
        }

        /// <summary>
        /// Unlike getMyAssignedFighter, this does not stop at the first match: every fighter this
        /// member pilots is docked and loses its pilot.
        /// </summary>
        public void removeMyFighter()
        {
            foreach (var temp in Commander.commanderShip.shipHangar.hangarFighters)
                if (temp.getPilot() == this)
                {
                    temp.isDocked = true;
                    temp.removePilot();
                }
        }

        /// <summary>
        /// The level is the sum of six skill values, rounded by Convert.ToInt32 with halves to
        /// even. Skills of 1.5 and 1.0 with the other four at 0 sum to 2.5, which gives level 2.
        /// </summary>
        public int GetLevel()
        {
            return
                Convert.ToInt32(currentSkills[Stats.Skills.CONSOLES] + currentSkills[Stats.Skills.HEALING] + currentSkills[Stats.Skills.PILOTING] +
                                currentSkills[Stats.Skills.REPAIR] + currentSkills[Stats.Skills.SHIP_SERVICES] + currentSkills[Stats.Skills.TARGETING]);
        }

        /// <summary>
        /// The next level's threshold is (level + 1) * 50 minus twice INTELLECT. Level 3 with
        /// intellect 10 needs 200 - 20 = 180. With myXp 50 the string is 130, and from myXp 180 on
        /// it shows LVL UP.
        /// </summary>
        public string GetXpToLevel()
        {
            var xpNeeded = ((double)(GetLevel() + 1) * 50) - currentAttributes[Stats.Attributes.INTELLECT] * 2;
            xpNeeded -= myXp;
            return xpNeeded <= 0 ? "LVL UP" : Convert.ToInt32(xpNeeded).ToString();
        }

        public void interactionOption(int interactionChoice)
        {
            switch (interactionChoice)
            {
                case 0:

                    break;
            }
        }

        /// <summary>
        /// Scales gained XP by issue or perk. SlowLearner multiplies by 0.75 and takes precedence
        /// over QuickLeaner's 1.25. A double argument such as AddXp(1.0) lands here, while an int
        /// argument picks the unscaled overload below.
        /// </summary>
        public void AddXp(double xpMod)
        {
            if (MyIssues.Contains(Issues.SlowLearner))
                myXp += 0.75 * xpMod;
            else if (MyPerks.Contains(Perks.QuickLeaner))
                myXp += 1.25 * xpMod;
            else
                myXp += 1.0 * xpMod;
        }

        public void AddXp(int xpAmount)
        {
            myXp += xpAmount;
        }

        /// <summary>
        /// Deducts the same threshold that GetXpToLevel uses. It is computed from the skills at the
        /// time of the call, so the amount depends on whether skills were raised before this call.
        /// The skills themselves are not changed here.
        /// </summary>
        public void UpgradeSkill()
        {
            myXp -= ((double)(GetLevel() + 1) * 50) - currentAttributes[Stats.Attributes.INTELLECT] * 2;
            TutorialManager.CompleteTutorialObjective(TutorialObjectives.LeveledUpCrew);
        }

        public List<string> getSelectionOptions()
        {
            var optionsList = new List<string>();
            optionsList.Add(string.Empty);
            return optionsList;
        }

        /// <summary>
        /// State machine for maintenance, called once per tick with the current state; it returns
        /// the next state. PERFORM_MAINTENANCE looks for a target and starts walking, the two
        /// moving states wait for arrival, and BEGIN_REPAIR_OBJECT repairs every tick until the
        /// object is whole. It always sets this instance's isPerformingActivity, and the first
        /// search skips repair requests whose value is already true.
        /// </summary>
        public activityTypes.activityType PerformRepairActivity(activityTypes.activityType aActivity, LifeForm aLifeForm)
        {
            isPerformingActivity = true;

            if (aActivity == activityTypes.activityType.PERFORM_MAINTENANCE)
            {
                ship_object tempObject = null;

                // Among unclaimed requests, the last one seen is kept, unless one lies in the
                // member's current room, which ends the search early.
                foreach (var tempFixObject in Commander.commanderShip.repairRequests)
                    if (!tempFixObject.Value)
                    {
                        tempObject = tempFixObject.Key;
                        if (tempObject.currentRoom == rooms.getRoom(aLifeForm.xLoc, aLifeForm.floor))
                            break;
                    }

                // With no unclaimed request, the current room is scanned for a broken object, or a
                // non-wall object more than 5 below its max durability, which is then registered
                // as a request. With max 100, durability 94 qualifies and 96 does not.
                if (tempObject == null)
                {
                    var tempRoom = rooms.getRoom(aLifeForm.xLoc, aLifeForm.floor);
                    if (tempRoom != null)
                        foreach (var shipObject in tempRoom.currentRoomObjects)
                            if (shipObject.durability < shipObject.maxDurability && shipObject.durability < shipObject.maxDurability - 5 && !shipObject.isWallObject ||
                                shipObject.isBroken())
                            {
                                tempObject = shipObject;
                                tempObject.currentRoom = tempRoom;
                                if (!Commander.commanderShip.repairRequests.ContainsKey(tempObject)) Commander.commanderShip.addRepairObject(tempObject);
                                break;
                            }
                }

                // The object is claimed and the member walks to the tile at its x and y + 1, the
                // spot the arrival test below checks.
                if (tempObject != null)
                {
                    Commander.commanderShip.repairRequests[tempObject] = true;
                    aLifeForm.targetObject = tempObject;
                    aLifeForm.setTargetRoom(aLifeForm.targetObject.getRoom().id);
                    aLifeForm.currentAnimation.setLocationTile(tileManager.findTile(aLifeForm.targetObject.getLocX(), aLifeForm.targetObject.getLocY() + 1, aLifeForm.targetObject.getRoom().floor));
                    aActivity = activityTypes.activityType.MOVING_TO_REPAIR_OBJECT;
                }
                else
                {
                    // There is nothing to repair, so the member walks to the door tile of a
                    // randomly picked room to search there. A null or hangar pick leaves the state
                    // at PERFORM_MAINTENANCE, and the next tick tries again.
                    var tempPickedRoom = rooms.currentRooms[Globals.randomGenerator.randomInteger(1, rooms.currentRooms.Count)];
                    if (tempPickedRoom != null && !(tempPickedRoom is hangar))
                    {
                        aLifeForm.currentAnimation.setLocationTile(tileManager.findTile(tempPickedRoom.getDoorXLocation(), 3, tempPickedRoom.floor));
                        aActivity = activityTypes.activityType.MOVING_TO_RANDOM_ROOM;
                    }
                }
            }
            else if (aActivity == activityTypes.activityType.MOVING_TO_RANDOM_ROOM)
            {
                // On arrival the state returns to PERFORM_MAINTENANCE, which searches the new
                // room.
                if (!aLifeForm.currentAnimation.isTraveling()) aActivity = activityTypes.activityType.PERFORM_MAINTENANCE;
            }
            else if (aActivity == activityTypes.activityType.MOVING_TO_REPAIR_OBJECT)
            {
                // A lost target or a wall object sends the member back to searching.
                if (aLifeForm.targetObject == null)
                {
                    aActivity = activityTypes.activityType.PERFORM_MAINTENANCE;
                    return aActivity;
                }

                if (aLifeForm.targetObject != null && aLifeForm.targetObject.isWallObject)
                {
                    aActivity = activityTypes.activityType.PERFORM_MAINTENANCE;
                    return aActivity;
                }

                // Repair begins on the x, y + 1 tile; if travel stopped anywhere else, the path is
                // issued again.
                if (aLifeForm.targetObject != null && aLifeForm.xLoc == aLifeForm.targetObject.getLocX() && aLifeForm.yLoc == aLifeForm.targetObject.getLocY() + 1)
                    aActivity = activityTypes.activityType.BEGIN_REPAIR_OBJECT;
                else if (!aLifeForm.currentAnimation.isTraveling() && aLifeForm.targetObject != null) aLifeForm.currentAnimation.setLocationTile(tileManager.findTile(aLifeForm.targetObject.getLocX(), aLifeForm.targetObject.getLocY() + 1, aLifeForm.targetObject.getRoom().floor));
            }
            else if (aActivity == activityTypes.activityType.BEGIN_REPAIR_OBJECT)
            {
                // Each repairing tick grants 1.0 XP through the scaled overload, and repairs by
                // the REPAIR skill, or 1.25 times that with WorkingIntelligently. Skill 4 with the
                // perk repairs 5 per tick.
                aLifeForm.AddXp(1.0);
                if (aLifeForm.targetObject == null)
                {
                    aActivity = activityTypes.activityType.PERFORM_MAINTENANCE;
                    return aActivity;
                }

                if (aLifeForm.MyPerks.Contains(Perks.WorkingIntelligently))
                    aLifeForm.targetObject.repairingObject(aLifeForm.currentSkills[Stats.Skills.REPAIR] * 1.25);
                else
                    aLifeForm.targetObject.repairingObject(aLifeForm.currentSkills[Stats.Skills.REPAIR]);

                aLifeForm.currentAnimation.playRepairShip();
                aLifeForm.performingJob();

                // A fully repaired object with no pending repairRequested is dropped from the
                // requests. On a maintenance shift the member goes on to look for the next job.
                // Otherwise, if the object is also not broken, the player order is cleared and
                // everything stops.
                if (!aLifeForm.targetObject.repairRequested && aLifeForm.targetObject.durability >= aLifeForm.targetObject.maxDurability && mySchedule.current_schedule[(int)time.gameTime.getCurrentShift()] is performShipMaintenance)
                {
                    aActivity = activityTypes.activityType.PERFORM_MAINTENANCE;
                    Commander.commanderShip.repairRequests.Remove(aLifeForm.targetObject);
                }
                else if (!aLifeForm.targetObject.repairRequested && !aLifeForm.targetObject.isBroken() && aLifeForm.targetObject.durability >= aLifeForm.targetObject.maxDurability)
                {
                    Commander.commanderShip.repairRequests.Remove(aLifeForm.targetObject);
                    AIOrdered = false;
                    aLifeForm.stopEverything();
                }
            }

            return aActivity;
        }

        /// <summary>
        /// Rebuilds perks from the top-three string and issues from the bottom-three string by
        /// substring matching. Two pair rules add entries without a limit, and each later rule
        /// applies only while fewer than two are held, so both lists end with at most two entries
        /// and earlier rules win. Single-attribute rules need that attribute at rank 0 or 1. For
        /// example, PHYSICALITY_0, INTELLECT_1 and TEAMWORK_2 match no pair rule; then INTELLECT_1
        /// gives QuickLeaner and PHYSICALITY_0 gives Energetic.
        /// </summary>
        public void UpdatePerksAndIssues()
        {
            // Both calls re-order currentAttributes, and after them it is left in ascending order.
            var perks = getPerks();
            var issues = getIssues();

            MyPerks.Clear();
            MyIssues.Clear();

            if (perks.Contains(Stats.Attributes.TEAMWORK.ToString()) && perks.Contains(Stats.Attributes.LEADERSHIP.ToString())) MyPerks.Add(Perks.LeadByExample);
            if (perks.Contains(Stats.Attributes.INTELLECT.ToString()) && perks.Contains("WORK ETHIC")) MyPerks.Add(Perks.WorkingIntelligently);
            // QuickHealer needs PHYSICALITY, WORK ETHIC and LEADERSHIP all in the top three.
            // HardWorker, the else branch, applies when the first two are present without
            // LEADERSHIP.
            if (MyPerks.Count < 2 && perks.Contains(Stats.Attributes.PHYSICALITY.ToString()) && perks.Contains("WORK ETHIC") && perks.Contains(Stats.Attributes.LEADERSHIP.ToString()))
                MyPerks.Add(Perks.QuickHealer);
            else if (MyPerks.Count < 2 && perks.Contains(Stats.Attributes.PHYSICALITY.ToString()) && perks.Contains("WORK ETHIC"))
                MyPerks.Add(Perks.HardWorker);
            if (MyPerks.Count < 2 && (perks.Contains(Stats.Attributes.INTELLECT.ToString() + "_0") || perks.Contains(Stats.Attributes.INTELLECT.ToString() + "_1"))) MyPerks.Add(Perks.QuickLeaner);
            if (MyPerks.Count < 2 && (perks.Contains(Stats.Attributes.PHYSICALITY.ToString() + "_0") || perks.Contains(Stats.Attributes.PHYSICALITY.ToString() + "_1"))) MyPerks.Add(Perks.Energetic);
            if (MyPerks.Count < 2 && (perks.Contains(Stats.Attributes.TEAMWORK.ToString() + "_0") || perks.Contains(Stats.Attributes.TEAMWORK.ToString() + "_1"))) MyPerks.Add(Perks.Hygienic);
            if (MyPerks.Count < 2 && (perks.Contains(Stats.Attributes.LEADERSHIP.ToString() + "_0") || perks.Contains(Stats.Attributes.LEADERSHIP.ToString() + "_1"))) MyPerks.Add(Perks.BornLeader);
            if (MyPerks.Count < 2 && (perks.Contains(Stats.Attributes.PUNCTUALITY.ToString() + "_0") || perks.Contains(Stats.Attributes.PUNCTUALITY.ToString() + "_1"))) MyPerks.Add(Perks.EagerToWork);
            if (MyPerks.Count < 2 && (perks.Contains("WORK ETHIC_0") || perks.Contains("WORK ETHIC_1"))) MyPerks.Add(Perks.FastEater);
            // The issue rules follow the same pattern on the lowest three attributes.
            if (issues.Contains(Stats.Attributes.INTELLECT.ToString()) && issues.Contains(Stats.Attributes.PUNCTUALITY.ToString())) MyIssues.Add(Issues.AlwaysHungry);
            if (issues.Contains(Stats.Attributes.PHYSICALITY.ToString()) && issues.Contains(Stats.Attributes.LEADERSHIP.ToString())) MyIssues.Add(Issues.WeakBladder);
            if (MyIssues.Count < 2 && issues.Contains(Stats.Attributes.PHYSICALITY.ToString()) && issues.Contains("WORK ETHIC") && issues.Contains(Stats.Attributes.PUNCTUALITY.ToString()))
                MyIssues.Add(Issues.DiseaseProne);
            else if (MyIssues.Count < 2 && issues.Contains(Stats.Attributes.PHYSICALITY.ToString()) && issues.Contains("WORK ETHIC")) MyIssues.Add(Issues.Lazy);
            if (MyIssues.Count < 2 && (issues.Contains(Stats.Attributes.INTELLECT.ToString() + "_0") || issues.Contains(Stats.Attributes.INTELLECT.ToString() + "_1"))) MyIssues.Add(Issues.SlowLearner);
            if (MyIssues.Count < 2 && (issues.Contains(Stats.Attributes.PHYSICALITY.ToString() + "_0") || issues.Contains(Stats.Attributes.PHYSICALITY.ToString() + "_1"))) MyIssues.Add(Issues.Lethargic);
            if (MyIssues.Count < 2 && (issues.Contains(Stats.Attributes.TEAMWORK.ToString() + "_0") || issues.Contains(Stats.Attributes.TEAMWORK.ToString() + "_1"))) MyIssues.Add(Issues.Slob);
            if (MyIssues.Count < 2 && (issues.Contains(Stats.Attributes.LEADERSHIP.ToString() + "_0") || issues.Contains(Stats.Attributes.LEADERSHIP.ToString() + "_1"))) MyIssues.Add(Issues.Loner);
            if (MyIssues.Count < 2 && (issues.Contains(Stats.Attributes.PUNCTUALITY.ToString() + "_0") || issues.Contains(Stats.Attributes.PUNCTUALITY.ToString() + "_1"))) MyIssues.Add(Issues.AvoidsWork);
            if (MyIssues.Count < 2 && (issues.Contains("WORK ETHIC_0") || issues.Contains("WORK ETHIC_1"))) MyIssues.Add(Issues.SlowEater);
        }
    }
}
