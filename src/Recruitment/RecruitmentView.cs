/*
 * Tracks which recruit list is shown (view 0 flight crew, 1 mechanics, 2 pilots) and keeps a
 * selected index into each of CompleteCrew's available lists. RecruitMember moves the selected
 * recruit into the crew. Selection changes wrap around the list. After a recruit is taken, any
 * index past the end of its shrunken list resets to 0, and UpdateRemainingView switches to another
 * non-empty list. Pilots count as available only once PilotTraining research is unlocked. The
 * accessors index the lists directly, so an empty selected list makes them throw
 * ArgumentOutOfRangeException.
 */
using CrewMembers;
using Research;
using UnityEngine;

namespace Recruitment
{
	public static class RecruitmentView
	{

		/// <summary>
		/// SetCurrentView stores any id unchecked; ids other than 0 and 1 act as pilots in
		/// getCurrentSelectedRecruit and removeCurrentSelectedRecruit.
		/// </summary>
		private static int currentView = 0;
		private static string[] abilityNames = new string[] {"INTELLECT", "LEADERSHIP", "PHYSICALITY", "PUNCTUALITY", "TEAMWORK", "WORK ETHIC"};
		private static string[] skillNames = new string[] {"CONSOLES", "HEALING", "PILOTING", "REPAIR", "SHIP SERVICES", "TARGETTING"};
		public static int currentFlightCrew = 0;
		public static int currentMechanic = 0;
		public static int currentPilot = 0;
		
		public static void SetCurrentView (int buttonId)
		{
			currentView = buttonId;
		}
		
		public static int GetCurrentViewId ()
		{
			return currentView;
		}
		
		/// <summary>
		/// Returns false and changes nothing when the crew is already at its maximum size.
		/// </summary>
		public static bool RecruitMember (Vector3 tunnelPosition)
		{
			if (CompleteCrew.currentCrew.Count < CompleteCrew.getMaxCrewSize()) {
				LifeForm tempLifeform = getCurrentSelectedRecruit ();
				CompleteCrew.addRecruit (tempLifeform, tunnelPosition);
				// The recruit leaves its available list only after addRecruit has placed it in the
				// crew.
				removeCurrentSelectedRecruit (tempLifeform);
				// Example: pilot index 2 of 3 pilots; after removal the count is 2, so 2 >= 2
				// resets the index to 0. All three indexes are checked, although only one list
				// shrank.
				currentFlightCrew = (currentFlightCrew >= CompleteCrew.availableFlightCrew.Count) ? 0 : currentFlightCrew;
				currentMechanic = (currentMechanic >= CompleteCrew.availableMechanics.Count) ? 0 : currentMechanic;
				currentPilot = (currentPilot >= CompleteCrew.availablePilots.Count) ? 0 : currentPilot;
				if (tempLifeform is FlightCrew) {
					Tutorials.TutorialManager.CompleteTutorialObjective (Tutorials.TutorialObjectives.RecruitFlightCrewMember);
				} else if (tempLifeform is Mechanic) {
					Tutorials.TutorialManager.CompleteTutorialObjective (Tutorials.TutorialObjectives.RecruitMechanic);
				} else if (tempLifeform is Pilot) {
					Tutorials.TutorialManager.CompleteTutorialObjective (Tutorials.TutorialObjectives.RecruitPilot);
				}
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Wraps a proposed index into 0..count-1: with 4 recruits, -1 becomes 3 and 4 becomes 0.
		/// Any negative value maps to the last index, and any value past the end maps to 0.
		/// </summary>
		private static int changeRecruitValue (int aChangeValue, int maxRecruits)
		{
			maxRecruits -= 1;
			if (aChangeValue < 0) {
				return maxRecruits;
			}
			if (aChangeValue > maxRecruits) {
				return 0;
			}
			return aChangeValue;
		}

		public static void changeRecruitSelection (int aRecruitSelectionChange)
		{
			// Views outside 0-2 leave every selection unchanged.
			switch (currentView) {
			case 0:
				currentFlightCrew = changeRecruitValue (currentFlightCrew + aRecruitSelectionChange, CompleteCrew.availableFlightCrew.Count);
				break;
			case 1:
				currentMechanic = changeRecruitValue (currentMechanic + aRecruitSelectionChange, CompleteCrew.availableMechanics.Count);
				break;
			case 2:
				currentPilot = changeRecruitValue (currentPilot + aRecruitSelectionChange, CompleteCrew.availablePilots.Count);
				break;
			}
		}
		
		public static string GetListedPerks ()
		{
			return getCurrentSelectedRecruit ().getPerks ();
		}
		
		public static string GetListedIssues ()
		{
			return getCurrentSelectedRecruit ().getIssues ();
		}
		
		public static LifeForm getCurrentSelectedRecruit ()
		{
			switch (currentView) {
			case 0:
				return CompleteCrew.availableFlightCrew [currentFlightCrew];
			case 1:
				return CompleteCrew.availableMechanics [currentMechanic];
			case 2:
			// Any view other than 0 or 1 falls through to the pilot list.
			default:
				return CompleteCrew.availablePilots [currentPilot];
			}
		}
		
		public static void removeCurrentSelectedRecruit (LifeForm lifeForm)
		{
			switch (currentView) {
			case 0:
				CompleteCrew.availableFlightCrew.Remove (lifeForm as FlightCrew);
				break;
			case 1:
				CompleteCrew.availableMechanics.Remove (lifeForm as Mechanic);
				break;
			case 2:
			default:
				CompleteCrew.availablePilots.Remove (lifeForm as Pilot);
				break;
			}
		}

		/// <summary>
		/// When the shown list is empty, switches to the first non-empty list in the order flight
		/// crew, mechanics, pilots. Pilots are chosen only if PilotTraining is unlocked, but
		/// leaving the pilot view needs no research check. If every list is empty, the view stays
		/// where it is.
		/// </summary>
		public static void UpdateRemainingView () {
			switch (currentView) {
			case 0:
				if (CompleteCrew.availableFlightCrew.Count == 0) {
					if (CompleteCrew.availableMechanics.Count > 0) {
						currentView = 1;
					} else if (CompleteCrew.availablePilots.Count > 0 && ResearchSystem.IsUnlockedShipControlResearch (ResearchShipControls.PilotTraining)) {
						currentView = 2;
					}
				}
				break;
			case 1:
				if (CompleteCrew.availableMechanics.Count == 0) {
					if (CompleteCrew.availableFlightCrew.Count > 0) {
						currentView = 0;
					} else if (CompleteCrew.availablePilots.Count > 0 && ResearchSystem.IsUnlockedShipControlResearch (ResearchShipControls.PilotTraining)) {
						currentView = 2;
					}
				}
				break;
			case 2:
				if (CompleteCrew.availablePilots.Count == 0) {
					if (CompleteCrew.availableFlightCrew.Count > 0) {
						currentView = 0;
					} else if (CompleteCrew.availableMechanics.Count > 0) {
						currentView = 1;
					}
				}
				break;
			}
		}

		/// <summary>
		/// Pilots count toward availability only once PilotTraining research is unlocked, matching
		/// UpdateRemainingView.
		/// </summary>
		public static bool CrewMembersAreAvailable () {
			if (CompleteCrew.availableFlightCrew.Count > 0) {
				return true;
			}
			if (CompleteCrew.availableMechanics.Count > 0) {
				return true;
			}
			if (CompleteCrew.availablePilots.Count > 0 && ResearchSystem.IsUnlockedShipControlResearch (ResearchShipControls.PilotTraining)) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns an empty string for views outside 0-2, unlike getCurrentSelectedRecruit, which
		/// falls back to pilots.
		/// </summary>
		public static string getFullRecruitName () {
			string fullName = string.Empty;
			switch (currentView) {
			case 0:
				fullName = CompleteCrew.availableFlightCrew[currentFlightCrew].firstName + " " + CompleteCrew.availableFlightCrew[currentFlightCrew].lastName;
				break;
			case 1:
				fullName = CompleteCrew.availableMechanics[currentMechanic].firstName + " " + CompleteCrew.availableMechanics[currentMechanic].lastName;
				break;
			case 2:
				fullName = CompleteCrew.availablePilots[currentPilot].firstName + " " + CompleteCrew.availablePilots[currentPilot].lastName;
				break;
			}
			return fullName;
		}
	}
}
