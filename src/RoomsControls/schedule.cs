using CrewMembers;
using time;
using activities;
using PathFinding;
using tasks;
using Conversations;

using UnityEngine;
using Gameplay;

namespace RoomsControls
{
    /// <summary>
    /// Holds no state; the constructor does nothing.
    /// </summary>
    public class schedule
    {
        public schedule() 
        {
        }
    }
}
