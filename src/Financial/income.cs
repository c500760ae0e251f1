/*
 * Logs object returns under the current game time in a shared dictionary, and ReturnObject always
 * returns zero.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Financial
{
    public static class income
    {
        private static Dictionary<System.TimeSpan, string> incomeTime = new Dictionary<System.TimeSpan, string>();
        public static uint ReturnObject(shipObjects.ship_object aShipObject)
        {
            string log = string.Empty;
            // The first return at a given game time creates the entry; later returns at that same
            // time append a newline-separated marker to the existing text.
            if (!incomeTime.TryGetValue(time.gameTime.getGameTime(), out log))
            {
                incomeTime.Add(time.gameTime.getGameTime(), "OBJECT RETURN, ");
            }
            else
            {
                incomeTime[time.gameTime.getGameTime()] = log + "\nOBJECT RETURN, ";
            }
            return 0;
        }
    }
}
