/*
 * Keeps the player's ship state in static fields: a battleship built from a chosen template, a
 * supplies count capped by that ship's capacity, the map location, a scan recharge timer and
 * load-request flags. setCommanderShip must run before anything that reads commanderShip or relies
 * on the supplies cap. Shield and weapon output are worked out on demand from manned consoles on
 * the command deck. commanderUpdate runs the hangar, missions and scan recharge, and outside
 * combat also advances weapon timers and evasive recharge, all scaled by game speed. Save and Load
 * store each value under its own ES2 tag.
 */
using System;
using System.Collections.Generic;
using Combat;
using CrewMembers;
using static CrewMembers.Stats;
using missionTypes;
using Research;
using RoomsControls;
using shipObjects;
using shipSelection;
using time;
using UnityEngine;
using Weapons;

namespace Player
{
    public static class Commander
    {
        public static int commanderLevel = 1;
        public static battleship commanderShip;
        /// <summary>
        /// Map key passed to Map.map.getMapLocation when the ship prefab is placed; it is also
        /// saved and loaded.
        /// </summary>
        public static string currentShipLocation = "11_19";
        private const float ScanRechargeRate = 5f;
        private static uint ShipSuppliesMax;
        private static uint m_ShipSupplies;
        /// <summary>
        /// Starts full, so the scan is ready at once if the scanner research is unlocked.
        /// </summary>
        static float ScanRechargeRemaining = ScanRechargeRate;
        public static bool RequestedGameLoad = false;
        public static bool RequestedLoadPreviousLayout = false;
        public static int RequestButtonOffset;
        public static int RequestedLoadId;

        public static uint ShipSupplies
        {
            get { return m_ShipSupplies; }
            set
            {
                // Clamps to the range 0 to ShipSuppliesMax. The cap check comes first, so while
                // ShipSuppliesMax is still 0 (before a ship is set or loaded), any assignment
                // stores 0. Since the value is a uint, the lower branch is only reached for
                // exactly 0.
                if (value >= ShipSuppliesMax)
                    m_ShipSupplies = ShipSuppliesMax;
                else if (value <= 0)
                    m_ShipSupplies = 0;
                else
                    m_ShipSupplies = value;
            }
        }

        public static void setCommanderShip(battleship aBattleship)
        {
            // Constructs a new battleship from the template's values rather than storing the
            // object passed in, then builds its map.
            commanderShip = new battleship(aBattleship.fullShields, aBattleship.GetDefaultMaxArmor(), aBattleship.shipCapacityValue, aBattleship.maxSize, aBattleship.floors, aBattleship.speed, aBattleship.totalWeapons, aBattleship.maxFighters, aBattleship.HasHangar, aBattleship.GetResearchShipType(),
                                           aBattleship.GetName());
            commanderShip.initializeMap();
            // The cap is set before the supplies so the setter clamps against the new capacity,
            // not the old one, leaving the supplies full.
            ShipSuppliesMax = aBattleship.shipCapacityValue;
            ShipSupplies = aBattleship.shipCapacityValue;
        }

        public static void setCommanderShipLocation()
        {
            GameObject shipPrefab = UnityEngine.Object.Instantiate(Resources.Load("battleship/carrier_1")) as GameObject;
            shipPrefab.name = "carrier";
            // Places the spawned carrier at the world position mapped from currentShipLocation.
            shipPrefab.transform.position = Map.map.getMapLocation(currentShipLocation);

            GameObject.Find("ShipSprite").GetComponent<PolygonCollider2D>().enabled = true;
        }

        public static uint GetMaxSupplies()
        {
            return ShipSuppliesMax;
        }

        /// <summary>
        /// Sums, for each manned, unbroken command_console on the command deck, an engine room
        /// shield bonus plus skill-based output. Output is CONSOLES skill × 10 × itemLevel, scaled
        /// by morale/100 and a perk multiplier between 0.75 and 1.5. Example: skill 3, item level
        /// 2, morale 80 and WorkingIntelligently give 60 × 80 / 100 = 48, then × 1.25 = 60. It
        /// returns 0 if there is no ship or no command deck.
        /// </summary>
        public static int GetShieldOutput()
        {
            int shieldOutput = 0;
            room commandDeck = rooms.getRoom(rooms.getRoomCommandDeckID());
            if (commanderShip != null && commandDeck != null)
                foreach (ship_object so in commandDeck.currentRoomObjects)
                {
                    if (so is command_console && so.inUse && so.isBroken() == false && so.getFirstUser() != null)
                    {
                        double perkMultiplier = so.getFirstUser().MyPerks.Contains(Perks.WorkingIntelligently) ? 1.25 : 1;
                        // LeadByExample adds and Loner subtracts 0.25, but only when other crew
                        // are on the deck's objects.
                        perkMultiplier += commandDeck.IsOtherCrewOnObjects(so) && so.getFirstUser().MyPerks.Contains(Perks.LeadByExample) ? .25 : 0;
                        perkMultiplier -= commandDeck.IsOtherCrewOnObjects(so) && so.getFirstUser().MyIssues.Contains(Issues.Loner) ? .25 : 0;

                        uint output = Convert.ToUInt32((so.getFirstUser().currentSkills[Skills.CONSOLES] * 10) * so.itemLevel);
                        shieldOutput += Convert.ToInt32(rooms.GetEngineRoomShieldBonus());
                        shieldOutput += Convert.ToInt32((((output * so.getFirstUser().GetMorale()) / 100) * perkMultiplier));
                        // The console bonus is added once per qualifying console whenever the
                        // running total is positive, so two manned consoles add it twice.
                        if (shieldOutput > 0)
                            shieldOutput += Convert.ToInt32(GetConsoleBonus());
                    }
                }

            return shieldOutput;
        }

        /// <summary>
        /// Same formula as GetShieldOutput, but it counts weapon_console objects and adds the
        /// engine room weapon bonus. The skill used is still CONSOLES.
        /// </summary>
        public static int GetWeaponOutput()
        {
            int weaponOutput = 0;
            room commandDeck = rooms.getRoom(rooms.getRoomCommandDeckID());

            if (commanderShip != null && commandDeck != null)
                foreach (ship_object so in commandDeck.currentRoomObjects)
                {
                    if (so is weapon_console && so.inUse && so.isBroken() == false && so.getFirstUser() != null)
                    {
                        double perkMultiplier = so.getFirstUser().MyPerks.Contains(Perks.WorkingIntelligently) ? 1.25 : 1;
                        perkMultiplier += commandDeck.IsOtherCrewOnObjects(so) && so.getFirstUser().MyPerks.Contains(Perks.LeadByExample) ? .25 : 0;
                        perkMultiplier -= commandDeck.IsOtherCrewOnObjects(so) && so.getFirstUser().MyIssues.Contains(Issues.Loner) ? .25 : 0;

                        uint output = Convert.ToUInt32((so.getFirstUser().currentSkills[Skills.CONSOLES] * 10) * so.itemLevel);
                        weaponOutput += Convert.ToInt32(rooms.GetEngineRoomWeaponBonus());
                        weaponOutput += Convert.ToInt32((((output * so.getFirstUser().GetMorale()) / 100) * perkMultiplier));
                        if (weaponOutput > 0)
                            weaponOutput += Convert.ToInt32(GetConsoleBonus());
                    }
                }
            return weaponOutput;
        }

        /// <summary>
        /// Adds up ConsoleBonus for every object in every command_deck room in rooms.currentRooms,
        /// not only the room returned by getRoomCommandDeckID.
        /// </summary>
        private static uint GetConsoleBonus()
        {
            uint consoleBonus = 0;

            foreach (room currRoom in rooms.currentRooms)
            {
                if (currRoom is command_deck)
                    foreach (ship_object currObj in currRoom.currentRoomObjects)
                    {
                        consoleBonus = consoleBonus + currObj.ConsoleBonus;
                    }
            }

            return consoleBonus;
        }

        public static bool GetScanButtonStatus()
        {
            // Requires both the unlocked scanner research and a fully recharged timer.
            if (ResearchSystem.IsUnlockedShipControlResearch(ResearchShipControls.BattleShipScanner) == true && ScanRechargeRemaining >= ScanRechargeRate)
                return true;

            return false;
        }

        /// <summary>
        /// Returns the recharge fraction from 0 to 1. For example, 2.5 seconds of a 5 second
        /// recharge gives 0.5.
        /// </summary>
        public static float GetScanButtonRecharge()
        {
            if (ScanRechargeRemaining >= ScanRechargeRate)
                return 1;

            return Convert.ToSingle(ScanRechargeRemaining / (ScanRechargeRate));
        }

        public static string ScanEnemyShip()
        {
            // Scan strength is the scanner research level plus the monitor bonus from
            // commander_controls. An empty string means there is no enemy ship.
            if (CombatManager.enemyBattleship != null)
                return CombatManager.enemyBattleship.BeginScanShip(ResearchSystem.GetResearchShipControlLevel(ResearchShipControls.BattleShipScanner) + commander_controls.GetScannerBonusFromMonitors());

            return string.Empty;
        }

        public static void StartShipScan()
        {
            // After this reset, GetScanButtonStatus stays false until commanderUpdate refills the
            // timer to ScanRechargeRate.
            ScanRechargeRemaining = 0;
        }

        public static void commanderUpdate(float timeUpdate)
        {
            if (commanderShip != null)
            {

                //Hangar needs to be ran regardless of combat due to crew mission updates
                if (commanderShip.HasHangar == true)
                {
                    commanderShip.shipHangar.hangarProcedure();
                    missions.MissionUpdate();
                }

                // The timer may pass 5; the checks use >= so any overshoot still counts as ready.
                if (ScanRechargeRemaining < ScanRechargeRate)
                    ScanRechargeRemaining += timeUpdate * time.gameTime.getGameSpeed();

                //If the combat screen is active, ship updates are in combat class
                if (CanvasControls.CanvasController.IsCombatCanvasActive() == false)
                {
                    // Weapon timers and evasive recharge use Time.deltaTime scaled by game speed,
                    // not the timeUpdate argument.
                    List<BattleshipWeapon> weapons = commanderShip.GetWeapons();
                    for (int i = 0; i < weapons.Count; i++)
                    {
                        weapons[i].UpdateTime(Time.deltaTime * time.gameTime.getGameSpeed());
                    }

                    commanderShip.GetEvasiveRechargeTime(Time.deltaTime * time.gameTime.getGameSpeed());
                }
            }
        }

        public static void addShip(Fighter aFighter, GameObject aShipObject, int hangarBay, Texture aShipTexture)
        {
            // The fighter's GameObject is attached before it is registered in the chosen hangar
            // bay.
            aFighter.shipObject = aShipObject;
            commanderShip.shipHangar.addFighter(aFighter, hangarBay, aShipTexture);
        }

        public static void RestoreShipSupplies(uint shipSupplyMax)
        {
            // The cap is assigned before the supplies so the setter clamps to the restored maximum
            // and refills supplies to full.
            ShipSuppliesMax = shipSupplyMax;
            Player.Commander.ShipSupplies = ShipSuppliesMax;
        }

        public static void SaveCommanderSettings(String fileName)
        {
            // Needs commanderShip to be set, since the armor, shield and weapon power are read
            // from it.
            ES2.Save(ShipSuppliesMax, fileName + "?tag=CommanderShipSuppliesMax");
            ES2.Save(ShipSupplies, fileName + "?tag=CommanderShipSupplies");
            ES2.Save(commanderLevel, fileName + "?tag=CommanderLevel");
            ES2.Save(currentShipLocation, fileName + "?tag=CommanderCurrentShipLocation");
            ES2.Save(commanderShip.currentArmor, fileName + "?tag=CommanderArmor");
            ES2.Save(commanderShip.currentShield, fileName + "?tag=CommanderShield");
            ES2.Save(commanderShip.currentWeaponPower, fileName + "?tag=CommanderWeaponPower");
        }

        public static void LoadCommanderSettings(String fileName)
        {
            // Each value is loaded only if its tag exists; otherwise the current value is kept.
            // The cap loads before the supplies so the setter clamps against the loaded cap.
            if (ES2.Exists(fileName + "?tag=CommanderShipSuppliesMax"))
                ShipSuppliesMax = ES2.Load<uint>(fileName + "?tag=CommanderShipSuppliesMax");

            if (ES2.Exists(fileName + "?tag=CommanderShipSupplies"))
                ShipSupplies = ES2.Load<uint>(fileName + "?tag=CommanderShipSupplies");

            if (ES2.Exists(fileName + "?tag=CommanderLevel"))
                commanderLevel = ES2.Load<int>(fileName + "?tag=CommanderLevel");

            if (ES2.Exists(fileName + "?tag=CommanderCurrentShipLocation"))
                currentShipLocation = ES2.Load<string>(fileName + "?tag=CommanderCurrentShipLocation");

            if (ES2.Exists(fileName + "?tag=CommanderArmor"))
                commanderShip.currentArmor = ES2.Load<uint>(fileName + "?tag=CommanderArmor");

            if (ES2.Exists(fileName + "?tag=CommanderShield"))
                commanderShip.currentShield = ES2.Load<uint>(fileName + "?tag=CommanderShield");

            if (ES2.Exists(fileName + "?tag=CommanderWeaponPower"))
                commanderShip.currentWeaponPower = ES2.Load<uint>(fileName + "?tag=CommanderWeaponPower");
        }
    }
}
