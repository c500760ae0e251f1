/*
 * Keeps the mission lifecycle in three static lists: planned missions in createdMissions,
 * dispatched ones in assignedMissions and finished ones in completedMissions. Planning edits the
 * single newMission through addNode until saveMissionCreation stores it. AssignMission moves a
 * mission to assigned, and MissionUpdate drives each active assigned mission. CompleteMission adds
 * a mission to completedMissions, where its status slot stays until the player clicks it.
 */
using System.Collections.Generic;
using UnityEngine;


namespace missionTypes
{
    public static class missions
    {
        //NEW MISSION VARIABLES
        public static List<mission> createdMissions = new List<mission>();
        public static List<mission> assignedMissions = new List<mission>();
        public static List<mission> completedMissions = new List<mission>();
        public static mission newMission = new scout_mission();
        /// <summary>
        /// Index into createdMissions; GetSelectedMission resets it to 0 when it is out of range.
        /// </summary>
        public static int SelectedMission = 0;
        public static bool creatingMission = false;

        public static void drawMissionCreation()
        {

        }

        public static void addNode(string aNodeInfo)
        {
            newMission.addTravelLocation(aNodeInfo);
        }

        /// <summary>
        /// Cycles the selection and wraps to 0 after the last mission; for example, with three
        /// missions, 2 goes to 0.
        /// </summary>
        public static void ChangeSelectedMission()
        {
            if((createdMissions.Count == 0) || (createdMissions.Count - 1 == SelectedMission))
                SelectedMission = 0;

            else
                SelectedMission++;
        }

        /// <summary>
        /// Stores newMission only if its name is non-empty, no created or assigned mission shares
        /// the name, and it has at least one node. Otherwise nothing changes and creation stays
        /// open. On success the map markers are removed but the route is kept.
        /// </summary>
        public static void saveMissionCreation()
        {
            bool saveMission = true;

            if(notValidName())
                return;

            foreach(mission aMission in createdMissions)
            {
                if(aMission.missionName == newMission.missionName)
                    saveMission = false;
            }

            foreach(mission aMission in assignedMissions)
            {
                if(aMission.missionName == newMission.missionName)
                    saveMission = false;
            }

            if(saveMission)
            {
                if(newMission.missionStep > 0)
                {
                    createdMissions.Add(newMission);
                    newMission.removeNodes();
                    creatingMission = false;
                }
            }
        }

        private static bool notValidName()
        {
            if(newMission.missionName == string.Empty)
                return true;

            return false;
        }

        /// <summary>
        /// Only a mission in createdMissions moves to assignedMissions; any other mission is
        /// ignored.
        /// </summary>
        public static void AssignMission(mission aMission)
        {
            if(createdMissions.Contains(aMission))
            {
                assignedMissions.Add(aMission);
                createdMissions.Remove(aMission);
                
            }
        }

        public static mission GetSelectedMission()
        {
            if(createdMissions.Count == 0)
                return null;

            if(SelectedMission >= createdMissions.Count)
                SelectedMission = 0;

            return createdMissions[SelectedMission];
        }

        public static void cancelMissionCreation()
        {
            creatingMission = false;
            newMission.clearData();
        }

        /// <summary>
        /// Active completed missions take the top slots, then active assigned ones not already
        /// drawn, so each gets one slot; for example, one completed and two assigned use positions
        /// 0, 1 and 2.
        /// </summary>
        public static void drawMissionStatuses()
        {
            int screenPosition = 0;

            foreach(mission aMission in completedMissions)
            {
                if(aMission.isActive)
                    aMission.drawMissionStatus(screenPosition++);
            }

            foreach(mission aMission in assignedMissions)
            {
                if(!completedMissions.Contains(aMission) && aMission.isActive)
                    aMission.drawMissionStatus(screenPosition++);
            }
        }

        private static void ClearFighters(mission aMission)
        {
            foreach(shipSelection.Fighter aFighter in aMission.assignedFighters)
            {
                aFighter.assignedMission = null;
            }
        }

        /// <summary>
        /// Frees the fighters and adds the mission to completedMissions once. A mission from
        /// createdMissions is also removed from that list, while one from assignedMissions stays
        /// there until its complete button is clicked.
        /// </summary>
        public static void CompleteMission(mission aMission)
        {
            if(createdMissions.Contains(aMission))
            {
                ClearFighters(aMission);

                if(!completedMissions.Contains(aMission))
                    completedMissions.Add(aMission);

                createdMissions.Remove(aMission);
            }
            else if(assignedMissions.Contains(aMission))
            {
                ClearFighters(aMission);

                if(!completedMissions.Contains(aMission))
                    completedMissions.Add(aMission);
            }
        }

        /// <summary>
        /// The break means at most one completed mission is removed from createdMissions per call;
        /// repeated updates clear the rest.
        /// </summary>
        private static void CleanMissions()
        {
            foreach(mission aMission in completedMissions)
            {
                if(createdMissions.Contains(aMission))
                {
                    createdMissions.Remove(aMission);
                    break;
                }
            }
        }

        /// <summary>
        /// Only active assigned missions are updated on each call.
        /// </summary>
        public static void MissionUpdate()
        {
            CleanMissions();

            foreach (mission aMission in assignedMissions)
            {
                if (aMission.isActive)
                {
                    aMission.MissionUpdate();
                }
            }
        }
    }
}
