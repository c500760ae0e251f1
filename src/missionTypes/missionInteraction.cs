/*
 * Shows the player prompt for a mission that has set NeedPlayerInteraction. drawMissionStatus
 * calls ShowInteraction, which sets game speed to 0 on each draw and labels the button from the
 * current node's map location type. Clicking the button clears the flag and calls the mission's
 * ContinueMission.
 */
using UnityEngine;


namespace missionTypes
{
    public static class missionInteraction
    {
        public static void ShowInteraction(mission currentMission, int screenPosition)
        {
            time.gameTime.setGameSpeed(0);

            if(GUI.Button(new Rect(Screen.width - 100, (Screen.height * (0.1f)) + (100 * screenPosition), 100f, 100f), string.Format(GetInteractionText(currentMission.GetCurrentLocationType()))))
            {
                currentMission.NeedPlayerInteraction = false;
                currentMission.ContinueMission();
            }
        }

        private static string GetInteractionText(Map.map.MapLocations mapLocationType)
        {
            if(mapLocationType == Map.map.MapLocations.PIRATES)
                return "ALERT!!!\nPIRATES AT \nLOCATION";
            else if(mapLocationType == Map.map.MapLocations.ALIENS)
                return "ALERT!!!\nALIENS AT \nLOCATION";

            return string.Empty;
        }
    }
}
