/*
 * Central static switchboard for the game's UI canvases: it finds each canvas by name in the
 * scene, hides most of them on first use, and offers show, hide and query calls plus the close
 * order for the Escape key. Initialize must run while the canvases are still active, because
 * GameObject.Find skips inactive objects. Many methods call it lazily, but others read the fields
 * directly and rely on an earlier call. ConfirmChangeShip and the interaction tooltip are not
 * found by name and must be handed in through their setters. Opening and closing the build-rooms
 * canvas also saves and restores the game speed.
 */
using Globals;
using time;
using UnityEngine;
using UnityEngine.UI;

namespace CanvasControls
{
    public static class CanvasController
    {
        /// <summary>
        /// Objects shown and hidden with SetActive, with their state read through activeSelf.
        /// </summary>
        private static GameObject BottomOverlayCanvas, ResearchCanvas, GalaxyTravelCanvas, EventManagerCanvas, EventManageScripts, RewardCanvas,
            DemandCanvas, TopOverlayCanvas, SectorTravelCanvas, CombatCanvas, EarthCanvas, ChangeNamePanel, BuildRoomsCanvas, CrewManagementCanvas,
            ShipLostPanel, ShipReturnedPanel, ConfirmChangeShip, InteractionToolTip;
        /// <summary>
        /// These hold the Canvas component rather than the GameObject and are shown or hidden by
        /// toggling enabled, which leaves the object itself active; queries use enabled or
        /// isActiveAndEnabled.
        /// </summary>
        private static Canvas RecruitmentCanvas, SettingsCanvas, TutorialCanvas, OptionsCanvas, HotkeyCanvas, ShipManagementCanvas, LoadGameCanvas, SaveGameCanvas;
        private static Text HoverInteractionTitle, HoverInteractionSummary;
        private static bool initialized = false;
        /// <summary>
        /// Set back to true on every close of the build-rooms canvas; this class only writes it.
        /// </summary>
        public static bool InitialBuildRoomsOpen = true;

        /// <summary>
        /// Game speed recorded when the build-rooms canvas opens and restored when it closes; it
        /// starts at zero.
        /// </summary>
        private static int PreviousGameSpeed = 0;

        private static void Initialize()
        {
            // A null BottomOverlayCanvas also forces a fresh lookup, so the references are found
            // again once Unity has destroyed the old objects, since destroyed objects compare
            // equal to null.
            if (!initialized || BottomOverlayCanvas == null)
            {
                BottomOverlayCanvas = GameObject.Find("BottomOverlayCanvas");
                ResearchCanvas = GameObject.Find("ResearchCanvas");
                GalaxyTravelCanvas = GameObject.Find("GalaxyTravelCanvas");
                EventManagerCanvas = GameObject.Find("EventManagerCanvas");
                EventManageScripts = GameObject.Find("EventManageScripts");
                DemandCanvas = GameObject.Find("DemandCanvas");
                RewardCanvas = GameObject.Find("RewardCanvas");
                TopOverlayCanvas = GameObject.Find("TopOverlayCanvas");
                SectorTravelCanvas = GameObject.Find("SectorTravelCanvas");
                CombatCanvas = GameObject.Find("CombatCanvas");
                EarthCanvas = GameObject.Find("EarthCanvas");
                ChangeNamePanel = GameObject.Find("ChangeNamePanel");
                // GetComponent on a failed Find throws here, so these canvases must exist and be
                // active when Initialize first runs.
                RecruitmentCanvas = GameObject.Find("RecruitmentCanvas").GetComponent<Canvas>();
                SettingsCanvas = GameObject.Find("SettingsCanvas").GetComponent<Canvas>();
                BuildRoomsCanvas = GameObject.Find("BuildRoomsCanvas");
                TutorialCanvas = GameObject.Find("TutorialCanvas").GetComponent<Canvas>();
                CrewManagementCanvas = GameObject.Find("CrewManagementCanvas");
                OptionsCanvas = GameObject.Find("OptionsCanvas").GetComponent<Canvas>();
                HotkeyCanvas = GameObject.Find("HotkeyCanvas").GetComponent<Canvas>();
                ShipManagementCanvas = GameObject.Find("ShipManagementCanvas").GetComponent<Canvas>();
                LoadGameCanvas = GameObject.Find("LoadGameCanvas").GetComponent<Canvas>();
                SaveGameCanvas = GameObject.Find("SaveGameCanvas").GetComponent<Canvas>();
                ShipLostPanel = GameObject.Find("ShipLostPanel");
                ShipReturnedPanel = GameObject.Find("ShipReturnedPanel");

                // Hides the panels after looking them up; from then on they are reachable only
                // through these cached references, because Find no longer sees them.
                GalaxyTravelActivation(false);
                RewardCanvasActivation(false);
                DemandCanvasActivation(false);
                EventManagerActivation(false);
                ChangeNameActivation(false);
                ResearchCanvasActivation(false);
                SectorTravelCanvasActivation(false);
                // isInitialLoad keeps this close from restoring PreviousGameSpeed, which is still
                // zero here and would call setGameSpeed(0) if the canvas started open.
                BuildRoomsCanvasActivation(false, true);
                CrewManagementCanvasActivation(false);
                CombatCanvasActivation(false);
                ShipLostPanelActivation(false);
                ShipReturnedPanelActivation(false);

                initialized = true;
            }
        }

        /// <summary>
        /// Must be called before DisableMiddleScreenCanvases or EscapePressed reach
        /// ConfirmChangeShip, because Initialize does not look this object up.
        /// </summary>
        public static void SetConfirmChangeShipGameObject(GameObject confirmChangeShip)
        {
            ConfirmChangeShip = confirmChangeShip;
        }

        /// <summary>
        /// Hides the overlays and the Earth canvas as well as the middle-screen ones, but leaves
        /// the ship lost and returned panels and ConfirmChangeShip as they are.
        /// </summary>
        public static void DisableAllCanvases()
        {
            Initialize();
            BottomOverlayCanvas.SetActive(false);
            ResearchCanvas.SetActive(false);
            GalaxyTravelCanvas.SetActive(false);
            EventManagerCanvas.SetActive(false);
            RewardCanvas.SetActive(false);
            DemandCanvas.SetActive(false);
            TopOverlayCanvas.SetActive(false);
            SectorTravelCanvas.SetActive(false);
            CombatCanvas.SetActive(false);
            EarthCanvas.SetActive(false);
            ChangeNamePanel.SetActive(false);
            RecruitmentCanvas.enabled = false;
            SettingsCanvas.enabled = false;
            BuildRoomsCanvas.SetActive(false);
            TutorialCanvas.enabled = false;
            CrewManagementCanvas.SetActive(false);
            OptionsCanvas.enabled = false;
            HotkeyCanvas.enabled = false;
            ShipManagementCanvas.enabled = false;
            LoadGameCanvas.enabled = false;
            SaveGameCanvas.enabled = false;
        }

        /// <summary>
        /// Looks up only the tutorial canvas when it is needed, without running Initialize or
        /// hiding anything.
        /// </summary>
        public static Canvas GetTutorialCanvas()
        {
            if (TutorialCanvas == null)
            {
                TutorialCanvas = GameObject.Find("TutorialCanvas").GetComponent<Canvas>();
            }

            return TutorialCanvas;
        }

        public static void DisableEarthCanvases()
        {
            Initialize();
            EarthCanvas.SetActive(false);
            BuildRoomsCanvas.SetActive(false);
            RecruitmentCanvas.enabled = false;
        }

        public static void EnableEarthCanvas()
        {
            Initialize();
            EarthCanvas.SetActive(true);
        }

        /// <summary>
        /// Runs Initialize first, so unlike IsEarthCanvasActive it does not report false just
        /// because the canvas has not been looked up yet.
        /// </summary>
        public static bool IsEarthCanvasEnabled()
        {
            Initialize();
            return EarthCanvas.activeSelf;
        }

        /// <summary>
        /// Like the other Activation methods without a null check, this assumes Initialize has
        /// already run; before that the field is null and the call throws.
        /// </summary>
        public static void ChangeNameActivation(bool activate)
        {
            ChangeNamePanel.SetActive(activate);
        }

        public static bool IsChangeNamePanelEnabled()
        {
            Initialize();
            return ChangeNamePanel.activeSelf;
        }

        /// <summary>
        /// isActiveAndEnabled is false when either the Canvas component is disabled or its
        /// GameObject is inactive.
        /// </summary>
        public static bool IsRecruitmentCanvasEnabled()
        {
            Initialize();
            return RecruitmentCanvas.isActiveAndEnabled;
        }

        public static void EnableTopCanvas()
        {
            Initialize();
            TopOverlayCanvas.SetActive(true);
        }

        /// <summary>
        /// Unlike IsCombatCanvasActive, this runs Initialize first, so it finds the canvas instead
        /// of reporting false before setup.
        /// </summary>
        public static bool IsCombatCanvasEnabled()
        {
            Initialize();
            return CombatCanvas.activeSelf;
        }

        public static void DisableTopCanvas()
        {
            Initialize();
            TopOverlayCanvas.SetActive(false);
        }

        /// <summary>
        /// Leaves the overlays and the Earth, build-rooms and combat canvases alone;
        /// ConfirmChangeShip must already have been set through SetConfirmChangeShipGameObject.
        /// </summary>
        public static void DisableMiddleScreenCanvases()
        {
            Initialize();
            ResearchCanvas.SetActive(false);
            GalaxyTravelCanvas.SetActive(false);
            EventManagerCanvas.SetActive(false);
            RewardCanvas.SetActive(false);
            DemandCanvas.SetActive(false);
            SectorTravelCanvas.SetActive(false);
            RecruitmentCanvas.enabled = false;
            SettingsCanvas.enabled = false;
            ConfirmChangeShip.SetActive(false);
            CrewManagementCanvas.SetActive(false);
            OptionsCanvas.enabled = false;
            HotkeyCanvas.enabled = false;
            ShipManagementCanvas.enabled = false;
        }

        /// <summary>
        /// Reads the field directly, with no Initialize call or null check, as do the reward,
        /// demand and options queries below.
        /// </summary>
        public static bool IsEventManagerActive()
        {
            return EventManagerCanvas.activeSelf;
        }

        /// <summary>
        /// Plays GlobalVariables.EventOnSfx through the AudioSource on the event manager canvas.
        /// </summary>
        public static void EventManagerPlaySound()
        {
            Sound.sfx.playOneShotFx(EventManagerCanvas.GetComponent<AudioSource>(), GlobalVariables.EventOnSfx, 1);
        }

        public static bool IsRewardCanvasActive()
        {
            return RewardCanvas.activeSelf;
        }

        public static bool IsDemandCanvasActive()
        {
            return DemandCanvas.activeSelf;
        }

        public static bool IsOptionsCanvasActive()
        {
            return OptionsCanvas.isActiveAndEnabled;
        }

        public static void EventManagerActivation(bool activate)
        {
            EventManagerCanvas.SetActive(activate);
        }

        public static void CloseSectorMap()
        {
            SectorTravelCanvas.SetActive(false);
        }

        public static void GalaxyTravelActivation(bool activate)
        {
            GalaxyTravelCanvas.SetActive(activate);
        }

        //Is the galaxy map the active canvas?
        public static bool IsGalaxyCanvasActive()
        {
            // Null-guarded queries like this one return false before Initialize has run instead of
            // throwing.
            if (GalaxyTravelCanvas == null)
            {
                return false;
            }
            return GalaxyTravelCanvas.activeSelf;
        }

        public static void DemandCanvasActivation(bool activate)
        {
            DemandCanvas.SetActive(activate);
        }

        public static void RewardCanvasActivation(bool activate)
        {
            RewardCanvas.SetActive(activate);
        }

        public static void ResearchCanvasActivation(bool activate)
        {
            ResearchCanvas.SetActive(activate);
        }

        //Is the research canvas active (to enable/disable tool tips)...
        public static bool IsResearchCanvasActive()
        {
            if (ResearchCanvas == null)
            {
                return false;
            }
            return ResearchCanvas.activeSelf;
        }

        public static void SectorTravelCanvasActivation(bool activate)
        {
            SectorTravelCanvas.SetActive(activate);
        }

        //Is the sector travel canvas active (to enable/disable tool tips)
        public static bool IsSectorTravelCanvasActive()
        {
            if (SectorTravelCanvas == null)
            {
                return false;
            }
            return SectorTravelCanvas.activeSelf;
        }

        public static void EarthCanvasActivation(bool activate)
        {
            EarthCanvas.SetActive(activate);
        }

        public static bool IsEarthCanvasActive()
        {
            if (EarthCanvas == null)
            {
                return false;
            }
            return EarthCanvas.activeSelf;
        }

        public static Canvas GetOptionsCanvas()
        {
            return OptionsCanvas;
        }

        public static void BuildRoomsCanvasActivation(bool activate, bool isInitialLoad = false)
        {
            // On open this method only reads the current speed; the game speed itself is not
            // changed here.
            if (activate)
            {
                //If the activate room canvas is open pause the game and store what the game speed was.
                PreviousGameSpeed = gameTime.getGameSpeed();
            }
            else if (BuildRoomsCanvas.activeSelf && !isInitialLoad) //If it was just closed return back to the previous game speed
            {
                // Restores the speed only when the canvas was actually open. Example: opened at
                // speed 3, PreviousGameSpeed becomes 3, and the close calls setGameSpeed(3)
                // whatever the speed is by then; a second open while already open overwrites the
                // saved value.
                gameTime.setGameSpeed(PreviousGameSpeed);
            }

            BuildRoomsCanvas.SetActive(activate);
            // Reset on every close, including the first hide from Initialize.
            if (!activate) InitialBuildRoomsOpen = true;
        }		

        //Return if the Activate room canvas is Active to enable and disable the next tip button on the tutorial script.
        public static bool IsBuildRoomsCanvasActive()
        {
            if (BuildRoomsCanvas == null)
            {
                return false;
            }
            return BuildRoomsCanvas.activeSelf;
        }

        //Activation and deactivation for crew mangement panel.
        public static void CrewManagementCanvasActivation(bool activate)
        {
            // The only Activation method that initializes lazily when its reference is missing.
            if (CrewManagementCanvas == null)
            {
                Initialize();
            }

            CrewManagementCanvas.SetActive(activate);
        }

        //Is the crew mangement panel active (to enable/disable tool tips)...
        public static bool IsCrewManagementCanvasActive()
        {
            if (CrewManagementCanvas == null)
            {
                return false;
            }
            return CrewManagementCanvas.activeSelf;
        }

        public static void CombatCanvasActivation(bool activate)
        {
            // Does nothing before the canvas has been found.
            if (CombatCanvas != null) { CombatCanvas.SetActive(activate); }
        }

        //Is the combat canvas active (Currently used on Not enough money warning)
        public static bool IsCombatCanvasActive()
        {
            if (CombatCanvas == null)
            {
                return false;
            }
            return CombatCanvas.activeSelf;
        }

        //Ship Management Panel activation
        public static void ShipManagementCanvasActivation(bool activate)
        {
            // Toggles the Canvas component, not the GameObject, which is why
            // IsShipManagementCanvasActive reads isActiveAndEnabled.
            if (ShipManagementCanvas != null) { ShipManagementCanvas.enabled = activate; }

        }

        //Is the Ship management panel active (used to enable/disable key commands
        public static bool IsShipManagementCanvasActive()
        {
            if (ShipManagementCanvas == null)
            {
                return false;
            }
            return ShipManagementCanvas.isActiveAndEnabled;
        }

        //Is the top canvas active (to enable/disable tool tips)...
        public static bool IsTopCanvasActive()
        {
            if (TopOverlayCanvas == null)
            {
                return false;
            }
            return TopOverlayCanvas.activeSelf;
        }

        public static GameObject GetTopCanvas()
        {
            return TopOverlayCanvas;
        }

        public static void ShipLostPanelActivation(bool activate)
        {
            ShipLostPanel.SetActive(activate);
        }

        public static void ShipReturnedPanelActivation(bool activate)
        {
            ShipReturnedPanel.SetActive(activate);
        }

        //Initializes the interaction ToolTips.
        public static void InitializeInteractionTooltip(GameObject ToolTip, Text Title, Text Summary)
        {
            // A null tooltip leaves any earlier tooltip setup in place; Title and Summary are
            // stored as given and must be non-null for ShowInteractionTooltip.
            if (ToolTip != null)
            {
                InteractionToolTip = ToolTip;
                HoverInteractionTitle = Title;
                HoverInteractionSummary = Summary;
            }
        }

        //Creates ToolTips for critters and no go zones.
        public static void ShowInteractionTooltip(string title, string summary)
        {
            if (InteractionToolTip != null)
            {
                InteractionToolTip.SetActive(true);
                // Relies on the Text references from InitializeInteractionTooltip; only the
                // tooltip object itself is null-checked.
                HoverInteractionTitle.text = title;
                HoverInteractionSummary.text = summary;

                // Input.mousePosition is in screen pixels, so the tooltip is placed 130 pixels to
                // the right of the cursor; for example, a cursor at (400, 300) puts it at (530,
                // 300).
                Vector3 newPosition = Input.mousePosition; ;
                newPosition.x += 130f;             //This is to approximate the center + offset to the right by a bit
                InteractionToolTip.transform.position = newPosition;
            }
        }

        //Hides Tool Tips.
        public static void HideInteractionTip()
        {
            if (InteractionToolTip != null)
            {
                InteractionToolTip.SetActive(false);
            }
        }

        /// <summary>
        /// Closes at most one layer per press: the checks run from the top of this chain and only
        /// the first match acts, so their order decides which panel Escape dismisses first. With
        /// nothing open, it opens the options canvas.
        /// </summary>
        public static void EscapePressed()
        {
            // Before Initialize has run, the galaxy and build-rooms checks return false.
            // IsChangeNamePanelEnabled then runs Initialize, which hides the panels it manages and
            // sets the fields that the later branches read directly; ConfirmChangeShip still needs
            // its setter.
            if (IsGalaxyCanvasActive())
            {
                GalaxyTravelActivation(false);
            }
            else if (IsBuildRoomsCanvasActive())
            {
                EarthCanvas.GetComponent<EarthControls.EarthCanvasScript>().OpenBuildRoomsOptions();
            }
            else if (IsChangeNamePanelEnabled())
            {
                ChangeNamePanel.GetComponent<ChangeName>().CancelChangeName();
            }
            else if (IsCrewManagementCanvasActive())
            {
                CrewManagementCanvasActivation(false);
            }
            else if (IsResearchCanvasActive())
            {
                ResearchCanvasActivation(false);
            }
            else if (IsDemandCanvasActive() || IsRewardCanvasActive() || IsEventManagerActive())
            {
                //Do nothing.
            }
            else if (ShipReturnedPanel.activeSelf)
            {
                ShipReturnedPanelActivation(false);
            }
            else if (ShipLostPanel.activeSelf)
            {
                ShipLostPanelActivation(false);
            }
            else if (IsSectorTravelCanvasActive())
            {
                SectorTravelCanvasActivation(false);
            }
            else if (LoadGameCanvas.enabled)
            {
                LoadGameCanvas.gameObject.GetComponent<LoadGameScript>().CloseLoadGameCanvas();
            }
            else if (SaveGameCanvas.enabled)
            {
                // Closes the new-file dialog before the save canvas itself.
                SaveGameCanvas.gameObject.GetComponent<SaveGameScript>().CloseNewFileSave();
                SaveGameCanvas.gameObject.GetComponent<SaveGameScript>().CloseSaveGameCanvas();
            }
            else if (SettingsCanvas.enabled)
            {
                // Settings and hotkeys act as sub-screens of options, so Escape returns to the
                // options canvas rather than closing everything.
                SettingsCanvas.enabled = false;
                OptionsCanvas.enabled = true;
            }
            else if (HotkeyCanvas.enabled)
            {
                HotkeyCanvas.enabled = false;
                OptionsCanvas.enabled = true;
            }
            else if (IsRecruitmentCanvasEnabled())
            {
                RecruitmentCanvas.enabled = false;
            }
            else if (IsShipManagementCanvasActive())
            {
                ShipManagementCanvasActivation(false);
            }
            else if (ConfirmChangeShip.activeSelf)
            {
                ConfirmChangeShip.SetActive(false);
            }
            else if (IsOptionsCanvasActive())
            {
                OptionsCanvas.enabled = false;
            }
            else
            {
                // With no other layer open, the options menu opens only while the commander's ship
                // has armor above zero; at zero armor Escape does nothing.
                if (Player.Commander.commanderShip.currentArmor > 0)
                {
                    OptionsCanvas.enabled = true;
                }
            }
        }
    }
}
