/*
 * Turns crew activity data into display text: GetActivityTypeString maps each activityType value
 * to a status phrase, GetActivities picks the list of assignable activity names by crew kind, and
 * GetActivityName maps an activity object back to a name. The two name arrays and GetActivityName
 * use the same strings, so a spelling changed in one place has to change in the other. The class
 * holds no state besides two fixed arrays, and every method is a pure lookup.
 */
using System;
using UnityEngine;

namespace CrewMembers
{
	public static class activities
	{
		/// <summary>
		/// Five shift values, numbered 0 to 4 in declaration order because none has an explicit
		/// value; COMBAT sits in the same enum as the daily shifts.
		/// </summary>
		public enum workShifts
		{
			MORNING,
			MIDDAY,
			AFTERNOON,
			EVENING,
			COMBAT
		}

		/// <summary>
		/// Names offered to Mechanic crew, in display order, with free time at index 0; each entry
		/// other than free time matches a string GetActivityName returns for one activity class.
		/// </summary>
		private static string[] mechanicActivities =  {"Free Time", "Fix Generators", "Fix Fighters", "Fix Ship Objects"};
		
		/// <summary>
		/// Names offered to every crew member that is not a Mechanic; "Free Time" is at index 0
		/// here as well.
		/// </summary>
		private static string[] flightCrewActivities = {"Free Time", "Flight Console", "Heal Others", "Shields", "Weapon Systems"};


		/// <summary>
		/// Returns the player-facing phrase for one activity step. Several values share a phrase,
		/// such as USE_WEAPON_CONSOLE and MOVING_TO_WEAPON_CONSOLE, so the label stays the same
		/// while a crew member walks to a station. PERFORM_BARTENDING and BARTEND, and
		/// MOVING_TO_BAR and MOVING_TO_FULL_BAR, also give identical text.
		/// </summary>
		public static string GetActivityTypeString(activityTypes.activityType aActivityType)
		{
			switch (aActivityType)
			{
				case activityTypes.activityType.WALKING:
				return "Walking";
				case activityTypes.activityType.RUNNING:
				return "Running";
				case activityTypes.activityType.WALK_TO_CAFE:
				return "Heading to cafeteria";
				case activityTypes.activityType.GET_FOOD:
				return "Getting food";
				case activityTypes.activityType.MOVE_TO_CAFE_TABLE:
				return "Sitting to eat";
				case activityTypes.activityType.EATING:
				return "Eating";
				// Stacked case labels fall through to one return, so URINATE and RESTROOM show the
				// same text.
				case activityTypes.activityType.URINATE:
				case activityTypes.activityType.RESTROOM:
				return "Using the restroom";
				case activityTypes.activityType.MOVING_TO_CONSOLE:
				case activityTypes.activityType.USE_SHIELD_CONSOLE:
				return "Moving to shield console";
				case activityTypes.activityType.USING_SHIELD_CONSOLE:
				return "Keeping shields online";
				case activityTypes.activityType.DRINKING:
				return "Taking a drink";
				case activityTypes.activityType.TALKING:
				return "Talking iwth crew";
				case activityTypes.activityType.JOKING:
				return "Telling a joke";
				case activityTypes.activityType.SALUTING:
				return "Saluting";
				case activityTypes.activityType.IDLING:
				return "Not doing anything";
				case activityTypes.activityType.FREE:
				return "Enjoying freetime";
				case activityTypes.activityType.BARTEND:
				return "Bartending";
				case activityTypes.activityType.MAINTAIN_ENGINES:
				return "Maintaining the engines";
				case activityTypes.activityType.MOVING_TO_ENGINES:
				return "Moving to engines";
				case activityTypes.activityType.FIXING_ENGINES:
				return "Fixing the engines";
				case activityTypes.activityType.MOVING_TO_SHIELD_STORAGE:
				return "Moving to shields storage";
				case activityTypes.activityType.USING_SHIELD_STORAGE:
				return "Filling shield storage";
				case activityTypes.activityType.MOVING_TO_WEAPON_STORAGE:
				return "Moving to weapons storage";
				case activityTypes.activityType.USING_WEAPON_STORAGE:
				return "Filling weapons storage";
				case activityTypes.activityType.MEDIC:
				return "Healing others";
				case activityTypes.activityType.MOVING_TO_MEDICAL_DESK:
				case activityTypes.activityType.SIT_AT_MED_DESK:
				return "Moving to medical desk";
				case activityTypes.activityType.SITTING_AT_MED_DESK:
				return "Sitting at medical desk";
				case activityTypes.activityType.ATTENDING_BRIEFING:
				return "Attending briefing";
				case activityTypes.activityType.SITTING_BRIEFING_ROOM:
				return "Sitting in briefing room";
				case activityTypes.activityType.RELAXING:
				return "Relaxing";
				case activityTypes.activityType.MOVING_TO_BAR_TABLE:
				return "Moving to bar table";
				case activityTypes.activityType.USING_BAR_TABLE:
				case activityTypes.activityType.SIT_BAR_CHAIR:
				return "Sitting at bar chair";
				case activityTypes.activityType.WALK_TO_BATHROOM:
				return "Heading to restroom";
				case activityTypes.activityType.BEGIN_SHOWER:
				case activityTypes.activityType.SHOWERING:
				return "Using the shower";
				case activityTypes.activityType.BEGIN_TOILET:
				case activityTypes.activityType.USING_TOILET:
				return "Using the toilet";
				case activityTypes.activityType.WALK_TO_CREW_QUARTERS:
				return "Heading to crew quarters";
				case activityTypes.activityType.WALK_TO_BED:
				return "Heading to bed";
				case activityTypes.activityType.SLEEPING:
				return "Sleeping";
				case activityTypes.activityType.BEGIN_MISSION:
				return "Beginning mission";
				case activityTypes.activityType.MOVING_TO_SHIP:
				return "Moving to fighter";
				case activityTypes.activityType.LAUNCHING_SHIP:
				return "Launching fighter";
				case activityTypes.activityType.IN_FLIGHT:
				return "Outside of ship";
				case activityTypes.activityType.SCRAMBLING_TO_FIGHTER:
				return "Scrambling to fighter";
				case activityTypes.activityType.USE_COMMAND_CHAIR:
				case activityTypes.activityType.MOVING_TO_COMMAND_CHAIR:
				return "Moving to command chair";
				case activityTypes.activityType.USE_WEAPON_CONSOLE:
				case activityTypes.activityType.MOVING_TO_WEAPON_CONSOLE:
				return "Moving to weapon console";
				case activityTypes.activityType.USING_WEAPON_CONSOLE:
				return "Using weapon console";
				case activityTypes.activityType.USE_FLIGHT_CONSOLE:
				case activityTypes.activityType.MOVING_TO_FLIGHT_CONSOLE:
				return "Moving to flight console";
				case activityTypes.activityType.USING_FLIGHT_CONSOLE:
				return "Using flight console";
				case activityTypes.activityType.MOVING_TO_BAR:
				return "Heading to bar";
				case activityTypes.activityType.PERFORM_BARTENDING:
				return "Bartending";
				case activityTypes.activityType.MAINTAIN_SHIPS:
				return "Maintaining fighters";
				case activityTypes.activityType.PERFORM_MAINTENANCE:
				return "Performing maintenance";
				case activityTypes.activityType.MOVING_TO_FULL_BAR:
				return "Heading to bar";
				case activityTypes.activityType.USING_FULL_BAR:
				case activityTypes.activityType.SIT_FULL_BAR:
				return "At the bar";
				case activityTypes.activityType.MOVING_TO_GAME_BOARD:
				case activityTypes.activityType.SIT_GAME_BOARD:
				return "Headed to game board";
				case activityTypes.activityType.USING_GAME_BOARD:
				return "Using game board";
				case activityTypes.activityType.GUARD_DUTY:
				return "Heading to guard duty";
				case activityTypes.activityType.MOVING_TO_REPAIR_OBJECT:
				return "Heading to repair";
				case activityTypes.activityType.BEGIN_REPAIR_OBJECT:
				return "Repairing";
				case activityTypes.activityType.MOVING_TO_FIX_SHIP:
				case activityTypes.activityType.FIXING_SHIP:
				return "Fixing fighter";
				case activityTypes.activityType.MOVING_TO_RANDOM_ROOM:
				case activityTypes.activityType.WANDER_SHIP:
				return "Wandering the ship";
				case activityTypes.activityType.WALK_TO_MEDICAL_BED:
				case activityTypes.activityType.MOVING_TO_HEAL:
				return "Attempting to heal";
				case activityTypes.activityType.HEALING_CREW:
				return "Healing the crew";
				case activityTypes.activityType.DOCKING:
				case activityTypes.activityType.DOCKED:
				return "Docking the fighter";
				case activityTypes.activityType.WAIT_ON_FOOD:
				return "Waiting on food";
				case activityTypes.activityType.OPEN_ARMOR:
				return "Opening fighter";
				case activityTypes.activityType.CLOSE_ARMOR:
				return "Closing fighter";
				case activityTypes.activityType.MOVING_TO_LAUNCH:
				return "Peparing to launch";
				case activityTypes.activityType.USING_COMMAND_CHAIR:
				return "Using command chair";
				// Any activityType without a case of its own lands here, so a value not named
				// above shows this generic text.
				default:
				return "Moving around ship";
			}
		}

		/// <summary>
		/// Chooses the activity menu by runtime type: a Mechanic, or any subclass of it, gets
		/// mechanicActivities, and anything else gets flightCrewActivities, including null because
		/// 'is' is false for null. The static array itself is returned rather than a copy, so
		/// writing into it changes the list for every later caller.
		/// </summary>
		public static string[] GetActivities(LifeForm aLifeForm)
		{
			if (aLifeForm is Mechanic)
			{
				return mechanicActivities;
			}else{
				return flightCrewActivities;
			}
		}

		/// <summary>
		/// Maps an activity instance back to its menu name by testing its runtime type against each
		/// class in turn. The first match wins, so if one of these classes derives from another,
		/// its place in the chain decides the name. commandChair yields "Command", a string in
		/// neither array.
		/// </summary>
		public static string GetActivityName(activity selectedActivity)
		{
			if (selectedActivity is freeTime) {
				return "Free Time";
			} else if (selectedActivity is performShipMaintenance) {
				return "Fix Ship Objects";
			} else if (selectedActivity is maintain_ships) {
				return "Fix Fighters";
			} else if (selectedActivity is maintain_engines) {
				return "Fix Generators";
			} else if (selectedActivity is flightConsoles) {
				return "Flight Console";
			} else if (selectedActivity is healing) {
				return "Heal Others";
			} else if (selectedActivity is consoles) {
				return "Shields";
			} else if (selectedActivity is weaponConsoles) {
				return "Weapon Systems";
			} else if (selectedActivity is commandChair) {
				return "Command";
			}
			// Fallback for a null argument and for any activity class not tested above; it equals
			// index 0 of both lists.
			return "Free Time";
		}
	}
}
