/*
 * Builds a pilot crew member the same way a mechanic is built, but with rolls weighted toward
 * consoles, piloting and targeting. It also adds squad and mission bookkeeping fields. pilotIsFree
 * and pilotInFlight sort currentActivity into mission phases. The needs code calls pilotIsFree so
 * that a pilot who is mid-mission is not sent off to satisfy a need.
 */
using System;
using Research;


namespace CrewMembers
{
    public class Pilot : LifeForm
    {
        /// <summary>
        /// Squad data: a leader flag, plus a squad number that starts at 1.
        /// </summary>
        public bool isSquadLeader = false;
        /// <summary>
        /// Unsigned mission tallies that start at 0.
        /// </summary>
        public uint MissionsCompleted;
        public uint MissionKills;
        public uint MissionAssists;
        public byte squadNumber = 1;

        public Pilot()
        {
            mySchedule.initialize_schedule(this);
        }

        public Pilot(int aCommanderLevel, string aFirstName, string aFemaleFirstName, string aLastName, int spriteId)
        {
            // Sprite ids below 11 use aFirstName and all others use aFemaleFirstName.
            if (spriteId < 11)
            {
                this.firstName = aFirstName;
            }
            else
            {
                this.firstName = aFemaleFirstName;
            }
            this.lastName = aLastName;
            this.SpriteId = spriteId;

            int pilotTraining = ResearchSystem.GetResearchShipControlLevel(ResearchShipControls.PilotTraining);
            // Piloting uses the training level divided by three and rounded up; targeting rounds
            // up only on remainder 2. Level 5 gives 2 and 2, level 4 gives 2 and 1.
            int flightMod = pilotTraining % 3 == 1 || pilotTraining % 3 == 2 ? pilotTraining / 3 + 1 : pilotTraining / 3;
            int weaponsMod = pilotTraining % 3 == 2 ? pilotTraining / 3 + 1 : pilotTraining / 3;
            int healingMod = ResearchSystem.GetResearchShipControlLevel(ResearchShipControls.MedicalBay) / 2;

            // Compared with a mechanic, consoles and ship services roll over a range whose top is
            // 2 higher. Consoles, piloting and targeting also get flat bonuses of 1, 1 and 2,
            // while repair gets none.
            currentSkills.Add(Stats.Skills.CONSOLES, Convert.ToDouble(Globals.randomGenerator.randomInteger(0, aCommanderLevel + 2)) + 1);
            currentSkills.Add(Stats.Skills.HEALING, Convert.ToDouble(Globals.randomGenerator.randomInteger(healingMod, healingMod + aCommanderLevel)));
            currentSkills.Add(Stats.Skills.REPAIR, Convert.ToDouble(Globals.randomGenerator.randomInteger(0, aCommanderLevel)));
            currentSkills.Add(Stats.Skills.PILOTING, Convert.ToDouble(Globals.randomGenerator.randomInteger(flightMod, flightMod + aCommanderLevel)) + 1);
            currentSkills.Add(Stats.Skills.SHIP_SERVICES, Convert.ToDouble(Globals.randomGenerator.randomInteger(0, aCommanderLevel + 2)));
            currentSkills.Add(Stats.Skills.TARGETING, Convert.ToDouble(Globals.randomGenerator.randomInteger(weaponsMod, weaponsMod + aCommanderLevel)) + 2);

            int x = 0;
            int intelLevel = 0;
            int leadLevel = 0;
            int physLevel = 0;
            int punLevel = 0;
            int teamLevel = 0;
            int workLevel = 0;

            // Same 85-point spread as for mechanics: a point lands only on an attribute under 20,
            // and the 120-point ceiling guarantees that the loop finishes.
            while (x < 85)
            {
                int random_stat = Globals.randomGenerator.randomInteger(0, 6);
                switch (random_stat)
                {
                    case 0:
                        if (intelLevel < 20)
                        {
                            intelLevel++;
                            x++;
                        }
                        break;
                    case 1:
                        if (leadLevel < 20)
                        {
                            leadLevel++;
                            x++;
                        }
                        break;
                    case 2:
                        if (physLevel < 20)
                        {
                            physLevel++;
                            x++;
                        }
                        break;
                    case 3:
                        if (punLevel < 20)
                        {
                            punLevel++;
                            x++;
                        }
                        break;
                    case 4:
                        if (teamLevel < 20)
                        {
                            teamLevel++;
                            x++;
                        }
                        break;
                    case 5:
                        if (workLevel < 20)
                        {
                            workLevel++;
                            x++;
                        }
                        break;
                    default:
                        break;
                }
            }

            currentAttributes.Add(Stats.Attributes.INTELLECT, Convert.ToDouble(intelLevel));
            currentAttributes.Add(Stats.Attributes.LEADERSHIP, Convert.ToDouble(leadLevel));
            currentAttributes.Add(Stats.Attributes.PHYSICALITY, Convert.ToDouble(physLevel));
            currentAttributes.Add(Stats.Attributes.PUNCTUALITY, Convert.ToDouble(punLevel));
            currentAttributes.Add(Stats.Attributes.TEAMWORK, Convert.ToDouble(teamLevel));
            currentAttributes.Add(Stats.Attributes.WORK_ETHIC, Convert.ToDouble(workLevel));

            // Schedule, walk speed, perks and issues are set up only after skills and attributes
            // are filled.
            mySchedule.initialize_schedule(this);
            initializeWalkSpeed();
            UpdatePerksAndIssues();
        }

        /// <summary>
        /// Determines if a pilot is free for a new mission.
        /// </summary>
        /// <returns></returns>
        public bool pilotIsFree()
        {
            // Every briefing, launch, flight and docking state counts as busy, including DOCKED;
            // any other activity returns true.
            switch (currentActivity)
            {
                case activityTypes.activityType.BEGIN_MISSION:
                case activityTypes.activityType.MOVING_TO_SHIP:
                case activityTypes.activityType.LAUNCHING_SHIP:
                case activityTypes.activityType.IN_FLIGHT:
                case activityTypes.activityType.SCRAMBLING_TO_FIGHTER:
                case activityTypes.activityType.ATTENDING_BRIEFING:
                case activityTypes.activityType.SITTING_BRIEFING_ROOM:
                case activityTypes.activityType.DOCKING:
                case activityTypes.activityType.DOCKED:
                    return false;
                default: // free - true
                    return true;
            }
        }

        /// <summary>
        /// Determines if a Pilot is in flight.
        /// </summary>
        /// <returns></returns>
        public bool pilotInFlight()
        {
            // Only launching, flying and docking count. DOCKED, briefings and moving to the ship
            // do not, so a pilot in those states is neither free nor in flight.
            switch (currentActivity)
            {
                case activityTypes.activityType.LAUNCHING_SHIP:
                case activityTypes.activityType.IN_FLIGHT:
                case activityTypes.activityType.DOCKING:
                    return true;
                default:
                    return false;
            }
        }
    }
}
