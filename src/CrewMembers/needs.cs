/*
 * Tracks six meters for one crew member on a 0 to 100 scale, where 100 means fully satisfied: fun,
 * bladder, cleanliness, hunger, energy and health. needs_update drains the meters each tick,
 * scaled by perks and issues. checkIfNeedRequired decides when a meter is low enough to start a
 * trip, setting fixingNeed plus one specific flag. The eat, shower, rest, sleep, heal and toilet
 * methods each refill one meter per call, and once it reaches 100 they clear those flags and
 * release the target object. AreNeedsNotMet and GetNeedActivity use fixed thresholds to name the
 * activity to pursue.
 */
using System;
using System.Linq;
using Globals;
using UnityEngine;
using shipObjects;

namespace CrewMembers
{
    public class needs
    {
        /// <summary>
        /// Each *_mod is the base loss per needs_update call for its meter. A roll of 10 makes the
        /// random factor exactly 1, so fun then loses 0.0448.
        /// </summary>
        public double fun = 100.0f;
        public double fun_mod = 0.0448;

        public double bladder = 100.0f;
        public double bladder_mod = 0.128;

        public double cleanliness = 100.0f;
        public double cleanliness_mod = 0.032;

        public double hunger = 100.0f;
        public double hunger_mod = 0.21312;

        public double energy = 100.0f;
        public double energy_mod = 0.053312;

        public double health = 100.0f;
        public double health_mod = 0.0032;

        /// <summary>
        /// fixingNeed marks that a need trip is underway. The five flags below name which meter
        /// started it and are cleared by the method that refills that meter. Fun has no flag of its
        /// own.
        /// </summary>
        public bool fixingNeed = false;
        public bool foodNeeded = false;
        public bool cleanlinessNeeded = false;
        public bool healthNeeded = false;
        public bool bathroomNeeded = false;
        public bool sleepNeeded = false;

        /// <summary>
        /// sleeping slows hunger loss in needs_update. sleepCount counts refill ticks in
        /// performRest and performSleep and ends a sleep after 480 of them. Both are reset only in
        /// removeSleep.
        /// </summary>
        private bool sleeping = false;
        private uint sleepCount = 0;

        public needs()
        {
            // Starting meters are rolled between 70 and 100, replacing the field defaults of 100.
            fun = Globals.randomGenerator.randomInteger(70, 100);
            bladder = Globals.randomGenerator.randomInteger(70, 100);
            cleanliness = Globals.randomGenerator.randomInteger(70, 100);
            hunger = Globals.randomGenerator.randomInteger(70, 100);
            energy = Globals.randomGenerator.randomInteger(70, 100);
            health = Globals.randomGenerator.randomInteger(70, 100);
        }

        public void needs_update(LifeForm aLifeForm)
        {
            // No meter drains during the combat shift or while the ship is at Earth.
            if (time.gameTime.getCurrentShift() == activities.workShifts.COMBAT || SectorSystem.SectorManager.IsAtEarth())
            {
                return;
            }
            if (aLifeForm.MyPerks.Contains(Perks.EagerToWork))
            {
                // EagerToWork slows fun loss to 0.75x and AvoidsWork speeds it to 1.25x. The perk
                // is tested first, so it wins if both are present.
                fun -= fun_mod * ((double)(Globals.randomGenerator.randomInteger(0, 20)) / 10.0) * 0.75f;
            }
            else if (aLifeForm.MyIssues.Contains(Issues.AvoidsWork))
            {
                fun -= fun_mod * ((double)(Globals.randomGenerator.randomInteger(0, 20)) / 10.0) * 1.25f;
            }
            else
            {
                fun -= fun_mod * ((double)(Globals.randomGenerator.randomInteger(0, 20)) / 10.0);
            }

            // WeakBladder drains the bladder 1.25x faster.
            if (aLifeForm.MyIssues.Contains(Issues.WeakBladder))
                bladder -= bladder_mod * ((double)(Globals.randomGenerator.randomInteger(0, 20)) / 10.0) * 1.25f;
            else
                bladder -= bladder_mod * ((double)(Globals.randomGenerator.randomInteger(0, 20)) / 10.0);

            // Cleanliness rolls only up to 15, so its factor tops out near 1.5 instead of 2. Slob
            // (1.25x) is checked before Hygienic (0.75x).
            if (aLifeForm.MyIssues.Contains(Issues.Slob))
            {
                cleanliness -= cleanliness_mod * ((double)(Globals.randomGenerator.randomInteger(0, 15)) / 10.0) * 1.25f;
            }
            else if (aLifeForm.MyPerks.Contains(Perks.Hygienic))
            {
                cleanliness -= cleanliness_mod * ((double)(Globals.randomGenerator.randomInteger(0, 15)) / 10.0) * 0.75f;
            }
            else
            {
                cleanliness -= cleanliness_mod * ((double)(Globals.randomGenerator.randomInteger(0, 15)) / 10.0);
            }

            // While sleeping, the hunger roll tops out at 5 instead of 20, cutting the loss to
            // about a quarter, and AlwaysHungry multiplies either case by 1.5. Example: an awake
            // roll of 10 costs 0.21312, or 0.31968 with AlwaysHungry.
            if (sleeping)
            {
                double aMod = hunger_mod * ((double)(Globals.randomGenerator.randomInteger(0, 5)) / 10.0);
                if (aLifeForm.MyIssues.Contains(Issues.AlwaysHungry))
                {
                    aMod *= 1.5f;
                }
                hunger -= aMod;
            }
            else
            {
                double aMod = hunger_mod * ((double)(Globals.randomGenerator.randomInteger(0, 20)) / 10.0);
                if (aLifeForm.MyIssues.Contains(Issues.AlwaysHungry))
                {
                    aMod *= 1.5f;
                }
                hunger -= aMod;
            }

            // Lazy drains energy 1.25x and HardWorker 0.75x; Lazy is checked first.
            if (aLifeForm.MyIssues.Contains(Issues.Lazy))
            {
                energy -= energy_mod * ((double)(Globals.randomGenerator.randomInteger(0, 20)) / 10.0) * 1.25f;
            }
            else if (aLifeForm.MyPerks.Contains(Perks.HardWorker))
            {
                energy -= energy_mod * ((double)(Globals.randomGenerator.randomInteger(0, 20)) / 10.0) * 0.75f;
            }
            else
            {
                energy -= energy_mod * ((double)(Globals.randomGenerator.randomInteger(0, 20)) / 10.0);
            }


            // Health drains slowest: at most about 1 times 0.0032 per tick, or 1.25x that for
            // DiseaseProne.
            if (aLifeForm.MyIssues.Contains(Issues.DiseaseProne))
                health -= health_mod * ((double)(Globals.randomGenerator.randomInteger(0, 10)) / 10.0) * 1.25f;
            else
                health -= health_mod * ((double)(Globals.randomGenerator.randomInteger(0, 10)) / 10.0);

            // Snapping runs before the check below, so any meter that fell under 1 reads as
            // exactly 0 there.
            checkForNegatives();

            // If hunger, energy, fun or cleanliness is under 1, health loses another 0.05 per tick
            // on top of its normal decay. This loss is clamped only by the next update's
            // checkForNegatives.
            if (hunger < 1f || energy < 1.0f || fun < 1.0f || cleanliness < 1.0f || energy < 1.0f)
            {
                health -= 0.05;
            }
        }

        /// <summary>
        /// Reduces fun.
        /// </summary>
        /// <param name="funMod"></param>
        public void ReduceFun(double funMod)
        {
            // Clamps fun at 0 rather than letting it go negative.
            if (fun - funMod < 0.0f)
                fun = 0.0f;
            else
                fun -= funMod;
        }

        /// <summary>
        /// Increase Fun Meter when player does something fun with object
        /// </summary>
        /// <param name="funMod"></param>
        public void increaseFun(double funMod, LifeForm aLifeForm)
        {
            // Fun rises only while the animation has a game object; otherwise the call does
            // nothing.
            if (aLifeForm.currentAnimation.getMyGameObject() == null)
            {
                return;
            }

            // Going past 100 caps fun and ends the trip on both this object and the life form.
            // Below the cap, fun just rises by funMod and the trip continues.
            if (fun + funMod > 100.0)
            {
                fun = 100;
                aLifeForm.clearFixingNeed();
                fixingNeed = false;
            }
            else
            {
                int aStart = Convert.ToInt32(fun);
                int aEnd = Convert.ToInt32(fun + funMod);
                fun += funMod;
            }
        }

        public void checkIfClearNeed(activityTypes.activityType currentActivityType, bool isAiOrdered)
        {
            // AI-ordered activities never cancel a pending need.
            if (isAiOrdered)
            {
                return;
            }

            // A duty station, repair job, briefing or flight drops fixingNeed. The specific flag,
            // such as foodNeeded, stays set.
            switch (currentActivityType)
            {
                case activityTypes.activityType.USING_COMMAND_CHAIR:
                case activityTypes.activityType.USING_SHIELD_STORAGE:
                case activityTypes.activityType.USING_WEAPON_STORAGE:
                case activityTypes.activityType.USING_WEAPON_CONSOLE:
                case activityTypes.activityType.USING_FLIGHT_CONSOLE:
                case activityTypes.activityType.MOVING_TO_REPAIR_OBJECT:
                case activityTypes.activityType.FIXING_SHIP:
                case activityTypes.activityType.USING_SHIELD_CONSOLE:
                case activityTypes.activityType.FIXING_ENGINES:
                case activityTypes.activityType.SITTING_BRIEFING_ROOM:
                case activityTypes.activityType.IN_FLIGHT:
                    fixingNeed = false;
                    break;
            }
        }

        public bool AreNeedsNotMet()
        {
            // Health counts as unmet below 25 and every other meter below 20.
            return hunger < 20 || cleanliness < 20 ||
                bladder < 20 || energy < 20 || health < 25 || fun < 20;
        }

        public activityTypes.activityType GetNeedActivity()
        {
            // Meters are checked in a fixed priority, so hunger 30, cleanliness 10 and energy 5
            // yields NEED_CLEAN. NEED_FUN is also what comes back when nothing is below its
            // threshold, so the result names a real need only when AreNeedsNotMet is true.
            if (hunger < 20)
            {
                return activityTypes.activityType.NEED_EAT;
            }
            else if (cleanliness < 20)
            {
                return activityTypes.activityType.NEED_CLEAN;
            }
            else if (bladder < 20)
            {
                return activityTypes.activityType.NEED_EMPTY_BLADDER;
            }
            else if (energy < 20)
            {
                return activityTypes.activityType.NEED_SLEEP;
            }
            else if (health < 25)
            {
                return activityTypes.activityType.NEED_HEALTH;
            }
            else if (fun < 20)
            {
                return activityTypes.activityType.NEED_FUN;
            }

            return activityTypes.activityType.NEED_FUN;
        }

        public bool isOnWorkLeave()
        {
            // Leave is reported only if a trip is underway, crew may leave their posts, and the
            // flagged meter is still below LeavePositionPercentage. Once that meter climbs past
            // the threshold, this returns false even though the meter is not yet full.
            if (fixingNeed && GlobalVariables.CanLeaveScheduledPosition)
            {
                if (foodNeeded && hunger < GlobalVariables.LeavePositionPercentage)
                {
                    return true;
                }
                if (cleanlinessNeeded && cleanliness < GlobalVariables.LeavePositionPercentage)
                {
                    return true;
                }
                if (bathroomNeeded && bladder < GlobalVariables.LeavePositionPercentage)
                {
                    return true;
                }
                if (sleepNeeded && energy < GlobalVariables.LeavePositionPercentage)
                {
                    return true;
                }
                if (healthNeeded && health < GlobalVariables.LeavePositionPercentage)
                {
                    return true;
                }
            }
            return false;
        }

        public bool checkIfNeedRequired(activity currentActivity, LifeForm aLifeform)
        {
            // A pilot in any mission phase is never pulled off for a need, and a trip already
            // underway blocks starting another.
            if (aLifeform is Pilot && !((Pilot)aLifeform).pilotIsFree())
            {
                return false;
            }
            else if (fixingNeed)
            {
                return false;
            }
            else
            {
                // Outside free time, a need can start only when crew may leave their scheduled
                // position.
                bool isFree = currentActivity is freeTime;
                if (!isFree && !GlobalVariables.CanLeaveScheduledPosition)
                {
                    return false;
                }
                // Both thresholds are rolled once per call and shared by all five meters. On duty,
                // a meter triggers below LeavePositionPercentage. In free time it triggers below
                // the 20 to 60 roll, or, when fun is above 98, below the 75 to 90 roll. Example:
                // in free time, hunger 45 and a roll of 50 start a meal.
                int aLoyaltyValue = Globals.randomGenerator.randomInteger(20, 60);
                int aHighValue = Globals.randomGenerator.randomInteger(75, 90);
                // Meters are tried in the order hunger, cleanliness, bladder, energy, health, and
                // only the first match sets its flag. Fun never starts a trip here.
                if ((!isFree && hunger < GlobalVariables.LeavePositionPercentage) || (isFree && aLoyaltyValue > hunger) || ((isFree && fun > 98) && aHighValue > hunger))
                {
                    fixingNeed = true;
                    foodNeeded = true;
                    return true;
                }
                else if ((!isFree && cleanliness < GlobalVariables.LeavePositionPercentage) || (isFree && aLoyaltyValue > cleanliness) || ((isFree && fun > 98) && aHighValue > cleanliness))
                {
                    fixingNeed = true;
                    cleanlinessNeeded = true;
                    return true;
                }
                else if ((!isFree && bladder < GlobalVariables.LeavePositionPercentage) || (isFree && aLoyaltyValue > bladder) || ((isFree && fun > 98) && aHighValue > bladder))
                {
                    fixingNeed = true;
                    bathroomNeeded = true;
                    return true;
                }
                else if ((!isFree && energy < GlobalVariables.LeavePositionPercentage) || (isFree && aLoyaltyValue > energy) || ((isFree && fun > 98) && aHighValue > energy))
                {
                    fixingNeed = true;
                    sleepNeeded = true;
                    return true;
                }
                else if ((!isFree && health < GlobalVariables.LeavePositionPercentage) || (isFree && aLoyaltyValue > health) || ((isFree && fun > 98) && aHighValue > health))
                {
                    fixingNeed = true;
                    healthNeeded = true;
                    return true;
                }
            }
            return false;
        }

        private void checkForNegatives()
        {
            // Any meter under 1 is snapped to 0, not only negative ones.
            if (bladder < 1.0f)
                bladder = 0;

            if (cleanliness < 1.0f)
                cleanliness = 0;

            if (energy < 1.0f)
                energy = 0;

            if (fun < 1.0f)
                fun = 0;

            if (hunger < 1.0f)
                hunger = 0;

            if (health < 1.0f)
                health = 0;
        }

        #region getters/setters

        public double getBladder() { return bladder; }

        public double getCleanliness() { return cleanliness; }

        public double getEnergy() { return energy; }

        public double getHunger() { return hunger; }

        public double getFun() { return fun; }

        public double getHealth() { return health; }

        #endregion getters/setters

        public void eatFood(LifeForm aLifeForm)
        {
            // A meal restores 2.75 hunger per call. In a cafeteria, each vending machine adds its
            // bonus to that amount. Each trash can adds a cleanliness bonus, paid once when the
            // meal ends. Outside a cafeteria no bonuses apply.
            double foodMod = 2.75f;
            double cleanlinessMod = 0.0f;

            RoomsControls.cafeteria aCafeteria = RoomsControls.rooms.getRoom(aLifeForm.xLoc, aLifeForm.floor) as RoomsControls.cafeteria;
            if (aCafeteria != null)
            {
                foreach (ship_object aObject in aCafeteria.currentRoomObjects)
                {
                    if (aObject is vending_machine)
                    {
                        foodMod += aObject.GetBonus();
                    }
                    else if (aObject is cafe_trash_can)
                    {
                        cleanlinessMod += aObject.GetBonus();
                    }
                }
            }

            // FastEater (1.25x) and SlowEater (0.75x) are applied after the room bonuses, so they
            // scale those bonuses too.
            if (aLifeForm.MyPerks.Contains(Perks.FastEater))
            {
                foodMod *= 1.25;
            }
            else if (aLifeForm.MyIssues.Contains(Issues.SlowEater))
            {
                foodMod *= 0.75;
            }



            // Example: hunger 98 plus 2.75 passes 100, so hunger caps, the trip flags clear, the
            // seat is fixed and the user leaves targetObject. Every call, finished or not, costs
            // 0.15 bladder.
            if (hunger + foodMod >= 100.0f)
            {
                hunger = 100.0f;
                decreaseBladder(0.15);
                fixingNeed = false;
                foodNeeded = false;
                aLifeForm.clearFixingNeed();
                (aLifeForm.currentAnimation).fixSitChair(aLifeForm.currentSeat);
                aLifeForm.targetObject.removeUser(aLifeForm);
                cleanliness += cleanlinessMod;
                if (cleanliness > 100.0)
                {
                    cleanliness = 100.0;
                }
            }
            else
            {
                int aStart = Convert.ToInt32(hunger);
                int aEnd = Convert.ToInt32(hunger + 2.5);
                hunger += foodMod;
                decreaseBladder(0.15);
            }
        }

        public bool performShower(LifeForm aLifeForm)
        {
            if (aLifeForm.currentAnimation.getMyGameObject() == null)
            {
                return false;
            }

            // Each call restores 3 cleanliness and returns true only on the call that reaches 100.
            // While the bladder is below 70, each call also runs one toilet tick.
            int showerMod = 3;
            if (cleanliness + showerMod >= 100.0f)
            {
                cleanliness = 100.0f;
                if (bladder < 70)
                {
                    useToilet(aLifeForm);
                }
                fixingNeed = false;
                cleanlinessNeeded = false;
                aLifeForm.clearFixingNeed();
                return true;
            }
            else
            {
                int aStart = Convert.ToInt32(cleanliness);
                int aEnd = Convert.ToInt32(cleanliness + showerMod);
                cleanliness += showerMod;
                if (bladder < 70)
                {
                    useToilet(aLifeForm);
                }
            }
            return false;
        }

        private void decreaseBladder(double aBladderDecrease)
        {
            // Clamps the bladder at 0.
            if (bladder - aBladderDecrease < 0.0f)
            {
                bladder = 0;
            }
            else
            {
                bladder -= aBladderDecrease;
            }
        }

        public void performRest(LifeForm aLifeForm)
        {
            if (aLifeForm.currentAnimation.getMyGameObject() == null)
            {
                return;
            }

            // Rest restores energy_mod * 3.05, about 0.163 per call. Lethargic scales this by 0.75
            // and Energetic by 1.25.
            double sleepMod = 3.05;

            if (aLifeForm.MyIssues.Contains(Issues.Lethargic))
            {
                sleepMod *= 0.75;
            }
            else if (aLifeForm.MyPerks.Contains(Perks.Energetic))
            {
                sleepMod *= 1.25;
            }

            // Rest ends when energy would reach 100 or after 480 ticks. 480 ticks at 0.163 add
            // about 78, so rest from energy 10 stops on the count at about 88.
            if (energy + energy_mod * sleepMod >= 100.0f)
            {
                energy = 100.0f;
                removeSleep(aLifeForm);
            }
            else if (sleepCount >= 480u)
            {
                removeSleep(aLifeForm);
            }
            else
            {
                int aStart = Convert.ToInt32(energy);
                int aEnd = Convert.ToInt32(energy + energy_mod * sleepMod);
                energy += energy_mod * sleepMod;
                // Setting sleeping here slows hunger loss until removeSleep clears it.
                sleeping = true;
                sleepCount++;
            }
        }

        public void performSleep(LifeForm aLifeForm, RoomsControls.crew_quarters crewQuarters)
        {
            if (aLifeForm.currentAnimation.getMyGameObject() == null)
            {
                return;
            }

            double sleepMod = 0.0f;
            double healthMod = 0.0f;
            // Recruitment posters and lockers in the quarters add their bonus to the sleep factor.
            // Workout posters add health on each sleeping tick.
            foreach (ship_object aObject in crewQuarters.currentRoomObjects)
            {
                if (aObject is poster_recruitment || aObject is lockers)
                {
                    sleepMod += aObject.GetBonus();
                }
                else if (aObject is poster_workout)
                {
                    healthMod += aObject.GetBonus();
                }
            }

            // The base factor 6.62 gives about 0.353 energy per call, so filling from 0 takes
            // about 284 calls, under the 480 cap.
            double sleepFactor = 6.62;

            if (aLifeForm.MyIssues.Contains(Issues.Lethargic))
            {
                sleepFactor *= 0.75;
            }
            else if (aLifeForm.MyPerks.Contains(Perks.Energetic))
            {
                sleepFactor *= 1.25;
            }

            // Room bonuses are added after the perk scaling, so Lethargic and Energetic do not
            // affect them.
            sleepFactor += sleepMod;

            if (energy + energy_mod * sleepFactor >= 100.0f)
            {
                energy = 100.0f;
                removeSleep(aLifeForm);
            }
            else if (sleepCount >= 480u)
            {
                removeSleep(aLifeForm);
            }
            else
            {
                int aStart = Convert.ToInt32(energy);
                int aEnd = Convert.ToInt32(energy + energy_mod * sleepFactor);
                energy += energy_mod * sleepFactor;
                health += healthMod;
                sleeping = true;
                sleepCount++;
            }
        }

        /// <summary>
        /// Ends any sleep or rest: clears the trip flags and sleeping, releases the target object
        /// and resets sleepCount for the next sleep.
        /// </summary>
        private void removeSleep(LifeForm aLifeForm)
        {
            fixingNeed = false;
            sleepNeeded = false;
            sleeping = false;
            aLifeForm.clearFixingNeed();
            aLifeForm.targetObject.removeUser(aLifeForm);
            sleepCount = 0u;
        }

        public void receiveHeal(double healingSkill, LifeForm aLifeForm)
        {
            if (aLifeForm.currentAnimation.getMyGameObject() == null)
            {
                return;
            }
            // The medical bay adds half its level, rounded up: level 3 adds 1 plus 1, level 4 adds
            // 2.
            int healLevel = Research.ResearchSystem.GetResearchShipControlLevel(Research.ResearchShipControls.MedicalBay);
            healingSkill += healLevel / 2;
            healingSkill += healLevel % 2 == 1 ? 1 : 0;

            // Reaching 100 ends the heal trip and releases the target object.
            if (health + healingSkill >= 100.0f)
            {
                health = 100.0;
                fixingNeed = false;
                healthNeeded = false;
                aLifeForm.clearFixingNeed();
                aLifeForm.targetObject.removeUser(aLifeForm);

            }
            else
            {
                // healthNeeded is set on every partial heal, even when checkIfNeedRequired did not
                // start the trip.
                healthNeeded = true;
                int aStart = Convert.ToInt32(health);
                int aEnd = 0;
                // With QuickHealer the whole sum health plus healingSkill is multiplied by 1.25:
                // health 60 with skill 4 gives 80 instead of 64. Convert.ToInt32 rounds to the
                // nearest integer, with halves going to the even one, so health becomes a whole
                // number.
                if (aLifeForm.MyPerks.Contains(Perks.QuickHealer))
                {
                    aEnd = Convert.ToInt32((health + healingSkill) * 1.25);
                }
                else
                {
                    aEnd = Convert.ToInt32(health + healingSkill);
                }
                // Rounding or the QuickHealer boost can reach 100 even when the check above did
                // not; that case is treated as a finished heal.
                if (aEnd >= 100)
                {
                    health = 100.0;
                    fixingNeed = false;
                    healthNeeded = false;
                    aLifeForm.clearFixingNeed();
                    aLifeForm.targetObject.removeUser(aLifeForm);
                    return;
                }
                health = aEnd;
            }
        }

        public void useToilet(LifeForm aLifeForm)
        {
            if (aLifeForm.currentAnimation.getMyGameObject() == null)
            {
                return;
            }

            // Each call restores 7.15 bladder, so from 0 the 14th call reaches 100.
            double aBladderMod = 7.15;

            if (bladder + aBladderMod >= 100.0f)
            {
                bladder = 100.0f;
                fixingNeed = false;
                bathroomNeeded = false;
                aLifeForm.clearFixingNeed();
                aLifeForm.targetObject.removeUser(aLifeForm);
                // Finishing stops the sound. Until then the urinating clip is started once and is
                // not restarted while it is still playing.
                aLifeForm.currentAnimation.getMyGameObject().GetComponent<AudioSource>().Stop();
            }
            else
            {
                if (!aLifeForm.currentAnimation.getMyGameObject().GetComponent<AudioSource>().isPlaying)
                {
                    aLifeForm.currentAnimation.getMyGameObject().GetComponent<AudioSource>().clip = GlobalVariables.urinatingSfx;
                    aLifeForm.currentAnimation.getMyGameObject().GetComponent<AudioSource>().Play();
                }
                int aStart = Convert.ToInt32(bladder);
                int aEnd = Convert.ToInt32(bladder + aBladderMod);
                bladder += aBladderMod;
            }
        }
    }
}
