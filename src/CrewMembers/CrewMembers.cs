/*
 * Declares the crew enums: personality issues and perks, attribute and skill indices, and the
 * activity states a crew member can be in. Only names and values are defined here; nothing in this
 * file reads them.
 */
namespace CrewMembers
{
	/// <summary>
	/// Members run from 0 to 9 in declaration order.
	/// </summary>
	public enum Issues
	{
		AlwaysHungry = 0,
		DiseaseProne,
		Lazy,
		Lethargic,
		Loner,
		Slob,
		SlowEater,
		SlowLearner,
		WeakBladder,
		AvoidsWork
	};

	/// <summary>
	/// Starts at 10, so its ten members take 10 to 19 and never share an integer value with an
	/// Issues member.
	/// </summary>
	public enum Perks
	{
		BornLeader = 10,
		EagerToWork,
		Energetic,
		FastEater,
		QuickHealer,
		QuickLeaner,
		HardWorker,
		Hygienic,
		LeadByExample,
		WorkingIntelligently
	};

	/// <summary>
	/// Both nested enums number their six members from 0 to 5.
	/// </summary>
	public static class Stats
	{
		public enum Attributes
		{
			INTELLECT = 0,
			LEADERSHIP,
			PHYSICALITY,
			PUNCTUALITY,
			TEAMWORK,
			WORK_ETHIC
		};

		public enum Skills
		{
			CONSOLES = 0,
			HEALING,
			PILOTING,
			REPAIR,
			SHIP_SERVICES,
			TARGETING
		};
	}

    /// <summary>
    /// Holds one enum only, reached as activityTypes.activityType, e.g.
    /// activityTypes.activityType.EATING.
    /// </summary>
    public static class activityTypes
    {

        /// <summary>
        /// Only WALKING has an explicit value, so every member is numbered by position. Inserting
        /// or removing one shifts the integer value of all members after it, which changes the
        /// meaning of any value stored or compared as a number. Blank lines group related states
        /// but do not affect numbering.
        /// </summary>
        public enum activityType
        {
            WALKING = 0,
            RUNNING,

            WALK_TO_CAFE,
            GET_FOOD,
            MOVE_TO_CAFE_TABLE,
            EATING,

            URINATE,
            RESTROOM,
            MOVING_TO_CONSOLE,
            USE_SHIELD_CONSOLE,
            USING_SHIELD_CONSOLE,
            DRINKING,

            TALKING,
            JOKING,

            SALUTING,
            IDLING,
            FREE,

            BARTEND,
            MAINTAIN_ENGINES,
            MOVING_TO_ENGINES,
            FIXING_ENGINES,

            MEDIC,
            MOVING_TO_MEDICAL_DESK,
            SIT_AT_MED_DESK,
            SITTING_AT_MED_DESK,

            ATTENDING_BRIEFING,
            SITTING_BRIEFING_ROOM,
            RELAXING,

            MOVING_TO_BAR_TABLE,
            USING_BAR_TABLE,
            SIT_BAR_CHAIR,

            WALK_TO_BATHROOM,
            BEGIN_SHOWER,
            SHOWERING,
            BEGIN_TOILET,
            USING_TOILET,

            WALK_TO_CREW_QUARTERS,
            WALK_TO_BED,
            SLEEPING,

            BEGIN_MISSION,
            MOVING_TO_SHIP,
            LAUNCHING_SHIP,
            IN_FLIGHT,

            SCRAMBLING_TO_FIGHTER,
            USE_WEAPON_CONSOLE,
            MOVING_TO_WEAPON_CONSOLE,
            USING_WEAPON_CONSOLE,

            USE_FLIGHT_CONSOLE,
            MOVING_TO_FLIGHT_CONSOLE,
            USING_FLIGHT_CONSOLE,

            MOVING_TO_BAR,
            PERFORM_BARTENDING,

            MAINTAIN_SHIPS,
            PERFORM_MAINTENANCE,


            MOVING_TO_FULL_BAR,
            USING_FULL_BAR,
            SIT_FULL_BAR,

            MOVING_TO_GAME_BOARD,
            USING_GAME_BOARD,
            SIT_GAME_BOARD,

            GUARD_DUTY,
            MOVING_TO_REPAIR_OBJECT,
            BEGIN_REPAIR_OBJECT,
            MOVING_TO_FIX_SHIP,
            FIXING_SHIP,
            MOVING_TO_RANDOM_ROOM,

            WALK_TO_MEDICAL_BED,
            MOVING_TO_HEAL,
            HEALING_CREW,
            DOCKING,
            DOCKED,
            WAIT_ON_FOOD,

            OPEN_ARMOR,
            CLOSE_ARMOR,

            MOVING_TO_LAUNCH,
            WANDER_SHIP,
            USE_COMMAND_CHAIR,
            MOVING_TO_COMMAND_CHAIR,

            USING_COMMAND_CHAIR,
            MOVING_TO_SHIELD_STORAGE,
            USING_SHIELD_STORAGE,
            MOVING_TO_WEAPON_STORAGE,
            USING_WEAPON_STORAGE,

            /// <summary>
            /// These trailing members continue the same consecutive numbering after
            /// USING_WEAPON_STORAGE.
            /// </summary>
            AI_ORDERED,
            NEED_FUN,
            NEED_EMPTY_BLADDER,
            NEED_CLEAN,
            NEED_EAT,
            NEED_SLEEP,
            NEED_HEALTH,
            CANT_DO_AI_ORDER,
            ALREADY_DOING_THAT

        };

    }

}
