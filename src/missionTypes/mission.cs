/*
 * Plans and runs a fighter squadron mission over up to five map nodes. During planning,
 * addTravelLocation toggles nodes on the map and keys them 0..n-1 in travelLocations. At run time,
 * repeated MissionUpdate calls move the mission through its stages: launch, one travel leg per
 * node plus a return leg, node work through the overridable PerformMission, then docking, which
 * ends with missions.CompleteMission. Arrival is driven by game time: BeginTravel sets
 * nextLocationTime and checkIsAtMissionLocation polls it. drawMissionStatus draws the status
 * button, and its ETA call also moves the squad marker along the current leg.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Globals;
using UnityEngine;

namespace missionTypes
{
    /// <summary>
    /// Base class for mission types; subclasses supply the work done at each node through the
    /// virtual functions.
    /// </summary>
    public class mission
    {
        #region VARIABLE DECLARATIONS
        /// <summary>
        /// Must be non-empty and unique among created and assigned missions for
        /// missions.saveMissionCreation to store the mission.
        /// </summary>
        public string missionName = string.Empty;
        /// <summary>
        /// During planning this is both the number of nodes added and the key the next node gets;
        /// removing a node decrements it.
        /// </summary>
        public int missionStep;
        public FighterList.FighterTypes requiredFighter;
        public List<shipSelection.Fighter> assignedFighters = new List<shipSelection.Fighter>();
        /// <summary>
        /// Map nodes as "x_y" strings keyed by visit order; addTravelLocation and
        /// updateCurrentMissionList keep the keys contiguous from 0 and the count at five or fewer.
        /// </summary>
        public Dictionary<int, string> travelLocations = new Dictionary<int, string>();

        /// <summary>
        /// Index of the leg in flight: 0 is ship to the first node, values below
        /// travelLocations.Count head for that node, and a value equal to Count means the return
        /// leg to the commander ship.
        /// </summary>
        public int currentMissionStep;
        public bool isActive = false;
        public bool travelingToLocation = false;
        /// <summary>
        /// Set when a node's work finishes and left true through later legs, which is why
        /// MissionUpdate tests travelingToLocation before it.
        /// </summary>
        public bool performedMissionStep = false;
        /// <summary>
        /// Game time at which the current leg ends; set by BeginTravel.
        /// </summary>
        private TimeSpan nextLocationTime;
        public bool launching = false;
        public bool isDocked = true;
        public bool performDock = false;
        /// <summary>
        /// Taken at launch from the first fighter's pilot and used to find the squad marker by
        /// name.
        /// </summary>
        private int squadNumber;
        /// <summary>
        /// Squad marker on the map, created at launch; GetETA moves it each time the status is
        /// drawn.
        /// </summary>
        private GameObject mapObject;
        /// <summary>
        /// While true, the status slot shows the missionInteraction prompt instead of the status
        /// button.
        /// </summary>
        public bool NeedPlayerInteraction = false;
        #endregion

        #region GENERIC FUNCTIONS
        /// <summary>
        /// A fighter already in the list is ignored, so no fighter is counted twice.
        /// </summary>
        public void AddFighter(shipSelection.Fighter aFighter)
        {
            if(!assignedFighters.Contains(aFighter))
                assignedFighters.Add(aFighter);
        }

        /// <summary>
        /// Clears the fighter's pilot before dropping the fighter from the mission.
        /// </summary>
        public void RemoveFighter(shipSelection.Fighter aFighter)
        {
            aFighter.removePilot();
            assignedFighters.Remove(aFighter);
        }

        /// <summary>
        /// Returns the first fighter whose missionSlot matches, or null when none does.
        /// </summary>
        public shipSelection.Fighter GetFighter(int fighterSlot)
        {
            foreach(shipSelection.Fighter aFighter in assignedFighters)
            {
                if(aFighter.missionSlot == fighterSlot)
                    return aFighter;
            }

            return null;
        }

        /// <summary>
        /// Only scout_mission is recognised; any other subclass reports "NOT CREATED".
        /// </summary>
        public string GetMissionType()
        {
            if(this is scout_mission)
                return "Scouting";
            else
                return "NOT CREATED";

        }

        /// <summary>
        /// Clears the given pilot from every fighter except the one in missionSlot, so a pilot
        /// holds at most one slot of this mission.
        /// </summary>
        public void RemovePilotFromOtherFighters(CrewMembers.LifeForm pilot, int missionSlot)
        {
            foreach(shipSelection.Fighter aFighter in assignedFighters)
            {
                if(aFighter.missionSlot != missionSlot)
                {
                    if(aFighter.getPilot() == pilot)
                        aFighter.removePilot();
                }
            }
        }

        /// <summary>
        /// Toggles a node. A node already in the route is removed and the rest renumbered;
        /// otherwise it is appended if fewer than five nodes are planned and Map.map accepts the
        /// coordinates. For example "3_7" gives xLoc 3 and yLoc 7; text without an underscore or
        /// with non-numeric parts makes the Split index or Convert.ToInt32 throw.
        /// </summary>
        public void addTravelLocation(string aNodeInfo)
        {
            // nodeExists stays true when aNodeInfo is not yet in the route; finding it sets it
            // false and records its key in id.
            bool nodeExists = true;
            int id = 0;

            int xLoc = Convert.ToInt32(aNodeInfo.Split('_')[0]);
            int yLoc = Convert.ToInt32(aNodeInfo.Split('_')[1]);

            foreach(KeyValuePair<int, string> aKeyValue in travelLocations)
            {
                if(aKeyValue.Value == aNodeInfo)
                {
                    nodeExists = false;
                    id = aKeyValue.Key;
                    break;
                }
            }

            if(nodeExists)
            {
                if(travelLocations.Count < 5)
                {
                    if(Map.map.checkValidTravelLocation(xLoc, yLoc))
                    {
                        // The node takes key missionStep, which equals the current count because
                        // the keys stay contiguous. For example, with keys 0 and 1 planned it gets
                        // key 2 and the label NODE 3.
                        travelLocations.Add(missionStep, aNodeInfo);

                        // Places a nav_map marker over the map tile object named map_<node> and
                        // names it node_<node>, so removal, clearData and removeNodes can find it.
                        GameObject temp = UnityEngine.Object.Instantiate(Resources.Load("nav_map")) as GameObject;
                        temp.transform.position = GameObject.Find("map_" + aNodeInfo).transform.position;
                        temp.name = "node_" + aNodeInfo;

                        // Renaming the found nav_text object to nodetext_<node> stops later
                        // Find("nav_text") calls from returning it and lets
                        // updateCurrentMissionList relabel it.
                        GameObject textNode = GameObject.Find("nav_text");
                        textNode.name = "nodetext_" + aNodeInfo;

                        Vector3 textDepth = textNode.transform.position;
                        textDepth.z = 0;

                        textNode.transform.position = textDepth;

                        TextMesh textMesh = textNode.GetComponent<TextMesh>();
                        textMesh.text = "NODE " + (missionStep + 1);
                        missionStep++;
                    }
                }
            }
            else
            {
                // Later keys shift down before missionStep is reduced, which keeps the keys at
                // 0..missionStep-1.
                travelLocations.Remove(id);
                updateCurrentMissionList(id);
                missionStep--;
                UnityEngine.Object.Destroy(GameObject.Find("node_" + aNodeInfo));
            }
        }

        /// <summary>
        /// Starts the leg chosen by currentMissionStep: ship to node 0, previous node to current
        /// node, or last node back to the ship once the step equals the node count. The distance is
        /// read as hours, so a distance of 2 sets arrival two game hours ahead. Key 0 must exist,
        /// so an empty route throws KeyNotFoundException.
        /// </summary>
        public void BeginTravel()
        {
            TimeSpan timeToTravel;

            if(currentMissionStep == 0)
                timeToTravel = TimeSpan.FromHours(Map.map.GetTravelDistance(Player.Commander.currentShipLocation, travelLocations[currentMissionStep]));
            else if(currentMissionStep < travelLocations.Count)
                timeToTravel = TimeSpan.FromHours(Map.map.GetTravelDistance(travelLocations[currentMissionStep - 1], travelLocations[currentMissionStep]));
            else
                timeToTravel = TimeSpan.FromHours(Map.map.GetTravelDistance(travelLocations[currentMissionStep - 1], Player.Commander.currentShipLocation));

            this.nextLocationTime = time.gameTime.getGameTime() + timeToTravel;
            this.travelingToLocation = true;
        }

        /// <summary>
        /// Moves each node after aKey down one key and relabels its text with the old key, which is
        /// the new 1-based number. For example, removing key 1 from keys 0..2 moves key 2 to key 1,
        /// labelled NODE 2. Ascending order matters because Dictionary.Add throws if the target key
        /// hasn't been freed yet.
        /// </summary>
        void updateCurrentMissionList(int aKey)
        {
            for(int nextKey = aKey + 1; nextKey < 5; nextKey++)
            {
                string nodeInfo = string.Empty;
                if(travelLocations.TryGetValue(nextKey, out nodeInfo))
                {
                    travelLocations.Remove(nextKey);
                    GameObject textObject = GameObject.Find("nodetext_" + nodeInfo);
                    TextMesh textObjectMesh = textObject.GetComponent<TextMesh>();
                    textObjectMesh.text = "NODE " + nextKey;
                    travelLocations.Add(nextKey - 1, nodeInfo);
                }
            }
        }

        /// <summary>
        /// Resets planning state by destroying the node markers and emptying the route, name and
        /// node count; run-time fields such as currentMissionStep are left unchanged.
        /// </summary>
        public void clearData()
        {
            foreach(KeyValuePair<int, string> aKeyValue in travelLocations)
            {
                UnityEngine.Object.Destroy(GameObject.Find("node_" + aKeyValue.Value));
            }

            travelLocations.Clear();
            missionStep = 0;
            missionName = string.Empty;
        }

        /// <summary>
        /// Destroys only the map markers and keeps travelLocations, as missions.saveMissionCreation
        /// needs when storing a planned mission.
        /// </summary>
        public void removeNodes()
        {
            foreach(KeyValuePair<int, string> aKeyValue in travelLocations)
            {
                UnityEngine.Object.Destroy(GameObject.Find("node_" + aKeyValue.Value));
            }
        }
        #endregion

        #region MISSION FUNCTIONS
        /*checkIsAtMissionLocation
         * PURPOSE: 
         * CHECKS TO SEE IF THE SQUADRON IS NEAR THE MISSION LOCATION
         * DETERMINES WHEN THE SQUADRON CAN SETUP TO INTERACT WITH THAT LOCATION
         */
        public bool checkIsAtMissionLocation()
        {
            // Nothing happens until game time reaches the arrival time, and from then on this is
            // polled every update.
            if(nextLocationTime <= time.gameTime.getGameTime())
            {
                // The return leg has no node work, so arrival alone ends travel; at a node,
                // PerformMission is called on each poll until it returns true.
                if(currentMissionStep >= travelLocations.Count)
                {
                    travelingToLocation = false;
                    return true;
                }
                else if(PerformMission(travelLocations[currentMissionStep]))
                {
                    travelingToLocation = false;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Replaces the fighter list with the hangar's selection for this mission, so fighters
        /// added earlier through AddFighter are dropped.
        /// </summary>
        public void assignMissionShips()
        {
            assignedFighters = Player.Commander.commanderShip.shipHangar.getMissionFighters(this);
        }

        /// <summary>
        /// Any index at or past the node count maps to the commander ship object; other indexes
        /// parse the "x_y" value and ask Map.map for the world position.
        /// </summary>
        public Vector3 getWorldPosition(int travelLocation)
        {
            if(travelLocation >= travelLocations.Count)
                return GameObject.Find("commander_ship").transform.position;

            else
            {
                string location = travelLocations[travelLocation];
                int xLoc = Convert.ToInt32(location.Split('_')[0]);
                int yLoc = Convert.ToInt32(location.Split('_')[1]);

                return Map.map.getWorldPosition(xLoc, yLoc);
            }
        }

        /// <summary>
        /// Snaps the squad object to the node just finished, advances to the next leg and returns
        /// true. Once currentMissionStep equals the node count, it returns false and changes
        /// nothing.
        /// </summary>
        public bool incrementMissionStep()
        {
            if(currentMissionStep < travelLocations.Count)
            {
                GameObject squadron = GameObject.Find("SquadObject_" + squadNumber);
                squadron.transform.position = Map.map.getMapLocation(travelLocations[currentMissionStep]);
                currentMissionStep++;
                travelingToLocation = true;
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// True only when the hangar room reports every assigned fighter's launch bay as launched;
        /// an empty fighter list counts as launched.
        /// </summary>
        public bool checkAllLaunched()
        {
            bool allLaunched = true;

            foreach(shipSelection.Fighter aFighter in assignedFighters)
            {
                if(!((RoomsControls.hangar)(RoomsControls.rooms.getRoom(RoomsControls.rooms.getHangarID()))).isLaunched(aFighter.launchBay))
                    allLaunched = false;
            }

            return allLaunched;
        }

        /// <summary>
        /// Formats the remaining time as a newline and h:mm, with the minutes split into tens and
        /// units digits; for example, 1 hour 5 minutes gives 1:05. It also moves the squad marker,
        /// and it returns empty after arrival.
        /// </summary>
        private string GetETA()
        {
            if(nextLocationTime >= time.gameTime.getGameTime())
            {
                TimeSpan timeRemaining = nextLocationTime - time.gameTime.getGameTime();

                int hours = timeRemaining.Hours % 24;
                int minutes = (timeRemaining.Minutes % 60) / 10;
                mapObject.transform.position = getCurrentMapPosition(timeRemaining.TotalMinutes);

                return string.Format("\n{0}:{1}{2}", hours, minutes, timeRemaining.Minutes % 10);
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Uses the same origin and destination as BeginTravel and interpolates by the fraction of
        /// the leg still left, which is 1 at departure and 0 on arrival. For example, origin x 0,
        /// destination x 10 and 30 of 120 minutes left give 0.25, so x = 10 + (0 - 10) * 0.25 =
        /// 7.5.
        /// </summary>
        private Vector3 getCurrentMapPosition(double timeRemaining)
        {
            string originLocation, destinationLocation;

            if(currentMissionStep == 0) //FIRST MISSION SECTOR
            {
                originLocation = Player.Commander.currentShipLocation;
                destinationLocation = travelLocations[currentMissionStep];
            }
            else if(currentMissionStep < travelLocations.Count)
            {
                originLocation = travelLocations[currentMissionStep - 1];
                destinationLocation = travelLocations[currentMissionStep];
            }
            else
            {
                originLocation = travelLocations[currentMissionStep - 1];
                destinationLocation = Player.Commander.currentShipLocation;
            }

            double totalTimeToTravel = TimeSpan.FromHours(Map.map.GetTravelDistance(originLocation, destinationLocation)).TotalMinutes;
            double currentCompletion = timeRemaining / totalTimeToTravel;

            Vector3 originPosition = Map.map.getMapLocation(originLocation);
            Vector3 destinationPosition = Map.map.getMapLocation(destinationLocation);

            float currentXLoc = (float)(destinationPosition.x + ((originPosition.x - destinationPosition.x) * currentCompletion));
            float currentYLoc = (float)(destinationPosition.y + ((originPosition.y - destinationPosition.y) * currentCompletion));

            // Rotates the marker about the z axis to face from origin toward destination.
            Vector3 diff = destinationPosition - originPosition;

            float angle = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
            mapObject.transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);

            return new Vector3(currentXLoc, currentYLoc, 10);

        }

        /// <summary>
        /// The branch order decides the label: LAUNCHING before every fighter is out on leg 0, then
        /// the subclass caption during node work, then TRAVELLING on outbound legs. On the return
        /// leg it shows DOCKING once any pilot is docking or docked, and RETURNING TO BASE
        /// otherwise.
        /// </summary>
        private string GetStatus()
        {
            if(!checkAllLaunched() && currentMissionStep == 0)
                return "\nLAUNCHING";
            else if(isPerformingMission())
                return GetMissionCaption();
            else if(currentMissionStep < travelLocations.Count)
                return "\nTRAVELLING";

            else if(currentMissionStep == travelLocations.Count)
            {
                foreach(shipSelection.Fighter aFighter in assignedFighters)
                {
                    if(aFighter.getPilot() != null)
                    {
                        if(aFighter.getPilot().currentActivity == CrewMembers.activityTypes.activityType.DOCKING ||
                            aFighter.getPilot().currentActivity == CrewMembers.activityTypes.activityType.DOCKED)
                            return "\nDOCKING";
                    }
                }

                return "\nRETURNING TO BASE";
            }

            return string.Empty;
        }

        /// <summary>
        /// Reads the current node, so it is only valid while currentMissionStep is below the node
        /// count, as it is during node work.
        /// </summary>
        public Map.map.MapLocations GetCurrentLocationType()
        {
            return Map.map.GetMapLocationType(travelLocations[currentMissionStep]);
        }
        #endregion

        #region MISSION VIRTUAL FUNCTIONS
        /* performMission
         * PURPOSE: 
         * PERFORM SQUADRON INTERACTION WITH ITS MISSION LOCATION
         * RETURNS WHETHER THE INTERACTION IS COMPLETE
         */
        public virtual bool PerformMission(string location)
        {
            // checkIsAtMissionLocation polls this every update after arrival at a node; returning
            // true advances the mission.
            return false;
        }

        /// <summary>
        /// While this returns true, GetStatus shows GetMissionCaption instead of the travel text.
        /// </summary>
        public virtual bool isPerformingMission()
        {
            return false;
        }

        public virtual string GetMissionCaption()
        {
            return string.Empty;
        }

        /// <summary>
        /// missionInteraction calls this when the player clicks a prompt raised through
        /// NeedPlayerInteraction.
        /// </summary>
        public virtual void ContinueMission()
        {
            
        }
        #endregion

        #region MISSION UI FUNCTIONS
        /// <summary>
        /// Draws this mission's slot in the right-hand column: a 100-pixel square whose top sits at
        /// 10% of the screen height plus 100 pixels per screenPosition. A completed mission shows a
        /// button that, when clicked, docks and frees its fighters, deactivates the mission and
        /// removes it from assignedMissions.
        /// </summary>
        public void drawMissionStatus(int screenPosition)
        {
            if(missions.completedMissions.Contains(this))
            {
                if(GUI.Button(new Rect(Screen.width - 100, (Screen.height * (0.1f)) + (100 * screenPosition), 100f, 100f), "MISSION\nCOMPLETE"))
                {
                    isActive = false;

                    foreach(shipSelection.Fighter aFighter in assignedFighters)
                    {
                        aFighter.isDocked = true;
                        aFighter.assignedMission = null;
                        aFighter.performDock = false;
                    }

                    missions.assignedMissions.Remove(this);
                }
            }
            else if(missions.assignedMissions.Contains(this))
            {
                // The colours are saved and restored around the red prompt so later GUI calls
                // aren't tinted.
                Color oldColor = GUI.backgroundColor;
                Color oldFontColor = GUI.color;

                if(this.NeedPlayerInteraction)
                {
                    GUI.backgroundColor = Color.red;
                    GUI.color = Color.red;
                    missionInteraction.ShowInteraction(this, screenPosition);
                }
                else
                {
                    // The label reads the name, then the step over the node count such as 1/3,
                    // then the ETA and status lines.
                    if(GUI.Button(new Rect(Screen.width - 100, (Screen.height * (0.1f)) + (100 * screenPosition), 100f, 100f), missionName + "\n" + currentMissionStep + "/" + travelLocations.Count + GetETA() + GetStatus()))
                    {
                    }
                }

                GUI.backgroundColor = oldColor;
                GUI.color = oldFontColor;
            }
        }
        #endregion

        #region MISSION UPDATE FUNCTIONS
        /// <summary>
        /// Advances the mission one stage per call, with the else-if order setting the priority.
        /// While launching, it waits for every fighter to launch, then starts the first leg and
        /// spawns the squad marker. Docking runs once performDock is set. Otherwise it polls for
        /// arrival, and after node work it either starts the next leg or sets performDock.
        /// </summary>
        public void MissionUpdate()
        {
            if(launching)
            {
                if(checkAllLaunched())
                {
                    BeginTravel();
                    launching = false;

                    mapObject = UnityEngine.Object.Instantiate(Resources.Load("fighters/SquadObject")) as GameObject;
                    // The marker name and squadNumber both come from the first fighter's pilot
                    // cast to CrewMembers.Pilot, so the list needs at least one fighter with a
                    // Pilot.
                    mapObject.name = "SquadObject_" + ((CrewMembers.Pilot)assignedFighters[0].getPilot()).squadNumber;
                    mapObject.transform.position = Map.map.getMapLocation(Player.Commander.currentShipLocation);
                    squadNumber = ((CrewMembers.Pilot)assignedFighters[0].getPilot()).squadNumber;
                }

                isDocked = false;
            }

            //UPDATING MISSION
            else if(performDock && !isDocked)
            {
                // Each pass forces piloted fighters into DOCKING and destroys the squad marker
                // while any bay isn't docked yet. Once every piloted fighter's bay reports docked,
                // the mission goes to missions.CompleteMission; fighters without a pilot are
                // skipped.
                RoomsControls.hangar hangarRoom = (RoomsControls.hangar)(RoomsControls.rooms.getRoom(RoomsControls.rooms.getHangarID()));
                bool docked = true;

                foreach(shipSelection.Fighter aFighter in assignedFighters)
                {
                    if(aFighter.getPilot() != null)
                    {
                        if(aFighter.getPilot().currentActivity != CrewMembers.activityTypes.activityType.DOCKING && aFighter.getPilot().currentActivity != CrewMembers.activityTypes.activityType.DOCKED)
                            aFighter.getPilot().currentActivity = CrewMembers.activityTypes.activityType.DOCKING;

                        if(!hangarRoom.isDocked(aFighter.launchBay))
                        {
                            UnityEngine.Object.Destroy(GameObject.Find("SquadObject_" + ((CrewMembers.Pilot)aFighter.getPilot()).squadNumber));
                            docked = false;
                        }
                    }


                }

                if(docked)
                    missions.CompleteMission(this);
            }

            else if(this.travelingToLocation)
            {
                if(checkIsAtMissionLocation())
                {
                    performedMissionStep = true;
                }
            }

            //WHEN THE SQUAD ARRIVES AT THE MISSION LOCATION AND IT NEEDS TO PERFORM MISSION FUNCTION
            else if(this.performedMissionStep)
            {
                //RETURNS TRUE WHEN THE SQUAD HAS OTHER LOCATIONS TO TRAVEL TO
                if(incrementMissionStep())
                {
                    // With two nodes the legs run ship to node 0, node 0 to node 1, then node 1 to
                    // ship; after that last arrival, incrementMissionStep returns false.
                    BeginTravel();
                }

                //RETURNS FALSE WHEN THE SQUAD IS FINISHED MISSION AND NEEDS TO RETURN TO BASE
                else
                {
                    this.performedMissionStep = false;
                    this.performDock = true;
                }
            }
        }
        #endregion
    }
}
