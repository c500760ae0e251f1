/*
 * Keeps a crew member's schedule as one activity per work shift, keyed by the shift's position in
 * the workShifts enum.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

using CrewMembers;

namespace RoomsControls {
	public class crew_schedule : schedule {
		public Dictionary<int,activity> current_schedule = new Dictionary<int, activity>();
		public crew_schedule() {
			
		}

		public void initialize_schedule(LifeForm aLifeForm) {
			current_schedule.Clear ();
			// A single freeTime instance fills every slot.
			freeTime tActivity = new freeTime (activityTypes.activityType.FREE, 1, aLifeForm);
			for (int i = 0; i < Enum.GetNames(typeof(activities.workShifts)).Length;i++) {
				current_schedule.Add (i, tActivity);
			}
		}
	}
}
