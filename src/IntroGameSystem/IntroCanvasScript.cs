using UnityEngine;
using Globals;
using shipSelection;

namespace IntroGameSystem
{
    /// <summary>
    /// Buttons of the intro scene: the intro canvas, then the ship selection canvas with the hull
    /// arrows and the launch into gameplay.
    /// </summary>
    public class IntroCanvasScript : MonoBehaviour
    {
        public Canvas IntroStoryCanvas, ShipSelectionCanvas;

        void Update()
        {
            IntroStoryCanvas.enabled = IntroManager.IntroPlaying;
            ShipSelectionCanvas.enabled = !IntroManager.IntroPlaying;
        }

        #region Buttons
        public void EndIntro()
        {
            PlayMouseClickButton();
            IntroManager.EndIntro();
        }

        public void PreviousShip()
        {
            PlayMouseClickButton();
            ship_Selection.changeShipSelection(false);
        }

        public void NextShip()
        {
            PlayMouseClickButton();
            ship_Selection.changeShipSelection(true);
        }

        /// <summary>
        /// Gameplay starts with the hull in ship_Selection.selectedShip.
        /// </summary>
        public void LaunchShip()
        {
            PlayMouseClickButton();
            Application.LoadLevel(4);
        }
        #endregion

        #region Sounds
        private void PlayMouseClickButton()
        {
            Sound.sfx.playOneShotFx(GetComponent<AudioSource>(), GlobalVariables.menuClick);
        }
        #endregion
    }
}
