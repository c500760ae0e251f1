/*
 * Holds a static list of captain's log lines that callers can add to or remove from. Each read
 * first adds status lines based on crew size and shield level. It then returns the newest five
 * lines joined by newlines and drops the oldest entry when more than ten are stored. The whole
 * list is written to and read back from an ES2 file under one tag.
 */
using UnityEngine;
using System.Collections.Generic;
using CrewMembers;
using Player;

namespace shipEvents
{
    /*  Used to pass ship messages back on the captain's log */
    public static class ShipMessages
    {
        private static List<string> shipMessages = new List<string>();
        /*  Called to get the five most recent ship message */
        public static string getCurrentShipMessage()
        {
            UpdateShipMessages();
            string returnMessage = string.Empty;
            // Starts five from the end: with 8 messages, entries 3 to 7 are shown, and with five
            // or fewer, all of them are.
            int counter = (shipMessages.Count > 5) ? (shipMessages.Count - 5) : 0;
            for (int i = counter; i < shipMessages.Count; i++)
            {
                returnMessage = returnMessage + shipMessages[i] + "\n";
            }
            // Trims only one entry per read, after the text is built, so the list can stay above
            // ten until enough reads catch up.
            if(shipMessages.Count > 10)
            {
                shipMessages.RemoveAt(0);
            }
            return returnMessage;
        }
        /*  To add a message to the list */
        public static void AddMessage(string message, bool checkIfAdded)
        {
            // With checkIfAdded, a message already in the list is not added again; without it,
            // duplicates are kept.
            if(checkIfAdded && shipMessages.Contains(message))
            {
                return;
            }
            shipMessages.Add(message);
        }
        public static void RemoveMessage(string message)
        {
            if(shipMessages.Contains(message))
            {
                // Removes only the first matching entry.
                shipMessages.Remove(message);
            }
        }
        /*  Checks to see if any unique message should be displayed. */
        private static void UpdateShipMessages()
        {
            // Status lines use the duplicate check, so each appears once while it is still in the
            // list and can return after trimming drops it.
            if (CompleteCrew.currentCrew.Count > CompleteCrew.maxCrewSize)
            {
                string message = "<color=red>Error</color> - Additional Beds Required";
                AddMessage(message, true);
            }
            // The float casts below avoid integer division in the ratio. For example, 20 of 100
            // shields gives 0.2, which is under 0.25, so shields read as low.
            if (Commander.commanderShip.currentShield == 0)
            {
                AddMessage("Shields Are Down", true);
            }
            else if (((float)Commander.commanderShip.currentShield / (float)Commander.commanderShip.fullShields) < .25)
            {
                AddMessage("Shields Are Low", true);
            }
            else
            {
                AddMessage("All Systems Operational", true);
            }
        }

        public static void SaveShipMessages(string fileName)
        {
            ES2.Save<string>(shipMessages, fileName + "?tag=ShipMessages");
        }
        public static void ClearShipMessages()
        {
            shipMessages.Clear();
        }
        public static void LoadShipMessages(string fileName)
        {
            // Without a saved tag, the log stays empty after clearing.
            ClearShipMessages();
            if (ES2.Exists(fileName + "?tag=ShipMessages"))
            {
                shipMessages = ES2.LoadList<string>(fileName + "?tag=ShipMessages");
            }
        }
    }
}
