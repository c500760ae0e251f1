/*
 * Declares a repairable cafe trash can whose only behaviour is a fixed bonus of 1.
 */
using UnityEngine;
using RoomsControls;
using Globals;
using PathFinding;

namespace shipObjects 
{
	class cafe_trash_can : ship_object {
		
		public cafe_trash_can()
		{
			setSize(1);
			roomType = 12;
			objectType = ObjectList.ObjectTypes.TRASH_CAN;
			name = "Trash Can";
			userLayerMod -= 2;
			interactionText.Add("Repair");
		}

		public override double GetBonus()
		{
			return 1;
		}
	}
}
