/*
 * A repairable vending machine that can send any crew member to eat, not just flight crew.
 * Ordering a crew member here clears their task and flags a need fix, then starts WALK_TO_CAFE. A
 * crew member already in a food activity is told they are busy. GetBonus and GetProductionAmount
 * report a fixed value of 1.
 */
using UnityEngine;
using CrewMembers;
using RoomsControls;

namespace shipObjects
{
	public class vending_machine:ship_object
		{

		public vending_machine() {
			setSize(2);
			roomType = 12;
			objectType = Globals.ObjectList.ObjectTypes.VENDING_MACHINE;
			setMaxUsers(1);
			interactionText.Add("Repair");
			name = "Vending Machine";
		IsUniqueLoc = true;
		uniqueLoc = 0;
		}

		public override double GetBonus()
		{
			return 1;
		}

		public override void objectClick(GameObject gameObject, room aCurrentRoom) {
			currentRoom = aCurrentRoom;


		}

		public override void interactionOption (int interactionChoice)
		{
			if (interactionChoice == 0) {
				repairRequest (interactionChoice);
			}
		}

		/// <summary>
		/// The five food activities count as already performing the order. Any other activity is
		/// dropped, and fixingNeed is set before WALK_TO_CAFE starts, so the walk runs as an
		/// AI-ordered need fix.
		/// </summary>
		public override void CrewOverrideUseObject (CrewMembers.LifeForm crewLifeForm, int roomId)
		{
			switch (crewLifeForm.currentActivity) {
			case activityTypes.activityType.WALK_TO_CAFE:
			case activityTypes.activityType.GET_FOOD:
			case activityTypes.activityType.MOVE_TO_CAFE_TABLE:
			case activityTypes.activityType.EATING:
			case activityTypes.activityType.WAIT_ON_FOOD:
			{
				crewLifeForm.AlreadyPerformingOrder ();
				break;
			}
			default:
			{
				crewLifeForm.clearActivity ();
				crewLifeForm.RemoveCurrentObject ();
				crewLifeForm.currentAnimation.stopTraveling ();
				crewLifeForm.currentNeeds.fixingNeed = true;
				crewLifeForm.SetAIOrdered (true, false);
				crewLifeForm.performActivity (activityTypes.activityType.WALK_TO_CAFE, roomId);
				break;
			}
			}
		}

		public override void CrewUseObjectHover (CrewMembers.LifeForm currentCrewMember)
	{
		// Shown for every crew member type, using the hovered crew member's own name.
		Cursor.SetCursor(Globals.GlobalVariables.eatingCursor, Vector2.zero, CursorMode.Auto);
		CanvasControls.CanvasController.ShowInteractionTooltip ("EAT ORDER", "Order " + currentCrewMember.firstName + " to eat");
	}

		public override string GetStatus()
		{
			// Reports ONLINE whenever the machine is not broken; it has no idle state.
			if (isBroken())
				return "BROKEN";
			else
				return "ONLINE";
		}

		public override string GetProductionAmount ()
		{
			return "<color=green>+</color>1 HUNGER REDUCTION";
		}
			
	}
}
