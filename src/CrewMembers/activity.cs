/*
 * Models the activities a crew member can be given: each records an activity type, a room id, the
 * ids of the life forms assigned and a crew type, with a display name. The subclasses fill these
 * fields from their constructors, and getActivityName turns an activity type into the text shown
 * for it.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Globals;
using shipObjects;

namespace CrewMembers
{
	[Serializable]
	public class activity
	{
		public activityTypes.activityType type;
		public int roomId;
		/// <summary>
		/// Holds life form ids (LifeForm.MyId), not the life forms themselves; it starts empty so
		/// the constructors can add to it.
		/// </summary>
		public List<int> assignedLifeForms = new List<int>();
		public int crewType;
		public string Name = string.Empty;

		public activity(activityTypes.activityType aType, int aRoomId, LifeForm aLifeForm)
		{

		}

		public activity()
		{

		}

		/// <summary>
		/// Reads the argument, not this instance's type; any value without a case here falls to
		/// "Doing Nothing".
		/// </summary>
		public string getActivityName(activityTypes.activityType aActivityType)
		{
			switch (aActivityType)
			{
				case activityTypes.activityType.EATING:
				return "Eating";
				case activityTypes.activityType.FREE:
				return "Free Time";
				case activityTypes.activityType.RESTROOM:
				return "Using Restroom";
				case activityTypes.activityType.JOKING:
				return "Joking Around";
				case activityTypes.activityType.IDLING:
				return "Idling";
				case activityTypes.activityType.TALKING:
				return "Talking";
				case activityTypes.activityType.DRINKING:
				return "Drinking";
				case activityTypes.activityType.USE_SHIELD_CONSOLE:
				return "Using Shield Console";
				case activityTypes.activityType.USE_WEAPON_CONSOLE:
				return "Using Weapon Console";
				case activityTypes.activityType.USE_FLIGHT_CONSOLE:
				return "Using Flight Console";
				case activityTypes.activityType.USE_COMMAND_CHAIR:
				return "Using Command Chair";
				case activityTypes.activityType.RUNNING:
				return "Running";
				case activityTypes.activityType.SALUTING:
				return "Saluting";
				case activityTypes.activityType.WALKING:
				return "Walking";
				case activityTypes.activityType.BARTEND:
				return "Bartending";
				case activityTypes.activityType.MAINTAIN_ENGINES:
				return "Maintaining Engines";
				case activityTypes.activityType.MEDIC:
				return "Healing Others";
				case activityTypes.activityType.MAINTAIN_SHIPS:
				return "Maintain Ships";
				case activityTypes.activityType.PERFORM_MAINTENANCE:
				return "Maintain Ship Objects";
				case activityTypes.activityType.GUARD_DUTY:
				return "Guard Prisoners";
				default:
				return "Doing Nothing";
			}
		}

	}

	// Class to denote commanding the shield console
	public class consoles : activity
	{
		public consoles(activityTypes.activityType aType, int aRoomId, LifeForm aLifeForm)
		{
			type = aType;
			roomId = aRoomId;
			// A null life form leaves the activity unassigned, with an empty list rather than a
			// null entry.
			if (aLifeForm != null)
			{
				assignedLifeForms.Add (aLifeForm.MyId);
			}
			crewType = 0;
			Name = "SHIELDS";
		}
		
		/// <summary>
		/// Only the name is set: type and roomId keep their defaults (the enum's zero value and 0)
		/// until they are assigned.
		/// </summary>
		public consoles()
		{
			Name = "SHIELDS";
		}
		
	}

	public class commandChair : activity
	{
		public commandChair(activityTypes.activityType aType, int aRoomId, LifeForm aLifeForm)
		{
			type = aType;
			roomId = aRoomId;
			if (aLifeForm != null)
			{
				assignedLifeForms.Add (aLifeForm.MyId);
			}
			crewType = 0;
			Name = "COMMAND";
		}
		
		public commandChair()
		{
			Name = "COMMAND";
		}
	}

	public class bartend : activity
	{
		/// <summary>
		/// Unlike the other two subclasses, this leaves Name empty and has no parameterless
		/// constructor of its own.
		/// </summary>
		public bartend(activityTypes.activityType aType, int aRoomId, LifeForm aLifeForm)
		{
			type = aType;
			roomId = aRoomId;
			if (aLifeForm != null)
			{
				assignedLifeForms.Add (aLifeForm.MyId);
			}
			crewType = 0;
		}
	}
}
