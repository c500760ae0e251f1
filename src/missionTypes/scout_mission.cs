/*
 * Scouting mission that spends fifteen game minutes scanning each node before moving on.
 * PerformMission starts the timer on its first call and, once it expires, scans the node through
 * Map.map. A node whose location type isn't NOLOCATION raises NeedPlayerInteraction, and
 * ContinueMission then sends the squad on to the next leg.
 */
using System;

namespace missionTypes
{
    public class scout_mission : mission
    {
        private TimeSpan missionObjectiveTime;
        private bool scanningLocation = false;

        public scout_mission()
        {
            requiredFighter = Globals.FighterList.FighterTypes.LIGHT;
        }

        public override bool PerformMission(string location)
        {
            if(!scanningLocation)
            {
                missionObjectiveTime = time.gameTime.getGameTime() + TimeSpan.FromMinutes(15);
                scanningLocation = true;
            }
            else if(missionObjectiveTime <= time.gameTime.getGameTime())
            {
                Map.map.ScanLocation(location);

                if(Map.map.GetMapLocationType(location) != Map.map.MapLocations.NOLOCATION)
                {
                    NeedPlayerInteraction = true;
                    return false;
                }

                scanningLocation = false;
                return true;
            }

            return false;
        }

        public override void ContinueMission()
        {
            scanningLocation = false;
            // Setting performedMissionStep and clearing travelingToLocation sends MissionUpdate
            // straight to incrementMissionStep, so PerformMission isn't polled again for this
            // node.
            performedMissionStep = true;
            travelingToLocation = false;
            
        }

        public override bool isPerformingMission()
        {
            if(scanningLocation)
                return true;
            else
                return false;
        }

        public override string GetMissionCaption()
        {
            return "\nScanning Location";
        }
    }
}
