using CrewMembers;

namespace RoomsControls
{
    /// <summary>
    /// The ship's crew shifts. The schedule boards raise viewSchedule; the bottom panel and the
    /// crew roster change a crew member's job for one shift.
    /// </summary>
    public static class ship_schedule
    {
        public static bool viewSchedule = false;

        /// <summary>
        /// Puts the job into the crew member's schedule for the shift. Flight crew jobs are 0 free
        /// time, 1 consoles, 2 medbay, 3 shields, 4 weapons, 5 command; mechanic jobs are 0 free
        /// time, 1 engines, 2 fighters, 3 equipment. workShiftId is an activities.workShifts
        /// value. LifeForm.checkSchedule sends the crew member to the job when the shift comes.
        /// </summary>
        public static void ChangeSchedule(int jobIndex, LifeForm crew, int workShiftId)
        {
            activity job = (crew is Mechanic) ? GetMechanicJob(jobIndex, crew) : GetFlightCrewJob(jobIndex, crew);
            if (job == null)
            {
                CompleteCrew.removeCrewSchedule(crew, workShiftId, null);
            }
            else
            {
                CompleteCrew.updateCrewSchedule(crew, workShiftId, job);
            }
        }

        /// <summary>
        /// Null for free time and for an index that names no job.
        /// </summary>
        private static activity GetFlightCrewJob(int jobIndex, LifeForm crew)
        {
            switch (jobIndex)
            {
                case 1:
                    return new flightConsoles(activityTypes.activityType.USE_FLIGHT_CONSOLE, rooms.getRoomCommandDeckID(), crew);
                case 2:
                    return new healing(activityTypes.activityType.MEDIC, rooms.getRoomMedicalID(), crew);
                case 3:
                    return new consoles(activityTypes.activityType.USE_SHIELD_CONSOLE, rooms.getRoomCommandDeckID(), crew);
                case 4:
                    return new weaponConsoles(activityTypes.activityType.USE_WEAPON_CONSOLE, rooms.getRoomCommandDeckID(), crew);
                case 5:
                    return new commandChair(activityTypes.activityType.USE_COMMAND_CHAIR, rooms.getRoomCommandDeckID(), crew);
                default:
                    return null;
            }
        }

        private static activity GetMechanicJob(int jobIndex, LifeForm crew)
        {
            switch (jobIndex)
            {
                case 1:
                    return new maintain_engines(activityTypes.activityType.MAINTAIN_ENGINES, rooms.getRoomEnginesID(), crew);
                case 2:
                    return new maintain_ships(activityTypes.activityType.MAINTAIN_SHIPS, rooms.getHangarID(), crew);
                case 3:
                    return new performShipMaintenance(activityTypes.activityType.PERFORM_MAINTENANCE, rooms.getHangarID(), crew);
                default:
                    return null;
            }
        }
    }
}
