/*
 * Logs each object purchase under the game time it happened, so several purchases at the same time
 * share one entry, separated by newlines.
 */
using UnityEngine;
using System.Collections.Generic;
using shipObjects;
using Financial;


namespace Financial
{
	public static class expenses
	{
		private static Dictionary<System.TimeSpan,string> expenseTime = new Dictionary<System.TimeSpan, string>();
		
		public static uint PurchaseObject( ship_object aShipObject ){
			string currentInput = string.Empty;
			// A missing key starts a new entry for this time, while an existing key gets the
			// purchase appended to its text.
			if( !expenseTime.TryGetValue(time.gameTime.getGameTime(),out currentInput) ){
				expenseTime.Add(time.gameTime.getGameTime(), "OBJECT PURCHASE, ");	
			}
			else{
				expenseTime[ time.gameTime.getGameTime() ] = currentInput + "\nOBJECT PURCHASE, ";
			}
			return 0;
		}

	}
}
