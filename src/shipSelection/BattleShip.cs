/*
 * Models the player's battleship. It holds base stats for shields, armor, weapon power, supply
 * capacity and speed, and most of their maximums are scaled up at read time by levels fetched from
 * Research.ResearchSystem. It also owns a fixed set of weapon slots, an evasive maneuver run by
 * two countdown timers, and the tile grid of four floors built through tileManager. Damage enters
 * through TakeDamage, which drains shields first, cuts hull damage by the share the shields
 * absorbed, and calls DestroyShip once armor reaches zero. The evasive timers only move when
 * GetEvasiveRechargeTime is polled with elapsed time, and initializeMap must run before any floor
 * query because it clears and rebuilds the shared tile grid.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PathFinding;
using RoomsControls;
using Globals;
using shipObjects;

namespace shipSelection 
{
    public class battleship
    {
        /// <summary>
        /// Ship objects waiting for repair; addRepairObject inserts each key with the value false
        /// and ignores duplicates.
        /// </summary>
        public Dictionary<ship_object, bool> repairRequests = new Dictionary<ship_object, bool>();
        /// <summary>
        /// The constructor always overwrites this default of 3.
        /// </summary>
        public int maxFighters = 3;

        private string ShipName = string.Empty;
        private uint shields;
        private uint shieldsMax;
        private uint armor;
        private uint armorMax;
        private uint shipCapacity;        
        private uint weaponPower;
        private uint weaponPowerMax;
        public uint totalWeapons;
        private double m_speed;
        public int floors;
        public int maxSize;
        public int currentFighters;
        public hangar shipHangar;
        public bool HasHangar;
        public bool ShipDestroyed;
        /// <summary>
        /// Length of a full evasive recharge, in the same time units the caller passes to
        /// GetEvasiveRechargeTime.
        /// </summary>
        private const float EvasiveDefaultRechageTimer = 90f;
        private bool EvasiveManeuverActive;
        private Research.ResearchShipControls researchShipType;
        private float EvasiveDurationRemaining;
        /// <summary>
        /// Starts full, so the first evasive maneuver is available at once.
        /// </summary>
        private float EvasiveRechargeRemaining = EvasiveDefaultRechageTimer;

        public List<Weapons.BattleshipWeapon> battleshipWeapons = new List<Weapons.BattleshipWeapon>();

        public battleship(uint aShields,
                          uint aArmor,
                          uint aShipCapacity,
                          int aMaxSize,
                          int aNumFloors,
                          double aSpeed,
                          uint weaponSlots,
                          int aMaxFighters,
                          bool hasHangar,
                          Research.ResearchShipControls researchShipControlType,
                          string shipName)
        {
            // Shields are not set here, so a new ship starts with zero current shields and zero
            // weapon power.
            shieldsMax = aShields;
            armorMax = aArmor;
            researchShipType = researchShipControlType;
            // researchShipType must already be assigned, because fullArmor reads the research
            // level for that type; the ship starts with the research-boosted armor, not armorMax.
            armor = fullArmor;
            shipCapacity = aShipCapacity;
            ShipName = shipName;
            // Weapon power capacity comes from shields, not from a parameter: 1000 shields give
            // 750, and 1001 gives 750.75, which Convert rounds to 751.
            weaponPowerMax = Convert.ToUInt32(shieldsMax * 0.75);
            floors = aNumFloors;
            maxSize = aMaxSize;
            // The setter stores the raw value, and the getter adds the research bonus on every
            // read.
            speed = aSpeed;
            totalWeapons = weaponSlots;
            maxFighters = aMaxFighters;
            HasHangar = hasHangar;

            // Fills every slot with its own new copy of the weapon returned for id 4, so no two
            // slots share an instance.
            for (int i = 0; i < weaponSlots; i++)
            {
                Weapons.BattleshipWeapon emptyWeapon = Weapons.WeaponSystem.GetBattleshipWeapon(4);

                battleshipWeapons.Add(new Weapons.BattleshipWeapon(emptyWeapon.Id,
                                                                   emptyWeapon.PowerCost,
                                                                   emptyWeapon.RechargeRate,
                                                                   emptyWeapon.ShieldsMinDmg,
                                                                   emptyWeapon.ShieldsMaxDmg,
                                                                   emptyWeapon.HullMinDmg,
                                                                   emptyWeapon.HullMaxDmg,
                                                                   emptyWeapon.Icon,
                                                                   emptyWeapon.SpriteSheet,
                                                                   emptyWeapon.WeaponType,                                                                   
                                                                   emptyWeapon.ShieldsMinDmgMod,
                                                                   emptyWeapon.ShieldsMaxDmgMod,
                                                                   emptyWeapon.HullMinDmgMod,
                                                                   emptyWeapon.HullMaxDmgMod));
            }
        }

        /// <summary>
        /// speed is the rate that a particular ship can move through space
        /// the higher the speed, the faster a ship can reach a chosen destination
        /// </summary>
        public double speed
        {
            // Compounds 5 percent per ShipSpeed research level, whatever the hull type, then
            // rounds to two decimals; base 10 at level 2 gives 10.5, then 11.025, returned as
            // 11.03.
            get
            {
                double dValue = m_speed;

                //Add Speed Bonus'
                for (int i = 0; i < (Research.ResearchSystem.GetResearchShipControlLevel(Research.ResearchShipControls.ShipSpeed)); i++)
                {
                    dValue +=  dValue * 0.05;
                }

                return Math.Round(dValue,2);

                
            }
            set
            {
                m_speed = value;
            }
        }

        /// <summary>
        /// ScoutShip, MediumTransportShip and HeavyBattleCruiser map to 0, 1 and 2; any other
        /// type falls back to 0.
        /// </summary>
        public int GetShipId()
        {
            // The same mapping indexes battleships.gameShips in GetNextLevelStats.
            if (researchShipType == Research.ResearchShipControls.ScoutShip)
                return 0;
            if (researchShipType == Research.ResearchShipControls.MediumTransportShip)
                return 1;
            if (researchShipType == Research.ResearchShipControls.HeavyBattleCruiser)
                return 2;

            return 0;
        }

        public Research.ResearchShipControls GetResearchShipType()
        {
            return researchShipType;
        }

        public string GetName()
        {
            return ShipName;
        }

        public void initializeHangar ()
        {
            // The room is registered in the global rooms manager. The hangar is assigned to the
            // commander's ship, which is this object only when this ship is the commander's. The
            // "as" cast leaves it null if room 4 is not a hangar.
            RoomsControls.rooms.addRoom(0, 52, 20, 4, false, 0);
            Player.Commander.commanderShip.shipHangar = RoomsControls.rooms.getRoom(0, 4) as RoomsControls.hangar;
            // Looks up a tile, so initializeMap must have built the grid first; it calls this
            // method only after filling the tiles.
            RoomsControls.rooms.addRoomEntrance(tileManager.findTile(1, 1, 4), 4);

        }
        /// <summary>
        /// Returns the live list, so changes made by a caller alter the ship's loadout.
        /// </summary>
        public List<Weapons.BattleshipWeapon> GetWeapons()
        {
            return battleshipWeapons;
        }

        public Weapons.BattleshipWeapon GetWeapon(int weaponSlot)
        {
            // Returns null for a slot past the end; with three slots, slot 3 gives null.
            if(battleshipWeapons.Count -1 >= weaponSlot)
            {
                return battleshipWeapons[weaponSlot];
            }
            return null;
        }


        public uint fullShields
        {
            /// <summary>
            /// fullShields "get" returns the "full" or original value of the shields.  Because of the way I am doing damage to the shields, I need a way to find out what the original charged value was.
            /// </summary>
            get
            {
                // Unlike armor, weapon power and capacity, the shield maximum gets no research
                // bonus.
                return shieldsMax;
            }
            set
            {
                shieldsMax = value;
            }

        }

        public uint fullWeaponPower
        {
            get
            {
                //Add Weapon Power Bonus'
                double dValue = weaponPowerMax;
                // Adds a compounding 10 percent for every three levels of this hull's research,
                // counted as (level + 1) / 3 with integer division; levels 0 and 1 add nothing,
                // levels 2 to 4 add one step (750 becomes 825), and level 5 adds two.
                for (int i = 0; i < (Research.ResearchSystem.GetResearchShipControlLevel(researchShipType) + 1) / 3; i++)
                {
                    dValue += dValue * 0.10;
                }

                return Convert.ToUInt32(dValue);
            }
            set
            {
                weaponPowerMax = value;
            }
        }

        public uint currentShield
        {
            get
            {
                return shields;
            }
            set
            {
                // Clamps to the unboosted shieldsMax. Every set at or above 500 reports the
                // RaiseShields tutorial objective, so the objective can be reported many times.
                if (value > shieldsMax)
                {
                    shields = shieldsMax;
                }
                else if (value < 0)
                {
                    shields = 0;
                }
                else
                {
                    shields = value;
                }

                if (shields >= 500)
                {
                    Tutorials.TutorialManager.CompleteTutorialObjective(Tutorials.TutorialObjectives.RaiseShields);
                }
            }
        }

        public uint GetDefaultMaxArmor()
        {
            return armorMax;
        }

        public uint currentWeaponPower
        {
            get
            {    
                return weaponPower;
            }
            set
            {
                // Clamps to fullWeaponPower, which recomputes the research bonus each time it is
                // read.
                if (value > fullWeaponPower)
                {
                    weaponPower = fullWeaponPower;
                }
                else if ((weaponPower + value) < 0)
                {
                    weaponPower = 0;
                }
                else
                {
                    weaponPower = value;
                }

                // As with shields, every set at or above 500 reports the RaiseWeapons objective.
                if (weaponPower >= 500)
                {
                    Tutorials.TutorialManager.CompleteTutorialObjective(Tutorials.TutorialObjectives.RaiseWeapons);
                }
            }
        }

        public bool IsEvasiveManeuverActivated()
        {
            return EvasiveManeuverActive;
        }

        /// <summary>
        /// Advances the recharge timer, then the duration timer, by timeChange and returns the
        /// recharge as a fraction from 0 to 1; 45 units after a maneuver starts it returns 0.5. The
        /// maneuver only ends through this call.
        /// </summary>
        public float GetEvasiveRechargeTime(float timeChange)
        {
            UpdateEvasiveRechargeTime(timeChange);
            UpdateRemainingDuration(timeChange);
            return EvasiveRechargeRemaining / EvasiveDefaultRechageTimer;
        }

        public bool StartEvasiveManeuver()
        {
            // Needs the maneuver to be inactive and the recharge to be full; otherwise nothing
            // changes and it returns false.
            if (!EvasiveManeuverActive && EvasiveRechargeRemaining >= EvasiveDefaultRechageTimer)
            {
                int level = Research.ResearchSystem.GetResearchShipControlLevel(Research.ResearchShipControls.EvasiveManeuvers);
                // (level + 1) / 3 is integer division done before the float multiply, so levels 0
                // and 1 give 5, levels 2 to 4 give 5.2, and level 5 gives 5.4.
                EvasiveDurationRemaining = 5 + (level + 1) / 3 * (0.2f);
                // The recharge restarts from zero at once, so it builds up while the maneuver is
                // still running.
                EvasiveRechargeRemaining = 0;
                EvasiveManeuverActive = true;
                return true;
            }
            
            return false;
        }

        private void UpdateRemainingDuration(float timeChange)
        {
            // Once the remaining time would reach zero or below, it is pinned at zero and the
            // maneuver ends; later calls keep it at zero.
            if (EvasiveDurationRemaining - timeChange <= 0)
            {
                EvasiveDurationRemaining = 0;
                EvasiveManeuverActive = false;
            }
            else
            {
                EvasiveDurationRemaining -= timeChange;
            }
        }

        private void UpdateEvasiveRechargeTime(float timeChange)
        {
            // Caps the recharge at 90 so the returned fraction never goes above 1.
            if (EvasiveRechargeRemaining + timeChange >= EvasiveDefaultRechageTimer)
            {
                EvasiveRechargeRemaining = EvasiveDefaultRechageTimer;
            }
            else
            {
                EvasiveRechargeRemaining += timeChange;
            }
        }

        public uint fullArmor
        {
            /// <summary>
            /// fullArmor "get" returns the "full" or original value of the armor.  Because of the way I am doing damage to the armor, I need a way to find out what the original charged value was.
            /// </summary>
            get
            {
                // Armor gets a flat 10 percent, then a compounding 10 percent for every three
                // levels counted as (level - 1) / 3. C# truncates toward zero, so level 0 gives 0
                // steps. With base 1000 at level 4, the flat step gives 1100 and one more step
                // gives 1210.
                int level = Research.ResearchSystem.GetResearchShipControlLevel(researchShipType);
                double dValue = armorMax;

                //Add armor Bonus'
                dValue += dValue * 0.1;
                for (int i = 0; i < (Research.ResearchSystem.GetResearchShipControlLevel(researchShipType) - 1) / 3; i++)
                {
                    dValue += dValue * 0.10;
                }

                return Convert.ToUInt32(dValue);
            }
            set
            {
                armorMax = value;
            }

        }

        public uint currentArmor
        {
            get
            {
                return armor;
            }
            set
            {
                // Unlike currentShield, this setter does not clamp, so callers must keep armor
                // within fullArmor themselves.
                armor = value;
            }
        }

        public uint shipCapacityValue
        {
            get
            {
                double dValue = shipCapacity;

                //Add Ship Capacity Bonus'
                for (int i = 0; i < Research.ResearchSystem.GetResearchShipControlLevel(researchShipType) / 3; i++)
                {
                    dValue += dValue * 0.05;
                }

                return Convert.ToUInt32(dValue);
            }
            set
            {
                shipCapacity = value;
            }
        }

        public void RepairShip()
        {
            // Restores armor to the research-boosted maximum, not the base armorMax.
            armor = fullArmor;
        }

        public void ResupplyShip()
        {
            // Passes the research-boosted capacity to the commander's supply restore.
            Player.Commander.RestoreShipSupplies(shipCapacityValue);
        }

        public void FixShipObjects()
        {
            // Walks every room in the global rooms manager, not rooms tied to this instance.
            foreach (room aShipZone in RoomsControls.rooms.currentRooms)
            {
                foreach (ship_object aShipObject in aShipZone.currentRoomObjects)
                {
                    aShipObject.RestoreObject();
                }
            }
        }

        public string GetNextLevelStats(Research.ResearchShipControls shipControl)
        {
            // Any type other than the three ship types falls back to template 0.
            int shipId = 0;
            if (shipControl == Research.ResearchShipControls.ScoutShip)
            {
                shipId = 0;
            }

            if (shipControl == Research.ResearchShipControls.MediumTransportShip)
            {
                shipId = 1;
            }

            if (shipControl == Research.ResearchShipControls.HeavyBattleCruiser)
            {
                shipId = 2;
            }

            // Reads the template ship, whose bonuses use that template's own research type, while
            // the format chosen below uses the level of shipControl.
            battleship battleShipType = battleships.gameShips[shipId];
            // Each preview is the stat times the next step's factor (10, 10 and 5 percent) minus
            // the current stat; armor 1210 gives 1331 and a difference of 121.
            uint current = Convert.ToUInt32(battleShipType.fullArmor * 1.1);
            uint currentDiff = current - battleShipType.fullArmor;

            uint currentWeaponPower = Convert.ToUInt32(battleShipType.fullWeaponPower * 1.1);
            uint currentWeaponDiff = currentWeaponPower - battleShipType.fullWeaponPower;

            uint currentSupplies = Convert.ToUInt32((battleShipType.shipCapacityValue * 1.05));
            uint currentSupplyDiff = currentSupplies - battleShipType.shipCapacityValue;


            // At level 0 nothing is highlighted, since moving from level 0 to 1 changes no stat;
            // this format string does not use argument {1}.
            if (Research.ResearchSystem.GetResearchShipControlLevel(shipControl) == 0)
                return string.Format("{0} = Hull Max \n{2} = Weapon Power Max\n{3} = Ship Supplies Max", battleShipType.fullArmor, currentDiff, battleShipType.fullWeaponPower, battleShipType.shipCapacityValue);
            // Levels 3, 6 and so on highlight hull, which matches the (level - 1) / 3 step in
            // fullArmor rising at the next level.
            if ((Research.ResearchSystem.GetResearchShipControlLevel(shipControl) + 1) % 3 == 1)
                return string.Format("{0}(<color=green>+{1}</color>) = Hull Max \n{2} = Weapon Power Max\n{3} = Ship Supplies Max", battleShipType.fullArmor, currentDiff, battleShipType.fullWeaponPower, battleShipType.shipCapacityValue);
            // Levels 1, 4 and so on highlight weapon power, which matches the (level + 1) / 3 step
            // in fullWeaponPower.
            if ((Research.ResearchSystem.GetResearchShipControlLevel(shipControl) + 1) % 3 == 2)
                return string.Format("{0} = Hull Max \n{1}(<color=green>+{2}</color>) = Weapon Power Max\n{3} = Ship Supplies Max", battleShipType.fullArmor, battleShipType.fullWeaponPower, currentWeaponDiff, battleShipType.shipCapacityValue);
            // Levels 2, 5 and so on highlight supplies, which matches the level / 3 step in
            // shipCapacityValue; the three remainder checks cover every non-negative level.
            if ((Research.ResearchSystem.GetResearchShipControlLevel(shipControl) + 1) % 3 == 0)
                return string.Format("{0} = Hull Max \n{1} = Weapon Power Max\n{2}(<color=green>+{3}</color>) = Ship Supplies Max", battleShipType.fullArmor, battleShipType.fullWeaponPower, battleShipType.shipCapacityValue, currentSupplyDiff);

            return string.Empty;
        }

        public int GetEvasiveDodge()
        {
            int level = Research.ResearchSystem.GetResearchShipControlLevel(Research.ResearchShipControls.EvasiveManeuvers);
            // Integer division gives one extra point per three EvasiveManeuvers levels; level 7
            // gives 22.
            return 20 + System.Convert.ToInt32(level / 3);
        }

        public void updateFloorMap(int aXValue, int aYValue, int aFloor, int aFloorValue, int aFloorType)
        {
            // Changes an existing tile, so the grid must already be built by initializeMap.
            tile tempTile = tileManager.findTile(aXValue, aYValue, aFloor);
            tempTile.floorValue = aFloorValue;
            tempTile.roomType = aFloorType;
        }

        public void initializeMap()
        {
            // Clears the whole shared tile grid first, wiping any previous ship's layout.
            tileManager.clearTiles();
            for (int floor = 1; floor <= 4; floor++ )
            {
                for ( int x = 0; x < maxSize; x++ )
                {
                    // Rows run from -1 to 5 (seven rows) on each of the four floors, and columns
                    // run from 0 to maxSize - 1.
                    for (int y = -1; y <= 5; y++)
                    {
                        //initialize all the tiles of the entire map with floor value 99
                        tile tempTile = new tile(x, y, false);
                        tempTile.floorValue = 99;
                        tempTile.shipFloor = floor;
                        tileManager.addTile(x, y, floor, tempTile);
                    }
                }
            }
            // The hangar is added only after every tile exists, because its entrance looks up a
            // tile.
            if(HasHangar)
            {
                initializeHangar();
            }
        }

        public bool isStairsUp (int aXPos, int aYPos, int aFloor)
        {
            tile tempTile = tileManager.findTile(aXPos, aYPos, aFloor);
            // Tests for floor value 97, compared exactly.
            if (tempTile.floorValue == 97)
            {
                return true;
            }
            return false;
        }

        public bool isStairsDown (int aXPos, int aYPos, int aFloor)
        {
            tile tempTile = tileManager.findTile(aXPos, aYPos, aFloor);
            // Tests for floor value 98, compared exactly.
            if (tempTile.floorValue == 98)
            {
                return true;
            }
            return false;
        }

        public void drawFloorMap()
        {
            string outputString = string.Empty;
            // Builds a comma-separated text grid of floor values with blank lines between floors;
            // it covers only rows 0 to 4, so rows -1 and 5 made by initializeMap are left out.
            for (int floor = 1; floor <= 4; floor++) 
            { 
                for (int y = 0; y < 5; y++)
                {
                    for (int x = 0; x < maxSize; x++)
                    {
                        outputString = outputString + tileManager.findTile(x, y, floor).floorValue + ","; 
                    }
                    outputString += "\n";
                } 
                outputString += "\n\n\n";
            }
        }

        public string TakeDamage(uint hullDmg, uint shieldDmg) 
        {
            string outLog = string.Empty;
            uint shieldIgnored = 0;

            // At or below the incoming shield damage, the shields are drained to zero;
            // shieldIgnored records how much they soaked up.
            if ( shields <= shieldDmg )
            {
                shieldIgnored = shields;
                if (shields > 0)
                    outLog = string.Format("<color=cyan>{0}</color> ", shields);

                shields = 0;
            }
            else
            {
                // When shields exceed the damage they absorb all of it, and the hull branch below
                // is skipped because shields stay above zero.
                shields -= shieldDmg;
                shieldIgnored = shieldDmg;
                outLog = string.Format("<color=cyan>{0}</color> ", shieldDmg);
            }

            if (shields == 0)
            {
                if (shieldIgnored > 0)
                {
                    // Hull damage shrinks by the share the shields absorbed. With 30 shields, 60
                    // shield damage and 50 hull damage, 1 - 30/60 = 0.5, so the hull takes 25.
                    // When shields exactly equal the damage, hull damage becomes 0.
                    hullDmg = Convert.ToUInt32((1 - (Convert.ToDouble(shieldIgnored) / Convert.ToDouble(shieldDmg))) * hullDmg);
                    outLog += string.Format("<color=grey>{0}</color> ", hullDmg);
                }
                else
                {
                    // Shields were already at zero, so the hull takes the full amount.
                    outLog += string.Format("<color=grey>{0}</color> ", hullDmg);
                }
                    

                if (hullDmg > 0)
                {
                    Player.commander_controls.BeginShake();
                    // Checking before subtracting keeps the unsigned armor from wrapping below
                    // zero, and a hit of exactly the remaining armor destroys the ship.
                    if ( armor <= hullDmg )
                    {
                        armor = 0;
                        DestroyShip();
                    }
                    else
                    {
                        armor -= hullDmg;
                    }
                }

                shipEvents.ShipMessages.AddMessage(string.Format("DMG TAKEN SHIELD={0} HULL={1}", shieldIgnored, hullDmg), false);
            }
            else
            {
                shipEvents.ShipMessages.AddMessage(string.Format("DMG TAKEN SHIELD={0}", shieldIgnored), false);
            }
            // Returns the colored log text built above, with shield damage in cyan and hull damage
            // in grey.
            return outLog;
        }

        public bool CanShieldAbsorbHit (uint shieldDmg)
        {
            // A hit equal to the shields returns false, matching TakeDamage, which drops shields
            // to zero in that case.
            if (shields > shieldDmg)
                return true;

            return false;
        }

        void DestroyShip()
        {
            // Resets the cursor and UI, flags the ship as destroyed, plays the explosion, applies
            // the research-point loss, clears map locations, disables every canvas, and then
            // starts the ship-death tutorial.
            Cursor.SetCursor(GlobalVariables.defaultCursor, Vector2.zero, CursorMode.Auto);
            CanvasControls.CanvasController.HideInteractionTip();
            ShipDestroyed = true;
            GameObject.Find("mainShipExplosion").GetComponent<Animator>().Play("mainShipExplosion");
            Research.ResearchSystem.SetLostResearchPoints();
            Research.ResearchSystem.ClearPendingResearchPoints();

            Map.GalaxyMap.LoseCurrentLocation();
            SectorSystem.SectorManager.RemoveAllLocations();

            CanvasControls.CanvasController.DisableAllCanvases();

            Tutorials.TutorialManager.StartTutorial(Tutorials.TutorialTypes.ShipDeath);
        }

        public void addRepairObject(ship_object aRequestedRepairObject)
        {
            // Adding the same object twice has no effect.
            if (repairRequests.ContainsKey(aRequestedRepairObject) == false)
                repairRequests.Add(aRequestedRepairObject, false);
        }

        public void removeRepairObject(ship_object aRequestedRepairObject)
        {
            // Removing an object that is not present has no effect.
            if (repairRequests.ContainsKey(aRequestedRepairObject) == true)
                repairRequests.Remove(aRequestedRepairObject);
        }

        public void SetBattleshipWeaon(int weaponSlot, Weapons.BattleshipWeaponTypes weaponType)
        {
            // The template is fetched before the bounds check, and a slot past the end is ignored
            // without any error.
            Weapons.BattleshipWeapon battleshipWeapon = Weapons.WeaponSystem.GetBattleshipWeapon((uint)weaponType);
            if (battleshipWeapons.Count -1 >= weaponSlot)
            {
                // Stores a new copy, so the slot never shares the template instance.
                battleshipWeapons[weaponSlot] = new Weapons.BattleshipWeapon(battleshipWeapon.Id,
                                                                             battleshipWeapon.PowerCost, 
                                                                             battleshipWeapon.RechargeRate,
                                                                             battleshipWeapon.ShieldsMinDmg,
                                                                             battleshipWeapon.ShieldsMaxDmg,
                                                                             battleshipWeapon.HullMinDmg,
                                                                             battleshipWeapon.HullMaxDmg,
                                                                             battleshipWeapon.Icon,
                                                                             battleshipWeapon.SpriteSheet,
                                                                             battleshipWeapon.WeaponType,                                                                             
                                                                             battleshipWeapon.ShieldsMinDmgMod,
                                                                             battleshipWeapon.ShieldsMaxDmgMod,
                                                                             battleshipWeapon.HullMinDmgMod,
                                                                             battleshipWeapon.HullMaxDmgMod);
            }
        }

        public void ChangeBattleshipWeapon(bool IsIncrease, int weaponSlot)
        {
            // FlakCannon is the fallback, so a slot holding any other type string, such as an
            // empty slot, becomes FlakCannon.
            Weapons.BattleshipWeaponTypes weaponType = Weapons.BattleshipWeaponTypes.FlakCannon;
            if (battleshipWeapons[weaponSlot].WeaponType == "flakcannon")
            {
                if(IsIncrease)
                {
                    // Increasing moves flak to laser, laser to plasma, plasma to ion and ion back
                    // to flak; when the next weapon is not unlocked, the slot becomes Empty.
                    weaponType = Research.ResearchSystem.IsUnlockedWeaponResearch(Research.ResearchShipWeapons.LaserTurret) ? Weapons.BattleshipWeaponTypes.Laser : Weapons.BattleshipWeaponTypes.Empty;
                }
                else
                {
                    // Decreasing from flak picks the highest unlocked weapon among ion, plasma and
                    // laser; if none is unlocked the slot stays FlakCannon.
                    if(Research.ResearchSystem.IsUnlockedWeaponResearch(Research.ResearchShipWeapons.IonTurret))
                    {
                        weaponType = Weapons.BattleshipWeaponTypes.Ion;
                    }
                    else if(Research.ResearchSystem.IsUnlockedWeaponResearch(Research.ResearchShipWeapons.PlasmaTurret))
                    {
                        weaponType = Weapons.BattleshipWeaponTypes.Plasma;
                    }
                    else if (Research.ResearchSystem.IsUnlockedWeaponResearch(Research.ResearchShipWeapons.LaserTurret))
                    {
                        weaponType = Weapons.BattleshipWeaponTypes.Laser;
                    }                    
                }
            }
            else if (battleshipWeapons[weaponSlot].WeaponType == "laser")
            {
                // Stepping down from laser, plasma or ion checks no unlocks and always gives flak,
                // laser or plasma.
                weaponType = IsIncrease ? (Research.ResearchSystem.IsUnlockedWeaponResearch(Research.ResearchShipWeapons.PlasmaTurret) ? Weapons.BattleshipWeaponTypes.Plasma : Weapons.BattleshipWeaponTypes.Empty) : Weapons.BattleshipWeaponTypes.FlakCannon;
            }
            else if (battleshipWeapons[weaponSlot].WeaponType == "plasma")
            {
                weaponType = IsIncrease ? (Research.ResearchSystem.IsUnlockedWeaponResearch(Research.ResearchShipWeapons.IonTurret) ? Weapons.BattleshipWeaponTypes.Ion : Weapons.BattleshipWeaponTypes.Empty) : Weapons.BattleshipWeaponTypes.Laser;
            }
            else if (battleshipWeapons[weaponSlot].WeaponType == "ion")
            {
                weaponType = IsIncrease ? Weapons.BattleshipWeaponTypes.FlakCannon : Weapons.BattleshipWeaponTypes.Plasma;
            }


            // Replaces the slot with a new copy of the chosen weapon, the same way
            // SetBattleshipWeaon does.
            Weapons.BattleshipWeapon battleshipWeapon = Weapons.WeaponSystem.GetBattleshipWeapon((uint)weaponType);            
            battleshipWeapons[weaponSlot] = new Weapons.BattleshipWeapon(battleshipWeapon.Id,
                                                                         battleshipWeapon.PowerCost,
                                                                         battleshipWeapon.RechargeRate,
                                                                         battleshipWeapon.ShieldsMinDmg,
                                                                         battleshipWeapon.ShieldsMaxDmg,
                                                                         battleshipWeapon.HullMinDmg,
                                                                         battleshipWeapon.HullMaxDmg,
                                                                         battleshipWeapon.Icon,
                                                                         battleshipWeapon.SpriteSheet,
                                                                         battleshipWeapon.WeaponType,
                                                                         battleshipWeapon.ShieldsMinDmgMod,
                                                                         battleshipWeapon.ShieldsMaxDmgMod,
                                                                         battleshipWeapon.HullMinDmgMod,
                                                                         battleshipWeapon.HullMaxDmgMod);        
        }
    }
}
