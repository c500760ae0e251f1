/*
 * A unique wall monitor that toggles the shared commander_controls.AutoPilotEnabled flag and
 * mirrors it on screen. Interaction 0 flips the flag, marks the flight-system tutorial objective
 * when the flag turns on, and then calls useObject. useObject relabels the single menu entry,
 * plays the matching animation and restores durability. The Animator is fetched lazily, so
 * playAnimation still works when the constructor had no game object to read it from.
 */
using UnityEngine;
using Tutorials;
using Player;

namespace shipObjects
{
	public class auto_pilot:ship_object
		{
		Animator autoPilotAnimator;
		AudioSource audioSource;
		public auto_pilot() {
			setSize(2);
			roomType = 0;
			objectType = Globals.ObjectList.ObjectTypes.AUTO_PILOT_MONITOR;
			isWallObject = true;
			isUnique = true;
			interactionText.Add("Enable Autopilot");
			name = "Autopilot System";

			// Components are read here only if a game object already exists and locationY is 0;
			// otherwise initializeComponents runs on the first playAnimation call.
			if (getGameObject () != null && locationY == 0) {
				initializeComponents ();
			}
		}

		public override void UpdateObjectSpeed (int gameSpeed)
		{
			if (autoPilotAnimator != null) {
				autoPilotAnimator.speed = gameSpeed;
			}
		}

		void initializeComponents ()
		{
			if (autoPilotAnimator == null) {
				autoPilotAnimator = getGameObject ().GetComponent<Animator> ();
				audioSource = getGameObject ().GetComponent<AudioSource> ();
			}
		}

		public override void interactionOption(int interactionChoice) {

			if (interactionChoice == 0) {
				commander_controls.AutoPilotEnabled = !commander_controls.AutoPilotEnabled;
				if (commander_controls.AutoPilotEnabled) {
					TutorialManager.CompleteTutorialObjective (TutorialObjectives.FlightSystemEnabled);
				}
				useObject ();
			}
		}

		public override void useObject() {
			if (commander_controls.AutoPilotEnabled) {
				// Index 0 is the "Enable Autopilot" entry added in the constructor, so the toggle
				// text replaces it in place.
				interactionText [0] = "Disable Autopilot";
				playAnimation ("autoPilotOn");
			} else {
				interactionText [0] = "Enable Autopilot";
				playAnimation ("autoPilotOff");
			}
			durability = maxDurability;
		}

		void playAnimation(string animationString) {
			initializeComponents ();
			// The IsName check stops a repeated toggle into the same state from restarting the
			// clip at frame 0.
			if (!autoPilotAnimator.GetCurrentAnimatorStateInfo (0).IsName (animationString)) {
				autoPilotAnimator.Play (animationString, -1, 0.0f);
			}
		}
		public override string GetStatus()
		{
			if (commander_controls.AutoPilotEnabled)
				return "AUTOPILOT ONLINE";
			else
				return "AUTOPILOT OFFLINE";
		}
	}
}
