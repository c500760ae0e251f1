/*
 * Drives the Earth menu: each frame while the player is at Earth and the Earth canvas is shown, it
 * shows or hides the build, recruit and ship-selection buttons by tutorial and research progress,
 * refreshes a checklist of what still keeps the ship from launching, and repairs, resupplies and
 * fixes the commander's ship. The button handlers toggle the recruitment canvas, the build-rooms
 * canvas and a change-ship confirmation panel, closing the others as one opens. Leaving build mode
 * always rebuilds the floor map, walk maps and pathfinding before the ship sprite's collider is
 * switched back on. The static canvas references are filled in Start, so the static
 * CloseEarthControls needs an instance to have started first.
 */
using Globals;
using CrewMembers;
using System;
using UnityEngine;
using UnityEngine.UI;
using RoomsControls;

namespace EarthControls
{
    public class EarthCanvasScript : MonoBehaviour
    {
        /// <summary>
        /// Static so the static CloseEarthControls can reach it; assigned by name lookup in Start.
        /// </summary>
        private static GameObject BottomOverlayCanvas;
        public GameObject EarthMenuTooltip;
        public Text EarthMenuTooltipText;

        public GameObject ShipIncompletePanel;
        public Text ShipIncompleteText;
        public GameObject ConfirmChangeShip;
        private static Canvas RecruitmentCanvas = null;

        public Button BuildRoomsButton;
        public Button RecruitButton;
        public Button ShipSelectionButton;

        /// <summary>
        /// Latch that stops the launch-ready block below from running again; nothing resets it, so
        /// it fires at most once per component instance.
        /// </summary>
        private bool RoomBuildCompleteTutorialStarted;

        // Use this for initialization
        void Start()
        {
            // GameObject.Find returns null when no object has this name, so a missing canvas makes
            // GetComponent throw here.
            RecruitmentCanvas = GameObject.Find("RecruitmentCanvas").GetComponent<Canvas>();
            RecruitmentCanvas.enabled = false;
            BottomOverlayCanvas = GameObject.Find("BottomOverlayCanvas");

            ConfirmChangeShip.SetActive(false);
            // Hides the confirmation panel at start and registers it with CanvasController.
            CanvasControls.CanvasController.SetConfirmChangeShipGameObject(ConfirmChangeShip);
        }

        // Update is called once per frame
        void Update()
        {
            // Leaving Earth closes the Earth canvases, so the check below then skips the rest of
            // this frame's work.
            if (!SectorSystem.SectorManager.IsAtEarth())
                CanvasControls.CanvasController.DisableEarthCanvases();
            if (CanvasControls.CanvasController.IsEarthCanvasActive())
            {
                // With tutorials disabled each button shows at once; otherwise the build and
                // recruit buttons wait for their tutorial, while ship selection depends on
                // research alone.
                BuildRoomsButton.gameObject.SetActive(Tutorials.TutorialManager.IsTutorialCompleted(Tutorials.TutorialTypes.GameSpeedAndZoom) || !GlobalVariables.tutorialEnabled);
                RecruitButton.gameObject.SetActive(Tutorials.TutorialManager.IsTutorialCompleted(Tutorials.TutorialTypes.CompleteRoomBuilding) || !GlobalVariables.tutorialEnabled);
                ShipSelectionButton.gameObject.SetActive(Research.ResearchSystem.IsUnlockedShipControlResearch(Research.ResearchShipControls.MediumTransportShip));

                // CheckShipIncomplete is evaluated first, so it rewrites the panel text and may
                // complete a tutorial objective every frame even while the tutorial gate keeps the
                // panel hidden.
                ShipIncompletePanel.SetActive(CheckShipIncomplete() && (Tutorials.TutorialManager.IsTutorialCompleted(Tutorials.TutorialTypes.RoomBuilding) || !GlobalVariables.tutorialEnabled));
                // The panel can be hidden only because of the tutorial gate, so the ship is
                // checked again; the block runs once the ship is actually complete.
                if (!ShipIncompletePanel.activeSelf && !RoomBuildCompleteTutorialStarted && !CheckShipIncomplete())
                {
                    //Steam Achievements
                    if (SteamManager.Initialized)
                    {
                        SteamManager steamManager = GameObject.Find("SteamworksGameObject").GetComponent<SteamManager>();
                        // StoreStats sends the achievement set above to Steam.
                        Steamworks.SteamUserStats.SetAchievement("Ready For Launch");
                        Steamworks.SteamUserStats.StoreStats();
                    }
                    RoomBuildCompleteTutorialStarted = true;
                }

                // Runs every frame the Earth canvas is active, so the ship is kept repaired and
                // supplied while docked.
                Player.Commander.commanderShip.RepairShip();
                Player.Commander.commanderShip.ResupplyShip();
                Player.Commander.commanderShip.FixShipObjects();
            }
        }

        private bool CheckShipIncomplete()
        {
            // Each section is an empty string when its check passes, so the concatenation below
            // simply leaves it out.
            string areResourcesAvailableMsg = !rooms.IsAllRoomsBuilt() ? "<size=18><color=olive>MISSING REQUIRED ROOMS</color></size>\n" + rooms.MissingRoomText + "\n" : String.Empty;
            string isRoomValidMsg = !rooms.IsAllRoomsValid() ? "<size=18><color=olive>MISSING REQUIRED ITEMS</color></size>\t\n" + rooms.GetInvalidRoomsText() : String.Empty;
            string totalCrewMsg = String.Empty;
            bool mechanicFound = false;
            bool flightCrewFound = false;
            // One crew member of each kind is enough; for example two FlightCrew and no Mechanic
            // list only "Mechanic" under the missing-crew header.
            foreach (LifeForm lifeForm in CompleteCrew.currentCrew)
            {
                if (lifeForm is FlightCrew)
                    flightCrewFound = true;
                else if (lifeForm is Mechanic)
                    mechanicFound = true;
            }
            if (!flightCrewFound || !mechanicFound)
            {
                totalCrewMsg = "<size=18><color=olive>MISSING MIN CREW MEMBERS</color></size>";
                if (!flightCrewFound)
                    totalCrewMsg += "\n    Flight Crew";
                if (!mechanicFound)
                    totalCrewMsg += "\n    Mechanic";
            }

            ShipIncompleteText.text = areResourcesAvailableMsg + isRoomValidMsg + totalCrewMsg;
            // The room-layout objective depends on rooms alone; missing crew does not hold it
            // back.
            if (rooms.IsAllRoomsBuilt() && rooms.IsAllRoomsValid())
            {
                Tutorials.TutorialManager.CompleteTutorialObjective(Tutorials.TutorialObjectives.CompleteMinimumRoomLayout);
            }
            // True when anything is missing; e.g. all rooms built and valid but no mechanic still
            // returns true.
            return !mechanicFound || !flightCrewFound || !rooms.IsAllRoomsBuilt() || !rooms.IsAllRoomsValid();
        }

        public void OpenRecruitOptions()
        {
            PlayMouseClickButton();
            // If build mode is open, it is left the same way OpenBuildRoomsOptions leaves it
            // before recruitment is toggled.
            if (CanvasControls.CanvasController.IsBuildRoomsCanvasActive())
            {
                CanvasControls.CanvasController.EnableTopCanvas();
                shipSelection.battleships.createFloorMap();
                rooms.updateWalkMaps();
                rooms.UpdatePathFinding();
                Cursor.SetCursor(GlobalVariables.defaultCursor, Vector2.zero, CursorMode.Auto);
                CanvasControls.CanvasController.HideInteractionTip();
                GameObject.Find("ShipSprite").GetComponent<PolygonCollider2D>().enabled = true;
            }

            // Other middle-screen panels are closed only when recruitment is about to open;
            // closing it leaves them as they are.
            if (!RecruitmentCanvas.enabled)
            {
                CanvasControls.CanvasController.DisableMiddleScreenCanvases();
            }
            CanvasControls.CanvasController.BuildRoomsCanvasActivation(false, false);
            RecruitmentCanvas.enabled = !RecruitmentCanvas.enabled;
            BottomOverlayCanvas.SetActive(true);
        }

        public void OpenBuildRoomsOptions()
        {
            PlayMouseClickButton();
            ConfirmChangeShip.SetActive(false);
            RecruitmentCanvas.enabled = false;
            BottomOverlayCanvas.SetActive(false);
            // The ship sprite's collider stays off while building and comes back on in the leave
            // branch below.
            GameObject.Find("ShipSprite").GetComponent<PolygonCollider2D>().enabled = false;

            // Checked before the state flips at the end: true here means this click leaves build
            // mode, false means it enters and clears the top and middle canvases.
            if (CanvasControls.CanvasController.IsBuildRoomsCanvasActive())
            {
                CanvasControls.CanvasController.EnableTopCanvas();
                shipSelection.battleships.createFloorMap();
                rooms.updateWalkMaps();
                rooms.UpdatePathFinding();
                BottomOverlayCanvas.SetActive(true);
                Cursor.SetCursor(GlobalVariables.defaultCursor, Vector2.zero, CursorMode.Auto);
                CanvasControls.CanvasController.HideInteractionTip();
                GameObject.Find("ShipSprite").GetComponent<PolygonCollider2D>().enabled = true;
            }
            else
            {
                CanvasControls.CanvasController.DisableTopCanvas();
                CanvasControls.CanvasController.DisableMiddleScreenCanvases();
            }

            // Reads the state before changing it, so successive clicks alternate between entering
            // and leaving build mode.
            CanvasControls.CanvasController.BuildRoomsCanvasActivation(!CanvasControls.CanvasController.IsBuildRoomsCanvasActive(), false);
        }

        public void OpenChangeShipConfirmation()
        {
            RecruitmentCanvas.enabled = false;
            // The collider ends up on when the panel was showing (this call closes it) and off
            // when it is opening, unless the build-mode branch below turns it back on.
            GameObject.Find("ShipSprite").GetComponent<PolygonCollider2D>().enabled = ConfirmChangeShip.activeSelf;

            if (CanvasControls.CanvasController.IsBuildRoomsCanvasActive())
            {
                CanvasControls.CanvasController.EnableTopCanvas();
                shipSelection.battleships.createFloorMap();
                rooms.updateWalkMaps();
                rooms.UpdatePathFinding();
                Cursor.SetCursor(GlobalVariables.defaultCursor, Vector2.zero, CursorMode.Auto);
                CanvasControls.CanvasController.HideInteractionTip();
                GameObject.Find("ShipSprite").GetComponent<PolygonCollider2D>().enabled = true;
            }

            if (!ConfirmChangeShip.activeSelf)
            {
                CanvasControls.CanvasController.DisableMiddleScreenCanvases();
            }
            // activeSelf was read above before this flip, so both checks see the panel's state
            // from before the click.
            ConfirmChangeShip.SetActive(!ConfirmChangeShip.activeSelf);
            CanvasControls.CanvasController.BuildRoomsCanvasActivation(false, false);
            BottomOverlayCanvas.SetActive(true);
        }

        /// <summary>
        /// Crew go back to the available list before the crew list is emptied, then rooms are
        /// cleared and the scene with build index 2 is loaded.
        /// </summary>
        public void ConfirmShipConfirmation()
        {
            CompleteCrew.ReturnCrewToAvailableList();
            CompleteCrew.ClearCrew();
            rooms.ClearRooms();
            Application.LoadLevel(2);
        }

        /// <summary>
        /// Ids 0, 1 and 2 set the text and a local y of 64, 0 and -64; any other id shows the
        /// tooltip with whatever text and position it last had.
        /// </summary>
        public void OnMouseOverButton(int buttonId)
        {
            PlayMouseOverButton();
            EarthMenuTooltip.SetActive(true);
            switch (buttonId)
            {
                case 0:
                    EarthMenuTooltipText.text = "Change Ship";
                    EarthMenuTooltip.transform.localPosition = new Vector3(EarthMenuTooltip.transform.localPosition.x, 64f); 
                    break;
                case 1:
                    EarthMenuTooltipText.text = "Recruitment";
                    EarthMenuTooltip.transform.localPosition = new Vector3(EarthMenuTooltip.transform.localPosition.x, 0f);
                    break;
                case 2:
                    EarthMenuTooltipText.text = "Build Menu";
                    EarthMenuTooltip.transform.localPosition = new Vector3(EarthMenuTooltip.transform.localPosition.x, -64f);
                    break;
            }
        }

        public void OnMouseExitButton()
        {
            EarthMenuTooltip.SetActive(false);
        }

        public void PlayMouseOverButton()
        {
            Sound.sfx.playOneShotFx(GetComponent<AudioSource>(), GlobalVariables.menuHover, 1f);
        }

        public void PlayMouseClickButton()
        {
            Sound.sfx.playOneShotFx(GetComponent<AudioSource>(), GlobalVariables.menuClick, 1f);
        }

        /// <summary>
        /// Uses the static references set in Start, so it fails with a null reference if no
        /// EarthCanvasScript has started.
        /// </summary>
        public static void CloseEarthControls()
        {
            RecruitmentCanvas.enabled = false;
            CanvasControls.CanvasController.BuildRoomsCanvasActivation(false, false);
            BottomOverlayCanvas.SetActive(true);
        }
    }
}
