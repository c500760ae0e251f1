/*
 * Static registry and progress store for tutorials. InitializeTutorials parses the TutorialDefs
 * resource once into a dictionary keyed by type and builds completion flags for every tutorial and
 * objective. StartTutorial and OpenActiveTutorial choose CurrentTutorial and show the tutorial
 * canvas, while TutorialStep tracks the page on display. CompleteTutorial followed by
 * CheckIfStartNextTutorial records completion and chains the next tutorials. All state lives in
 * shared static fields that the tutorial panel reads each frame, and the flags are saved and
 * loaded through ES2 with enum keys stored as integers.
 */
using System;
using System.Xml;
using UnityEngine;
using System.Collections.Generic;

namespace Tutorials
{
    public static class TutorialManager
    {
        /// <summary>
        /// The tutorial shown on the panel, or null after Clean. LoadNextStep and CompleteTutorial
        /// dereference it, so it must be set before they are called.
        /// </summary>
        public static Tutorial CurrentTutorial;

        /// <summary>
        /// Holds one definition per tutorial type; when the XML repeats a type, the first node
        /// wins.
        /// </summary>
        static private Dictionary<TutorialTypes, Tutorial> Tutorials = new Dictionary<TutorialTypes, Tutorial>();
        static private Dictionary<TutorialTypes, bool> CompletedTutorials = new Dictionary<TutorialTypes, bool>();
        /// <summary>
        /// NOTUTORIALOBJECIVE is set to true here, so an empty objective slot passes every
        /// completion check.
        /// </summary>
        static private Dictionary<TutorialObjectives, bool> CompletedTutorialObjectives = new Dictionary<TutorialObjectives, bool>();
        static bool TutorialsInitialized = false;

        /// <summary>
        /// Zero-based page index into CurrentTutorial's text entries.
        /// </summary>
        public static int TutorialStep = 0;

        /// <summary>
        /// Tutorials that have been started but not completed, in start order. The ids passed to
        /// GetTutorialColor and OpenActiveTutorial are positions in this list, and those positions
        /// shift whenever CompleteTutorial removes an entry.
        /// </summary>
        static List<Tutorial> CurrentActiveTutorials = new List<Tutorial>();

        
        /// <summary>
        /// Runs only once, until ClearTutorials resets the flag. The resource must exist and hold
        /// /Tutorials/Tutorial nodes; if the asset is missing, textAsset is null and reading its
        /// text throws.
        /// </summary>
        public static void InitializeTutorials() {
            if (!TutorialsInitialized) {
                TextAsset textAsset = (TextAsset)Resources.Load("GameData/TutorialDefs", typeof(TextAsset));
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.LoadXml(textAsset.text);

                #region Tutorials
                XmlNodeList tutorials = xmlDocument.SelectNodes("/Tutorials/Tutorial");

                foreach (XmlNode tutorial in tutorials) {
                    Tutorial tutorialObject = new Tutorial(tutorial);

                    if (!Tutorials.ContainsKey(tutorialObject.TutorialType)) {
                        Tutorials.Add(tutorialObject.TutorialType, tutorialObject);
                    }

                    // Every parsed type, duplicates included, gets a completion flag of false,
                    // overwriting any flag already present such as one from a loaded save.
                    if (CompletedTutorials.ContainsKey(tutorialObject.TutorialType)) {
                        CompletedTutorials[tutorialObject.TutorialType] = false;
                    } else {
                        CompletedTutorials.Add(tutorialObject.TutorialType, false);
                    }
                }
                #endregion

                #region Tutorial Objectives

                CompletedTutorialObjectives.Clear();
                foreach (TutorialObjectives objective in Enum.GetValues(typeof(TutorialObjectives))) {
                    if (CompletedTutorialObjectives.ContainsKey(objective)) {
                        CompletedTutorialObjectives[objective] = false;
                    } else {
                        CompletedTutorialObjectives.Add(objective, false);
                    }
                }

                // Every objective was just set to false; this line makes "no objective" count as
                // complete.
                CompletedTutorialObjectives[TutorialObjectives.NOTUTORIALOBJECIVE] = true;
                #endregion

                TutorialsInitialized = true;
            }
        }

        /// <summary>
        /// Resets the page to 0 on every call, even when nothing starts. A tutorial starts only if
        /// its type is not completed, tutorials are enabled globally, and it is not already open;
        /// it then joins the active list, becomes CurrentTutorial, and the canvas is shown. A type
        /// missing from the definitions throws KeyNotFoundException.
        /// </summary>
        public static void StartTutorial(TutorialTypes tutorialType) {
            InitializeTutorials();
            TutorialStep = 0;
            if ((!CompletedTutorials[tutorialType]) && Globals.GlobalVariables.tutorialEnabled && !CurrentActiveTutorials.Contains(Tutorials[tutorialType])) {
                CurrentActiveTutorials.Add(Tutorials[tutorialType]);
                CurrentTutorial = Tutorials[tutorialType];
                CanvasControls.CanvasController.GetTutorialCanvas().enabled = true;
            }
        }

        public static int GetActiveTutorialsCount() {
            return CurrentActiveTutorials.Count;
        }

        /// <summary>
        /// id is a position in CurrentActiveTutorials; an id out of range throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static Color GetTutorialColor(int id) {
            return CurrentActiveTutorials[id].GetColor();
        }

        /// <summary>
        /// Works as a toggle. Choosing the tutorial already shown, with the same Id, hides the
        /// canvas; any other tutorial becomes CurrentTutorial and is shown. The Count - 1 &gt;= id
        /// test keeps the comparison in range, while the else branch indexes the list directly.
        /// </summary>
        public static void OpenActiveTutorial(int id) {
            if (CurrentTutorial != null && CurrentActiveTutorials.Count - 1 >= id && CurrentTutorial.Id == CurrentActiveTutorials[id].Id) {
                CanvasControls.CanvasController.GetTutorialCanvas().enabled = false;
                return;
            } else {
                CurrentTutorial = CurrentActiveTutorials[id];
                CanvasControls.CanvasController.GetTutorialCanvas().enabled = true;
            }
        }

        /// <summary>
        /// Returns the text of the current page, or an empty string when no tutorial is current or
        /// the page is past the last one.
        /// </summary>
        public static string GetCurrentText() {
            if (CurrentTutorial != null) {
                return CurrentTutorial.GetTutorialText(TutorialStep);
            }

            return string.Empty;
        }

        /// <summary>
        /// Advances the page and reports whether that page exists. On false, TutorialStep is left
        /// equal to TutorialLength, and NextTip sets it back to 0.
        /// </summary>
        public static bool LoadNextStep() {
            TutorialStep++;
            if (TutorialStep >= CurrentTutorial.TutorialLength) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Does nothing unless both objectives are complete. Otherwise the type is flagged done so
        /// StartTutorial will not reopen it, the tutorial leaves the active list (later positions
        /// shift down by one), and its reward is paid.
        /// </summary>
        public static void CompleteTutorial() {
            if (IsTutorialObjectiveComplete(CurrentTutorial.GetObjectiveOne()) && IsTutorialObjectiveComplete(CurrentTutorial.GetObjectiveTwo())) {
                if (CompletedTutorials.ContainsKey(CurrentTutorial.TutorialType)) {
                    CompletedTutorials[CurrentTutorial.TutorialType] = true;
                }

                CurrentActiveTutorials.Remove(CurrentTutorial);

                // Reward instant complete tutorials.
                if (CurrentTutorial.IsRewardGiven()) {
                    CurrentTutorial.GiveReward();
                }
            }
        }

        /// <summary>
        /// Dictionary Completed Tutorials will hold all completed tutorials, when a tutorial has been completed this method checks if
        /// another should be startet depending of what tutorial been completed.
        /// </summary>
        public static void CheckIfStartNextTutorial() {
            // Control tutorials

            if (CurrentTutorial.TutorialType == TutorialTypes.MovementControls) {
                // Each branch starts the follow-ups of the tutorial just closed. StartTutorial
                // itself skips follow-ups that are already completed or open, and the last
                // tutorial it starts becomes CurrentTutorial.
                StartTutorial(TutorialTypes.ShipTravel);
            } else if (CurrentTutorial.TutorialType == TutorialTypes.ShipTravel) {
                StartTutorial(TutorialTypes.GameSpeedAndZoom);
            } else if (CurrentTutorial.TutorialType == TutorialTypes.GameSpeedAndZoom) {
                StartTutorial(TutorialTypes.RoomBuilding);
            } else if (CurrentTutorial.TutorialType == TutorialTypes.RoomBuilding) {
                StartTutorial(TutorialTypes.CompleteRoomBuilding);
            } else if (CurrentTutorial.TutorialType == TutorialTypes.CompleteRoomBuilding) {
                StartTutorial(TutorialTypes.CrewMenu);
                // Both tutorials open here; the second call leaves Recruitment as CurrentTutorial.
                StartTutorial(TutorialTypes.Recruitment);
            } else if (CurrentTutorial.TutorialType == TutorialTypes.Recruitment && IsTutorialCompleted(TutorialTypes.CrewMenu) ||
                       CurrentTutorial.TutorialType == TutorialTypes.CrewMenu && IsTutorialCompleted(TutorialTypes.Recruitment)) {
                // Because && binds tighter than ||, Research starts when either tutorial of the
                // pair closes while the other is already complete. Closing CrewMenu first starts
                // nothing; closing Recruitment after that starts Research.
                StartTutorial(TutorialTypes.Research);
            } else if (CurrentTutorial.TutorialType == TutorialTypes.Research && IsTutorialCompleted(TutorialTypes.Research)) {
                // Only this branch also checks that Research itself was completed, so closing it
                // with its objectives unmet starts nothing.
                StartTutorial(TutorialTypes.ShipOverallStatus);
                StartTutorial(TutorialTypes.CombatTutorial);
            } else if (CurrentTutorial.TutorialType == TutorialTypes.ShipOverallStatus) {
                StartTutorial(TutorialTypes.CrewDirectManagement);
            } else if (CurrentTutorial.TutorialType == TutorialTypes.CrewDirectManagement) {
                StartTutorial(TutorialTypes.RaiseShieldsWeapons);
            } else if (CurrentTutorial.TutorialType == TutorialTypes.RaiseShieldsWeapons) {
                StartTutorial(TutorialTypes.FlightStatusOnline);
            } else if (CurrentTutorial.TutorialType == TutorialTypes.SectorMap) {
                StartTutorial(TutorialTypes.CrewWander);
                // Stores 1 under CanSkipTutorial in PlayerPrefs, which persists outside the save
                // files.
                PlayerPrefs.SetInt("CanSkipTutorial", Convert.ToInt32(true));
            }
        }

        /// <summary>
        /// A type without a flag counts as not completed.
        /// </summary>
        public static bool IsTutorialCompleted(TutorialTypes tutorialType) {
            if (CompletedTutorials.ContainsKey(tutorialType)) {
                return CompletedTutorials[tutorialType];
            } 

            return false;
        }

        /// <summary>
        /// Called every frame by the hidden tutorial panel. It resets only the current tutorial and
        /// the page; the completion flags and the active list are kept.
        /// </summary>
        public static void Clean() {
            CurrentTutorial = null;
            TutorialStep = 0;
        }
        
        #region Save game methods.
        /// <summary>
        /// Enum keys are stored as their integer values, so the numeric values of TutorialTypes and
        /// TutorialObjectives are part of the save format: renumbering members makes older saves
        /// load into different members. The global tutorialEnabled switch is saved alongside them.
        /// </summary>
        public static void SaveTutorialManager(string fileName) {
            Dictionary<int, bool> completedTutorials = new Dictionary<int, bool>();
            foreach (KeyValuePair<TutorialTypes, bool> keyValuePair in CompletedTutorials) {
                completedTutorials.Add((int)keyValuePair.Key, keyValuePair.Value);
            }
            ES2.Save(completedTutorials, fileName + "?tag=TutorialCompletedTutorials");

            Dictionary<int, bool> completedTutorialsObjectives = new Dictionary<int, bool>();
            foreach (KeyValuePair<TutorialObjectives, bool> keyValuePair in CompletedTutorialObjectives) {
                completedTutorialsObjectives.Add((int)keyValuePair.Key, keyValuePair.Value);
            }
            ES2.Save(completedTutorialsObjectives, fileName + "?tag=TutorialCompletedTutorialsObjectives");

            ES2.Save(Globals.GlobalVariables.tutorialEnabled, fileName + "?tag=TutorialIsEnabled");
        }

        /// <summary>
        /// Marks the objective done, adding an entry if none exists; repeated calls leave it true.
        /// </summary>
        public static void CompleteTutorialObjective(TutorialObjectives tutorialObjective) {
            if (CompletedTutorialObjectives.ContainsKey(tutorialObjective)) {
                CompletedTutorialObjectives[tutorialObjective] = true;
            } else {
                CompletedTutorialObjectives.Add(tutorialObjective, true);
            }
        }

        /// <summary>
        /// An objective with no entry counts as complete only if it is NOTUTORIALOBJECIVE, so an
        /// empty slot passes even before InitializeTutorials has run.
        /// </summary>
        public static bool IsTutorialObjectiveComplete(TutorialObjectives tutorialObjective) {
            if (CompletedTutorialObjectives.ContainsKey(tutorialObjective)) {
                return CompletedTutorialObjectives[tutorialObjective];
            }

            return tutorialObjective == TutorialObjectives.NOTUTORIALOBJECIVE;
        }

        /// <summary>
        /// Definitions are kept, because InitializeTutorials skips types already present. All
        /// completion flags are rebuilt as false, and the open list is emptied.
        /// </summary>
        public static void ClearTutorials() {
            CurrentActiveTutorials.Clear();
            CompletedTutorials.Clear();
            CompletedTutorialObjectives.Clear();
            // Clearing this flag makes the next call parse and rebuild again; without it,
            // InitializeTutorials would return at once and leave the flag dictionaries empty.
            TutorialsInitialized = false;
            InitializeTutorials();
            Globals.GlobalVariables.tutorialEnabled = true;
        }

        /// <summary>
        /// Each tag is applied only if it exists; otherwise the current values stay. Loaded flags
        /// replace a whole dictionary, so a type missing from the save has no flag and
        /// IsTutorialCompleted reports false for it. Call this only after InitializeTutorials has
        /// run, because its first run sets every parsed type back to false and clears the objective
        /// flags.
        /// </summary>
        public static void LoadTutorialManager(string fileName) {
            if (ES2.Exists(fileName + "?tag=TutorialCompletedTutorials")) {
                Dictionary<int, bool> tempCompletedTutorials = ES2.LoadDictionary<int, bool>(fileName + "?tag=TutorialCompletedTutorials");
                CompletedTutorials.Clear();
                foreach (KeyValuePair<int, bool> keyValuePair in tempCompletedTutorials) {
                    CompletedTutorials.Add((TutorialTypes)keyValuePair.Key, keyValuePair.Value);
                }
            }

            if (ES2.Exists(fileName + "?tag=TutorialCompletedTutorialsObjectives")) {
                CompletedTutorialObjectives.Clear();
                Dictionary<int, bool> tempCompletedTutorialsObjectives = ES2.LoadDictionary<int, bool>(fileName + "?tag=TutorialCompletedTutorialsObjectives");
                foreach (KeyValuePair<int, bool> keyValuePair in tempCompletedTutorialsObjectives) {
                    CompletedTutorialObjectives.Add((TutorialObjectives)keyValuePair.Key, keyValuePair.Value);
                }
            }

            if (ES2.Exists(fileName + "?tag=TutorialIsEnabled")) {
                Globals.GlobalVariables.tutorialEnabled = ES2.Load<bool>(fileName + "?tag=TutorialIsEnabled");
            }
        }
        #endregion
    }
}
