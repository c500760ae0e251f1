/*
 * Builds a mechanic crew member with randomized skills and attributes. The full constructor picks
 * a first name by sprite. It derives piloting, targeting and healing floors from two research
 * levels, rolls six skills from those floors plus the commander level, then spreads 85 points over
 * six attributes. It sets up the schedule, walk speed, perks and issues only after both
 * dictionaries are filled. The parameterless constructor sets up the schedule alone and adds no
 * skills or attributes.
 */
using System;

using Research;

namespace CrewMembers
{
    public class Mechanic : LifeForm
    {
        public Mechanic()
        {
            mySchedule.initialize_schedule(this);
        }

        public Mechanic(int aCommanderLevel, string aFirstName, string aFemaleFirstName, string aLastName, int spriteId)
        {
            // Sprite ids below 11 take the first name given and all others take the female first
            // name; both branches share the last name.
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
            // flightMod is the pilot training level divided by three and rounded up: level 4 gives
            // 2, level 6 gives 2, level 7 gives 3.
            int flightMod = pilotTraining % 3 == 1 || pilotTraining % 3 == 2 ? pilotTraining / 3 + 1 : pilotTraining / 3;

            // weaponsMod rounds up only when the remainder is 2, so it can lag flightMod: level 4
            // gives 1, level 5 gives 2.
            int weaponsMod = pilotTraining % 3 == 2 ? pilotTraining / 3 + 1 : pilotTraining / 3;
            
            // Integer division halves the medical bay level, so level 3 gives a healing floor of
            // 1.
            int healingMod = ResearchSystem.GetResearchShipControlLevel(ResearchShipControls.MedicalBay) / 2;

            currentSkills.Add(Stats.Skills.CONSOLES, Convert.ToDouble(Globals.randomGenerator.randomInteger(0, aCommanderLevel + 1)));
            currentSkills.Add(Stats.Skills.HEALING, Convert.ToDouble(Globals.randomGenerator.randomInteger(healingMod, healingMod + aCommanderLevel)));
            currentSkills.Add(Stats.Skills.PILOTING, Convert.ToDouble(Globals.randomGenerator.randomInteger(flightMod, flightMod + aCommanderLevel)));
            // Repair alone gets a flat +1 on top of its roll, so it never starts at 0.
            currentSkills.Add(Stats.Skills.REPAIR, Convert.ToDouble(Globals.randomGenerator.randomInteger(0, aCommanderLevel)) + 1);
            currentSkills.Add(Stats.Skills.SHIP_SERVICES, Convert.ToDouble(Globals.randomGenerator.randomInteger(0, aCommanderLevel)));
            currentSkills.Add(Stats.Skills.TARGETING, Convert.ToDouble(Globals.randomGenerator.randomInteger(weaponsMod, weaponsMod + aCommanderLevel)));

            int x = 0;
            int intelLevel = 0;
            int leadLevel = 0;
            int physLevel = 0;
            int punLevel = 0;
            int teamLevel = 0;
            int workLevel = 0;

            // Each pass rolls one attribute and adds a point only if that attribute is below 20. x
            // counts accepted points only, so a roll that hits a full attribute is simply retried.
            // Six attributes capped at 20 hold 120 points, so 85 always fits and the loop ends.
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

            // These calls come only after skills and attributes are in place.
            mySchedule.initialize_schedule(this);
            initializeWalkSpeed();
            UpdatePerksAndIssues();
        }
    }
}
