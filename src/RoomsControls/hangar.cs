/*
 * Runs a hangar room: it places fighters at dock columns, assigns them to mission slots, drives
 * their launch and docking animations, and steps crew through boarding, launching, docking and
 * ship repair. Most bay lookups index hangarFighters by launchBay minus one, so the fighter for
 * bay n has to sit at list index n-1. The launching and docking flags, together with launchId, act
 * as one shared lock, so only one fighter launches or docks at a time. hangarProcedure polls that
 * fighter's animator to swap sprites and to release the lock. performActivity is a per-crew state
 * machine that returns the next activity, and returns the same one while a step is still waiting.
 */
namespace RoomsControls
{
    using CrewMembers;
    using missionTypes;
    using PathFinding;
    using shipObjects;
    using shipSelection;
    using System.Collections.Generic;
    using UnityEngine;

    public class hangar : room
    {
        /// <summary>
        /// Set when a pilot in CLOSE_ARMOR claims the hangar, and cleared by hangarProcedure on
        /// launchComplete or by the LAUNCHING_SHIP step. While it is true, neither another launch
        /// nor dockShip can start.
        /// </summary>
        public bool launching;
        /// <summary>
        /// Zero-based index into hangarFighters of the fighter now launching or docking, and the
        /// suffix of its animator state names: launchBay 3 gives index 2 and states such as
        /// shipLaunch2. It holds a usable index only after a launch or a dock has claimed the
        /// hangar.
        /// </summary>
        private int launchId = 99;
        /// <summary>
        /// Set by dockShip and cleared in hangarProcedure once the docking fighter reports
        /// isDocked.
        /// </summary>
        private bool docking;
        /// <summary>
        /// Makes the beginLaunching sprite swap happen once per launch; it is reset together with
        /// launching on launchComplete.
        /// </summary>
        private bool beginningLaunching;
        /// <summary>
        /// Does the same for the shipDocking state, and is reset when the docking fighter is
        /// docked.
        /// </summary>
        private bool beginningDocking;

        /// <summary>
        /// Index i is expected to hold the fighter of zero-based bay i, because the bay-based
        /// helpers read hangarFighters[launchBay - 1].
        /// </summary>
        public List<Fighter> hangarFighters = new List<Fighter>();

        public hangar() { }

        /// <summary>
        /// Sets room type 0x15 before updateRoomType runs. The hangar then starts with one
        /// hangar_schedule object and the two ship maintenance activities.
        /// </summary>
        public hangar(int aLeftWall, int aRightWall, int aFloorType, int aFloor, int aId, int aSelectedWall)
        {
            this.leftWall = aLeftWall;
            this.rightWall = aRightWall;
            this.floorType = aFloorType;
            this.floor = aFloor;
            this.roomType = 0x15;
            this.id = aId;
            this.SelectedWallId = aSelectedWall;
            this.updateRoomType();
            this.currentRoomObjects.Add(new hangar_schedule());
            this.name = "Hangar";
            base.RoomActivities.Add(new maintain_ships());
            base.RoomActivities.Add(new performShipMaintenance());
        }

        /// <summary>
        /// Takes a zero-based bay but stores launchBay one-based: bay 2 gives launchBay 3 and
        /// dockPosition 16. Add fighters in bay order from 0 so that each list index matches
        /// launchBay - 1.
        /// </summary>
        public void addFighter(Fighter aFighter, int aHangarBay, Texture aShipTexture)
        {
            aFighter.launchBay = aHangarBay + 1;
            aFighter.dockPosition = this.getHangarBayPosition(aHangarBay);
            aFighter.shipTexture = aShipTexture;
            this.hangarFighters.Add(aFighter);
        }

        /// <summary>
        /// Compares against the one-based launchBay, so pass bay index + 1. Returns the first
        /// match, or null when no fighter has that bay.
        /// </summary>
        public Fighter getFighterInBay(int aHangarBay)
        {
            foreach (Fighter fighter in this.hangarFighters)
            {
                if (fighter.launchBay == aHangarBay)
                {
                    return fighter;
                }
            }
            return null;
        }

        /// <summary>
        /// Always reports the room as complete, since no required-object check is made for the
        /// hangar.
        /// </summary>
        public override bool checkMissingObjects()
        {
            return true;
        }

        /// <summary>
        /// Maps a zero-based bay to the x tile column of its dock. Bays 0 to 6 give 3, 10, 16, 23,
        /// 30, 37 and 43, and any other bay falls back to column 0.
        /// </summary>
        private int getHangarBayPosition(int aHangarBay)
        {
            switch (aHangarBay)
            {
                case 0:
                    return 3;

                case 1:
                    return 10;

                case 2:
                    return 0x10;

                case 3:
                    return 0x17;

                case 4:
                    return 30;

                case 5:
                    return 0x25;

                case 6:
                    return 0x2b;
            }
            return 0;
        }

        /// <summary>
        /// The ship uses row 1 of its dock column, while crew stand on row 2 of the same column in
        /// performActivity.
        /// </summary>
        public tile getFighterTile(Fighter aFighter)
        {
            return tileManager.findTile(aFighter.dockPosition, 1, this.floor);
        }

        /// <summary>
        /// The armor helpers take the one-based launchBay and test or play named states on layer 0
        /// of that fighter's Animator. This one gates the launch in the CLOSE_ARMOR step.
        /// </summary>
        private bool isClosedArmorOn(int aHangarBay)
        {
            return this.hangarFighters[aHangarBay - 1].shipObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("onArmor");
        }

        /// <summary>
        /// Checked in OPEN_ARMOR, so the crew sprite is hidden and closePilotArmor plays only after
        /// the empty armor has finished opening.
        /// </summary>
        private bool isEmptyArmorOpen(int aHangarBay)
        {
            return this.hangarFighters[aHangarBay - 1].shipObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("openedEmptyArmor");
        }

        private void openEmptyArmor(int aHangarBay)
        {
            this.hangarFighters[aHangarBay - 1].shipObject.GetComponent<Animator>().Play("openEmptyArmor");
        }

        private void closePilotArmor(int aHangarBay)
        {
            this.hangarFighters[aHangarBay - 1].shipObject.GetComponent<Animator>().Play("closePilotArmor");
        }

        /// <summary>
        /// Takes the one-based launchBay and reads the fighter's own isLaunched flag rather than
        /// its animator.
        /// </summary>
        public bool isLaunched(int aHangarBay)
        {
            Fighter fighter = this.hangarFighters[aHangarBay - 1];
            return fighter.isLaunched;
        }

        /// <summary>
        /// Docking counts as done here when the animator reaches landedArmor, not when
        /// fighter.isDocked is set. The DOCKING step uses this check, while hangarProcedure waits
        /// on isDocked.
        /// </summary>
        public bool isDocked(int aHangarBay)
        {
            return this.hangarFighters[aHangarBay - 1].shipObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("landedArmor");
        }

        /// <summary>
        /// Starts docking only when no launch or dock holds the hangar; otherwise it returns false
        /// and the caller retries, as the DOCKING step does on each call. While docking is true,
        /// repeated calls leave the docking path and launchId alone.
        /// </summary>
        public bool dockShip(int aHangarBay)
        {
            if (!this.launching && !this.docking)
            {
                this.hangarFighters[aHangarBay - 1].SetDockingPath();
                this.docking = true;
                this.launchId = aHangarBay - 1;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Works as a toggle: if a docked fighter already fills this slot of this mission, that
        /// assignment is removed and the method returns. Otherwise aSelectedShip is assigned only
        /// when at least one docked, unassigned fighter exists, and for a required slot only when
        /// its fighterType equals the mission's requiredFighter.
        /// </summary>
        public void assignShip(mission aMission, Fighter aSelectedShip, bool aRequiredShip, int aShipSlot)
        {
            List<Fighter> list = new List<Fighter>();
            foreach (Fighter fighter in this.hangarFighters)
            {
                if (fighter.isDocked)
                {
                    if (fighter.assignedMission != null)
                    {
                        if ((fighter.missionSlot == aShipSlot) && (fighter.assignedMission == aMission))
                        {
                            fighter.removeAssign();
                            return;
                        }
                    }
                    else
                    {
                        list.Add(fighter);
                    }
                }
            }
            if (list.Count != 0)
            {
                if (aRequiredShip)
                {
                    if (aMission.requiredFighter == aSelectedShip.fighterType)
                    {
                        aSelectedShip.assignShip(aShipSlot, aMission);
                    }
                }
                else
                {
                    aSelectedShip.assignShip(aShipSlot, aMission);
                }
            }
        }

        /// <summary>
        /// The getAssigned lookups find the fighter filling a given slot of a mission. Each returns
        /// the first match, or null when the slot is empty.
        /// </summary>
        public Sprite getAssignedShipSprite(int aAssignedShip, mission aAssignedMission)
        {
            foreach (Fighter fighter in this.hangarFighters)
            {
                if ((fighter.missionSlot == aAssignedShip) && (fighter.assignedMission == aAssignedMission))
                {
                    return fighter.GetSprite(8);
                }
            }
            return null;
        }

        public Texture getAssignedShipTexture(int aAssignedShip, mission aAssignedMission)
        {
            foreach (Fighter fighter in this.hangarFighters)
            {
                if ((fighter.missionSlot == aAssignedShip) && (fighter.assignedMission == aAssignedMission))
                {
                    return fighter.shipTexture;
                }
            }
            return null;
        }

        /// <summary>
        /// Also returns null when the fighter in that slot has no pilot.
        /// </summary>
        public Sprite getAssignedPilotSprite(int aAssignedShip, mission aAssignedMission)
        {
            foreach (Fighter fighter in this.hangarFighters)
            {
                if (((fighter.missionSlot == aAssignedShip) && (fighter.assignedMission == aAssignedMission)) && (fighter.getPilot() != null))
                {
                    return fighter.getPilot().getCharacterSpritePortrait();
                }
            }
            return null;
        }

        /// <summary>
        /// Releases every fighter assigned to the mission, whether docked or not.
        /// </summary>
        public void clearFighters(mission aMission)
        {
            foreach (Fighter fighter in this.hangarFighters)
            {
                if (fighter.assignedMission == aMission)
                {
                    fighter.removeAssign();
                }
            }
        }

        /// <summary>
        /// Returns a new list, which is empty when no fighter is assigned to the mission.
        /// </summary>
        public List<Fighter> getMissionFighters(mission aMission)
        {
            List<Fighter> list = new List<Fighter>();
            foreach (Fighter fighter in this.hangarFighters)
            {
                if (fighter.assignedMission == aMission)
                {
                    list.Add(fighter);
                }
            }
            return list;
        }

        /// <summary>
        /// Collects the docked, unassigned fighters first so the array is sized exactly. With none,
        /// it returns an empty array rather than null.
        /// </summary>
        public Texture[] getAvailableShipTextures()
        {
            int index = 0;
            List<Fighter> list = new List<Fighter>();
            foreach (Fighter fighter in this.hangarFighters)
            {
                if (fighter.isDocked && (fighter.assignedMission == null))
                {
                    list.Add(fighter);
                }
            }
            Texture[] textureArray = new Texture[list.Count];
            foreach (Fighter fighter2 in list)
            {
                textureArray[index++] = fighter2.shipTexture;
            }
            return textureArray;
        }

        /// <summary>
        /// Polls layer 0 of the active fighter's Animator, so it has to be called repeatedly while
        /// launching or docking is set. Launching is checked first. State names carry launchId as a
        /// suffix, for example shipLaunch2 for list index 2.
        /// </summary>
        public void hangarProcedure()
        {
            if (this.launching)
            {
                Fighter fighter = this.hangarFighters[this.launchId];
                if (fighter.shipObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("shipLaunch" + this.launchId))
                {
                    // The replacement sprite is entry 0x15 of the sprite array for the fighter's
                    // armor class. A fighter of none of the three classes gets the blank new
                    // Sprite instead. In the shipLaunch state this runs on every poll.
                    Sprite sprite = new Sprite();
                    if (fighter is LightPowerArmor)
                    {
                        sprite = ship_Selection.lightMechArmor[0x15];
                    }
                    else if (fighter is MediumPowerArmor)
                    {
                        sprite = ship_Selection.mediumMechArmor[0x15];
                    }
                    else if (fighter is HeavyPowerArmor)
                    {
                        sprite = ship_Selection.heavyMechArmor[0x15];
                    }
                    fighter.shipObject.GetComponent<SpriteRenderer>().sprite = sprite;
                }
                else if (fighter.shipObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("beginLaunching" + this.launchId))
                {
                    // In beginLaunching the sprite is set only once per launch, guarded by
                    // beginningLaunching.
                    if (!this.beginningLaunching)
                    {
                        Sprite sprite2 = new Sprite();
                        if (fighter is LightPowerArmor)
                        {
                            sprite2 = ship_Selection.lightMechArmor[0x15];
                        }
                        else if (fighter is MediumPowerArmor)
                        {
                            sprite2 = ship_Selection.mediumMechArmor[0x15];
                        }
                        else if (fighter is HeavyPowerArmor)
                        {
                            sprite2 = ship_Selection.heavyMechArmor[0x15];
                        }
                        fighter.shipObject.GetComponent<SpriteRenderer>().sprite = sprite2;
                        this.beginningLaunching = true;
                    }
                }
                else if (fighter.shipObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("launchComplete"))
                {
                    // On launchComplete the hangar lock is released so the next pilot or dock can
                    // proceed.
                    this.launching = false;
                    this.beginningLaunching = false;
                }
            }
            else if (this.docking)
            {
                Fighter fighter3 = this.hangarFighters[this.launchId];
                // Docking mirrors launching: shipDock sets the sprite on every poll, and
                // shipDocking sets it once under beginningDocking.
                if (fighter3.shipObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("shipDock" + this.launchId))
                {
                    Sprite sprite3 = new Sprite();
                    if (fighter3 is LightPowerArmor)
                    {
                        sprite3 = ship_Selection.lightMechArmor[0x15];
                    }
                    else if (fighter3 is MediumPowerArmor)
                    {
                        sprite3 = ship_Selection.mediumMechArmor[0x15];
                    }
                    else if (fighter3 is HeavyPowerArmor)
                    {
                        sprite3 = ship_Selection.heavyMechArmor[0x15];
                    }
                    fighter3.shipObject.GetComponent<SpriteRenderer>().sprite = sprite3;
                }
                else if (fighter3.shipObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("shipDocking" + this.launchId) && !this.beginningDocking)
                {
                    Sprite sprite4 = new Sprite();
                    if (fighter3 is LightPowerArmor)
                    {
                        sprite4 = ship_Selection.lightMechArmor[0x15];
                    }
                    else if (fighter3 is MediumPowerArmor)
                    {
                        sprite4 = ship_Selection.mediumMechArmor[0x15];
                    }
                    else if (fighter3 is HeavyPowerArmor)
                    {
                        sprite4 = ship_Selection.heavyMechArmor[0x15];
                    }
                    fighter3.shipObject.GetComponent<SpriteRenderer>().sprite = sprite4;
                    this.beginningDocking = true;
                }
                else if (fighter3.isDocked)
                {
                    // Docking ends on the fighter's own isDocked flag, which frees the hangar.
                    this.docking = false;
                    this.beginningDocking = false;
                }
            }
        }

        /// <summary>
        /// Picks the prefab by the class of the fighter at launchId, not by aFighter. It then
        /// spawns the prefab from Resources at the position of the commander_ship object and names
        /// it after the prefab and aFighter's launchBay; a LightPowerArmor in bay 3 becomes
        /// scout_world_3.
        /// </summary>
        private void createShipOnWorld(Fighter aFighter)
        {
            string prefabPath = "fighters/";
            if (this.hangarFighters[this.launchId] is MediumPowerArmor)
            {
                prefabPath = prefabPath + "lightFighter_world";
            }
            else if (this.hangarFighters[this.launchId] is LightPowerArmor)
            {
                prefabPath = prefabPath + "scout_world";
            }
            else if (this.hangarFighters[this.launchId] is HeavyPowerArmor)
            {
                prefabPath = prefabPath + "transport_world";
            }
            GameObject obj2 = Object.Instantiate(Resources.Load(prefabPath)) as GameObject;
            obj2.transform.position = GameObject.Find("commander_ship").transform.position;
            obj2.name = prefabPath.Replace("fighters/", string.Empty) + "_" + aFighter.launchBay;
        }
        /// <summary>
        /// Advances one crew member by one step per call. Pilots go from BEGIN_MISSION through
        /// MOVING_TO_SHIP, OPEN_ARMOR, CLOSE_ARMOR, MOVING_TO_LAUNCH and LAUNCHING_SHIP to
        /// IN_FLIGHT, then DOCKING and DOCKED. Repair crew cycle through MAINTAIN_SHIPS,
        /// MOVING_TO_FIX_SHIP and FIXING_SHIP.
        /// </summary>
        public override activityTypes.activityType performActivity(activityTypes.activityType aActivity,LifeForm aLifeForm)
        {
            activityTypes.activityType type;
            if (aActivity == activityTypes.activityType.BEGIN_MISSION)
            {
                // Only a pilot who is not already travelling is sent to the boarding tile on row 2
                // of the dock column. A crew member who pilots no fighter keeps BEGIN_MISSION.
                foreach (Fighter fighter in this.hangarFighters)
                {
                    if ((fighter.getPilot() == aLifeForm) && !aLifeForm.currentAnimation.isTraveling())
                    {
                        aLifeForm.currentAnimation.setLocationTile(tileManager.findTile(fighter.dockPosition, 2, this.floor));
                        return activityTypes.activityType.MOVING_TO_SHIP;
                    }
                }
                return aActivity;
            }
            if (aActivity == activityTypes.activityType.MOVING_TO_SHIP)
            {
                foreach (Fighter fighter2 in this.hangarFighters)
                {
                    if (fighter2.getPilot() == aLifeForm)
                    {
                        // Arrival needs an exact tile match; until then the walk target is set
                        // again on each call.
                        if ((aLifeForm.xLoc == fighter2.dockPosition) && (aLifeForm.yLoc == 2))
                        {
                            aLifeForm.currentAnimation.setLocationTile(tileManager.findTile(fighter2.dockPosition, 2, this.floor));
                            type = activityTypes.activityType.OPEN_ARMOR;
                            aLifeForm.currentAnimation.playEquipHelmet();
                            // openEmptyArmor uses the crew member's assigned fighter, which is
                            // expected to be the same fighter this loop found by pilot.
                            this.openEmptyArmor(aLifeForm.getMyAssignedFighter().launchBay);
                        }
                        else
                        {
                            aLifeForm.currentAnimation.setLocationTile(tileManager.findTile(fighter2.dockPosition, 2, this.floor));
                            return aActivity;
                        }
                        return type;
                    }
                }
                return aActivity;
            }
            if (aActivity == activityTypes.activityType.OPEN_ARMOR)
            {
                // Waits for both the helmet animation and the opened empty armor. If this crew
                // member is the player's current selection, the selection moves to the fighter
                // before the crew sprite is hidden.
                if (aLifeForm.currentAnimation.isHelmetOn() && this.isEmptyArmorOpen(aLifeForm.getMyAssignedFighter().launchBay))
                {
                    aActivity = activityTypes.activityType.CLOSE_ARMOR;
                    if (Player.commander_controls.selectedCrew == aLifeForm)
                    {
                        Player.commander_controls.SelectFighterObject(aLifeForm.getMyAssignedFighter());
                    }
                    aLifeForm.currentAnimation.disableSprite();
                    this.closePilotArmor(aLifeForm.getMyAssignedFighter().launchBay);
                }
                return aActivity;
            }
            if (aActivity == activityTypes.activityType.CLOSE_ARMOR)
            {
                // Takes the shared hangar lock only when no other launch or dock is running, so
                // pilots wait in CLOSE_ARMOR. launchId becomes this fighter's zero-based index.
                if (!this.launching && !this.docking && this.isClosedArmorOn(aLifeForm.getMyAssignedFighter().launchBay))
                {
                    this.launchId = aLifeForm.getMyAssignedFighter().launchBay - 1;
                    aActivity = activityTypes.activityType.MOVING_TO_LAUNCH;
                    aLifeForm.getMyAssignedFighter().walkToTarget(-0.64f);
                    this.launching = true;
                }
                return aActivity;
            }
            if (aActivity == activityTypes.activityType.MOVING_TO_LAUNCH)
            {
                // travelToLocation turning false means the walk to the launch point has finished,
                // so the launch travel starts.
                if (!aLifeForm.getMyAssignedFighter().travelToLocation)
                {
                    aLifeForm.getMyAssignedFighter().launchToTarget(40f);
                    aActivity = activityTypes.activityType.LAUNCHING_SHIP;
                }
                return aActivity;
            }
            if (aActivity == activityTypes.activityType.LAUNCHING_SHIP)
            {
                if (!aLifeForm.getMyAssignedFighter().travelToLocation)
                {
                    // The lock is released here as well as in hangarProcedure, whichever reaches
                    // its condition first.
                    this.launching = false;
                    aActivity = activityTypes.activityType.IN_FLIGHT;
                }
                return aActivity;
            }
            if (aActivity == activityTypes.activityType.IN_FLIGHT)
            {
                // Nothing in this method leaves IN_FLIGHT; the activity has to be set to DOCKING
                // elsewhere.
                aLifeForm.performingJob();
                return aActivity;
            }
            if (aActivity == activityTypes.activityType.DOCKING)
            {
                // Until the armor reaches landedArmor, dockShip is retried on each call and
                // succeeds once the hangar is free.
                if (!this.isDocked(aLifeForm.getMyAssignedFighter().launchBay))
                {
                    this.dockShip(aLifeForm.getMyAssignedFighter().launchBay);
                }
                else
                {
                    aActivity = activityTypes.activityType.DOCKED;
                    aLifeForm.getMyAssignedFighter().WalkToOriginalLocation();
                }
                return aActivity;
            }
            if (aActivity == activityTypes.activityType.DOCKED)
            {
                // Unwinds the boarding in order. onArmor opens the pilot armor; openedPilotArmor
                // closes it empty and shows the crew with the helmet coming off; once the crew is
                // down-idle, they are released from the activity and from the fighter. The
                // returned value stays DOCKED throughout.
                if (aLifeForm.getMyAssignedFighter() != null)
                {
                    if (this.hangarFighters[aLifeForm.getMyAssignedFighter().launchBay - 1].shipObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("onArmor"))
                    {
                        this.hangarFighters[aLifeForm.getMyAssignedFighter().launchBay - 1].shipObject.GetComponent<Animator>().Play("openPilotArmor");
                    }
                    else if (this.hangarFighters[aLifeForm.getMyAssignedFighter().launchBay - 1].shipObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("openedPilotArmor"))
                    {
                        this.hangarFighters[aLifeForm.getMyAssignedFighter().launchBay - 1].shipObject.GetComponent<Animator>().Play("closeEmptyArmor");
                        aLifeForm.currentAnimation.enableSprite();
                        aLifeForm.currentAnimation.playRemoveHelmet();
                    }
                    else if (aLifeForm.currentAnimation.isDownIdle())
                    {
                        aLifeForm.clearActivity();
                        aLifeForm.removeMyFighter();
                    }
                }
                return aActivity;
            }
            if (aActivity == activityTypes.activityType.MAINTAIN_SHIPS)
            {
                foreach (Fighter fighter3 in this.hangarFighters)
                {
                    // Takes the first docked fighter that needs repair and is not already being
                    // repaired. beginRepair marks it so other crew skip it. With no such fighter,
                    // MAINTAIN_SHIPS is kept.
                    if ((fighter3.isDocked && fighter3.checkRepairNeeds()) && !fighter3.isBeingRepaired())
                    {
                        aLifeForm.currentAnimation.setLocationTile(tileManager.findTile(fighter3.dockPosition, 2, this.floor));
                        aLifeForm.targetFighter = fighter3;
                        aActivity = activityTypes.activityType.MOVING_TO_FIX_SHIP;
                        fighter3.beginRepair();
                        break;
                    }
                }
                return aActivity;
            }
            if (aActivity == activityTypes.activityType.MOVING_TO_FIX_SHIP)
            {
                // Arrival means the crew stands on row 2 of the target fighter's dock column.
                if ((aLifeForm.xLoc == aLifeForm.targetFighter.dockPosition) && (aLifeForm.yLoc == 2))
                {
                    aActivity = activityTypes.activityType.FIXING_SHIP;
                }
                return aActivity;
            }
            // Any activity this room does not handle is passed back unchanged, so from here on
            // only FIXING_SHIP remains.
            if (aActivity != activityTypes.activityType.FIXING_SHIP)
            {
                return aActivity;
            }
            if (aLifeForm.targetFighter.checkRepairNeeds())
            {
                aLifeForm.currentAnimation.playRepairShip();
                if (aLifeForm.currentAnimation.isRepairing())
                {
                    // Repair per call is the REPAIR skill times 1.25 with WorkingIntelligently,
                    // otherwise times 1, so skill 8 gives 10. This repair and the 1 XP apply only
                    // on calls where the repairing animation is active.
                    double num = aLifeForm.MyPerks.Contains(Perks.WorkingIntelligently) ? 1.25 : 1.0;
                    aLifeForm.targetFighter.repairingFighter(aLifeForm.currentSkills[Stats.Skills.REPAIR] * num);
                    aLifeForm.AddXp(1.0);
                }
                aLifeForm.performingJob();
                return aActivity;
            }
            // The repair is finished, so the crew goes back to looking for work and drops the
            // target.
            aActivity = activityTypes.activityType.MAINTAIN_SHIPS;
            aLifeForm.targetFighter = null;
            return aActivity;
        }
    }
}
