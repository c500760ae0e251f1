/*
 * Drives the top overlay HUD. Each frame it shows or hides its panels according to tutorial
 * progress, then refreshes the clock, hull, ship message, supplies and research points. It also
 * updates the speed and zoom buttons, the flight system controls and the six no-target combat slot
 * icons. Speed, zoom and slot-image references are resolved once in Start, while the texts and
 * images inside panels are looked up by name only once their panel is active. The public methods
 * are UI callbacks: speed changes count toward a tutorial objective, and hover handlers fill
 * tooltips with ship stats or ability descriptions.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class TopOverlayScript : MonoBehaviour {

    // tooltips --------------------
    public GameObject topMenuTooltip;
    public GameObject shipStatusTooltip;
    public Text topMenuTooltipText;
    public Text shipStatusTooltipText;

    // Flight System
    public Text FlightStatusActive;

    // general----------------
    private Button PauseButton;
    private Button PlayButton;
    private Button FastForwardButton;
    private Button ZoomInButton;
    private Button ZoomOutButton;

    private Button FTLButton;

    // flight system------------
    private Image TravelProgressBgImage;
    private Image TravelProgressImage;
    private Image FTLButtonImage;
    private Image HullAmount;

    // flight system-----------
    private Text FTLText;
    private Text FTLDodgeChance;

    // time ---------------
    private Text ClockText;
    private Text CreditsText;
    private Text ResearchPointsTopText; // how many research points you currently have
    private Text HullText;
    private Text ShipStatusText;

    // combat ------------
    private Image ClockFilledImage;

    // button states ------------
    private Dictionary<int, Image> NoTargetCombatButtonImages = new Dictionary<int, Image>();

    // tutorials -------
    public GameObject ShipCurrencyPanel;
    public GameObject ShipStatusPanel;
    public GameObject FlightSystemPanel;
    public GameObject ShipStatusTextBox;
    public GameObject CombatEmptyHeader;
    /// <summary>
    /// These three flags are only ever set to true here, so once every speed has been chosen, each
    /// later speed click requests the PausePlayFastForward objective again.
    /// </summary>
    private bool HasPausedGame;
    private bool HasSetNormalSpeed;
    private bool HasSetFasterSpeed;

    // no target combat monitor tooltips
    public GameObject noTargetCombatTooltip;
    public Text noTargetCombatTooltipTitle;
    public Text noTargetCombatTooltipDescription;
    public Text noTargetCombatTooltipActivationText;


    // sprites ----------------------------
    private Sprite emptyLockedTurret;
    private Sprite lockedEvasiveIcon;
    private Sprite evasiveIcon;
    private Sprite lockedScanIcon;
    private Sprite scanIcon;

    // Interaction tooltips
    public GameObject InteractionToolTip;
    public Text HoverInteractionTitle;
    public Text HoverInteractionSummary;

    // Use this for initialization
    private void Start ()
    {
        // these will remain constant
        // general----------------
        PauseButton = ShipStatusPanel.transform.Find("PauseButton").gameObject.GetComponent<Button>();
        PlayButton = ShipStatusPanel.transform.Find("NormalSpeedButton").gameObject.GetComponent<Button>();
        FastForwardButton = ShipStatusPanel.transform.Find("FastSpeedButton").gameObject.GetComponent<Button>();
        ZoomInButton = ShipStatusPanel.transform.Find("ZoomInButton").gameObject.GetComponent<Button>();
        ZoomOutButton = ShipStatusPanel.transform.Find("ZoomOutButton").gameObject.GetComponent<Button>();
        
        // GameObject.Find only returns active objects, so all six NoTargetCombat_Button_N objects
        // must be active when Start runs, or the Image lookup fails.
        for (int buttonIndex = 0; buttonIndex < 6; buttonIndex++)
        {
            NoTargetCombatButtonImages.Add(buttonIndex, GameObject.Find("NoTargetCombat_Button_" + buttonIndex).GetComponent<Image>());
        }
            
        // in combat -------
        emptyLockedTurret = Resources.Load<Sprite>("UI/CombatCanvas/EmptyLockedIcon");
        lockedEvasiveIcon = Resources.Load<Sprite>("UI/CombatCanvas/LockedEvasiveIcon");
        lockedScanIcon = Resources.Load<Sprite>("UI/CombatCanvas/LockedBattleScanCombat");
        evasiveIcon = Resources.Load<Sprite>("UI/CombatCanvas/EvasiveIcon");
        scanIcon = Resources.Load<Sprite>("UI/CombatCanvas/BattleScanCombat");

        // not in combat --------
        CanvasControls.CanvasController.InitializeInteractionTooltip(InteractionToolTip, HoverInteractionTitle, HoverInteractionSummary);
    }

    private void Awake()
    {
        // we need to do this for awake so references are set up for other items since we dont destroy this object
        CanvasControls.CanvasController.InitializeInteractionTooltip(InteractionToolTip, HoverInteractionTitle, HoverInteractionSummary);
    }
	
    private void Update ()
    {
        // A panel appears once its tutorial is complete, or always when tutorials are disabled;
        // ShipStatusTextBox and CombatEmptyHeader share the Research condition.
        ShipCurrencyPanel.SetActive(Tutorials.TutorialManager.IsTutorialCompleted(Tutorials.TutorialTypes.MovementControls) || !Globals.GlobalVariables.tutorialEnabled);
        ShipStatusPanel.SetActive(Tutorials.TutorialManager.IsTutorialCompleted(Tutorials.TutorialTypes.ShipTravel) || !Globals.GlobalVariables.tutorialEnabled);
        FlightSystemPanel.SetActive(Tutorials.TutorialManager.IsTutorialCompleted(Tutorials.TutorialTypes.RaiseShieldsWeapons) || !Globals.GlobalVariables.tutorialEnabled);
        ShipStatusTextBox.SetActive(Tutorials.TutorialManager.IsTutorialCompleted(Tutorials.TutorialTypes.Research) || !Globals.GlobalVariables.tutorialEnabled);
        CombatEmptyHeader.SetActive(Tutorials.TutorialManager.IsTutorialCompleted(Tutorials.TutorialTypes.Research) || !Globals.GlobalVariables.tutorialEnabled);

	    // These references are fetched lazily because GameObject.Find cannot see objects inside a
	    // hidden panel; each is cached after its first successful lookup.
	    if (ShipStatusPanel.activeSelf)
	    {
            // for undefined components
            if (ClockText == null) ClockText = GameObject.Find("ClockText").GetComponent<Text>();
            if (HullText == null) HullText = GameObject.Find("HullText").GetComponent<Text>();
            if (HullAmount == null) HullAmount = GameObject.Find("HullValue").GetComponent<Image>();
            if (ClockFilledImage == null) ClockFilledImage = GameObject.Find("ClockFilledImage").GetComponent<Image>();
            
            // update information for top menu bar
            ClockText.text = time.gameTime.getGameTimer();
            ClockFilledImage.fillAmount = time.gameTime.getFilledAmount();
            HullText.text = Player.Commander.commanderShip.currentArmor.ToString();
            // The float casts keep the ratio fractional: 30 current armor of 120 full armor gives
            // a fill of 0.25.
            HullAmount.fillAmount = (float)Player.Commander.commanderShip.currentArmor / (float)Player.Commander.commanderShip.fullArmor;
	    }

        // Ship Status AI Information
        if (ShipStatusTextBox.activeSelf)
        {
            if (ShipStatusText == null)
                ShipStatusText = GameObject.Find("ShipStatusText").GetComponent<Text>();

            ShipStatusText.text = shipEvents.ShipMessages.getCurrentShipMessage();
        }

        if (ShipCurrencyPanel.activeSelf)
        {
            if (CreditsText == null) CreditsText = GameObject.Find("CreditsText").GetComponent<Text>();
            if (ResearchPointsTopText == null) ResearchPointsTopText = GameObject.Find("ResearchPointsTopText").GetComponent<Text>();

            // If pending research points are greater than 0, print them differently
            if (Research.ResearchSystem.GetPendingResearchPoints() > 0)
            {
                ResearchPointsTopText.text = string.Format("<color=orange>({0})</color>{1}", Research.ResearchSystem.GetPendingResearchPoints(), Research.ResearchSystem.GetResearchPoints());
            }
            else
            {
                ResearchPointsTopText.text = Research.ResearchSystem.GetResearchPoints().ToString();
            }

            // Update ship supplies text info
            CreditsText.text = Player.Commander.ShipSupplies.ToString();
        }

        
        // pause button -------------
        PauseButton.interactable = (time.gameTime.getGameSpeed() != 0);

        // play button -------------
        PlayButton.interactable = (time.gameTime.getGameSpeed() != 1);

        // fast forward button -------
        FastForwardButton.interactable = (time.gameTime.getGameSpeed() != 3);

        // zoom buttons ------------
        ZoomInButton.interactable = Camera.main.GetComponent<PixelPerfectCamera>().cameraZoom < 7;
        ZoomOutButton.interactable = Camera.main.GetComponent<PixelPerfectCamera>().cameraZoom > 3;

        // if we're in flight mode
        if (FlightSystemPanel.activeSelf)
        {
            FlightControls();
        }

        // This runs every frame whether or not any panel is visible, so the Start-time slot
        // references must stay valid.
        UpdateInactiveCombat();
	}

    /// <summary>
    /// Sets all six slots to grey, then picks each sprite. Slots 0-3 show the weapon at that index
    /// or the locked-turret sprite, so with two weapons slots 0 and 1 show icons and slots 2 and 3
    /// show locked. Slots 4 and 5 show the locked or unlocked icon according to research.
    /// </summary>
    private void UpdateInactiveCombat()
    {
        List<Weapons.BattleshipWeapon> weapons = Player.Commander.commanderShip.GetWeapons();

        // update weapon images
        for (int weaponButtonIndex = 0; weaponButtonIndex < 4; weaponButtonIndex++)
        {
            NoTargetCombatButtonImages[weaponButtonIndex].color = Color.grey;

            // we've got a turret in this slot
            if (weaponButtonIndex < weapons.Count)
            {
                // The sprite is set through the Button on the same object as the keyed Image,
                // using the Button's target graphic rather than the dictionary entry.
                NoTargetCombatButtonImages[weaponButtonIndex].gameObject.GetComponent<Button>().image.sprite = weapons[weaponButtonIndex].GetIcon();
            }
            // empty weapon spot
            else
            {
                NoTargetCombatButtonImages[weaponButtonIndex].gameObject.GetComponent<Button>().image.sprite = emptyLockedTurret;
            }
        }

        NoTargetCombatButtonImages[4].color = Color.grey;
        NoTargetCombatButtonImages[5].color = Color.grey;

        // evasive maneuvers icon
        NoTargetCombatButtonImages[4].gameObject.GetComponent<Button>().image.sprite =
            Research.ResearchSystem.IsUnlockedShipControlResearch(Research.ResearchShipControls.EvasiveManeuvers) ? evasiveIcon : lockedEvasiveIcon;

        // battle scanner icon
        NoTargetCombatButtonImages[5].gameObject.GetComponent<Button>().image.sprite =
            Research.ResearchSystem.IsUnlockedShipControlResearch(Research.ResearchShipControls.BattleShipScanner) ? scanIcon : lockedScanIcon;
    }

    // used for flight system
    private void FlightControls()
    {
        // FTLDodgeChance alone serves as the check for the whole group, so all six references are
        // re-fetched whenever it is null and are assumed valid otherwise.
        if (FTLDodgeChance == null)
        {
            // flight system -----------
            FTLText = GameObject.Find("FTLText").GetComponent<Text>();
            FTLDodgeChance = GameObject.Find("FlightStatusText").GetComponent<Text>();
            FTLButton = GameObject.Find("FTLButton").GetComponent<Button>();
            FTLButtonImage = GameObject.Find("FTLButton").GetComponent<Image>();
            TravelProgressBgImage = GameObject.Find("TravelProgressBgImage").GetComponent<Image>();
            TravelProgressImage = GameObject.Find("TravelProgressImage").GetComponent<Image>();
        }
        
        // FlightStatusActive is assigned in the inspector, unlike the lazily found flight texts
        // below.
        FlightStatusActive.text = Player.commander_controls.GetFlightStatusText();

        // flight status text check
        if (Player.commander_controls.GetFlightStatusOnlineCheck())
        {
            // This is requested every frame while the online check holds, not just once.
            Tutorials.TutorialManager.CompleteTutorialObjective(Tutorials.TutorialObjectives.FlightSystemEnabled);
        }

        FTLDodgeChance.text = "DODGE (%)  " + Player.commander_controls.GetShipDodgeChance();

        // if we're traveling or warping - THIS IS like a combat bar
        if (Player.commander_controls.IsWarping || Player.commander_controls.IsTraveling)
        {
            // disable FTL button ---------------
            FTLButton.interactable = false;
            // Unlike the call in the not-traveling branch, this one passes normalized time 0, so
            // the off state restarts from its first frame on every frame of travel.
            FTLButton.gameObject.GetComponent<Animator>().Play("FlightSystemButtonOff", -1, 0);
            FTLButtonImage.enabled = false;
            FTLText.enabled = false;

            // update the travel bar 
            TravelProgressBgImage.enabled = true;
            TravelProgressImage.enabled = true;
        
            // updated each update for a smooth slider
            TravelProgressImage.fillAmount = (float)(Player.commander_controls.TravelDistance / Player.commander_controls.MaxTravelDistance);
        }
        // we're not traveling
        else
        {
            // validate ship systems and that no bad crew or rooms 
            if (CrewMembers.CompleteCrew.currentCrew.Count > CrewMembers.CompleteCrew.maxCrewSize ||
                !RoomsControls.rooms.IsAllRoomsValid() ||
                !RoomsControls.rooms.IsAllRoomsBuilt() ||
                !CrewMembers.CompleteCrew.HasValidCrew() || CanvasControls.CanvasController.IsCombatCanvasActive())
            {
                FTLButton.interactable = false;
                FTLButton.gameObject.GetComponent<Animator>().Play("FlightSystemButtonOff");
            }
            else
            {
                FTLButton.gameObject.GetComponent<Animator>().Play("FlightSystemButtonActive");
                FTLButton.interactable = true;
            }
        
            // display FTL button ---------------
            FTLButtonImage.enabled = true;
            FTLText.enabled = true;

            // hide the travel bar 
            TravelProgressBgImage.enabled = false;
            TravelProgressImage.enabled = false;
        }
    }

    /// <summary>
    /// Speed 0 pauses the game, and the flag records this button's use for the speed tutorial
    /// objective.
    /// </summary>
    public void PauseGame()
    {
        PlayMouseClickButton();
        time.gameTime.setGameSpeed(0);
        HasPausedGame = true;
        CheckSpeedControls();
    }

    public void NormalSpeed()
    {
        PlayMouseClickButton();
        time.gameTime.setGameSpeed(1);
        HasSetNormalSpeed = true;
        CheckSpeedControls();
    }

    public void FastSpeed()
    {
        PlayMouseClickButton();
        time.gameTime.setGameSpeed(3);
        HasSetFasterSpeed = true;
        CheckSpeedControls();
    }

    /// <summary>
    /// The objective is requested only after pause, normal and fast have each been chosen at least
    /// once, in any order.
    /// </summary>
    private void CheckSpeedControls()
    {
        if(HasPausedGame && HasSetNormalSpeed && HasSetFasterSpeed)
        {
            Tutorials.TutorialManager.CompleteTutorialObjective(Tutorials.TutorialObjectives.PausePlayFastForward);
        }
    }

    public void ZoomIn()
    {
        shipSelection.battleships.zoomIn();
        PlayMouseClickButton();
    }

    public void ZoomOut()
    {
        shipSelection.battleships.zoomOut();
        PlayMouseClickButton();
    }

    /// <summary>
    /// Does nothing while the combat canvas is open; otherwise it closes the middle-screen canvases
    /// before starting FTL through SectorManager.
    /// </summary>
    public void EngageFTL()
    {
        if (!CanvasControls.CanvasController.IsCombatCanvasActive())
        {
            CanvasControls.CanvasController.DisableMiddleScreenCanvases();
            PlayMouseClickButton();
            SectorSystem.SectorManager.EngageFTL(false);
            Tutorials.TutorialManager.CompleteTutorialObjective(Tutorials.TutorialObjectives.OpenSetDestinationPanel);
        }
    }

    public void PlayMouseOverButton()
    {
        // Both sound helpers play through the AudioSource on this same GameObject, so that
        // component must be present.
        Sound.sfx.playOneShotFx(GetComponent<AudioSource>(), Globals.GlobalVariables.menuHover,1);
    }

    public void PlayMouseClickButton()
    {
        Sound.sfx.playOneShotFx(GetComponent<AudioSource>(), Globals.GlobalVariables.menuClick,1);
    }

    public void HideTopOverlayPanel()
    {
        topMenuTooltip.SetActive(false);
    }

    /// <summary>
    /// The hover sound plays only when the tooltip is not already shown, so moving between sliders
    /// does not replay it; an option outside 0-2 shows the tooltip with its previous text.
    /// </summary>
    public void ShowShipStatusTooltip(int menuOption)
    {
        if(!shipStatusTooltip.activeSelf)
        {
            PlayMouseOverButton();
        }
        shipStatusTooltip.SetActive(true);
        // Stats are read at hover time and not refreshed while the tooltip stays open.
        shipSelection.battleship battleship = Player.Commander.commanderShip;

        switch (menuOption)
        {
            case 0: // shields slider
                shipStatusTooltipText.text = string.Format("SHIELDS \n{0}/{1}", battleship.currentShield, battleship.fullShields);
                break;
            case 1: // armor slider
                shipStatusTooltipText.text = string.Format("HULL \n{0}/{1}", battleship.currentArmor, battleship.fullArmor);
                break;
            case 2: // weapons attack
                shipStatusTooltipText.text = string.Format("WEAPONS \n{0}/{1}", battleship.currentWeaponPower, battleship.fullWeaponPower);
                break;
        }
    }

    public void HideShipStatusTooltip()
    {
        shipStatusTooltip.SetActive(false);
    }

    /// <summary>
    /// The hover sound plays on every call. Speed and zoom tooltips are placed at x -93.4 and the
    /// supplies and research tooltips at x -270.3, keeping y and z. An unknown option shows the
    /// previous text at the previous position.
    /// </summary>
    public void ShowTopOverlayPanel(int menuOption)
    {
        PlayMouseOverButton();

        switch (menuOption)
        {
            case 0: // pause button
                topMenuTooltipText.text = "Pause\nKey:<color=red>Spacebar</color>";
                topMenuTooltip.transform.localPosition = new Vector3(-93.4f, topMenuTooltip.transform.localPosition.y, topMenuTooltip.transform.localPosition.z);
                break;
            case 1: // normal speed
                topMenuTooltipText.text = "Normal Speed";
                topMenuTooltip.transform.localPosition = new Vector3(-93.4f, topMenuTooltip.transform.localPosition.y, topMenuTooltip.transform.localPosition.z);
                break;
            case 2: // fast
                topMenuTooltipText.text = "Faster Speed";
                topMenuTooltip.transform.localPosition = new Vector3(-93.4f, topMenuTooltip.transform.localPosition.y, topMenuTooltip.transform.localPosition.z);
                break;
            case 3: // supplies
                // The escaped backslash separates current and maximum supplies, so 40 of 100 reads
                // 40\100.
                topMenuTooltipText.text = string.Format("Ship Supplies\n{0}\\{1}", Player.Commander.ShipSupplies.ToString(), Player.Commander.GetMaxSupplies().ToString());
                Tutorials.TutorialManager.CompleteTutorialObjective(Tutorials.TutorialObjectives.MouseOverCurrentSupplies);
                topMenuTooltip.transform.localPosition = new Vector3(-270.3f, topMenuTooltip.transform.localPosition.y, topMenuTooltip.transform.localPosition.z);
                break;
            case 4: // research supplies
                topMenuTooltipText.text = "Research Points";
                Tutorials.TutorialManager.CompleteTutorialObjective(Tutorials.TutorialObjectives.MouseOverResearchPoints);
                topMenuTooltip.transform.localPosition = new Vector3(-270.3f, topMenuTooltip.transform.localPosition.y, topMenuTooltip.transform.localPosition.z);
                break;
            case 5:// zoom out
                topMenuTooltipText.text = "Zoom Out\nKey:<color=red>-</color>";
                topMenuTooltip.transform.localPosition = new Vector3(-93.4f, topMenuTooltip.transform.localPosition.y, topMenuTooltip.transform.localPosition.z);
                break;
            case 6: // zoom in
                topMenuTooltipText.text = "Zoom In\nKey:<color=red>+</color>";
                topMenuTooltip.transform.localPosition = new Vector3(-93.4f, topMenuTooltip.transform.localPosition.y, topMenuTooltip.transform.localPosition.z);
                break;
        }

        topMenuTooltip.SetActive(true);
    }


    /// <summary>
    /// The branch order matters: slots 4 and 5 are handled before the weapon-count check, so they
    /// always show abilities, and any other index beyond the weapon list falls through to the
    /// locked turret.
    /// </summary>
    public void ShowNoTargetCombatPanel(int weaponSlot)
    {
        List<Weapons.BattleshipWeapon> weapons = Player.Commander.commanderShip.GetWeapons();
        // evasive maneuvers
        if (weaponSlot == 4 && Research.ResearchSystem.IsUnlockedShipControlResearch(Research.ResearchShipControls.EvasiveManeuvers))
        {
            Sound.sfx.playOneShotFx(GetComponent<AudioSource>(), Globals.GlobalVariables.menuHover, 1f);

            noTargetCombatTooltip.SetActive(true);

            noTargetCombatTooltipTitle.text = "Evasive Maneuvers";

            int level = Research.ResearchSystem.GetResearchShipControlLevel(Research.ResearchShipControls.EvasiveManeuvers);

            // Level math uses integer division: at level 9, dodge is 20+3=23, penalty is 50-3=47,
            // and duration is 5 plus (10/3)*0.2 = 5 + 3*0.2, about 5.6; at level 0 the values are
            // 20, 50 and 5.
            noTargetCombatTooltipDescription.text = string.Format("Dodge = <color=green>{0}%</color>", (20 + level / 3).ToString());
            noTargetCombatTooltipDescription.text += string.Format("\nTarget Penalty = <color=red>{0}%</color>", (50 - level / 3).ToString());
            noTargetCombatTooltipDescription.text += string.Format("\n\nDuration = {0}s", (5f + (level + 1) / 3 * 0.2f).ToString());
            noTargetCombatTooltipDescription.text += "\nRecharge = 90s\nREQUIRES A TARGET";
            noTargetCombatTooltipActivationText.text = "<color=green>(5)</color> TO ACTIVATE";

        }

        // locked evasive maneuvers
        else if(weaponSlot == 4)
        {
            Sound.sfx.playOneShotFx(GetComponent<AudioSource>(), Globals.GlobalVariables.menuHover, 1f);

            noTargetCombatTooltip.SetActive(true);

            noTargetCombatTooltipTitle.text = "Evasive Maneuvers";

            noTargetCombatTooltipDescription.text = "\nMust be unlocked via research.";

            noTargetCombatTooltipActivationText.text = string.Empty;
        }

        // combat scanner
        else if (weaponSlot == 5)
        {
            Sound.sfx.playOneShotFx(GetComponent<AudioSource>(), Globals.GlobalVariables.menuHover, 1f);

            noTargetCombatTooltip.SetActive(true);

            noTargetCombatTooltipTitle.text = "Combat Scanner";

            // add scanner bonus
            int level = Research.ResearchSystem.GetResearchShipControlLevel(Research.ResearchShipControls.BattleShipScanner) + Player.commander_controls.GetScannerBonusFromMonitors();

            // locked scanner
            if (!Research.ResearchSystem.IsUnlockedShipControlResearch(Research.ResearchShipControls.BattleShipScanner) || level == 0)
            {
                noTargetCombatTooltipDescription.text = "\nMust be unlocked via research.";
                noTargetCombatTooltipActivationText.text = string.Empty;
            }
            // unlocked scanner
            else
            {
                // ensure level is within bounds
                if (level > 100)
                {
                    level = 100;
                }

                noTargetCombatTooltipDescription.text = string.Format("\nChance To Find \nEnemy Subsystem = <color=green>{0}%</color>", level);

                noTargetCombatTooltipDescription.text += "\nRecharge = 5s\nREQUIRES A TARGET";
                noTargetCombatTooltipActivationText.text = "<color=green>(6)</color> TO ACTIVATE";
            }

        }

        // weapon in this slot
        else if (weaponSlot < weapons.Count)
        {
            Sound.sfx.playOneShotFx(GetComponent<AudioSource>(), Globals.GlobalVariables.menuHover, 1f);
            Weapons.BattleshipWeapon weapon = weapons[weaponSlot];

            noTargetCombatTooltip.SetActive(true);

            noTargetCombatTooltipTitle.text = weapon.GetName();

            noTargetCombatTooltipDescription.text = weapon.GetDmgText();
            // The activation key is the slot index plus one, so slot 0 reads (1), matching the
            // fixed (5) and (6) for the two ability slots.
            noTargetCombatTooltipActivationText.text = string.Format("<color=green>({0})</color> TO ACTIVATE", weaponSlot + 1);
            Tutorials.TutorialManager.CompleteTutorialObjective(Tutorials.TutorialObjectives.HighlightTurret);
        }

        // locked weapon turret
        else
        {
            Sound.sfx.playOneShotFx(GetComponent<AudioSource>(), Globals.GlobalVariables.menuHover, 1f);
            noTargetCombatTooltip.SetActive(true);

            // Reached for any slot from 0 to 3 with no weapon at that index, for example slot 3 on
            // a ship with two weapons.
            noTargetCombatTooltipTitle.text = "Locked Turret";

            noTargetCombatTooltipDescription.text = "\nRequires a larger ship. Must be unlocked via research.";
            noTargetCombatTooltipActivationText.text = string.Empty;
        }
    }

    public void HideNoTargetCombatPanel()
    {
        // Only hides the tooltip; its texts stay as last set until the next
        // ShowNoTargetCombatPanel call overwrites them.
        noTargetCombatTooltip.SetActive(false);
    }
}
