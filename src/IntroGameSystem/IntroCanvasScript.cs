using UnityEngine;
using Globals;
using shipSelection;

namespace IntroGameSystem
{
    /// <summary>
    /// Buttons of the intro scene: the intro canvas, then the ship selection canvas with the hull
    /// arrows, the layout options and the launch into gameplay.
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
        /// Layout options (toggles, the value passed): the new hull starts with its default rooms
        /// and objects, or with the layout left at Earth last time for that hull (see
        /// battleships.LoadBattleshipSprite). The two exclude each other; with neither, it is bare.
        /// </summary>
        public void DefaultShipLayout(bool isOn)
        {
            PlayMouseClickButton();
            ship_Selection.DefaultShipLayout = isOn;
            if (isOn) ship_Selection.PreviousShipLayout = false;
        }

        public void PreviousShipLayout(bool isOn)
        {
            PlayMouseClickButton();
            ship_Selection.PreviousShipLayout = isOn;
            if (isOn) ship_Selection.DefaultShipLayout = false;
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
