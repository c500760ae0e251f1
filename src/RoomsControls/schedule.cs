/*
 * Declares a schedule class with only an empty constructor.
 */
using CrewMembers;
using time;
using PathFinding;

using UnityEngine;

namespace RoomsControls
{
    public class schedule
    {
        public schedule() 
        {
        }
    }
}
