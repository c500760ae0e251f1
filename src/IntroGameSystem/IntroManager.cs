using UnityEngine;
using Globals;
using Tutorials;

namespace IntroGameSystem
{
    /// <summary>
    /// The intro of scene 2, which ends in ship selection. It plays once a game: when scene 2 is
    /// loaded again to choose a new ship, or the player skipped it, ship selection comes at once.
    /// </summary>
    public static class IntroManager
    {
        private static bool IntroCompleted = false;

        /// <summary>
        /// True while the intro is shown; false once ship selection is.
        /// </summary>
        public static bool IntroPlaying = false;

        public static void StartIntro()
        {
            if (GlobalVariables.IntroSkipped)
            {
                IntroCompleted = true;
            }
            IntroPlaying = !IntroCompleted;
        }

        /// <summary>
        /// Does what __mainGame does for a skipped intro, and lets the title menu offer the skip
        /// from now on.
        /// </summary>
        public static void EndIntro()
        {
            IntroPlaying = false;
            IntroCompleted = true;
            PlayerPrefs.SetInt("CanSkipIntro", 1);
            TutorialManager.CompleteTutorialObjective(TutorialObjectives.MemorySync);
            TutorialManager.StartTutorial(TutorialTypes.ShipSelection);
        }

        public static void ClearIntroManager()
        {
            IntroCompleted = false;
            IntroPlaying = false;
            shipSelection.ship_Selection.DefaultShipLayout = false;
            shipSelection.ship_Selection.PreviousShipLayout = false;
        }

        #region Save game methods.
        public static void SaveIntroManager(string fileName)
        {
            ES2.Save(IntroCompleted, fileName + "?tag=IntroCompleted");
        }

        public static void LoadIntroManager(string fileName)
        {
            if (ES2.Exists(fileName + "?tag=IntroCompleted"))
            {
                IntroCompleted = ES2.Load<bool>(fileName + "?tag=IntroCompleted");
            }
        }
        #endregion
    }
}
