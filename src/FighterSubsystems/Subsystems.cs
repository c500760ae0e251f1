using System.Collections.Generic;

namespace FighterSubsystems
{
    /// <summary>
    /// What a fighter carries in one of its subsystem slots.
    /// </summary>
    public class Subsystem
    {
    }

    public static class Subsystems
    {
        private static Dictionary<int, Subsystem> AllSubsystems = new Dictionary<int, Subsystem>();

        /// <summary>
        /// Runs once per session; later calls leave the list as it is.
        /// </summary>
        public static void InitializeSubsystems()
        {
            if (AllSubsystems.Count == 0)
            {
                AllSubsystems.Add(0, new Subsystem());
            }
        }

        /// <summary>
        /// InitializeSubsystems must have run.
        /// </summary>
        public static Subsystem GetSubsystem(int subsystemId)
        {
            return AllSubsystems[subsystemId];
        }
    }
}
