/*
 * A shield console that one flight crew member works to recharge the commander ship's shields.
 * CrewOverrideUseObject registers the ordered crew member as the user. While inUse, each useObject
 * call animates that user and, while shields are below full, charges them from the user's CONSOLES
 * skill, morale, perks, room console bonuses and the engine-room bonus. It then wears the console
 * down and checks whether it broke. When idle it shows the broken or off animation and pauses its
 * looping sound, which UpdateObjectSound also pauses and resumes with game speed.
 */
using UnityEngine;
using System;
using RoomsControls;
using CrewMembers;
using System.Collections.Generic;

namespace shipObjects
{
	public class command_console : ship_object
		{
		Animator consoleAnimator;
		AudioSource audioSource;
		public command_console() {
			setSize(2);
			setMaxUsers (1);
			roomType = 0;
			// The UP or DOWN variant follows locationY; useObject recomputes it on every call, so
			// the type tracks the current locationY.
			if (locationY == 0) {
				objectType = Globals.ObjectList.ObjectTypes.COMMAND_CONSOLE_UP;
			} else {
				objectType = Globals.ObjectList.ObjectTypes.COMMAND_CONSOLE_DOWN;
			}
			userLayerMod-=2;
			interactionText.Add ("Repair");
			name = "Shield Console";

			if (getGameObject () != null && locationY == 0) {
				consoleAnimator = getGameObject ().GetComponent<Animator> ();
				audioSource = getGameObject ().GetComponent<AudioSource> ();
			}
		}

		public override void objectClick(GameObject gameObject, room aCurrentRoom) {
			currentRoom = aCurrentRoom;
		}

		public override void UpdateObjectSpeed (int gameSpeed)
		{
			if (consoleAnimator != null) {
				consoleAnimator.speed = gameSpeed;
			}
		}

		public override void UpdateObjectSound ()
		{
			// Lazily fetches the Animator and AudioSource when the constructor had no game object
			// or was not on row 0.
			if (audioSource == null && getGameObject () != null && locationY == 0) {
				consoleAnimator = getGameObject ().GetComponent<Animator> ();
				audioSource = getGameObject ().GetComponent<AudioSource> ();
			}
			if (inUse && audioSource != null) {
				// While the console is in use, its sound is paused at game speed 0 and resumed at
				// any speed above 0.
				if (audioSource.isPlaying && time.gameTime.getGameSpeed () == 0) {
					audioSource.Pause ();
				} else if (!audioSource.isPlaying && time.gameTime.getGameSpeed () > 0) {
					audioSource.UnPause ();
				}
			}
		}

		public override void useObject() {

			if (locationY == 0) {
				objectType = Globals.ObjectList.ObjectTypes.COMMAND_CONSOLE_UP;
			} else {
				objectType = Globals.ObjectList.ObjectTypes.COMMAND_CONSOLE_DOWN;
			}

			if (audioSource == null) {
				audioSource = getGameObject ().GetComponent<AudioSource>();
			}

			if (inUse) {
                // The loop is started only while no clip is assigned; once a clip is set, pausing
                // and resuming reuse it instead of starting a second loop.
                if (audioSource.clip == null)
                {
                    Sound.sfx.playLoopFx(audioSource, Globals.GlobalVariables.consoleSfx, 0.025f);
                }
				RunConsole ();
				// Stays false unless some entry in currentUsers resolves to an existing crew
				// member.
				bool crewFoundInRoom = false;
				foreach (KeyValuePair<int,int> user in currentUsers) {
					LifeForm tempCrewMemberReferece = CompleteCrew.GetCrewMember (user.Value);
					
					if (tempCrewMemberReferece != null) {
						crewFoundInRoom = true;
						// Charging, work animation, XP and wear happen only while a commander ship
						// exists and its shields are below full.
						if (Player.Commander.commanderShip != null && Player.Commander.commanderShip.currentShield < Player.Commander.commanderShip.fullShields) {						
							// yLoc 0 or 1 plays the upward work pose; any higher row plays the
							// downward pose.
							if (tempCrewMemberReferece.yLoc <= 1) {
								tempCrewMemberReferece.currentAnimation.playWorkConsoleUp ();
							} else {
								tempCrewMemberReferece.currentAnimation.playWorkConsoleDown ();
							}
							// Example: CONSOLES 5 at itemLevel 2 gives 5 * 10 * 2 = 100 raw shield
							// power.
							uint shieldPowerGeneration = System.Convert.ToUInt32 (tempCrewMemberReferece.currentSkills [Stats.Skills.CONSOLES]) * 10 * itemLevel;

							// Add xp 
							if (Player.Commander.commanderShip.currentShield < Player.Commander.commanderShip.fullShields || Player.commander_controls.IsInCombat ()) {
								tempCrewMemberReferece.AddXp (1);
							}
							// The multiplier starts at 1, or 1.25 with WorkingIntelligently. It
							// gains 0.25 for LeadByExample and loses 0.25 for Loner, both only
							// when other crew are on room objects. The result ranges from 0.75 to
							// 1.5.
							double leadershipBonus = tempCrewMemberReferece.MyPerks.Contains (Perks.WorkingIntelligently) ? 1.25 : 1;
							leadershipBonus += currentRoom.IsOtherCrewOnObjects (this) && tempCrewMemberReferece.MyPerks.Contains (Perks.LeadByExample) ? .25 : 0;
							leadershipBonus -= currentRoom.IsOtherCrewOnObjects (this) && tempCrewMemberReferece.MyIssues.Contains (Issues.Loner) ? .25 : 0;
							// Example: raw 100, morale 80 and multiplier 1.25 give 100 * 0.8 *
							// 1.25 = 100. That is added to the room's summed ConsoleBonus;
							// Convert.ToUInt32 rounds halves to even.
							uint shieldBonus = GetShieldBonus () + System.Convert.ToUInt32 (shieldPowerGeneration * (tempCrewMemberReferece.GetMorale () / 100.0) * leadershipBonus);

							shieldBonus += RoomsControls.rooms.GetEngineRoomShieldBonus();
							// A total of 0 still yields a minimum of 10 shield points per tick.
							Player.Commander.commanderShip.currentShield += (shieldBonus > 0) ? shieldBonus : 10;
							reduceDurability ();
						}
						
						// The break check runs for each found user even at full shields. On
						// breaking, the console plays the broken animation, stops the sound and
						// leaves the loop.
						if (checkIfBroken()) {
							PlayBroken();
							Sound.sfx.stopFx(audioSource);
							break;
						}
						
						// inUse is cleared only when the user's x and y both differ from the
						// console's location.
						if (tempCrewMemberReferece.xLoc != getLocX ()
							&& tempCrewMemberReferece.yLoc != getLocY ()) {
							inUse = false;
						}
					}
				}
				// If no user resolved to a crew member, the console switches off, so the next call
				// takes the idle branch.
				if (!crewFoundInRoom) {
					inUse = false;
				}
			} else {
                if (checkIfBroken() || isBroken())
                {
                    PlayBroken();
                }
                else TurnOff();
                if (audioSource.clip != null)
                {
                    // Pausing rather than stopping keeps the clip assigned, so the clip == null
                    // test does not start a new loop and UpdateObjectSound can UnPause it.
                    audioSource.Pause();
                }
			}
		}

		/// <summary>
		/// Row 0 plays CommandConsoleUse and lower rows hold CommandConsoleDownDefault. If the
		/// Animator is still missing, this call only fetches it, and the animation starts on the
		/// next call.
		/// </summary>
		void RunConsole() {
			if (consoleAnimator != null && locationY == 0) {
				if (!consoleAnimator.GetCurrentAnimatorStateInfo (0).IsName ("CommandConsoleUse")) {
					consoleAnimator.Play ("CommandConsoleUse", -1, 0.0f);
				}
			} else if (consoleAnimator != null && locationY > 0) {
				if (!consoleAnimator.GetCurrentAnimatorStateInfo (0).IsName ("CommandConsoleDownDefault")) {
					consoleAnimator.Play ("CommandConsoleDownDefault", -1, 0.0f);
				}
			}else if (getGameObject () != null && locationY == 0 && consoleAnimator == null) {
				consoleAnimator = getGameObject ().GetComponent<Animator> ();
			}
		}

		/// <summary>
		/// Same pattern as RunConsole with the off state. The fallback branch fetches the Animator
		/// for any locationY, not only row 0.
		/// </summary>
		void TurnOff () {
			if (consoleAnimator != null && locationY == 0) {
				if (!consoleAnimator.GetCurrentAnimatorStateInfo (0).IsName ("CommandConsoleOff")) {
					consoleAnimator.Play ("CommandConsoleOff", -1, 0.0f);
				}
			} else if (consoleAnimator != null && locationY > 0) {
				if (!consoleAnimator.GetCurrentAnimatorStateInfo (0).IsName ("CommandConsoleDownDefault")) {
					consoleAnimator.Play ("CommandConsoleDownDefault", -1, 0.0f);
				}
			}else if (getGameObject () != null && consoleAnimator == null) {
				consoleAnimator = getGameObject ().GetComponent<Animator> ();
			}
		}

		/// <summary>
		/// Any locationY other than 0 uses the Down broken clip. A missing Animator is only fetched
		/// on this call.
		/// </summary>
		void PlayBroken () {
			if (consoleAnimator != null && locationY == 0) {
				if (!consoleAnimator.GetCurrentAnimatorStateInfo (0).IsName ("CommandConsoleBroken")) {
					consoleAnimator.Play ("CommandConsoleBroken", -1, 0.0f);
				}
			} else if (consoleAnimator != null) {
				if (!consoleAnimator.GetCurrentAnimatorStateInfo (0).IsName ("CommandConsoleDownBroken")) {
					consoleAnimator.Play ("CommandConsoleDownBroken", -1, 0.0f);
				}
			} else if (getGameObject () != null && consoleAnimator == null) {
				consoleAnimator = getGameObject ().GetComponent<Animator> ();
			}
		}

		public override void interactionOption(int interactionChoice) {
			if (interactionChoice == 0) {
				repairRequest (interactionChoice);
			}
		}
		/// <summary>
		/// Only FlightCrew accept the order. A crew member already moving to, ordered to or using
		/// the console is told so. Otherwise their task is cleared. If they are already in the
		/// target room and the console has no active user, they are placed on the tile one row
		/// above the console, added as user and sent MOVING_TO_CONSOLE. In every other case they
		/// get USE_SHIELD_CONSOLE.
		/// </summary>
		public override void CrewOverrideUseObject (CrewMembers.LifeForm crewLifeForm, int roomId)	
		{
			if (!(crewLifeForm is CrewMembers.FlightCrew)) {
				crewLifeForm.CantPerformAIOrder ();
				return;
			}
			switch (crewLifeForm.currentActivity) {
			case activityTypes.activityType.MOVING_TO_CONSOLE:
			case activityTypes.activityType.USE_SHIELD_CONSOLE:
			case activityTypes.activityType.USING_SHIELD_CONSOLE:
			{
				crewLifeForm.AlreadyPerformingOrder ();
				break;
			}
			default:
			{
				crewLifeForm.clearActivity ();
				crewLifeForm.RemoveCurrentObject ();
				crewLifeForm.currentAnimation.stopTraveling ();
				crewLifeForm.SetAIOrdered (true, false);
				if (rooms.getRoomId (crewLifeForm.xLoc, crewLifeForm.floor) == roomId 
					&& getActiveUserCount() == 0) {
					crewLifeForm.currentSeat = 0;
					crewLifeForm.currentAnimation.setLocationTile(PathFinding.tileManager.findTile(getLocX(), getLocY() + 1, crewLifeForm.floor));
					addUser (crewLifeForm);
					crewLifeForm.targetObject = this;
					crewLifeForm.performActivity (activityTypes.activityType.MOVING_TO_CONSOLE, roomId);

				} else {
					crewLifeForm.performActivity (activityTypes.activityType.USE_SHIELD_CONSOLE, roomId);
				}
				break;
			}
			}
		}

		public override void CrewUseObjectHover (CrewMembers.LifeForm currentCrewMember)
		{
			// The cursor and tooltip appear only for flight crew. The tooltip text names the
			// selected crew member and shows their CONSOLES skill.
			if (currentCrewMember is CrewMembers.FlightCrew) {
				Cursor.SetCursor (Globals.GlobalVariables.shieldCursor, Vector2.zero, CursorMode.Auto);
				CanvasControls.CanvasController.ShowInteractionTooltip ("RAISE SHIELDS", "Order " + Player.commander_controls.selectedCrew.firstName 
					+ " to raise the shields" 
					+ "\nConsole Skill: " + Player.commander_controls.selectedCrew.currentSkills [CrewMembers.Stats.Skills.CONSOLES]);
			}
		}


		public override string GetStatus()
		{
			// A broken console reports BROKEN even if a user is still assigned.
			if (isBroken())
				return "BROKEN";
			else if (inUse)
				return "ONLINE";
			else
				return "OFFLINE";
		}

		public override string GetCrewMemberUse() {
			// Returns the name of the first user that resolves to a crew member.
			foreach (KeyValuePair<int,int> user in currentUsers) {
				LifeForm tempCrewMemberReferece = CompleteCrew.GetCrewMember (user.Value);
				
				if (tempCrewMemberReferece != null) {
					return tempCrewMemberReferece.firstName + " " + tempCrewMemberReferece.lastName;
				}
			}
			return "NOT IN USE";
		}
		/// <summary>
		/// Sums ConsoleBonus over every object in currentRoom, including the commander chair's
		/// leadership bonus. currentRoom must already be set, which objectClick does.
		/// </summary>
		uint GetShieldBonus () {
			uint shieldChange = 0;
			foreach (ship_object tempObject in currentRoom.currentRoomObjects) {
				shieldChange += tempObject.ConsoleBonus;
			}
			return shieldChange;
		}
		/// <summary>
		/// Repeats the per-tick formula for the first resolved user, including the minimum of 10.
		/// The displayed number leaves out the room's GetShieldBonus sum.
		/// </summary>
		public override string GetProductionAmount ()
		{
			foreach (KeyValuePair<int,int> user in currentUsers) {
				LifeForm tempCrewMemberReferece = CompleteCrew.GetCrewMember (user.Value);
				
				if (tempCrewMemberReferece != null) {
					double leadershipBonus = tempCrewMemberReferece.MyPerks.Contains (Perks.WorkingIntelligently) ? 1.25 : 1;
					leadershipBonus += currentRoom.IsOtherCrewOnObjects (this) && tempCrewMemberReferece.MyPerks.Contains (Perks.LeadByExample) ? .25 : 0;
					leadershipBonus -= currentRoom.IsOtherCrewOnObjects (this) && tempCrewMemberReferece.MyIssues.Contains (Issues.Loner) ? .25 : 0;
					uint shieldPowerGeneration = System.Convert.ToUInt32 (tempCrewMemberReferece.currentSkills [Stats.Skills.CONSOLES]) * 10 * itemLevel;
					string shieldOtherBonus = GetShieldBonus () > 0 ? GetShieldBonus () + "<color=green>+</color>BONUS": string.Empty;
					uint shieldBonus = System.Convert.ToUInt32 (shieldPowerGeneration * (tempCrewMemberReferece.GetMorale () / 100.0) * leadershipBonus);

					shieldBonus += RoomsControls.rooms.GetEngineRoomShieldBonus();
					shieldBonus = (shieldBonus > 0) ? shieldBonus : 10;
					return string.Format ("<color=green>+</color>{0} SHIELD POWER ", shieldBonus, shieldOtherBonus);
				}
			}
			return "<color=green>+</color>0 SHIELD POWER";
		}

	}
}
