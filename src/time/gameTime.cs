/*
 * Keeps the mission clock as a static TimeSpan counted in game minutes, together with the game and
 * combat speed multipliers. UpdateTime takes a frame's delta, scales it by gameSpeed, and advances
 * the clock through timeCounter. It stores the returned shift or status label in game_timer and,
 * whenever the minute changes, ticks the crew, the commander and the room objects. The hour of day
 * maps to four six-hour work shifts, from which getFilledAmount gives progress through the current
 * shift. Save, load and clear methods persist or reset the clock, and AutoSaveGame rotates three
 * autosave files that the listed subsystems write into.
 */
using System;
using UnityEngine;

namespace time {
	public static class gameTime {
		static bool
			initialized = false;
		static string
			game_timer = "00:00";
		/// <summary>
		/// gameSpeed multiplies elapsed time, and a value of 0 pauses the clock.
		/// </summary>
		static int
			gameSpeed = 1,
			combatSpeed = 1;
		static TimeSpan
			missionTime;

		public static void initialize() {
			
			if (!initialized) {
			
				initialized = true;
			}
		}

		public static int getDays() {
			
			return missionTime.Days;
		}

		public static int getCombatSpeed() {
			
			return combatSpeed;
		}

		public static int getGameSpeed() {
			
			return gameSpeed;
		}

		public static uint getTravelSpeed() {
			
			// Scaled by gameSpeed, so travel speed is 0 while the game is paused.
			return Convert.ToUInt32(gameSpeed * Player.commander_controls.GetTravelSpeed());
		}

		/// <summary>
		/// Passes the new multiplier to crew animations and room objects so they keep pace with the
		/// clock.
		/// </summary>
		public static void setGameSpeed(int aSpeed) {
			
			gameSpeed = aSpeed;
			CrewMembers.CompleteCrew.updateAnimationSpeeds(aSpeed);
			RoomsControls.rooms.UpdateObjectSpeeds(aSpeed);
		}

		public static TimeSpan getGameTime() {
			
			return missionTime;
		}
        
        
		/// <summary>
		/// Adds timeChange as minutes, so one unit of timeChange is one game minute. While paused,
		/// the clock is not advanced and the label is "Paused"; during combat the label is
		/// "Combat"; otherwise it is the name of the current shift.
		/// </summary>
		public static string timeCounter(float timeChange) {
			
			// Check if game is paused.
			if (gameSpeed == 0) {
				return "Paused";
			}

			// Update time.
			missionTime += TimeSpan.FromMinutes(timeChange);

			// Format minutes.
			string minutes = missionTime.Minutes.ToString();
			// Pads to two digits, so 7 becomes "07".
			if (missionTime.Minutes < 10) {
				minutes = "0" + missionTime.Minutes;
			}
			
			// Format hours.
			string hours = missionTime.Hours.ToString();
			if (missionTime.Hours < 10) {
				hours = "0" + missionTime.Hours;
			}

			// Calculate camera position.
			float cameraPosition = 16f;
			if (missionTime.Hours < 6) {
				cameraPosition = 60f;
			} else if (missionTime.Hours > 22) {
				cameraPosition = -80f;
			} else {
				cameraPosition = 60f - ((missionTime.Hours - 6) * 8.75f + missionTime.Minutes * 0.145f);
			}
			
			// Check shift.
			if (CanvasControls.CanvasController.IsCombatCanvasActive()) {
				return "Combat";
			} else {
				CrewMembers.activities.workShifts shift = getCurrentShift();
		        
				switch (shift) {
				case CrewMembers.activities.workShifts.MORNING:
					return "Morning";
		            
				case CrewMembers.activities.workShifts.MIDDAY:
					return "Midday";
		            
				case CrewMembers.activities.workShifts.AFTERNOON:
					return "Afternoon";
		            
				case CrewMembers.activities.workShifts.EVENING:
					return "Evening";
		            
				default:
					return hours + ":" + minutes;
				}
			}
		}
		
		
		/// <summary>
		/// Combat overrides the clock. Otherwise the day splits into four six-hour shifts: hours
		/// 0-5 are MORNING, 6-11 MIDDAY, 12-17 AFTERNOON and 18-23 EVENING, so 14:30 is AFTERNOON.
		/// </summary>
		public static CrewMembers.activities.workShifts getCurrentShift() {
			
			// Check combat.
			if (CanvasControls.CanvasController.IsCombatCanvasActive()) {
				return CrewMembers.activities.workShifts.COMBAT;
			}


			// Handle normal shifts.
			int hourNumber = missionTime.Hours % 24;
			if (0 <= hourNumber && hourNumber <= 5) {
				return CrewMembers.activities.workShifts.MORNING;
			} else if (6 <= hourNumber && hourNumber <= 11) {
				return CrewMembers.activities.workShifts.MIDDAY;
			} else if (12 <= hourNumber && hourNumber <= 17) {
				return CrewMembers.activities.workShifts.AFTERNOON;
			} else if (18 <= hourNumber && hourNumber <= 23) {
				return CrewMembers.activities.workShifts.EVENING;
			}
			
			return CrewMembers.activities.workShifts.MORNING;
		}



		/// <summary>
		/// Returns the label from the latest UpdateTime, or the cleared or loaded value before the
		/// first update.
		/// </summary>
		public static string getGameTimer() {
			
			return game_timer;
		}

		
		/// <summary>
		/// Returns the fraction of the current six-hour shift that has passed, from 0 up to 359/360
		/// at the shift's last minute. The shift's start hour is subtracted first; MORNING starts
		/// at 0 and needs no subtraction. For 14:30: AFTERNOON, 14 - 12 = 2, (2*60 + 30) / 360 ≈
		/// 0.417. During combat the result is 0.
		/// </summary>
		public static float getFilledAmount() {
			
			float filledPercent = 0f;
			
			int hourNumber = missionTime.Hours % 24;
			switch (getCurrentShift()) {
			case CrewMembers.activities.workShifts.MIDDAY:
				hourNumber = hourNumber - 6;
				break;
			case CrewMembers.activities.workShifts.AFTERNOON:
				hourNumber = hourNumber - 12;
				break;
			case CrewMembers.activities.workShifts.EVENING:
				hourNumber = hourNumber - 18;
				break;
			}

			if (getCurrentShift() != CrewMembers.activities.workShifts.COMBAT){
				filledPercent = Convert.ToSingle((hourNumber * 60.0 + missionTime.Minutes) / (6 * 60.0));
			}

			return filledPercent;
		}


		public static void UpdateCombatTime(float aDeltaTime) {
			
		}


		/// <summary>
		/// Advances the clock by aDeltaTime * gameSpeed game minutes and keeps the resulting label
		/// in game_timer. Only the minute component is compared, so the crew, commander and room
		/// tick runs at most once per call however many minutes pass, and not at all if one step
		/// moves the clock by exactly a whole hour.
		/// </summary>
		public static void UpdateTime (float aDeltaTime) {
			
			// Cache previous time.
			int prevMinutes = gameTime.missionTime.Minutes;

			int hours = missionTime.Hours % 24;
			// Update time.
			float time = aDeltaTime * gameSpeed;
			game_timer = timeCounter(time);

			// If one minute passed.
			if (prevMinutes != gameTime.missionTime.Minutes) {
				// Update crew.
				CrewMembers.CompleteCrew.update();

				// Update commander.
				Player.commander_controls.Update();

				// Use objects in rooms.
				RoomsControls.rooms.useRoomObjects();
			}
		}


		/// <summary>
		/// Autosave Game Time to overwrite a previous autosave, newest autosave replaces oldest autosave.
		/// </summary>
		public static void AutoSaveGame() {

			// With autosave off in the settings nothing is written and the slot stays.
			if (!Globals.GlobalVariables.autoSaveEnabled) {
				return;
			}

			string fileName = "Autosave_";
			float time = 1;
			
			// Initialize increment.
			if (UnityEngine.PlayerPrefs.HasKey("AutoSaveIncrement")) {
				// The slot number cycles 1, 2, 3, 1. With no stored key the slot is 1, and with 3
				// stored the next value is 4, which resets to 1.
				time = UnityEngine.PlayerPrefs.GetInt("AutoSaveIncrement") + 1;
				if (time >= 4) {
					time = 1;
				}
			}
			// The slot is stored before writing so the next autosave moves on; slot 2, for
			// example, writes Autosave_2.SSV.
			UnityEngine.PlayerPrefs.SetInt("AutoSaveIncrement", Convert.ToInt32(time));

			// Autosave constructed from increments.
			fileName = fileName + time.ToString() + ".SSV";
			
			// Delete previous file.
			if (ES2.Exists(fileName)) ES2.Delete(fileName);
			
			// Save game for increment.
			Research.ResearchSystem.SaveResearchSystem(fileName);
			// Each system writes its own tags into the same file. Because the file was deleted
			// first, no tag from that slot's earlier autosave survives.
			Map.GalaxyMap.SaveGalaxyMap(fileName);
			SectorSystem.SectorManager.SaveSectorSystem(fileName);
			Tutorials.TutorialManager.SaveTutorialManager(fileName);
			SaveGameTime(fileName);
			shipEvents.ShipMessages.SaveShipMessages(fileName);
			RoomsControls.rooms.SaveRooms(fileName);
			shipObjects.ship_objects.SaveShipObjects(fileName);
			CrewMembers.CompleteCrew.SaveCrewMembers(fileName);
			IntroGameSystem.IntroManager.SaveIntroManager(fileName);

			Player.Commander.SaveCommanderSettings(fileName);

			shipEvents.ShipMessages.AddMessage("GAME SAVED", false);
		}
		
		
		//============================================================
		//================== SAVE GAME TIME METHODS ==================
		//============================================================
		
		public static void SaveGameTime(string fileName) {
			
			// Save game time variables.
			ES2.Save(game_timer, fileName + "?tag=GameTimeGameTimer");
			ES2.Save(gameSpeed, fileName + "?tag=GameTimeGameSpeed");
			ES2.Save(combatSpeed, fileName + "?tag=GameTimeCombatSpeed");
			// The clock is stored as separate days, hours and minutes. Seconds and fractional
			// minutes are dropped, so a loaded clock resumes at the whole minute.
			ES2.Save(missionTime.Days, fileName + "?tag=GameTimeDays");
			ES2.Save(missionTime.Hours, fileName + "?tag=GameTimeHours");
			ES2.Save(missionTime.Minutes, fileName + "?tag=GameTimeMinutes");

		}
		

		/// <summary>
		/// Resets the clock, the label and both speeds for a new game; the initialized flag is left
		/// unchanged.
		/// </summary>
		public static void ClearGameTime() {
			
			// Reset values.
			missionTime = new TimeSpan(0,0,0,0);
			game_timer = "00:00";
			gameSpeed = 1;
			combatSpeed = 1;
		}

		
		/// <summary>
		/// Each tag is applied only if it exists. A missing speed or label tag keeps the current
		/// value, while a missing day, hour or minute counts as 0 when the TimeSpan is rebuilt.
		/// </summary>
		public static void LoadGameTime(string fileName) {
			
			// Load variables.
			if (ES2.Exists(fileName + "?tag=GameTimeGameTimer")) game_timer = ES2.Load<string>(fileName + "?tag=GameTimeGameTimer");
			if (ES2.Exists(fileName + "?tag=GameTimeGameSpeed")) gameSpeed = ES2.Load<int>(fileName + "?tag=GameTimeGameSpeed");
			if (ES2.Exists(fileName + "?tag=GameTimeCombatSpeed")) combatSpeed = ES2.Load<int>(fileName + "?tag=GameTimeCombatSpeed");
			
			int days = 0;
			int hours = 0;
			int minutes = 0;
			if (ES2.Exists(fileName + "?tag=GameTimeDays")) days = ES2.Load<int>(fileName + "?tag=GameTimeDays");
			if (ES2.Exists(fileName + "?tag=GameTimeHours")) hours = ES2.Load<int>(fileName + "?tag=GameTimeHours");
			if (ES2.Exists(fileName + "?tag=GameTimeMinutes")) minutes = ES2.Load<int>(fileName + "?tag=GameTimeMinutes");

			// Build time span.
			missionTime = new TimeSpan(days, hours, minutes, 0);

			// Set initialized.
			initialized = true;
		}
	}
}
