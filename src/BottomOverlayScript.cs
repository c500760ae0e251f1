/*
 * Drives the bottom overlay of the game screen. Each frame it reads the player's current selection
 * from Player.commander_controls, which may be a crew member, an unlaunched fighter, a room or a
 * ship object, and shows, fills and slides the matching panels. Start must run first: it finds
 * every panel, text, image and button by GameObject name while they are still active, builds
 * index-keyed dictionaries for repeated widgets, and only then hides the panels. Update works in
 * three passes (crew or fighter panels, room or object panels, then a crew-wide level-up check),
 * delegating to refresh helpers and to MoveToPosition, which eases panels toward shared targets
 * that the raise/lower buttons change. The public methods are UI event targets that toggle
 * canvases, switch crew views, change schedules, assign ships and pilots to the selected mission,
 * upgrade skills and play button sounds.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using RoomsControls;
using CrewMembers;
using CanvasControls;
using shipObjects;
using Steamworks;
using shipSelection;
using Research;
using Player;
using missionTypes;
using Globals;
using Tutorials;

/// <summary>
/// Every method reads the selection through Player.commander_controls rather than storing it. The
/// fields hold UI references, cached sprites and the few values that must persist between frames:
/// the crew view flags, the raise/lower flags, showDisplay, levelUpOccurred, ScheduleIndex and
/// currentCrewMember.
/// </summary>
public class BottomOverlayScript : MonoBehaviour
{
    // Prefabs
    public GameObject bottomMenuTooltip = null;

    // Ship sprite
    public Sprite ScoutShipSprite, MediumShipSprite, BattleCruiserSprite;

    // Text
    public Text bottomMenuTooltipText = null;

    // Buttons
    public Button ShipTypeButton;


    /// <summary>
    /// Crew panels are found by name in Start and hidden at its end. NeedsSelected, SkillsSelected
    /// and ScheduleSelected activate one and hide the others, and MoveToPosition slides all four
    /// toward the same TargetLocation, so whichever is active appears in the same place.
    /// </summary>
    private GameObject CrewSkillsPanel, CrewNeedsPanel, CrewSchedulePanel, CrewMissionsPanel;
    /// <summary>
    /// Job button groups chosen by UpdateScheduleView: MechanicOptions for a Mechanic,
    /// FlightCrewOptions for a FlightCrew. For any other crew type the pair is left as it was.
    /// </summary>
    private GameObject MechanicOptions, FlightCrewOptions;
    /// <summary>
    /// Left-side room panels. Together with the object panels on the next line they all slide
    /// toward TargetLeftLocation, and Update keeps active only the one matching the current room or
    /// object view.
    /// </summary>
    private GameObject RoomSchedulePanel, RoomObjectPanel, RoomButtons;
    private GameObject ObjectDurabilityPanel, ObjectPilotPanel, ObjectArmorPanel, ObjectPowerMonitorPanel, ObjectSupplyRemainingMonitorPanel, ObjectProductionMonitorPanel;
    /// <summary>
    /// Update activates one of these each frame from the selected fighter's FighterMenu while an
    /// unlaunched, living fighter is selected. Every other selection state hides all three.
    /// </summary>
    private GameObject FighterStatusMenuPanel, FighterWeaponsMenuPanel, FighterSubsystemMenuPanel;
    private Canvas OptionsCanvas, ShipManagementCanvas;

    /// <summary>
    /// UpdateNeedsMenu sets each bar's fillAmount to the need value divided by 100. CrewImage is
    /// the portrait slot that UpdateSkillView fills.
    /// </summary>
    private Image HygieneImage, BladderImage, EnergyImage, HungerImage, HealthImage, FunImage, MoraleImage, CrewImage;
    private Text CrewNeedsName;
    private Text CrewSkillsName, MorningText, MiddayText, AfternoonText, EveningText, CombatText, NeedsMiddleText, SkillsMiddleText, CrewNeedsStatus;
    private Image PilotImage;
    /// <summary>
    /// Pilot statistics, written by UpdateMissionView only when the current crew member is a Pilot.
    /// </summary>
    private Text MissionsCompletedText, KillsText, AssistsText;

    /// <summary>
    /// Skill pip buttons keyed 0 to 14, filled by the loop in Start. UpdateSkillView gives every
    /// key of one dictionary the same interactable value, so all 15 pips of a skill enable or
    /// disable together.
    /// </summary>
    private Dictionary<int, Button> ConsoleSkillsButtons = new Dictionary<int, Button>();
    private Dictionary<int, Button> HealingSkillsButtons = new Dictionary<int, Button>();
    private Dictionary<int, Button> PilotingSkillsButtons = new Dictionary<int, Button>();
    private Dictionary<int, Button> RepairSkillsButtons = new Dictionary<int, Button>();
    private Dictionary<int, Button> ServicesSkillsButtons = new Dictionary<int, Button>();
    private Dictionary<int, Button> TargetingSkillsButtons = new Dictionary<int, Button>();
    /// <summary>
    /// Row-wide upgrade buttons, one per skill. UpdateSkillView gates them with the same rule as
    /// the pip buttons.
    /// </summary>
    private Button BottomRepairSkillsBG, BottomServicesSkillsBG, BottomTargetingSkillsBG, BottomPilotingSkillsBG, BottomHealingSkillsBG, BottomConsolesSkillsBG;
    /// <summary>
    /// Pip images per skill. List index x is the same pip as dictionary key x above, because Start
    /// adds both from one object in one loop pass.
    /// </summary>
    private List<RawImage> RepairImages = new List<RawImage>();
    private List<RawImage> ConsoleImages = new List<RawImage>();
    private List<RawImage> ServicesImages = new List<RawImage>();
    private List<RawImage> TargetingImages = new List<RawImage>();
    private List<RawImage> PilotingImages = new List<RawImage>();
    private List<RawImage> HealingImages = new List<RawImage>();
			
    // MC sliding
    private bool showDisplay = false;
    /// <summary>
    /// Exactly one of these three flags is true at a time. NeedsSelected, SkillsSelected and
    /// ScheduleSelected each set their own flag and clear the other two, and Update picks the
    /// per-frame refresh method from them.
    /// </summary>
    private bool isSkillsView = false;
    private bool isScheduleView = false;
    private bool isNeedsView = true;
    /// <summary>
    /// Raise/lower state of the crew panels and of the left panels. Both start true, so the first
    /// press of either raise/lower button lowers its panels.
    /// </summary>
    private bool isCrewRaised = true;
    private bool isLeftBottomRaised = true;
    /// <summary>
    /// Set once the level-up achievement has been stored through Steam. After that Update stops
    /// calling SetAchievement for the rest of this component's lifetime.
    /// </summary>
    private bool levelUpOccurred = false;
    /// <summary>
    /// Job chosen with ChangeJob. ChangeSchedule passes it to ship_schedule.ChangeSchedule together
    /// with the clicked shift, and ScheduleSelected or a change of crew member resets it to 0.
    /// </summary>
    private int ScheduleIndex = 0;
#pragma warning disable 0414
    /// <summary>
    /// Crew member remembered across frames. Update overwrites it each frame the crew branch runs,
    /// and UpdateScheduleView also sets it, treating a mismatch with the selection as a newly
    /// selected member.
    /// </summary>
    private LifeForm currentCrewMember;

    // Buttons - Crew Schedule
    private Button FCFreeTimeButton, FCFlightConsolesButton, FCMedbayButton, FCSensorsButton, FCWeaponSystemsButton, FCCommandButton;
    /// <summary>
    /// Job buttons for flight crew and mechanics. ChangeJob makes all of them clickable and then
    /// disables the one matching the chosen job, so the disabled button marks the current
    /// selection.
    /// </summary>
    private Button MechanicFreeTimeButton, MaintainEnginesButton, MaintainEquipmentButton, MaintainFightersButton;

    // MC sliding
    private Vector3 TargetLocation, TargetLeftLocation;
    /// <summary>
    /// Sprites swapped on the raise/lower buttons: raiseCrewButton is shown while panels are
    /// lowered and lowerCrewButton while they are raised, so each button offers the opposite move.
    /// </summary>
    private Sprite lowerCrewButton, raiseCrewButton;
    /// <summary>
    /// RaiseLowerCrewButton switches all four crew panel buttons together, so they stay consistent
    /// whichever crew view is open.
    /// </summary>
    private Image raiseLowerCrewSkillsButton, raiseLowerCrewNeedsButton, raiseLowerCrewScheduleButton, raiseLowerCrewMissionsButton;
    /// <summary>
    /// BottomLevelUpImage shows when any current crew member can level. The four panel images
    /// follow only the selected member.
    /// </summary>
    private Image BottomLevelUpImage, CrewNeedsLevelUpImage, CrewSkillsLevelUpImage, CrewScheduleLevelUpImage, CrewMissionsLevelUpImage;

    // Bottom Overlay
    private GameObject BottomOverlayCanvas;
    /// <summary>
    /// Raise/lower button images on each left panel. RaiseLowerLeftBottomButton switches all eight
    /// together, so they stay consistent whichever panel is active.
    /// </summary>
    private Image raiseLowerLeftArmorPanelButton, raiseLowerLeftPilotPanelButton, raiseLowerLeftDurabilityPanelButton,
                    raiseLowerLeftObjectPanelButton, raiseLowerLeftSchedulePanelButton, raiseLowerLeftMonitorPanelButton, 
                    raiseLowerLeftSupplyRemainingPanelButton, raiseLowerLeftProductionRemainingPanelButton;
    /// <summary>
    /// Room schedule table rows keyed 0 to 3: one activity name column plus one count column per
    /// work shift. UpdateRoomSchedule writes row n for the room's n-th activity.
    /// </summary>
    private Dictionary<int, Text> ActivityTextDict = new Dictionary<int, Text>();
    private Dictionary<int, Text> MorningTextDict = new Dictionary<int, Text>();
    private Dictionary<int, Text> MiddayTextDict = new Dictionary<int, Text>();
    private Dictionary<int, Text> AfternoonTextDict = new Dictionary<int, Text>();
    private Dictionary<int, Text> EveningTextDict = new Dictionary<int, Text>();
    private Dictionary<int, Text> CombatTextDict = new Dictionary<int, Text>();
    /// <summary>
    /// Besides showing the name, this text records which room was last drawn.
    /// UpdateRoomInteractionButtons and UpdateRoomSchedule compare it with the selected room's name
    /// to decide whether to clear stale widgets.
    /// </summary>
    private Text RoomNameText;
    /// <summary>
    /// Six room interaction slots keyed 0 to 5. Slot n shows the room's n-th interactionText entry.
    /// </summary>
    private Dictionary<int, Image> RoomInteractionButtonImage = new Dictionary<int, Image>();
    private Dictionary<int, Text> RoomInteractionButtonText = new Dictionary<int, Text>();
    /// <summary>
    /// Holds the last drawn ship object name. UpdateObjectInteractionButtons clears all object
    /// buttons when it differs from the selected object's name.
    /// </summary>
    private Text ShipObjectNameText;
    /// <summary>
    /// Keys are the labels registered in InitializeShipObjects: MusicOffOn, Change Track, Repair,
    /// View Map, Boost Shields, Boost Weapons and Autopilot. UpdateObjectInteractionButtons indexes
    /// by the same strings, so renaming a key in one place but not the other throws
    /// KeyNotFoundException.
    /// </summary>
    private Dictionary<string, Image> ObjectInteractionButtonImage = new Dictionary<string,Image>();
    private Dictionary<string, Text> ObjectInteractionButtonText = new Dictionary<string, Text>();
    /// <summary>
    /// Its fill is set from the selected ship object's durability divided by maxDurability.
    /// </summary>
    private Image DurabilityImage;
    /// <summary>
    /// Fallback sprite for a mission slot when the hangar returns no ship or pilot sprite for it.
    /// </summary>
    public Sprite DefaultBackgroundSprite;
    /// <summary>
    /// Filled from GetStatus, GetCrewMemberUse and GetProductionAmount while a ship object's
    /// Durability view is shown.
    /// </summary>
    public Text StatusText, CrewMembersText, ProductionAmount;
    /// <summary>
    /// Loaded from Resources in InitializeShipObjects. Each pair is swapped on one interaction
    /// button depending on which label the object currently offers.
    /// </summary>
    private Sprite CancelRepairRequest, MusicOff, MusicOn, RepairRequest, AutopilotOff, AutopilotOn;

    // Object Pilot Management (Mission computer station)
    private Dictionary<int, Image> ArmorSelectButtonImage = new Dictionary<int, Image>();
    /// <summary>
    /// Three mission slots keyed 0 to 2, one set for assigned ships and one for pilots.
    /// UpdateMissionOptions refreshes all of them for the selected mission.
    /// </summary>
    private Dictionary<int, Image> PilotSelectButtonImage = new Dictionary<int, Image>();

    // Object Power Management
    private Text MonitorTypeText, MonitorCurrentText, MonitorMaxText;
    /// <summary>
    /// Its fill is the current value over the full value, both as floats; for example 40 of 80
    /// gives 0.5.
    /// </summary>
    private Image MonitorFilledPowerImage;
    /// <summary>
    /// Chosen for MonitorFilledPowerImage according to whether the object name contains weapon or
    /// shield.
    /// </summary>
    private Sprite ShieldPowerMonitorImage, WeaponPowerMonitorImage;

    // Object Supply/Production Remaining Monitor
    private Text MonitorRemainingTypeText, MonitorProductionTypeText, SupplyRemainingText, AutoRefillText, UseSupplyText, ProductionCreatedText;
    /// <summary>
    /// Row of 24 supply icons. Icon x is shown when the current supply is greater than x.
    /// </summary>
    private Dictionary<int, Image> SupplyRemainingButtonImage = new Dictionary<int, Image>();
    /// <summary>
    /// Row of 33 production icons. Icon x is shown when the output divided by 10 with integer
    /// division is greater than x.
    /// </summary>
    private Dictionary<int, Image> ProductionAmountButtonImage = new Dictionary<int, Image>();
    /// <summary>
    /// UpdateShipOutputMonitor copies one of these icons into every slot of the supply or
    /// production row, chosen by the object name.
    /// </summary>
    private Sprite ShieldIcon, WeaponIcon, MedicalIcon, FoodIcon, DrinkIcon;

    // Fighter Status
    private Image FighterHullImage;

    // Public Buttons
    public Button ResearchButton, SettingsButton, CrewButton, ShipButton;

    // Crew Stats Tooltips
    public GameObject CrewSkillsTooltip;
    /// <summary>
    /// Assigned in the Inspector. ShowCrewTooltip fills the text from CompleteCrew.GetCrewTooltip
    /// and places the tooltip just above the mouse.
    /// </summary>
    public Text CrewSkillsTooltipText;

    // Use this for initialization
    void Start()
    {

        #region Gathering GameObjects
        // Gathering GameObjects
        BottomOverlayCanvas = GameObject.Find("BottomOverlayCanvas");
        BottomOverlayCanvas.SetActive(true);
        // GameObject.Find returns only active objects, so all lookups here rely on the panels
        // still being active. They are deactivated only at the end of Start.
        CrewSkillsPanel = GameObject.Find("CrewSkillsPanel");
        CrewNeedsPanel = GameObject.Find("CrewNeedsPanel");
        CrewSchedulePanel = GameObject.Find("CrewSchedulePanel");
        CrewMissionsPanel = GameObject.Find("CrewMissionsPanel");
        RoomSchedulePanel = GameObject.Find("RoomSchedulePanel");
        RoomObjectPanel = GameObject.Find("RoomObjectPanel");
        RoomButtons = GameObject.Find("RoomButtons");
        ObjectDurabilityPanel = GameObject.Find("ObjectDurabilityPanel");
        ObjectPilotPanel = GameObject.Find("ObjectPilotPanel");
        ObjectArmorPanel = GameObject.Find("ObjectArmorPanel");
        ObjectPowerMonitorPanel = GameObject.Find("ObjectPowerMonitorPanel");
        ObjectSupplyRemainingMonitorPanel = GameObject.Find("ObjectSupplyRemainingMonitorPanel");
        ObjectProductionMonitorPanel = GameObject.Find("ObjectProductionMonitorPanel");
        FighterStatusMenuPanel = GameObject.Find("FighterStatusMenuPanel");
        FighterWeaponsMenuPanel = GameObject.Find("FighterWeaponsMenuPanel");
        FighterSubsystemMenuPanel = GameObject.Find("FighterSubsystemMenuPanel");
        // Find returns null for a name that is absent or inactive, and calling GetComponent on
        // that null throws, so each of these names must exist in the scene when Start runs.
        NeedsMiddleText = GameObject.Find("NeedsMiddleText").GetComponent<Text>();
        SkillsMiddleText = GameObject.Find("SkillsMiddleText").GetComponent<Text>();
        CrewNeedsStatus = GameObject.Find("CrewNeedsStatus").GetComponent<Text>();
        // ViewSettingsCanvas toggles this canvas's enabled flag, and ViewResearchCanvas always
        // turns it off.
        OptionsCanvas = GameObject.Find("OptionsCanvas").GetComponent<Canvas>();

        HygieneImage = GameObject.Find("HygieneImage").GetComponent<Image>();
        BladderImage = GameObject.Find("BladderImage").GetComponent<Image>();
        EnergyImage = GameObject.Find("EnergyImage").GetComponent<Image>();
        HungerImage = GameObject.Find("HungerImage").GetComponent<Image>();
        HealthImage = GameObject.Find("HealthImage").GetComponent<Image>();
        FunImage = GameObject.Find("FunImage").GetComponent<Image>();
        CrewNeedsName = GameObject.Find("CrewNeedsName").GetComponent<Text>();
        MoraleImage = GameObject.Find("MoraleImage").GetComponent<Image>();

        // These images are only found here. Update enables or disables them every frame.
        BottomLevelUpImage = GameObject.Find("BottomLevelUpImage").GetComponent<Image>();
        CrewNeedsLevelUpImage = GameObject.Find("CrewNeedsLevelUpImage").GetComponent<Image>();
        CrewSkillsLevelUpImage = GameObject.Find("CrewSkillsLevelUpImage").GetComponent<Image>();
        CrewScheduleLevelUpImage = GameObject.Find("CrewScheduleLevelUpImage").GetComponent<Image>();
        CrewMissionsLevelUpImage = GameObject.Find("CrewMissionsLevelUpImage").GetComponent<Image>();

        // Setting the images/Buttons for the skills
        for (int x = 0; x < 15; x++)
        {
            GameObject RepairSkillsGo = GameObject.Find("RepairSkills_" + x);
            RepairImages.Add(RepairSkillsGo.GetComponent<RawImage>());
            RepairSkillsButtons.Add(x, RepairSkillsGo.GetComponent<Button>());

            GameObject ConsoleSkillsGo = GameObject.Find("ConsolesSkills_" + x);
            ConsoleImages.Add(ConsoleSkillsGo.GetComponent<RawImage>());
            ConsoleSkillsButtons.Add(x, ConsoleSkillsGo.GetComponent<Button>());

            GameObject ServicesSkillsGo = GameObject.Find("ServicesSkills_" + x);
            ServicesImages.Add(ServicesSkillsGo.GetComponent<RawImage>());
            ServicesSkillsButtons.Add(x, ServicesSkillsGo.GetComponent<Button>());

            GameObject TargetingSkillsGo = GameObject.Find("TargetingSkills_" + x);
            TargetingImages.Add(TargetingSkillsGo.GetComponent<RawImage>());
            TargetingSkillsButtons.Add(x, TargetingSkillsGo.GetComponent<Button>());

            GameObject PilotingSkillsGo = GameObject.Find("PilotingSkills_" + x);
            PilotingImages.Add(PilotingSkillsGo.GetComponent<RawImage>());
            PilotingSkillsButtons.Add(x, PilotingSkillsGo.GetComponent<Button>());

            GameObject HealingSkillsGo = GameObject.Find("HealingSkills_" + x);
            HealingImages.Add(HealingSkillsGo.GetComponent<RawImage>());
            HealingSkillsButtons.Add(x, HealingSkillsGo.GetComponent<Button>());
        }
        // Row buttons found once here. Their interactable state comes from UpdateSkillView.
        BottomRepairSkillsBG = GameObject.Find("BottomRepairSkillsBG").GetComponent<Button>();
        BottomServicesSkillsBG = GameObject.Find("BottomServicesSkillsBG").GetComponent<Button>();
        BottomTargetingSkillsBG = GameObject.Find("BottomTargetingSkillsBG").GetComponent<Button>();
        BottomPilotingSkillsBG = GameObject.Find("BottomPilotingSkillsBG").GetComponent<Button>();
        BottomHealingSkillsBG = GameObject.Find("BottomHealingSkillsBG").GetComponent<Button>();
        BottomConsolesSkillsBG = GameObject.Find("BottomConsolesSkillsBG").GetComponent<Button>();

        CrewSkillsName = GameObject.Find("CrewSkillsName").GetComponent<Text>();
        CrewImage = GameObject.Find("CrewImage").GetComponent<Image>();
        // Looked up under the name CrewPilotImage. UpdateMissionView sets its sprite.
        PilotImage = GameObject.Find("CrewPilotImage").GetComponent<Image>();

        // Both option groups are found while active. UpdateScheduleView decides which one is
        // shown.
        MechanicOptions = GameObject.Find("MechanicOptions");
        FlightCrewOptions = GameObject.Find("FlightCrewOptions");

        // Text slots for the selected crew member's five shifts, written by UpdateScheduleView.
        MorningText = GameObject.Find("MorningText").GetComponent<Text>();
        MiddayText = GameObject.Find("MiddayText").GetComponent<Text>();
        AfternoonText = GameObject.Find("AfternoonText").GetComponent<Text>();
        EveningText = GameObject.Find("EveningText").GetComponent<Text>();
        CombatText = GameObject.Find("CombatText").GetComponent<Text>();

        // Job buttons found once. ChangeJob sets their interactable state, and Update controls
        // whether FCMedbayButton and MaintainFightersButton are visible.
        FCFreeTimeButton = GameObject.Find("FCFreeTimeButton").GetComponent<Button>();
        FCFlightConsolesButton = GameObject.Find("FCFlightConsolesButton").GetComponent<Button>();
        FCMedbayButton = GameObject.Find("FCMedbayButton").GetComponent<Button>();
        FCSensorsButton = GameObject.Find("FCSensorsButton").GetComponent<Button>();
        FCWeaponSystemsButton = GameObject.Find("FCWeaponSystemsButton").GetComponent<Button>();
        FCCommandButton = GameObject.Find("FCCommandButton").GetComponent<Button>();
        MechanicFreeTimeButton = GameObject.Find("MechanicFreeTimeButton").GetComponent<Button>();
        MaintainEnginesButton = GameObject.Find("MaintainEnginesButton").GetComponent<Button>();
        MaintainEquipmentButton = GameObject.Find("MaintainEquipmentButton").GetComponent<Button>();
        MaintainFightersButton = GameObject.Find("MaintainFightersButton").GetComponent<Button>();

        // Pilot counters, written only by UpdateMissionView.
        MissionsCompletedText = GameObject.Find("MissionsCompletedText").GetComponent<Text>();
        KillsText = GameObject.Find("KillsText").GetComponent<Text>();
        AssistsText = GameObject.Find("AssistsText").GetComponent<Text>();

        // Both targets copy the current local position of one panel, so the scene layout supplies
        // their x and z. Only the y values are later replaced by the raise/lower handlers.
        TargetLocation = CrewMissionsPanel.transform.localPosition;
        TargetLeftLocation = ObjectDurabilityPanel.transform.localPosition;
        // Resources.Load reads from a Resources folder and returns null when the path does not
        // match a Sprite.
        lowerCrewButton = Resources.Load<Sprite>("UI/lowerCrewButton");
        raiseCrewButton = Resources.Load<Sprite>("UI/raiseCrewButton");

        // Four crew raise/lower button images, switched together by RaiseLowerCrewButton.
        raiseLowerCrewSkillsButton = GameObject.Find("raiseLowerCrewSkillsButton").GetComponent<Image>();
        raiseLowerCrewNeedsButton = GameObject.Find("raiseLowerCrewNeedsButton").GetComponent<Image>();
        raiseLowerCrewScheduleButton = GameObject.Find("raiseLowerCrewScheduleButton").GetComponent<Image>();
        raiseLowerCrewMissionsButton = GameObject.Find("raiseLowerCrewMissionsButton").GetComponent<Image>();

        // Eight left-panel raise/lower button images, switched together by
        // RaiseLowerLeftBottomButton.
        raiseLowerLeftArmorPanelButton = GameObject.Find("raiseLowerLeftArmorPanelButton").GetComponent<Image>();
        raiseLowerLeftPilotPanelButton = GameObject.Find("raiseLowerLeftPilotPanelButton").GetComponent<Image>();
        raiseLowerLeftDurabilityPanelButton = GameObject.Find("raiseLowerLeftDurabilityPanelButton").GetComponent<Image>();
        raiseLowerLeftObjectPanelButton = GameObject.Find("raiseLowerLeftObjectPanelButton").GetComponent<Image>();
        raiseLowerLeftSchedulePanelButton = GameObject.Find("raiseLowerLeftSchedulePanelButton").GetComponent<Image>();
        raiseLowerLeftMonitorPanelButton = GameObject.Find("raiseLowerLeftMonitorPanelButton").GetComponent<Image>();
        raiseLowerLeftSupplyRemainingPanelButton = GameObject.Find("raiseLowerLeftSupplyRemainingPanelButton").GetComponent<Image>();
        raiseLowerLeftProductionRemainingPanelButton = GameObject.Find("raiseLowerLeftProductionRemainingPanelButton").GetComponent<Image>();

        // Power Monitor
        MonitorTypeText = GameObject.Find("MonitorTypeText").GetComponent<Text>();
        MonitorCurrentText = GameObject.Find("MonitorCurrentText").GetComponent<Text>();
        MonitorMaxText = GameObject.Find("MonitorMaxText").GetComponent<Text>();
        MonitorFilledPowerImage = GameObject.Find("MonitorFilledPowerImage").GetComponent<Image>();

        // Remaining Supply Monitor and Production Remaining Monitor
        MonitorRemainingTypeText = GameObject.Find("MonitorRemainingTypeText").GetComponent<Text>();
        MonitorProductionTypeText = GameObject.Find("MonitorProductionTypeText").GetComponent<Text>();
        ProductionCreatedText = GameObject.Find("ProductionCreatedText").GetComponent<Text>();

        // Filled by UpdateFighterInfo while a fighter is selected.
        FighterHullImage = GameObject.Find("FighterHullImage").GetComponent<Image>();

        // Found by name like the other objects. ViewShipManagementCanvas toggles its enabled flag.
        ShipManagementCanvas = GameObject.Find("ShipManagementCanvas").GetComponent<Canvas>();
        #endregion

        // Initialize GameObjects
        InitializeRooms();
        // InitializeRooms and InitializeShipObjects also use GameObject.Find, so they must run
        // before the panels below are deactivated. They hide individual buttons and texts but
        // leave the panels themselves active.
        InitializeShipObjects();

        // Set Inactive
        CrewMissionsPanel.SetActive(false);
        // Hiding the panels last keeps them findable above. From here on Update decides each frame
        // which panel is active.
        CrewSchedulePanel.SetActive(false);
        CrewSkillsPanel.SetActive(false);
        CrewNeedsPanel.SetActive(false);
        RoomSchedulePanel.SetActive(false);
        RoomObjectPanel.SetActive(false);
        RoomButtons.SetActive(false);
        ObjectDurabilityPanel.SetActive(false);
        ObjectPilotPanel.SetActive(false);
        ObjectArmorPanel.SetActive(false);
        ObjectPowerMonitorPanel.SetActive(false);
        ObjectSupplyRemainingMonitorPanel.SetActive(false);
        ObjectProductionMonitorPanel.SetActive(false);
        FighterStatusMenuPanel.SetActive(false);
        FighterWeaponsMenuPanel.SetActive(false);
        FighterSubsystemMenuPanel.SetActive(false);
    }
    
    /// <summary>
    /// Registers the ship object name text, durability bar, seven interaction buttons, monitor
    /// sprites, and the supply, production and mission slot images. Each interaction button image
    /// and label is added under the same key and disabled, so nothing shows until
    /// UpdateObjectInteractionButtons enables the ones the selected object offers.
    /// </summary>
    private void InitializeShipObjects()
    {
        ShipObjectNameText = GameObject.Find("ShipObjectNameText").GetComponent<Text>();
        DurabilityImage = GameObject.Find("DurabilityImage").GetComponent<Image>();

        // Setting the Interaction Buttons (Images and Texts) for the shipObjects (object)
        ObjectInteractionButtonImage.Add("MusicOffOn", GameObject.Find("MusicOffOnObjectInteractionButton").GetComponent<Image>());
        ObjectInteractionButtonImage["MusicOffOn"].enabled = false;
        ObjectInteractionButtonText.Add("MusicOffOn", GameObject.Find("MusicOffOnObjectInteractionButtonText").GetComponent<Text>());
        ObjectInteractionButtonText["MusicOffOn"].enabled = false;

        ObjectInteractionButtonImage.Add("Change Track", GameObject.Find("ChangeTrackObjectInteractionButton").GetComponent<Image>());
        ObjectInteractionButtonImage["Change Track"].enabled = false;
        ObjectInteractionButtonText.Add("Change Track", GameObject.Find("ChangeTrackObjectInteractionButtonText").GetComponent<Text>());
        ObjectInteractionButtonText["Change Track"].enabled = false;

        ObjectInteractionButtonImage.Add("Repair", GameObject.Find("RepairObjectInteractionButton").GetComponent<Image>());
        ObjectInteractionButtonImage["Repair"].enabled = false;
        ObjectInteractionButtonText.Add("Repair", GameObject.Find("RepairObjectInteractionButtonText").GetComponent<Text>());
        ObjectInteractionButtonText["Repair"].enabled = false;

        ObjectInteractionButtonImage.Add("View Map", GameObject.Find("GalaxyMapObjectInteractionButton").GetComponent<Image>());
        ObjectInteractionButtonImage["View Map"].enabled = false;
        ObjectInteractionButtonText.Add("View Map", GameObject.Find("GalaxyMapObjectInteractionButtonText").GetComponent<Text>());
        ObjectInteractionButtonText["View Map"].enabled = false;

        ObjectInteractionButtonImage.Add("Boost Shields", GameObject.Find("BoostShieldsObjectInteractionButton").GetComponent<Image>());
        ObjectInteractionButtonImage["Boost Shields"].enabled = false;
        ObjectInteractionButtonText.Add("Boost Shields", GameObject.Find("BoostShieldsObjectInteractionButtonText").GetComponent<Text>());
        ObjectInteractionButtonText["Boost Shields"].enabled = false;

        ObjectInteractionButtonImage.Add("Boost Weapons", GameObject.Find("BoostWeaponsObjectInteractionButton").GetComponent<Image>());
        ObjectInteractionButtonImage["Boost Weapons"].enabled = false;
        ObjectInteractionButtonText.Add("Boost Weapons", GameObject.Find("BoostWeaponsObjectInteractionButtonText").GetComponent<Text>());
        ObjectInteractionButtonText["Boost Weapons"].enabled = false;

        ObjectInteractionButtonImage.Add("Autopilot", GameObject.Find("AutoPilotObjectInteractionButton").GetComponent<Image>());
        ObjectInteractionButtonImage["Autopilot"].enabled = false;
        ObjectInteractionButtonText.Add("Autopilot", GameObject.Find("AutoPilotObjectInteractionButtonText").GetComponent<Text>());
        ObjectInteractionButtonText["Autopilot"].enabled = false;

        // Each sprite pair belongs to one button: music on/off, repair request/cancel and
        // autopilot on/off. The AutopilotOn sprite is loaded from the path ending in AutoPilot.
        CancelRepairRequest = Resources.Load<Sprite>("UI/BottomOverlay/CancelRepairRequest");
        MusicOff = Resources.Load<Sprite>("UI/BottomOverlay/MusicOff");
        MusicOn = Resources.Load<Sprite>("UI/BottomOverlay/MusicOn");
        RepairRequest = Resources.Load<Sprite>("UI/BottomOverlay/RepairRequest");
        AutopilotOff = Resources.Load<Sprite>("UI/BottomOverlay/AutoPilotOff");
        AutopilotOn = Resources.Load<Sprite>("UI/BottomOverlay/AutoPilot");

        // UpdateShipPowerMonitor chooses between these two for the fill image.
        ShieldPowerMonitorImage = Resources.Load<Sprite>("UI/BottomOverlay/ShieldPowerMonitorImage");
        WeaponPowerMonitorImage = Resources.Load<Sprite>("UI/BottomOverlay/WeaponPowerMonitorImage");

        // UpdateShipOutputMonitor copies one of these into every supply or production slot.
        ShieldIcon = Resources.Load<Sprite>("UI/BottomOverlay/ShieldPowerIcon");
        WeaponIcon = Resources.Load<Sprite>("UI/BottomOverlay/WeaponPowerIcon");
        MedicalIcon = Resources.Load<Sprite>("UI/BottomOverlay/MedicalSupplyIcon");
        FoodIcon = Resources.Load<Sprite>("UI/BottomOverlay/FoodSupplyIcon");
        DrinkIcon = Resources.Load<Sprite>("UI/BottomOverlay/DrinkSupplyIcon");

        // Texts for the supply monitor: the numeric stock, the refill state and the Use Supply /
        // Full label.
        SupplyRemainingText = GameObject.Find("SupplyRemainingText").GetComponent<Text>();
        AutoRefillText = GameObject.Find("AutoRefillText").GetComponent<Text>();
        UseSupplyText = GameObject.Find("UseSupplyText").GetComponent<Text>();
        // Creates keys 0 to 23 from objects SupplyRemaining_0 to SupplyRemaining_23.
        // UpdateShipOutputMonitor loops over exactly these 24 keys.
        for (int x = 0; x < 24; x++)
        {
            SupplyRemainingButtonImage.Add(x, GameObject.Find("SupplyRemaining_" + x).GetComponent<Image>());
        }
        // Creates keys 0 to 32 from ProductionAmount_0 to ProductionAmount_32, matching the
        // 33-step loops in UpdateShipOutputMonitor.
        for (int x = 0; x < 33; x++)
        {
            ProductionAmountButtonImage.Add(x, GameObject.Find("ProductionAmount_" + x).GetComponent<Image>());
        }

        // Three mission slots from ArmorSelectButton0..2 and PilotSelectButton0..2. They use the
        // same slot numbering as the buttonId that ArmorMissionButton and PilotMissionButton pass
        // to the hangar.
        for (int x = 0; x < 3; x++)
        {
            ArmorSelectButtonImage.Add(x, GameObject.Find("ArmorSelectButton" + x).GetComponent<Image>());
            PilotSelectButtonImage.Add(x, GameObject.Find("PilotSelectButton" + x).GetComponent<Image>());
        }
    }
		
    /// <summary>
    /// Builds the room schedule table, four rows of six texts, and six room interaction buttons,
    /// all disabled until a room is selected.
    /// </summary>
    private void InitializeRooms()
    {
        //he Roombutton sets the images and texts to make the room controls make sense.  The images & texts are then turned off.  Later on in update, when a room button is turned on, it uses the Rooms Control and picks a room selected which uses their interaction controls to set the text in the schedule.
        #region Making Room Button for the rooms
        RoomNameText = GameObject.Find("RoomNameText").GetComponent<Text>();
        // Rows 0 to 3 come from objects named Activity, Morning, Midday, Afternoon, Evening and
        // Combat with suffix 0 to 3. UpdateRoomSchedule assumes a room has no more activities than
        // these four rows.
        for (int x = 0; x < 4; x++)
        {
            ActivityTextDict.Add(x, GameObject.Find("Activity" + x).GetComponent<Text>());
            ActivityTextDict[x].enabled = false;

            MorningTextDict.Add(x, GameObject.Find("Morning" + x).GetComponent<Text>());
            MorningTextDict[x].enabled = false;

            MiddayTextDict.Add(x, GameObject.Find("Midday" + x).GetComponent<Text>());
            MiddayTextDict[x].enabled = false;

            AfternoonTextDict.Add(x, GameObject.Find("Afternoon" + x).GetComponent<Text>());
            AfternoonTextDict[x].enabled = false;

            EveningTextDict.Add(x, GameObject.Find("Evening" + x).GetComponent<Text>());
            EveningTextDict[x].enabled = false;

            CombatTextDict.Add(x, GameObject.Find("Combat" + x).GetComponent<Text>());
            CombatTextDict[x].enabled = false;
        }
        // Slots 0 to 5 pair RoomInteractionButton and RoomInteractionButtonText objects.
        // ClearRoomInteractionButtons and UpdateRoomInteractionButtons iterate the same six keys.
        for (int x = 0; x < 6; x++)
        {
            RoomInteractionButtonImage.Add(x, GameObject.Find("RoomInteractionButton" + x).GetComponent<Image>());
            RoomInteractionButtonImage[x].enabled = false;
            RoomInteractionButtonText.Add(x, GameObject.Find("RoomInteractionButtonText" + x).GetComponent<Text>());
            RoomInteractionButtonText[x].enabled = false;
        }
        #endregion
    }

    // Update is called once per frame
    void Update()
    {
        // Disable and show Research Button/Options and Crew Management Buttons based on tutorial completion
        ResearchButton.gameObject.SetActive(TutorialManager.IsTutorialCompleted(TutorialTypes.CrewMenu) && TutorialManager.IsTutorialCompleted(TutorialTypes.Recruitment) || !GlobalVariables.tutorialEnabled);
        // The crew and ship buttons each unlock on one tutorial, with the same tutorials-off
        // override. These checks run every frame, so completing a tutorial shows the button on the
        // next frame.
        CrewButton.gameObject.SetActive(TutorialManager.IsTutorialCompleted(TutorialTypes.CompleteRoomBuilding) || !GlobalVariables.tutorialEnabled);
        ShipButton.gameObject.SetActive(TutorialManager.IsTutorialCompleted(TutorialTypes.Research) || !GlobalVariables.tutorialEnabled);

        // Skipped until a commander ship exists.
        if (Commander.commanderShip != null)
        {
            switch (Commander.commanderShip.GetResearchShipType())
            {
                case ResearchShipControls.ScoutShip:
                    ShipTypeButton.image.sprite = ScoutShipSprite;
                    break;
                case ResearchShipControls.MediumTransportShip:
                    ShipTypeButton.image.sprite = MediumShipSprite;
                    break;
                case ResearchShipControls.HeavyBattleCruiser:
                    ShipTypeButton.image.sprite = BattleCruiserSprite;
                    break;
            }
        }
        // The medbay job button is shown only once the MedicalBay ship control research is
        // unlocked. ChangeJob still addresses it by index 2.
        FCMedbayButton.gameObject.SetActive(ResearchSystem.IsUnlockedShipControlResearch(ResearchShipControls.MedicalBay)); // Is unlocked by Research System

        // Hidden every frame regardless of research or selection, so it stays hidden while this
        // component runs. ChangeJob still toggles its interactable flag.
        MaintainFightersButton.gameObject.SetActive(false);

        // Bottom Crew stats (sliding panel)
        if (Player.commander_controls.crewMemberSelected)
        {
            // A selected member who has died or left CompleteCrew.currentCrew is passed back to
            // selectCrewMember, and the rest of Update is skipped for this frame, including the
            // room/object panels and the level-up check. On the next frame the selection flags
            // decide again.
            if ((!Player.commander_controls.selectedCrew.IsAlive) || (!CompleteCrew.currentCrew.Contains(Player.commander_controls.selectedCrew)))
            {
                Player.commander_controls.selectCrewMember(Player.commander_controls.selectedCrew);
                return;
            }
            // showDisplay marks that the crew panels were opened for the current selection, so the
            // needs view is forced only on the first frame of a selection. The else branch below
            // clears it when nothing is selected.
            if (!showDisplay)
            {
                showDisplay = true;
                NeedsSelected(); // Sets up the needs view when a crew is selected
            }
            // Dispatch on the view flags. The schedule view splits on the selected member's type,
            // so a Pilot sees mission stats instead of shift assignments.
            if (isNeedsView)
            {
                UpdateNeedsMenu();
            }
            else if (isSkillsView)
            {
                UpdateSkillView();
            }
            else if (isScheduleView && !(Player.commander_controls.selectedCrew is Pilot))
            {
                UpdateScheduleView();
            }
            else if (isScheduleView && Player.commander_controls.selectedCrew is Pilot)
            {
                UpdateMissionView();
            }
            // currentCrewMember is reassigned only after this check, so the labels follow the
            // member recorded on an earlier pass or by UpdateScheduleView this frame. A pilot gets
            // MISSIONS on both middle labels; anyone else gets SCHEDULE.
            if (currentCrewMember is Pilot)
            {
                NeedsMiddleText.text = "MISSIONS";
                SkillsMiddleText.text = "MISSIONS";
            }
            else
            {
                NeedsMiddleText.text = "SCHEDULE";
                SkillsMiddleText.text = "SCHEDULE";
            }
            currentCrewMember = Player.commander_controls.selectedCrew;
            // Moves the crew and left panels one step toward their targets. It runs only in
            // branches where something is selected, so the panels stay where they are otherwise.
            MoveToPosition();

            // Fighter panels are hidden while a crew member is selected.
            FighterStatusMenuPanel.SetActive(false);
            FighterWeaponsMenuPanel.SetActive(false);
            FighterSubsystemMenuPanel.SetActive(false);
        }
        else if ((Player.commander_controls.fighterSelected) && (!Player.commander_controls.selectedFighter.isLaunched) && (!Player.commander_controls.selectedFighter.IsDead))
        {
            // One panel per FighterMenu value, set through FighterInteractionOption. A value
            // outside the three cases leaves the panels as they were.
            switch (Player.commander_controls.selectedFighter.FighterMenu)
            {
                case FighterMenuOptions.FighterStatus:
                    FighterStatusMenuPanel.SetActive(true);
                    FighterWeaponsMenuPanel.SetActive(false);
                    FighterSubsystemMenuPanel.SetActive(false);
                    break;
                case FighterMenuOptions.FighterWeapons:
                    FighterStatusMenuPanel.SetActive(false);
                    FighterWeaponsMenuPanel.SetActive(true);
                    FighterSubsystemMenuPanel.SetActive(false);
                    break;
                case FighterMenuOptions.FighterSubsystems:
                    FighterStatusMenuPanel.SetActive(false);
                    FighterWeaponsMenuPanel.SetActive(false);
                    FighterSubsystemMenuPanel.SetActive(true);
                    break;
            }

            // Crew panels are hidden so a fighter selection shows only the fighter panels.
            CrewMissionsPanel.SetActive(false);
            CrewSchedulePanel.SetActive(false);
            CrewSkillsPanel.SetActive(false);
            CrewNeedsPanel.SetActive(false);
            // Refreshes the hull bar every frame the fighter stays selected.
            UpdateFighterInfo();
            MoveToPosition();
        }
        else
        {
            // Nothing is selected: all crew and fighter panels are hidden and showDisplay is
            // reset, so the next crew selection opens on the needs view again.
            CrewMissionsPanel.SetActive(false);
            CrewSchedulePanel.SetActive(false);
            CrewSkillsPanel.SetActive(false);
            CrewNeedsPanel.SetActive(false);

            FighterStatusMenuPanel.SetActive(false);
            FighterWeaponsMenuPanel.SetActive(false);
            FighterSubsystemMenuPanel.SetActive(false);
            showDisplay = false;
        }

        // Desg: Room schedules
        if (Player.commander_controls.roomSelected)
        {
            // A room and a ship object share the left area, so the object name and buttons are
            // cleared first. The room buttons are then redrawn from the selected room.
            ShipObjectNameText.enabled = false;   // Disable shipObject name text
            ClearShipObjectInteractionButtons();
            UpdateRoomInteractionButtons();

            // roomSelected can be true while no room is set. In that case every left panel is
            // hidden, but MoveToPosition still runs below.
            if (Player.commander_controls.selectedRoom == null)
            {
                ClearRoomInteractionButtons();
                RoomSchedulePanel.SetActive(false);
                RoomObjectPanel.SetActive(false);
                ObjectDurabilityPanel.SetActive(false);
                ObjectPilotPanel.SetActive(false);
                ObjectArmorPanel.SetActive(false);
                ObjectPowerMonitorPanel.SetActive(false);
                ObjectSupplyRemainingMonitorPanel.SetActive(false);
                ObjectProductionMonitorPanel.SetActive(false);
            }
            else
            {
                // RoomViewSelection 0 refreshes and shows the schedule table, and 1 shows the room
                // object panel. Any other value leaves the panels in their previous state.
                switch (Player.commander_controls.selectedRoom.RoomViewSelection)
                {
                    case 0:
                        UpdateRoomSchedule();
                        RoomSchedulePanel.SetActive(true);
                        RoomObjectPanel.SetActive(false);
                        ObjectDurabilityPanel.SetActive(false);
                        ObjectPilotPanel.SetActive(false);
                        ObjectArmorPanel.SetActive(false);
                        ObjectPowerMonitorPanel.SetActive(false);
                        ObjectSupplyRemainingMonitorPanel.SetActive(false);
                        ObjectProductionMonitorPanel.SetActive(false);
                        break;
                    case 1:
                        RoomSchedulePanel.SetActive(false);
                        RoomObjectPanel.SetActive(true);
                        ObjectDurabilityPanel.SetActive(false);
                        ObjectPilotPanel.SetActive(false);
                        ObjectArmorPanel.SetActive(false);
                        ObjectPowerMonitorPanel.SetActive(false);
                        ObjectSupplyRemainingMonitorPanel.SetActive(false);
                        ObjectProductionMonitorPanel.SetActive(false);
                        break;
                }
            }
            MoveToPosition();
        }
        //shipObjects-- If Shipobject is null, nothing has been selected and the last void will cover this.  IF that's not null, we know something has been selected by the player, so we call roomshipObjects and display this information to the buttons.  The buttons then use the roomShipObject.cs interactionOption controls to run and determinenthe function that was used.
        else if (Player.commander_controls.shipObjectSelected && Player.commander_controls.selectedShipObject.getGameObject() != null)
        {
            // Object buttons are drawn and room buttons cleared, then both room panels are hidden
            // so only the object view below is visible.
            UpdateObjectInteractionButtons();
            ClearRoomInteractionButtons();

            // Set activities
            RoomSchedulePanel.SetActive(false);
            RoomObjectPanel.SetActive(false);

            // Which view
            switch (Player.commander_controls.selectedShipObject.ObjectViewSelection)
            {
                case ObjectInteractionViews.Durability:
                    ObjectDurabilityPanel.SetActive(true);
                    ObjectPilotPanel.SetActive(false);
                    ObjectArmorPanel.SetActive(false);
                    ObjectPowerMonitorPanel.SetActive(false);
                    ObjectSupplyRemainingMonitorPanel.SetActive(false);
                    ObjectProductionMonitorPanel.SetActive(false);

                    // The Durability view texts are refreshed every frame from the selected
                    // object.
                    StatusText.text = Player.commander_controls.selectedShipObject.GetStatus();
                    CrewMembersText.text = Player.commander_controls.selectedShipObject.GetCrewMemberUse();
                    ProductionAmount.text = Player.commander_controls.selectedShipObject.GetProductionAmount();
                    break;
                case ObjectInteractionViews.PilotAssignment:
                    ObjectDurabilityPanel.SetActive(false);
                    ObjectPilotPanel.SetActive(true);
                    ObjectArmorPanel.SetActive(false);
                    ObjectPowerMonitorPanel.SetActive(false);
                    ObjectSupplyRemainingMonitorPanel.SetActive(false);
                    ObjectProductionMonitorPanel.SetActive(false);
                    // PilotAssignment and ShipAssignment show different panels but both refresh
                    // the same mission slot sprites.
                    UpdateMissionOptions();
                    break;

                case ObjectInteractionViews.ShipAssignment:
                    ObjectDurabilityPanel.SetActive(false);
                    ObjectPilotPanel.SetActive(false);
                    ObjectArmorPanel.SetActive(true);
                    ObjectPowerMonitorPanel.SetActive(false);
                    ObjectSupplyRemainingMonitorPanel.SetActive(false);
                    ObjectProductionMonitorPanel.SetActive(false);
                    UpdateMissionOptions();
                    break;
                case ObjectInteractionViews.ShipPowerMonitor:
                    ObjectDurabilityPanel.SetActive(false);
                    ObjectPilotPanel.SetActive(false);
                    ObjectArmorPanel.SetActive(false);
                    ObjectPowerMonitorPanel.SetActive(true);
                    ObjectSupplyRemainingMonitorPanel.SetActive(false);
                    ObjectProductionMonitorPanel.SetActive(false);
                    UpdateShipPowerMonitor();
                    break;
                // This case leaves the supply and production panels to UpdateShipOutputMonitor,
                // which activates one of them according to the object's name.
                case ObjectInteractionViews.ShipOutputMonitor:
                    ObjectDurabilityPanel.SetActive(false);
                    ObjectPilotPanel.SetActive(false);
                    ObjectArmorPanel.SetActive(false);
                    ObjectPowerMonitorPanel.SetActive(false);
                    UpdateShipOutputMonitor();
                    break;
            }

            // Move containers
            MoveToPosition();
        }
        else
        {
            // Nothing is selected at the moment.  Clear everything.
            ClearRoomSchedule();
            // Nothing selected: the schedule rows and the room and object buttons are cleared, and
            // ClearShipObjects hides the object panels and name.
            ClearRoomInteractionButtons();
            ClearShipObjectInteractionButtons();
            ClearShipObjects();
            RoomSchedulePanel.SetActive(false);
        }

        // Bottom Flashing trainer option: Check if crew member has leveled up.
        bool levelTest = false;
        // A member counts as ready to level when the string from GetXpToLevel contains LVL, and
        // the loop stops at the first one found. With an empty crew, levelTest stays false.
        foreach (LifeForm l in CompleteCrew.currentCrew)
        {
            if (l.GetXpToLevel().Contains("LVL"))
            {
                levelTest = true;
                break;
            }
        }
        // The achievement is sent at most once. levelUpOccurred is set only after SetAchievement
        // and StoreStats run, and only when SteamManager reports it is initialized; without Steam
        // the check repeats every frame without effect.
        if (levelTest && !levelUpOccurred)
        {
            if (SteamManager.Initialized)
            {
                GameObject steamObject = GameObject.Find("SteamworksGameObject");
                SteamManager steamController = steamObject.GetComponent<SteamManager>();
                SteamUserStats.SetAchievement("LevelUp");
                SteamUserStats.StoreStats();
                levelUpOccurred = true;
            }
        }
        // BottomLevelUpImage reflects the whole crew, while the four panel images below reflect
        // only the selected member.
        BottomLevelUpImage.enabled = levelTest;
        // selectedCrew is read here whichever branch ran above, hence the null check. With no
        // selected member, the panel images keep their last state.
        if (Player.commander_controls.selectedCrew != null)
        {
            CrewNeedsLevelUpImage.enabled = Player.commander_controls.selectedCrew.GetXpToLevel().Contains("LVL");
            CrewSkillsLevelUpImage.enabled = Player.commander_controls.selectedCrew.GetXpToLevel().Contains("LVL");
            CrewScheduleLevelUpImage.enabled = Player.commander_controls.selectedCrew.GetXpToLevel().Contains("LVL");
            CrewMissionsLevelUpImage.enabled = Player.commander_controls.selectedCrew.GetXpToLevel().Contains("LVL");
        }
    }

    /// <summary>
    /// Toggles automatic refill on the room that owns the selected ship object. The room is found
    /// from the parent's name: it is split on underscores, and the fourth and third pieces are
    /// parsed as integers and passed to getRoom in that order, so a parent named A_B_5_7 yields
    /// getRoom(7, 5). The name needs at least four pieces with those two numeric, or the indexing
    /// or Convert.ToInt32 throws.
    /// </summary>
    public void EnableRefill()
    {
        // Parse the gameobject
        string[] splitObjects = Player.commander_controls.selectedShipObject.getGameObject().transform.parent.gameObject.name.Split('_');

        // Find the right room by the x/z coordinates
        room selectedRoom = RoomsControls.rooms.getRoom(Convert.ToInt32(splitObjects[3]), Convert.ToInt32(splitObjects[2]));
        // Only the flag changes here. UpdateShipOutputMonitor shows it as Refill On or Refill Off
        // on the next frame.
        selectedRoom.RefillWithSupplies = !selectedRoom.RefillWithSupplies;
    }

    /// <summary>
    /// Finds the room from the parent name in the same way as EnableRefill and calls its
    /// RefillSupplies with true.
    /// </summary>
    public void UseSupplyForRefill()
    {
        // Parse the gameobject
        string[] splitObjects = Player.commander_controls.selectedShipObject.getGameObject().transform.parent.gameObject.name.Split('_');

        // Find the right room by the x/z coordinates
        room selectedRoom = RoomsControls.rooms.getRoom(Convert.ToInt32(splitObjects[3]), Convert.ToInt32(splitObjects[2]));

        selectedRoom.RefillSupplies(true);
    }

    /// <summary>
    /// Fills the supply or production monitor for the selected ship object. The branch is chosen by
    /// testing the lower-cased object name for drink, food, medical, shield and weapon in that
    /// order, so a name containing two of these words takes the first. Supply branches draw the
    /// room's stock as up to 24 icons, production branches draw ship-wide output as up to 33 icons,
    /// and a name matching none leaves both panels as they were.
    /// </summary>
    private void UpdateShipOutputMonitor()
    {
        MonitorRemainingTypeText.text = Player.commander_controls.selectedShipObject.name;
        MonitorProductionTypeText.text = Player.commander_controls.selectedShipObject.name;

        // Same parent-name parsing as EnableRefill: the fourth and third underscore-separated
        // pieces become the getRoom arguments.
        string[] splitObjects = Player.commander_controls.selectedShipObject.getGameObject().transform.parent.gameObject.name.Split('_');

        room selectedRoom = RoomsControls.rooms.getRoom(Convert.ToInt32(splitObjects[3]), Convert.ToInt32(splitObjects[2]));

        // Read before any branch from the room at the parsed coordinates, so getRoom must return a
        // room here or this dereference throws.
        AutoRefillText.text = selectedRoom.RefillWithSupplies ? "Refill On" : "Refill Off";

        // The drink, food and medical branches differ only in the room type they expect and the
        // icon they draw.
        if (Player.commander_controls.selectedShipObject != null && Player.commander_controls.selectedShipObject.name.ToLower().Contains("drink"))
        {
            ObjectSupplyRemainingMonitorPanel.SetActive(true);
            ObjectProductionMonitorPanel.SetActive(false);

            // If the parsed room is not a bar, the room two steps lower on the first coordinate is
            // used instead, so a parsed pair of (7, 5) becomes getRoom(5, 5). The replacement is
            // checked only for null, not for type.
            if (!(selectedRoom is bar))
            {
                selectedRoom = RoomsControls.rooms.getRoom(Convert.ToInt32(splitObjects[3]) - 2, Convert.ToInt32(splitObjects[2]));
            }
            if (selectedRoom != null)
            {
                // The cast drops any fraction, and icon x shows while currentSupply > x. A supply
                // of 7 shows icons 0 to 6, and 24 or more fills the row.
                int currentSupply = (int)selectedRoom.currentSupplies;
                for (int x = 0; x < 24; x++)
                {
                    SupplyRemainingButtonImage[x].enabled = currentSupply > x;
                    SupplyRemainingButtonImage[x].sprite = DrinkIcon;
                    SupplyRemainingButtonImage[x].SetNativeSize();
                }
                SupplyRemainingText.text = currentSupply.ToString();
                // Shows Full only when current equals max exactly; any other value shows Use
                // Supply.
                UseSupplyText.text = selectedRoom.maxSupplies == selectedRoom.currentSupplies ? "Full" : "Use Supply";
            }
        }
        else if (Player.commander_controls.selectedShipObject != null && Player.commander_controls.selectedShipObject.name.ToLower().Contains("food"))
        {
            ObjectSupplyRemainingMonitorPanel.SetActive(true);
            ObjectProductionMonitorPanel.SetActive(false);

            if (!(selectedRoom is cafeteria))
            {
                selectedRoom = RoomsControls.rooms.getRoom(Convert.ToInt32(splitObjects[3]) - 2, Convert.ToInt32(splitObjects[2]));
            }
            if (selectedRoom != null)
            {
                int currentSupply = (int)selectedRoom.currentSupplies;
                for (int x = 0; x < 24; x++)
                {
                    SupplyRemainingButtonImage[x].enabled = currentSupply > x;
                    SupplyRemainingButtonImage[x].sprite = FoodIcon;
                    SupplyRemainingButtonImage[x].SetNativeSize();
                }
                SupplyRemainingText.text = currentSupply.ToString();
                UseSupplyText.text = selectedRoom.maxSupplies == selectedRoom.currentSupplies ? "Full" : "Use Supply";
            }
        }
        else if (Player.commander_controls.selectedShipObject != null && Player.commander_controls.selectedShipObject.name.ToLower().Contains("medical"))
        {
            ObjectSupplyRemainingMonitorPanel.SetActive(true);
            ObjectProductionMonitorPanel.SetActive(false);

            if (!(selectedRoom is medical))
            {
                selectedRoom = RoomsControls.rooms.getRoom(Convert.ToInt32(splitObjects[3]) - 2, Convert.ToInt32(splitObjects[2]));
            }
            if (selectedRoom != null)
            {
                int currentSupply = (int)selectedRoom.currentSupplies;
                for (int x = 0; x < 24; x++)
                {
                    SupplyRemainingButtonImage[x].enabled = currentSupply > x;
                    SupplyRemainingButtonImage[x].sprite = MedicalIcon;
                    SupplyRemainingButtonImage[x].SetNativeSize();
                }
                SupplyRemainingText.text = currentSupply.ToString();
                UseSupplyText.text = selectedRoom.maxSupplies == selectedRoom.currentSupplies ? "Full" : "Use Supply";
            }
        }
        else if (Player.commander_controls.selectedShipObject != null && Player.commander_controls.selectedShipObject.name.ToLower().Contains("shield"))
        {
            ObjectSupplyRemainingMonitorPanel.SetActive(false);
            ObjectProductionMonitorPanel.SetActive(true);

            int currentSheildPower = Player.Commander.GetShieldOutput();
            for (int x = 0; x < 33; x++)
            {
                // Integer division by 10 sets the icon count: an output of 125 shows icons 0 to
                // 11, and 330 or more fills all 33. ProductionCreatedText still shows the raw
                // number.
                ProductionAmountButtonImage[x].enabled = currentSheildPower / 10 > x;
                ProductionAmountButtonImage[x].sprite = ShieldIcon;
                ProductionAmountButtonImage[x].SetNativeSize();
            }
            ProductionCreatedText.text = currentSheildPower.ToString();
        }
        else if (Player.commander_controls.selectedShipObject != null && Player.commander_controls.selectedShipObject.name.ToLower().Contains("weapon"))
        {
            ObjectSupplyRemainingMonitorPanel.SetActive(false);
            ObjectProductionMonitorPanel.SetActive(true);

            int currentSheildPower = Player.Commander.GetWeaponOutput();
            for (int x = 0; x < 33; x++)
            {
                ProductionAmountButtonImage[x].enabled = currentSheildPower / 10 > x;
                ProductionAmountButtonImage[x].sprite = WeaponIcon;
                ProductionAmountButtonImage[x].SetNativeSize();
            }
            ProductionCreatedText.text = currentSheildPower.ToString();
        }
    }

    /// <summary>
    /// Shows the commander ship's current and full weapon power if the object name contains weapon,
    /// otherwise its shields if it contains shield. Other names leave the monitor as it was.
    /// </summary>
    private void UpdateShipPowerMonitor()
    {
        MonitorTypeText.text = Player.commander_controls.selectedShipObject.name;
        if (Player.commander_controls.selectedShipObject.name.ToLower().Contains("weapon"))
        {
            MonitorCurrentText.text = Player.Commander.commanderShip.currentWeaponPower.ToString();
            MonitorMaxText.text = Player.Commander.commanderShip.fullWeaponPower.ToString();
            // Both operands are cast to float so the ratio keeps its fraction; 40 current of 80
            // full gives a fill of 0.5.
            MonitorFilledPowerImage.fillAmount = (float)Player.Commander.commanderShip.currentWeaponPower / (float)Player.Commander.commanderShip.fullWeaponPower;
            MonitorFilledPowerImage.sprite = WeaponPowerMonitorImage;
        }
        else if (Player.commander_controls.selectedShipObject.name.ToLower().Contains("shield"))
        {
            MonitorCurrentText.text = Player.Commander.commanderShip.currentShield.ToString();
            MonitorMaxText.text = Player.Commander.commanderShip.fullShields.ToString();
            MonitorFilledPowerImage.fillAmount = (float)Player.Commander.commanderShip.currentShield / (float)Player.Commander.commanderShip.fullShields;
            MonitorFilledPowerImage.sprite = ShieldPowerMonitorImage;
        }
    }

    // Updates the fighter's hull image.
    private void UpdateFighterInfo()
    {
        // The fill is hull divided by hullMax, converted to float after the division.
        FighterHullImage.fillAmount = Convert.ToSingle(Player.commander_controls.selectedFighter.hull / Player.commander_controls.selectedFighter.hullMax);
    }

    // COMBAT: Update the Mission Computer with the selected images when pilots and armored ships are assigned
    private void UpdateMissionOptions()
    {
        // For each of the selected mission's three slots, shows the hangar's assigned ship and
        // pilot sprites, falling back to DefaultBackgroundSprite when a slot returns none.
        for (int x = 0; x < 3; x++)
        {
            ArmorSelectButtonImage[x].sprite = Player.Commander.commanderShip.shipHangar.getAssignedShipSprite(x, missions.GetSelectedMission());
            // A null sprite is replaced so the slot still draws a background.
            if (ArmorSelectButtonImage[x].sprite == null)
            {
                ArmorSelectButtonImage[x].sprite = DefaultBackgroundSprite;
            }
            PilotSelectButtonImage[x].sprite = Player.Commander.commanderShip.shipHangar.getAssignedPilotSprite(x, missions.GetSelectedMission());
            if (PilotSelectButtonImage[x].sprite == null)
            {
                PilotSelectButtonImage[x].sprite = DefaultBackgroundSprite;
            }
        }
    }

    /// <summary>
    /// Runs every frame a ship object is selected. Each button's visibility, and for two-state
    /// buttons its sprite and label, follow what the object's interactionText contains; the View
    /// Map button can also be made unclickable by ship state.
    /// </summary>
    private void UpdateObjectInteractionButtons()
    {
        // Name of the shipObject
        ShipObjectNameText.enabled = true;  // enable shipObject name text
        // A change of selected object is detected through the displayed name. All object buttons
        // are then cleared so the previous object's buttons do not linger, and the checks below
        // re-enable the ones this object offers.
        if (ShipObjectNameText.text != Player.commander_controls.selectedShipObject.name)
        {   
            // Check to see if the the shipObject names are the same.
            ShipObjectNameText.text = Player.commander_controls.selectedShipObject.name;// Get the right name for the right shipObject
            ClearShipObjectInteractionButtons();               // Wipe out all ShipObject Interaction Buttons
        }
        // Durability of the shipObject
        DurabilityImage.fillAmount = Convert.ToSingle(Player.commander_controls.selectedShipObject.durability / Player.commander_controls.selectedShipObject.maxDurability);
        
        // Shown when the object offers Turn On or Turn Off. MusicOn and the Turn On label are used
        // when Turn On is present; otherwise MusicOff and Turn Off.
        ObjectInteractionButtonImage["MusicOffOn"].enabled = Player.commander_controls.selectedShipObject.interactionText.Contains("Turn On") || Player.commander_controls.selectedShipObject.interactionText.Contains("Turn Off");
        ObjectInteractionButtonImage["MusicOffOn"].sprite = Player.commander_controls.selectedShipObject.interactionText.Contains("Turn On") ? MusicOn : MusicOff;
        ObjectInteractionButtonText["MusicOffOn"].enabled = Player.commander_controls.selectedShipObject.interactionText.Contains("Turn On") || Player.commander_controls.selectedShipObject.interactionText.Contains("Turn Off");
        ObjectInteractionButtonText["MusicOffOn"].text = Player.commander_controls.selectedShipObject.interactionText.Contains("Turn On") ? "Turn On" : "Turn Off";
        
        // Visible only when the object offers Change Track.
        ObjectInteractionButtonImage["Change Track"].enabled = Player.commander_controls.selectedShipObject.interactionText.Contains("Change Track");
        ObjectInteractionButtonText["Change Track"].enabled = Player.commander_controls.selectedShipObject.interactionText.Contains("Change Track");
        
        // Shown for Repair or Cancel Repair. The RepairRequest sprite is chosen whenever the
        // Repair check matches, and CancelRepairRequest otherwise; the label text is not changed
        // here.
        ObjectInteractionButtonImage["Repair"].enabled = Player.commander_controls.selectedShipObject.interactionText.Contains("Repair") || Player.commander_controls.selectedShipObject.interactionText.Contains("Cancel Repair");
        ObjectInteractionButtonImage["Repair"].sprite = Player.commander_controls.selectedShipObject.interactionText.Contains("Repair") ? RepairRequest : CancelRepairRequest;
        ObjectInteractionButtonText["Repair"].enabled = Player.commander_controls.selectedShipObject.interactionText.Contains("Repair") || Player.commander_controls.selectedShipObject.interactionText.Contains("Cancel Repair");

        // Visibility follows the View Map entry; whether it can be clicked is decided just below.
        ObjectInteractionButtonImage["View Map"].enabled = Player.commander_controls.selectedShipObject.interactionText.Contains("View Map");
        ObjectInteractionButtonText["View Map"].enabled = Player.commander_controls.selectedShipObject.interactionText.Contains("View Map");
        // If ALL rooms are not valid, do not allow map view.
        if (!RoomsControls.rooms.IsAllRoomsValid() || !RoomsControls.rooms.IsAllRoomsBuilt() || !CompleteCrew.HasValidCrew() || Player.commander_controls.IsWarping
            || Player.commander_controls.IsTraveling || CanvasController.IsCombatCanvasActive())
        {
            // View Map stays visible but unclickable unless every room is valid and built, the
            // crew is valid, the ship is neither warping nor traveling, and the combat canvas is
            // closed.
            ObjectInteractionButtonImage["View Map"].gameObject.GetComponent<Button>().interactable = false;
        }
        else
        {
            ObjectInteractionButtonImage["View Map"].gameObject.GetComponent<Button>().interactable = true;
        }

        // The boost buttons are visible only when the object offers the matching entry.
        ObjectInteractionButtonImage["Boost Shields"].enabled = Player.commander_controls.selectedShipObject.interactionText.Contains("Boost Shields");
        ObjectInteractionButtonText["Boost Shields"].enabled = Player.commander_controls.selectedShipObject.interactionText.Contains("Boost Shields");
        ObjectInteractionButtonImage["Boost Weapons"].enabled = Player.commander_controls.selectedShipObject.interactionText.Contains("Boost Weapons");
        ObjectInteractionButtonText["Boost Weapons"].enabled = Player.commander_controls.selectedShipObject.interactionText.Contains("Boost Weapons");

        // Shown when the object offers Enable Autopilot or Disable Autopilot. The AutopilotOn
        // sprite is used when Enable matches, otherwise AutopilotOff.
        ObjectInteractionButtonImage["Autopilot"].enabled = Player.commander_controls.selectedShipObject.interactionText.Contains("Enable Autopilot") || Player.commander_controls.selectedShipObject.interactionText.Contains("Disable Autopilot");
        ObjectInteractionButtonImage["Autopilot"].sprite = Player.commander_controls.selectedShipObject.interactionText.Contains("Enable Autopilot") ? AutopilotOn : AutopilotOff;
        ObjectInteractionButtonText["Autopilot"].enabled = Player.commander_controls.selectedShipObject.interactionText.Contains("Enable Autopilot") || Player.commander_controls.selectedShipObject.interactionText.Contains("Disable Autopilot");
        // The label shows Enable Autopilot when that check matches and Disable Autopilot
        // otherwise.
        ObjectInteractionButtonText["Autopilot"].text = Player.commander_controls.selectedShipObject.interactionText.Contains("Enable Autopilot") ? "Enable Autopilot" : "Disable Autopilot";
    }

    /// <summary>
    /// UI handler that passes the clicked button's id to the selected ship object's
    /// interactionOption, then plays the click sound.
    /// </summary>
    public void ObjectInteractionButton(int buttonId)
    {
        Player.commander_controls.selectedShipObject.interactionOption(buttonId);
        PlayMouseClickButton();
    }



    /// <summary>
    /// Shows one button per entry of the selected room's interactionText, up to six; entries beyond
    /// the sixth get no button.
    /// </summary>
    private void UpdateRoomInteractionButtons()
    {
        // Return if there is no selected room.
        if (Player.commander_controls.selectedRoom == null || RoomNameText == null)
        {
            // Also returns when RoomNameText has not been set by Start.
            return;
        }

        // Clearing on a room change drops the previous room's buttons, and the loop below
        // re-enables one slot per entry of the new room.
        if (RoomNameText.text != Player.commander_controls.selectedRoom.name)
        {
            // Clear room interaction buttons if the room name doesn't match the selected room.
            ClearRoomInteractionButtons();
        }

        for (int x = 0; x < 6; x++)
        {
            // Slot x is shown when the room has more than x entries, so three entries show slots 0
            // to 2 and hide 3 to 5.
            RoomInteractionButtonImage[x].enabled = Player.commander_controls.selectedRoom.interactionText.Count > x;
            RoomInteractionButtonText[x].enabled = Player.commander_controls.selectedRoom.interactionText.Count > x;
            if (Player.commander_controls.selectedRoom.interactionText.Count > x)
            {
                // Text is written only to shown slots; hidden slots keep their old label until
                // they are shown again.
                RoomInteractionButtonText[x].text = Player.commander_controls.selectedRoom.interactionText[x];
            }
        }
    }

    /// <summary>
    /// UI handler that passes the clicked slot id to the selected room's interactionOption and
    /// plays the click sound.
    /// </summary>
    public void RoomInteractionButton(int buttonId)
    {
        Player.commander_controls.selectedRoom.interactionOption(buttonId);
        PlayMouseClickButton();
    }

    /// <summary>
    /// Hides the object name and all six object panels. The interaction buttons are cleared
    /// separately by ClearShipObjectInteractionButtons.
    /// </summary>
    private void ClearShipObjects()
    {
        ShipObjectNameText.enabled = false; // Disable ObjectControlPanel texts
        ObjectDurabilityPanel.SetActive(false);
        ObjectPilotPanel.SetActive(false);
        ObjectArmorPanel.SetActive(false);
        ObjectPowerMonitorPanel.SetActive(false);
        ObjectSupplyRemainingMonitorPanel.SetActive(false);
        ObjectProductionMonitorPanel.SetActive(false);
    }

    /// <summary>
    /// Disables every registered image and label, whatever keys exist.
    /// </summary>
    private void ClearShipObjectInteractionButtons()
    {
        // Disable the shipObject interaction buttons 
        foreach (KeyValuePair<string, Image> shipObjectInteractionButtonPair in ObjectInteractionButtonImage)
        {
            shipObjectInteractionButtonPair.Value.enabled = false;
        }
        foreach (KeyValuePair<string, Text> shipObjectInteractionButtonPair in ObjectInteractionButtonText)
        {
            shipObjectInteractionButtonPair.Value.enabled = false;
        }
    }

    /// <summary>
    /// Hides all six room button slots.
    /// </summary>
    private void ClearRoomInteractionButtons()
    {
        // Disable the Room control buttons
        for (int x = 0; x < 6; x++)
        {
            RoomInteractionButtonImage[x].enabled = false;
            RoomInteractionButtonText[x].enabled = false;
        }
    }
		
    /// <summary>
    /// Hides the four schedule rows. Their texts keep their last values and are rewritten when
    /// shown again.
    /// </summary>
    private void ClearRoomSchedule()
    {
        // Disable the Room Schedule buttons
        for (int x = 0; x < 4; x++)
        {
            ActivityTextDict[x].enabled = false;
            MorningTextDict[x].enabled = false;
            MiddayTextDict[x].enabled = false;
            AfternoonTextDict[x].enabled = false;
            EveningTextDict[x].enabled = false;
            CombatTextDict[x].enabled = false;
        }
    }

    /// <summary>
    /// Fills one row per activity of the selected room with the activity name and, for each work
    /// shift, how many current crew members are scheduled for a matching activity. The room must
    /// have at most four activities, the rows built by InitializeRooms; a fifth would index a
    /// missing key.
    /// </summary>
    private void UpdateRoomSchedule()
    {
        // Desg: Crew Scheduling
        // Get the selcted room
        room r = Player.commander_controls.selectedRoom;

        // Check to see if this is a new room.  If it changed, clear out the text settings.
        if (RoomNameText.text != r.name)
        {
            // Clearing first hides rows left over from a previous room with more activities than
            // this one.
            ClearRoomSchedule();
        }

        // Start setting values
        RoomNameText.text = r.name;
        // activityIndex ties each activity to its row, in the order of RoomActivities.
        int activityIndex = 0;
        foreach (CrewMembers.activity a in r.RoomActivities)
        {
            // Show the activities text
            ActivityTextDict[activityIndex].text = a.Name;
            ActivityTextDict[activityIndex].enabled = true;

            // Iterate through the work shifts - for each work shift, go through the crew members to show the right text.
            foreach (CrewMembers.activities.workShifts shift in ((CrewMembers.activities.workShifts[])System.Enum.GetValues(typeof(CrewMembers.activities.workShifts))))
            {
                // Counted afresh for every activity and shift by scanning the whole crew.
                int countCrew = 0;
                foreach (CrewMembers.LifeForm l in CrewMembers.CompleteCrew.currentCrew)
                {
                    CrewMembers.activity otherActivity;
                    // A member counts when their schedule has an entry for this shift and
                    // CheckRoomActivities accepts that entry for this activity; three members
                    // whose MORNING entries match put 3 in the Morning column. A member with no
                    // entry for the shift is skipped.
                    if (l.mySchedule.current_schedule.TryGetValue((int)shift, out otherActivity) && r.CheckRoomActivities(otherActivity, a))
                    {
                        countCrew++;
                    }
                }
                // A shift value outside the five named cases is counted but not shown.
                switch (shift)
                {
                    case CrewMembers.activities.workShifts.MORNING:
                        MorningTextDict[activityIndex].enabled = true;
                        MorningTextDict[activityIndex].text = countCrew.ToString();
                        break;
                    case CrewMembers.activities.workShifts.MIDDAY:
                        MiddayTextDict[activityIndex].enabled = true;
                        MiddayTextDict[activityIndex].text = countCrew.ToString();
                        break;
                    case CrewMembers.activities.workShifts.AFTERNOON:
                        AfternoonTextDict[activityIndex].enabled = true;
                        AfternoonTextDict[activityIndex].text = countCrew.ToString();
                        break;
                    case CrewMembers.activities.workShifts.EVENING:
                        EveningTextDict[activityIndex].enabled = true;
                        EveningTextDict[activityIndex].text = countCrew.ToString();
                        break;
                    case CrewMembers.activities.workShifts.COMBAT:
                        CombatTextDict[activityIndex].enabled = true;
                        CombatTextDict[activityIndex].text = countCrew.ToString();
                        break;
                }
            }
            activityIndex++;
        }
    }

    /// <summary>
    /// Moves all Crew panels to selected location.
    /// </summary>
    #region MC Sliding Panels
    private void MoveToPosition()
    {
        // The step is 200 local units per second scaled by frame time, and MoveTowards does not
        // overshoot. Moving from -254 to -366, 112 units, takes about 0.56 s; panels already at
        // their target stay put.
        float speed = 200f * Time.deltaTime;
        // The crew panels share TargetLocation, so inactive ones move too and are already in place
        // when a view switch activates them.
        CrewSchedulePanel.transform.localPosition = Vector3.MoveTowards(CrewSchedulePanel.transform.localPosition, TargetLocation, speed);
        CrewMissionsPanel.transform.localPosition = Vector3.MoveTowards(CrewMissionsPanel.transform.localPosition, TargetLocation, speed);
        CrewSkillsPanel.transform.localPosition = Vector3.MoveTowards(CrewSkillsPanel.transform.localPosition, TargetLocation, speed);
        CrewNeedsPanel.transform.localPosition = Vector3.MoveTowards(CrewNeedsPanel.transform.localPosition, TargetLocation, speed);

        // Bottom Overpanel movement
        RoomSchedulePanel.transform.localPosition = Vector3.MoveTowards(RoomSchedulePanel.transform.localPosition, TargetLeftLocation, speed);
        // The left panels share TargetLeftLocation in the same way.
        RoomObjectPanel.transform.localPosition = Vector3.MoveTowards(RoomObjectPanel.transform.localPosition, TargetLeftLocation, speed);
        RoomButtons.transform.localPosition = Vector3.MoveTowards(RoomButtons.transform.localPosition, TargetLeftLocation, speed);
        ObjectPilotPanel.transform.localPosition = Vector3.MoveTowards(ObjectPilotPanel.transform.localPosition, TargetLeftLocation, speed);
        ObjectArmorPanel.transform.localPosition = Vector3.MoveTowards(ObjectArmorPanel.transform.localPosition, TargetLeftLocation, speed);
        ObjectPowerMonitorPanel.transform.localPosition = Vector3.MoveTowards(ObjectPowerMonitorPanel.transform.localPosition, TargetLeftLocation, speed);
        ObjectSupplyRemainingMonitorPanel.transform.localPosition = Vector3.MoveTowards(ObjectSupplyRemainingMonitorPanel.transform.localPosition, TargetLeftLocation, speed);
        ObjectDurabilityPanel.transform.localPosition = Vector3.MoveTowards(ObjectDurabilityPanel.transform.localPosition, TargetLeftLocation, speed);
        ObjectProductionMonitorPanel.transform.localPosition = Vector3.MoveTowards(ObjectProductionMonitorPanel.transform.localPosition, TargetLeftLocation, speed);
    }
    #endregion

    #region MC Needs Methods
    
    /// <summary>
    /// Writes the selected member's full name and current activity, plus six need bars and a morale
    /// bar.
    /// </summary>
    private void UpdateNeedsMenu()
    {
        CrewNeedsName.text = Player.commander_controls.selectedCrew.firstName + " " + Player.commander_controls.selectedCrew.lastName;
        CrewNeedsStatus.text = Player.commander_controls.selectedCrew.GetCurrentActivityString();

        // Each value is divided by 100 as a double and cast to float, so a cleanliness of 75 fills
        // 0.75. Unity clamps fillAmount to the range 0 to 1.
        HygieneImage.fillAmount = (float)(Player.commander_controls.selectedCrew.currentNeeds.getCleanliness() / 100d);
        BladderImage.fillAmount = (float)(Player.commander_controls.selectedCrew.currentNeeds.getBladder() / 100d);
        EnergyImage.fillAmount = (float)(Player.commander_controls.selectedCrew.currentNeeds.getEnergy() / 100d);
        HungerImage.fillAmount = (float)(Player.commander_controls.selectedCrew.currentNeeds.getHunger() / 100d);
        HealthImage.fillAmount = (float)(Player.commander_controls.selectedCrew.currentNeeds.getHealth() / 100d);
        FunImage.fillAmount = (float)(Player.commander_controls.selectedCrew.currentNeeds.getFun() / 100d);
        MoraleImage.fillAmount = (float)(Player.commander_controls.selectedCrew.GetMorale() / 100d);
    }
    #endregion

    #region Public Button Methods
    /// <summary>
    /// Public button methods
    /// </summary>
    public void ViewResearchCanvas()
    {
        // Toggles research: when it is closed, the other middle-screen canvases are closed first,
        // then research flips.
        PlayMouseClickButton();
        if (!CanvasController.IsResearchCanvasActive())
        {
            CanvasController.DisableMiddleScreenCanvases();
        }
        CanvasController.ResearchCanvasActivation(!CanvasController.IsResearchCanvasActive());
        // The options canvas is turned off whether research is being opened or closed.
        OptionsCanvas.enabled = false;
    }

    /// <summary>
    /// Same toggle pattern as ViewResearchCanvas, but on the canvas's enabled flag. Opening it also
    /// completes the OpenShipOverallPanel tutorial objective.
    /// </summary>
    public void ViewShipManagementCanvas()
    {
        PlayMouseClickButton();
        if (!ShipManagementCanvas.enabled)
        {
            CanvasController.DisableMiddleScreenCanvases();
        }
        ShipManagementCanvas.enabled = !ShipManagementCanvas.enabled;
        // The objective is reported every time the canvas opens, not only the first time.
        if (ShipManagementCanvas.enabled)
        {
            TutorialManager.CompleteTutorialObjective(TutorialObjectives.OpenShipOverallPanel);
        }
    }

    /// <summary>
    /// Toggles the options canvas, closing the other middle-screen canvases first when opening it.
    /// </summary>
    public void ViewSettingsCanvas()
    {
        PlayMouseClickButton();
        if (!OptionsCanvas.enabled)
        {
            CanvasController.DisableMiddleScreenCanvases();
        }
        OptionsCanvas.enabled = !OptionsCanvas.enabled;

    }

    /// <summary>
    /// Toggles crew management through CanvasController, closing the other middle-screen canvases
    /// first when opening it.
    /// </summary>
    public void ViewCrewManagementCanvas()
    {
        PlayMouseClickButton();
        if (!CanvasController.IsCrewManagementCanvasActive())
        {
            CanvasController.DisableMiddleScreenCanvases();
        }
        CanvasController.CrewManagementCanvasActivation(!CanvasController.IsCrewManagementCanvasActive());
    }

    /// <summary>
    /// Handler for the Needs button, also called by Update on the first frame of a selection. It
    /// shows only the needs panel, sets the needs flag, plays a click, and disables the Needs
    /// button inside that panel so the current view cannot be picked again.
    /// </summary>
    public void NeedsSelected()
    {
        // MC: NEEDS menu selection
        CrewSkillsPanel.SetActive(false);
        CrewNeedsPanel.SetActive(true);
        CrewSchedulePanel.SetActive(false);
        CrewMissionsPanel.SetActive(false);
        isNeedsView = true;
        isSkillsView = false;
        isScheduleView = false;
        PlayMouseClickButton();
        // FindChild searches only direct children, so the panel needs children named NeedsButton,
        // ScheduleButton and SkillsButton.
        CrewNeedsPanel.gameObject.transform.FindChild("NeedsButton").GetComponent<Button>().interactable = false;
        CrewNeedsPanel.gameObject.transform.FindChild("ScheduleButton").GetComponent<Button>().interactable = true;
        CrewNeedsPanel.gameObject.transform.FindChild("SkillsButton").GetComponent<Button>().interactable = true;
    }

    /// <summary>
    /// Handler for the Skills button: shows only the skills panel, sets the skills flag, and
    /// disables that panel's Skills button to mark the current view.
    /// </summary>
    public void SkillsSelected()
    {
        // MC: SKILLS menu selection
        CrewSkillsPanel.SetActive(true);
        CrewNeedsPanel.SetActive(false);
        CrewSchedulePanel.SetActive(false);
        CrewMissionsPanel.SetActive(false);
        isNeedsView = false;
        isSkillsView = true;
        isScheduleView = false;
        PlayMouseClickButton();
        CrewSkillsPanel.gameObject.transform.FindChild("NeedsButton").GetComponent<Button>().interactable = true;
        CrewSkillsPanel.gameObject.transform.FindChild("ScheduleButton").GetComponent<Button>().interactable = true;
        CrewSkillsPanel.gameObject.transform.FindChild("SkillsButton").GetComponent<Button>().interactable = false;
    }

    /// <summary>
    /// Updates the skill view
    /// </summary>
	void UpdateSkillView()
    {
        // Refreshes the name, the portrait, 15 pips per skill and each skill's upgrade buttons
        // from the selected member every frame.
        CrewSkillsName.text = Player.commander_controls.selectedCrew.firstName + " " + Player.commander_controls.selectedCrew.lastName;
        CrewImage.sprite = Player.commander_controls.selectedCrew.getCharacterSpritePortrait();
        // Fifteen pips per skill, matching the objects found in Start.
        for (int x = 0; x < 15; x++)
        {
            // A pip button is clickable only while the member can level, shown by GetXpToLevel
            // containing LVL, and that skill is below 20.
            ConsoleSkillsButtons[x].interactable = (Player.commander_controls.selectedCrew.GetXpToLevel().Contains("LVL")) && (Player.commander_controls.selectedCrew.currentSkills[Stats.Skills.CONSOLES] < 20);
            HealingSkillsButtons[x].interactable = (Player.commander_controls.selectedCrew.GetXpToLevel().Contains("LVL")) && (Player.commander_controls.selectedCrew.currentSkills[Stats.Skills.HEALING] < 20);
            PilotingSkillsButtons[x].interactable = (Player.commander_controls.selectedCrew.GetXpToLevel().Contains("LVL")) && (Player.commander_controls.selectedCrew.currentSkills[Stats.Skills.PILOTING] < 20);
            RepairSkillsButtons[x].interactable = (Player.commander_controls.selectedCrew.GetXpToLevel().Contains("LVL")) && (Player.commander_controls.selectedCrew.currentSkills[Stats.Skills.REPAIR] < 20);
            ServicesSkillsButtons[x].interactable = (Player.commander_controls.selectedCrew.GetXpToLevel().Contains("LVL")) && (Player.commander_controls.selectedCrew.currentSkills[Stats.Skills.SHIP_SERVICES] < 20);
            TargetingSkillsButtons[x].interactable = (Player.commander_controls.selectedCrew.GetXpToLevel().Contains("LVL")) && (Player.commander_controls.selectedCrew.currentSkills[Stats.Skills.TARGETING] < 20);

            // Pip x shows when the skill, converted to int, is above x. A skill of 4 shows pips 0
            // to 3, and any value of 15 or more shows all 15.
            ConsoleImages[x].enabled = Convert.ToInt32(Player.commander_controls.selectedCrew.currentSkills[Stats.Skills.CONSOLES]) > x;
            HealingImages[x].enabled = Convert.ToInt32(Player.commander_controls.selectedCrew.currentSkills[Stats.Skills.HEALING]) > x;
            PilotingImages[x].enabled = Convert.ToInt32(Player.commander_controls.selectedCrew.currentSkills[Stats.Skills.PILOTING]) > x;
            RepairImages[x].enabled = Convert.ToInt32(Player.commander_controls.selectedCrew.currentSkills[Stats.Skills.REPAIR]) > x;
            ServicesImages[x].enabled = Convert.ToInt32(Player.commander_controls.selectedCrew.currentSkills[Stats.Skills.SHIP_SERVICES]) > x;
            TargetingImages[x].enabled = Convert.ToInt32(Player.commander_controls.selectedCrew.currentSkills[Stats.Skills.TARGETING]) > x;
        }

        // Setting the buttons that trigger the buttons.  If the skill is maxed out, don't let it happen
        BottomRepairSkillsBG.interactable = (Player.commander_controls.selectedCrew.GetXpToLevel().Contains("LVL")) && (Player.commander_controls.selectedCrew.currentSkills[Stats.Skills.REPAIR] < 20);
        // Same rule as the pip buttons: clickable while a level is available and the skill is
        // under 20.
        BottomServicesSkillsBG.interactable = (Player.commander_controls.selectedCrew.GetXpToLevel().Contains("LVL")) && (Player.commander_controls.selectedCrew.currentSkills[Stats.Skills.SHIP_SERVICES] < 20);
        BottomTargetingSkillsBG.interactable = (Player.commander_controls.selectedCrew.GetXpToLevel().Contains("LVL")) && (Player.commander_controls.selectedCrew.currentSkills[Stats.Skills.TARGETING] < 20);
        BottomPilotingSkillsBG.interactable = (Player.commander_controls.selectedCrew.GetXpToLevel().Contains("LVL")) && (Player.commander_controls.selectedCrew.currentSkills[Stats.Skills.PILOTING] < 20);
        BottomHealingSkillsBG.interactable = (Player.commander_controls.selectedCrew.GetXpToLevel().Contains("LVL")) && (Player.commander_controls.selectedCrew.currentSkills[Stats.Skills.HEALING] < 20);
        BottomConsolesSkillsBG.interactable = (Player.commander_controls.selectedCrew.GetXpToLevel().Contains("LVL")) && (Player.commander_controls.selectedCrew.currentSkills[Stats.Skills.CONSOLES] < 20);
    }

    /// <summary>
    /// Opens the missions panel for a Pilot or the schedule panel for anyone else, sets the
    /// schedule flag, and resets the chosen job to 0.
    /// </summary>
    public void ScheduleSelected()
    {
        // MC: SCHEDULE menu selection
        CrewSkillsPanel.SetActive(false);
        CrewNeedsPanel.SetActive(false);
        PlayMouseClickButton();

        // Uses currentCrewMember, the member recorded by Update, to choose missions over schedule.
        if (currentCrewMember is Pilot)
        {
            CrewMissionsPanel.SetActive(true);
            CrewSchedulePanel.SetActive(false);
            // Change the interface for Pilot, which has missions instead of schedule            
            CrewMissionsPanel.gameObject.transform.FindChild("NeedsButton").GetComponent<Button>().interactable = true;
            CrewMissionsPanel.gameObject.transform.FindChild("MissionsButton").GetComponent<Button>().interactable = false;
            CrewMissionsPanel.gameObject.transform.FindChild("SkillsButton").GetComponent<Button>().interactable = true;
        }
        else
        {
            CrewMissionsPanel.SetActive(false);
            CrewSchedulePanel.SetActive(true);
            CrewSchedulePanel.gameObject.transform.FindChild("NeedsButton").GetComponent<Button>().interactable = true;
            CrewSchedulePanel.gameObject.transform.FindChild("ScheduleButton").GetComponent<Button>().interactable = false;
            CrewSchedulePanel.gameObject.transform.FindChild("SkillsButton").GetComponent<Button>().interactable = true;
        }
        isScheduleView = true;
        isNeedsView = false;
        isSkillsView = false;
        // Resets the chosen job to index 0. For flight crew and mechanics, ChangeJob plays a
        // second click.
        ChangeJob(0);
    }

    // Update Schedule views on pictures
    private void UpdateScheduleView()
    {
        // Reasserts the schedule panel every frame; Update calls this only for members who are not
        // pilots.
        CrewMissionsPanel.SetActive(false);
        CrewSchedulePanel.SetActive(true);

        // A newly selected member resets the chosen job to 0, so the job highlight does not carry
        // over from another member.
        if (currentCrewMember != Player.commander_controls.selectedCrew)
        {
            currentCrewMember = Player.commander_controls.selectedCrew;
            ChangeJob(0);
        }

        // Mechanics and flight crew each get their own job button group.
        if (Player.commander_controls.selectedCrew is Mechanic)
        {
            FlightCrewOptions.SetActive(false);
            MechanicOptions.SetActive(true);
        }
        else if (Player.commander_controls.selectedCrew is FlightCrew)
        {
            FlightCrewOptions.SetActive(true);
            MechanicOptions.SetActive(false);
        }
        // Each shift's text comes from the member's schedule dictionary, keyed by the integer
        // value of that workShifts entry and named through activities.GetActivityName. All five
        // keys must exist or the lookup throws.
        MorningText.text = activities.GetActivityName(Player.commander_controls.selectedCrew.mySchedule.current_schedule[Convert.ToInt32(activities.workShifts.MORNING)]);
        AfternoonText.text = activities.GetActivityName(Player.commander_controls.selectedCrew.mySchedule.current_schedule[Convert.ToInt32(activities.workShifts.AFTERNOON)]);
        MiddayText.text = activities.GetActivityName(Player.commander_controls.selectedCrew.mySchedule.current_schedule[Convert.ToInt32(activities.workShifts.MIDDAY)]);
        EveningText.text = activities.GetActivityName(Player.commander_controls.selectedCrew.mySchedule.current_schedule[Convert.ToInt32(activities.workShifts.EVENING)]);
        CombatText.text = activities.GetActivityName(Player.commander_controls.selectedCrew.mySchedule.current_schedule[Convert.ToInt32(activities.workShifts.COMBAT)]);
    }

    /// <summary>
    /// Changes the schedule for the crew
    /// </summary>
    /// <param name="workShiftId"></param>
    public void ChangeSchedule(int workShiftId)
    {
        // Applies the job chosen with ChangeJob (ScheduleIndex) to the clicked shift of the
        // selected member through ship_schedule.
        ship_schedule.ChangeSchedule(ScheduleIndex, Player.commander_controls.selectedCrew, workShiftId);
        PlayMouseClickButton();
    }

    /// <summary>
    /// controls what jobs are available to select
    /// </summary>
    /// <param name="scheduleIndex">The job to be selected (0 = free time, etc.)</param>
    public void ChangeJob(int scheduleIndex)
    {
        // Remembers the index for ChangeSchedule, then marks the chosen job by making every job
        // button clickable and disabling the one that matches.
        ScheduleIndex = scheduleIndex;
        // The chained assignment sets all ten buttons to clickable in one statement, removing any
        // earlier selection mark.
        FCFreeTimeButton.interactable = FCFlightConsolesButton.interactable = FCMedbayButton.interactable = FCSensorsButton.interactable = FCWeaponSystemsButton.interactable = FCCommandButton.interactable = MechanicFreeTimeButton.interactable = MaintainEnginesButton.interactable = MaintainEquipmentButton.interactable = MaintainFightersButton.interactable = true;
        // Flight crew indices: 0 free time, 1 flight consoles, 2 medbay, 3 sensors, 4 weapon
        // systems, 5 command. Out-of-range indices leave every button clickable.
        if (Player.commander_controls.selectedCrew is FlightCrew)
        {
            PlayMouseClickButton();
            switch (scheduleIndex)
            {
                case 0:
                    FCFreeTimeButton.interactable = false;
                    break;
                case 1:
                    FCFlightConsolesButton.interactable = false;
                    break;
                case 2:
                    FCMedbayButton.interactable = false;
                    break;
                case 3:
                    FCSensorsButton.interactable = false;
                    break;
                case 4:
                    FCWeaponSystemsButton.interactable = false;
                    break;
                case 5:
                    FCCommandButton.interactable = false;
                    break;
            }
        }
        else if (Player.commander_controls.selectedCrew is Mechanic)
        {
            PlayMouseClickButton();
            // Mechanic indices: 0 free time, 1 engines, 2 fighters, 3 equipment. Crew of other
            // types get only the reset above and no click sound.
            switch (scheduleIndex)
            {
                case 0:
                    MechanicFreeTimeButton.interactable = false;
                    break;
                case 1:
                    MaintainEnginesButton.interactable = false;
                    break;
                case 2:
                    MaintainFightersButton.interactable = false;
                    break;
                case 3:
                    MaintainEquipmentButton.interactable = false;
                    break;
            }
        }
    }

    /// <summary>
    /// Updates the mission screen
    /// </summary>
    public void UpdateMissionView()
    {
        // Shows the missions panel instead of the schedule panel every frame a Pilot is selected.
        CrewMissionsPanel.SetActive(true);
        CrewSchedulePanel.SetActive(false);

        // The portrait comes from the selected member, while the counters come from
        // currentCrewMember cast with as. When that member is not a Pilot the cast yields null and
        // the counters keep their previous text.
        Pilot pilot = currentCrewMember as Pilot;
        PilotImage.sprite = Player.commander_controls.selectedCrew.getCharacterSpritePortrait();
        if (pilot != null)
        {
            MissionsCompletedText.text = pilot.MissionsCompleted.ToString();
            KillsText.text = pilot.MissionKills.ToString();
            AssistsText.text = pilot.MissionAssists.ToString();
        }
    }
    #endregion

    #region Bottom-Button methods
    /// <summary>
    /// Raises or lowers all ship interface panels on bottom-left overlay (ship interaction overpanel).
    /// </summary>
    #region Bottom Panel Raise/Lower Button
    public void RaiseLowerLeftBottomButton()
    {
        // Flips isLeftBottomRaised and sets only the y of TargetLeftLocation. MoveToPosition then
        // slides the left panels there over later frames.
        PlayMouseClickButton();
        if (isLeftBottomRaised)
        {
            isLeftBottomRaised = false;
            // The lowered target y is -366, 112 units below the raised -254.
            TargetLeftLocation.y = -366f;

            
            // While lowered, each left button shows the raise sprite.
            raiseLowerLeftArmorPanelButton.sprite = raiseCrewButton;
            raiseLowerLeftPilotPanelButton.sprite = raiseCrewButton;
            raiseLowerLeftDurabilityPanelButton.sprite = raiseCrewButton;
            raiseLowerLeftObjectPanelButton.sprite = raiseCrewButton;
            raiseLowerLeftSchedulePanelButton.sprite = raiseCrewButton;
            raiseLowerLeftMonitorPanelButton.sprite = raiseCrewButton;
            raiseLowerLeftSupplyRemainingPanelButton.sprite = raiseCrewButton;
            raiseLowerLeftProductionRemainingPanelButton.sprite = raiseCrewButton;
        }
        else
        {
            isLeftBottomRaised = true;
            // The raised target y; every left button then shows the lower sprite.
            TargetLeftLocation.y = -254f;
            
            raiseLowerLeftArmorPanelButton.sprite = lowerCrewButton;
            raiseLowerLeftPilotPanelButton.sprite = lowerCrewButton;
            raiseLowerLeftDurabilityPanelButton.sprite = lowerCrewButton;
            raiseLowerLeftObjectPanelButton.sprite = lowerCrewButton;
            raiseLowerLeftSchedulePanelButton.sprite = lowerCrewButton;
            raiseLowerLeftMonitorPanelButton.sprite = lowerCrewButton;
            raiseLowerLeftSupplyRemainingPanelButton.sprite = lowerCrewButton;
            raiseLowerLeftProductionRemainingPanelButton.sprite = lowerCrewButton;
        }
    }

    /// <summary>
    /// Raises or lowers all Crew panels on bottom-left overlay (crew interation overpanel).
    /// </summary>
    #endregion

    #region Bottom Crew Panel Raise/Lower Button
    public void RaiseLowerCrewButton()
    {
        // Same toggle for the four crew panels through TargetLocation. The lowered y is -394 and
        // the raised y is -283, 111 units apart, a trip of about 0.56 s at MoveToPosition's speed.
        PlayMouseClickButton();
        if (isCrewRaised)
        {
            isCrewRaised = false;
            TargetLocation.y = -394f;
            raiseLowerCrewSkillsButton.sprite = raiseCrewButton;
            raiseLowerCrewNeedsButton.sprite = raiseCrewButton;
            raiseLowerCrewScheduleButton.sprite = raiseCrewButton;
            raiseLowerCrewMissionsButton.sprite = raiseCrewButton;
        }
        else
        {
            isCrewRaised = true;
            TargetLocation.y = -283f;
            raiseLowerCrewSkillsButton.sprite = lowerCrewButton;
            raiseLowerCrewNeedsButton.sprite = lowerCrewButton;
            raiseLowerCrewScheduleButton.sprite = lowerCrewButton;
            raiseLowerCrewMissionsButton.sprite = lowerCrewButton;
        }
    }
    #endregion

    #region Mission Computer Button Methods
    /// <summary>
    /// Arms the ships or the pilots
    /// </summary>

    public void ArmorMissionButton(int buttonId)
    {
        // When VerifyShipSelection allows it, assigns the selected fighter to the clicked slot of
        // the selected mission, updates the mission's ship list and the object's view, and plays a
        // click; otherwise it plays the fail sound.
        if (VerifyShipSelection(buttonId))
        {
			// Only slot 0 is marked primary.
			bool isPrimary = (buttonId == 0) ? true : false;
            Commander.commanderShip.shipHangar.assignShip(missions.GetSelectedMission(), Player.commander_controls.selectedFighter, isPrimary, buttonId);
            missions.GetSelectedMission().assignMissionShips();
            // Changing view to update picture
            Player.commander_controls.selectedShipObject.interactionOption(99);
            PlayMouseClickButton();
        }
        else
        {
            PlayMouseFailButton();
        }
    }

    /// <summary>
    /// Passes when a fighter is selected, or when none is but the slot already holds a ship
    /// texture. In that second case assignShip receives a null fighter for the slot.
    /// </summary>
    private bool VerifyShipSelection(int missionSlot)
    {
        if (Player.commander_controls.selectedFighter == null && Commander.commanderShip.shipHangar.getAssignedShipTexture(missionSlot, missions.GetSelectedMission()) != null)
        {
            return true;
        }
        else if (Player.commander_controls.selectedFighter != null)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// When VerifyPilotSelection allows it, calls RemovePilotFromOtherFighters with the selected
    /// member and slot, then makes that member the pilot of the slot's fighter. Success plays no
    /// click here; failure plays the fail sound.
    /// </summary>
    public void PilotMissionButton(int buttonId)
    {
        if (VerifyPilotSelection(buttonId))
        {
            missions.GetSelectedMission().RemovePilotFromOtherFighters(Player.commander_controls.selectedCrew, buttonId);

            // Slot mapping: 0 sets rotation to true and keeps sector 99, 1 gives sector 0, 2 gives
            // sector 1, and any other id keeps false and 99.
            bool rotation = false;
            int missionSector = 99;
            
            // Set the rotation and entry point
            switch (buttonId)
            {
                case 0:
                    rotation = true;
                    break;
                case 1:
                    missionSector = 0;
                    break;
                case 2:
                    missionSector = 1;
                    break;
            }

            // The rotation and sector chosen above go to assignPilot together with the selected
            // member.
            missions.GetSelectedMission().GetFighter(buttonId).assignPilot(Player.commander_controls.selectedCrew, rotation, missionSector);

            // Changing view to update picture
            Player.commander_controls.selectedShipObject.interactionOption(99);
        }

        else
        {
            PlayMouseFailButton();
        }
    }

    /// <summary>
    /// Passes when a selected member is in the briefing room and the slot has a ship, or when the
    /// slot already has a pilot sprite; in that second case selectedCrew may be null and is still
    /// passed on.
    /// </summary>
    private bool VerifyPilotSelection(int missionSlot)
    {
        // The room with the briefing id is cast to briefing_room below, so it must be of that type
        // or the cast throws.
        room currentRoom = rooms.getRoom(rooms.getRoomBriefingID());
        if ((Player.commander_controls.selectedCrew != null && ((briefing_room)currentRoom).IsPilotInRoom(Player.commander_controls.selectedCrew))
            && Commander.commanderShip.shipHangar.getAssignedShipTexture(missionSlot, missions.GetSelectedMission()) != null)
        {
            return true;
        }
        else if (Commander.commanderShip.shipHangar.getAssignedPilotSprite(missionSlot, missions.GetSelectedMission()) != null)
        {
            return true;
        }
        return false;
    }
    #endregion

    #region Button Sound Methods
    // Plays the over sound when the mouse is hovering over the button.
    public void PlayMouseOverButton()
    {
        // Each sound method fetches the AudioSource on this GameObject and plays a one-shot at
        // volume 1, so the GameObject needs an AudioSource.
        Sound.sfx.playOneShotFx(GetComponent<AudioSource>(), GlobalVariables.menuHover, 1f);
    }

    // Plays the click sound when the mouse is hovering over a button and is pressed.
    public void PlayMouseClickButton()
    {
        Sound.sfx.playOneShotFx(GetComponent<AudioSource>(), GlobalVariables.menuClick, 1f);
    }

    // Plays the fail sound when a button press is not allowed.
    public void PlayMouseFailButton()
    {
        Sound.sfx.playOneShotFx(GetComponent<AudioSource>(), GlobalVariables.menuFailClick, 1f);
    }
    #endregion

    #region Fighter Interaction
    /// <summary>
    /// Casts the clicked id to FighterMenuOptions and stores it on the selected fighter. The click
    /// plays only when the menu actually changes, and Update shows the matching fighter panel on
    /// the next frame.
    /// </summary>
    public void FighterInteractionOption(int interactionChoice)
    {
        if (Player.commander_controls.selectedFighter.FighterMenu != (FighterMenuOptions)interactionChoice)
        {
            Player.commander_controls.selectedFighter.FighterMenu = (FighterMenuOptions)interactionChoice;
            PlayMouseClickButton();
        }
    }
    #endregion

    #region Upgrade Buttons
    /// <summary>
    /// Calls UpgradeSkill on the selected member, then raises the consoles skill by 1.
    /// UpdateSkillView enforces the level check and the cap at 20 by disabling these buttons when
    /// either fails.
    /// </summary>
    public void UpgradeConsoleButton()
    {
        LifeForm l = Player.commander_controls.selectedCrew;
        l.UpgradeSkill();
        l.currentSkills[Stats.Skills.CONSOLES] = l.currentSkills[Stats.Skills.CONSOLES] + 1;  // Set the currentSkills currentSkills value to new talent
        PlayMouseClickButton();
    }

    /// <summary>
    /// Same steps as UpgradeConsoleButton, for the healing skill of the selected member.
    /// </summary>
    public void UpgradeHealingButton(int crewId)
    {
        LifeForm l = Player.commander_controls.selectedCrew;
        l.UpgradeSkill();
        l.currentSkills[Stats.Skills.HEALING] = l.currentSkills[Stats.Skills.HEALING] + 1;  // Set the currentSkills currentSkills value to new talent
        PlayMouseClickButton();
    }

    /// <summary>
    /// Same steps as UpgradeConsoleButton, for the piloting skill of the selected member.
    /// </summary>
    public void UpgradePilotingButton(int crewId)
    {
        LifeForm l = Player.commander_controls.selectedCrew;
        l.UpgradeSkill();
        l.currentSkills[Stats.Skills.PILOTING] = l.currentSkills[Stats.Skills.PILOTING] + 1;  // Set the currentSkills currentSkills value to new talent
        PlayMouseClickButton();
    }

    /// <summary>
    /// Same steps as UpgradeConsoleButton, for the repair skill of the selected member.
    /// </summary>
    public void UpgradeRepairButton(int crewId)
    {
        LifeForm l = Player.commander_controls.selectedCrew;
        l.UpgradeSkill();
        l.currentSkills[Stats.Skills.REPAIR] = l.currentSkills[Stats.Skills.REPAIR] + 1;  // Set the currentSkills currentSkills value to new talent
        PlayMouseClickButton();
    }

    /// <summary>
    /// Same steps as UpgradeConsoleButton, for the ship services skill of the selected member.
    /// </summary>
    public void UpgradeServicesButton(int crewId)
    {
        LifeForm l = Player.commander_controls.selectedCrew;
        l.UpgradeSkill();
        l.currentSkills[Stats.Skills.SHIP_SERVICES] = l.currentSkills[Stats.Skills.SHIP_SERVICES] + 1;  // Set the currentSkills currentSkills value to new talent
        PlayMouseClickButton();
    }

    /// <summary>
    /// Same steps as UpgradeConsoleButton, for the targeting skill of the selected member.
    /// </summary>
    public void UpgradeTargetingButton(int crewId)
    {
        LifeForm l = Player.commander_controls.selectedCrew;
        l.UpgradeSkill();
        l.currentSkills[Stats.Skills.TARGETING] = l.currentSkills[Stats.Skills.TARGETING] + 1;  // Set the currentSkills currentSkills value to new talent
        PlayMouseClickButton();
    }
    #endregion

    #region Bottom Interface Methods
    /// <summary>
    /// Hiding and Showing all bottom Interface items
    /// id 0 = My Ship, id 1 = Research, id 2 = Options, id 3 = CrewMembers
    /// </summary>
    public void HideBottomOverlayPanel()
    {
        // Hides the tooltip. Its text stays for the next show.
        bottomMenuTooltip.SetActive(false);
    }

    /// <summary>
    /// Plays the hover sound, sets the label for ids 0 to 3, and shows the tooltip; any other id
    /// shows it with the previous label.
    /// </summary>
    public void ShowBottomOverlayPanel(int menuOption)
    {
        PlayMouseOverButton();
        switch (menuOption)
        {
            case 0:
                bottomMenuTooltipText.text = "Ship Stats";
                break;
            case 1:
                bottomMenuTooltipText.text = "Research";
                break;
            case 2:
                bottomMenuTooltipText.text = "Options";
                break;
            case 3:
                bottomMenuTooltipText.text = "Crew Members";
                break;
        }
        bottomMenuTooltip.SetActive(true);
    }


    public void ShowCrewTooltip(string crewStat)
    {
        // The text comes from CompleteCrew.GetCrewTooltip for the given stat key.
        string tooltipText = CompleteCrew.GetCrewTooltip(crewStat);
        CrewSkillsTooltipText.text = tooltipText;
        CrewSkillsTooltip.SetActive(true);
        // Input.mousePosition is in screen pixels. The tooltip is placed 40 pixels above the
        // cursor by writing that position straight to its transform.
        Vector3 mouseLocation = Input.mousePosition;
        mouseLocation.y += 40;
        CrewSkillsTooltip.transform.position = mouseLocation;
    }

    public void HideCrewTooltip()
    {
        // Hides the crew tooltip; ShowCrewTooltip sets its text and position again next time.
        CrewSkillsTooltip.SetActive(false);
    }
    #endregion
    #endregion
}
