using Player;
using Tutorials;
using UnityEngine;
using UnityEngine.UI;

namespace SectorSystem
{
    /// <summary>
    /// The sector map's location icons, sectorLocation_0 to sectorLocation_6: each passes its index
    /// and sends the ship there unless it is already cleared. Arriving starts the location's event.
    /// The FTL button, EngageFTLButton, is shown once the sector is cleared and opens the galaxy map.
    /// </summary>
    public class SectorTravelScript : MonoBehaviour
    {
        public void SelectSectorLocation(int selectedOption)
        {
            if (SectorManager.IsValidLocation(selectedOption))
            {
                // Found before ChosenOption hides the map, since GameObject.Find sees only active
                // objects.
                GameObject shipLocation = GameObject.Find("ShipLocation");
                Vector3 destination = GameObject.Find("sectorLocation_" + selectedOption).transform.position;

                SectorManager.ChosenOption(selectedOption);
                commander_controls.SetNewTravelDestination(shipLocation, destination, Vector3.Distance(shipLocation.transform.position, destination));
                TutorialManager.CompleteTutorialObjective(TutorialObjectives.SelectSectorLocation);
            }
        }

        public void EngageFTL()
        {
            if (GameObject.Find("EngageFTLButton").GetComponent<Image>().enabled)
            {
                SectorManager.EngageFTL(true);
            }
        }
    }
}
