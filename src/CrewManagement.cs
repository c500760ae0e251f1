/*
 * Drives the crew management screen. Start looks up the UI objects by name, builds a 20-icon bar
 * for each of six skills and six attributes on every visible row, and runs one refresh with the
 * canvas briefly switched on. While the canvas is active, each Update loads the crew list for the
 * chosen group (flight crew, mechanics or pilots) and shows one of four panels: needs, attributes,
 * schedule or skills. It fills up to seven rows from that list and refreshes the selected member's
 * details. A visible row i maps to list entry i + CrewOffset, and the scrollbar, the up/down
 * buttons and ReduceCrewOffset all move that shared offset. Button handlers only change the
 * selection and view fields, which the next Update reads. The needs toggles and slider are written
 * to GlobalVariables and read back every frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CanvasControls;
using CrewMembers;
using Globals;
using RoomsControls;
using Research;
using Sound;
using Tutorials;
using UnityEngine;
using UnityEngine.UI;

// it's this one in the canvas when you view the crew
public class CrewManagement : MonoBehaviour
{
    /// <summary>
    /// Number of visible rows. Every per-row list and per-row button dictionary gets exactly this
    /// many entries in Start, and every row loop stops here.
    /// </summary>
    private const int MaxCrewView = 7;

    /// <summary>
    /// The chosen group's members, replaced from CompleteCrew on each refresh by
    /// UpdateCurrentSelectedCrew. Visible row i shows entry i + CrewOffset.
    /// </summary>
    List<LifeForm> CrewMembers = new List<LifeForm>();

    /// <summary>
    /// Set by the group buttons and read by each refresh to pick which CompleteCrew list fills
    /// CrewMembers.
    /// </summary>
    private CrewSelectionType CurrentSelectedCrewType;
    /// <summary>
    /// Set by the view buttons, and by UpdateScheduleView for pilots. Update reads it to choose
    /// which panel is shown and refreshed.
    /// </summary>
    private CrewViewType CurrentSelectedCrewViewType;

    private Button CrewManagementFlightCrewButton, CrewManagementMechanicButton, CrewManagementPilotButton, CrewManagementNeedsButton, CrewManagementAttributesButton, CrewManagementScheduleButton, CrewManagementSkillsButton;
    private Text CrewManagementFlightCrewCount, CrewManagementMechanicCount, CrewManagementPilotCount;

    private List<Text> CrewMemberNames = new List<Text>();
    private List<Text> CrewMemberScheduleNames = new List<Text>();
    private List<Image> MoraleCrewList = new List<Image>();
    private List<Image> BladderCrewList = new List<Image>();
    private List<Image> EnergyCrewList = new List<Image>();
    private List<Image> FunCrewList = new List<Image>();
    private List<Image> HealthCrewList = new List<Image>();
    private List<Image> HungerCrewList = new List<Image>();
    private List<Image> HygieneCrewList = new List<Image>();    
    private List<Button> CrewSelectionButtons = new List<Button>();
    /// <summary>
    /// 99 marks that no row has been chosen yet; the first active Update replaces it with row 0.
    /// Elsewhere it holds a visible row index (0 to 6), so it is added to CrewOffset to reach a
    /// list entry.
    /// </summary>
    private int SelectedCrewId = 99;

    // Needs Panel
    private GameObject AttributesPanel, NeedsPanel, SchedulePanel, SkillsPanel;
    /// <summary>
    /// Per-row containers on the needs panel, switched off when their row has no member.
    /// </summary>
    private List<GameObject> CrewMemberNeedsGameObjects = new List<GameObject>();
    private List<GameObject> CrewMemberScheduleGameObjects = new List<GameObject>();
    /// <summary>
    /// Bars for the average of each need across the visible rows.
    /// </summary>
    private Image MoraleAverage, BladderAverage, EnergyAverage, FunAverage, HealthAverage, HungerAverage, HygieneAverage;

    // Schedule Panel
    private List<Text> MorningText = new List<Text>();
    private List<Text> AfternoonText = new List<Text>();
    private List<Text> MiddayText = new List<Text>();
    private List<Text> EveningText = new List<Text>();
    private List<Text> CombatText = new List<Text>();
    /// <summary>
    /// Job chosen with ChangeJob. UpdateSelectedSchedule greys out its button, and ChangeSchedule
    /// hands it to ship_schedule.
    /// </summary>
    private int ScheduleIndex = 0;

    // Scrollbar
    private Scrollbar CrewManagementScrollbar;
    private Button UpCrewButton, DownCrewButton;
    /// <summary>
    /// List index shown in row 0. Kept between 0 and Count - 7 by the buttons, the scrollbar and
    /// ReduceCrewOffset.
    /// </summary>
    private int CrewOffset = 0;

    // Selections Panel
    private Image CrewManagementImage;
    private Text SelectedCrewMemberNameText, SelectedCrewMemberActivityText, RemoveFromCrewText;

    // Skills Panel
    private Text SkillLvlText, XPToLevelText, LevelUpCrewMemberText;
    private List<GameObject> CrewMemberSkillsManagement = new List<GameObject>();
    private List<Text> CrewMemberSkillsNameText = new List<Text>();
    /// <summary>
    /// Keyed by visible row index 0 to 6. The same objects are the parents of that row's skill bar
    /// icons.
    /// </summary>
    private Dictionary<Int32, Button> ConsoleSkillsButtons = new Dictionary<Int32, Button>();
    private Dictionary<Int32, Button> HealingSkillsButtons = new Dictionary<Int32, Button>();
    private Dictionary<Int32, Button> PilotingSkillsButtons = new Dictionary<Int32, Button>();
    private Dictionary<Int32, Button> RepairSkillsButtons = new Dictionary<Int32, Button>();
    private Dictionary<Int32, Button> ServicesSkillsButtons = new Dictionary<Int32, Button>();
    private Dictionary<Int32, Button> TargetingSkillsButtons = new Dictionary<Int32, Button>();
    /// <summary>
    /// Keys are "row_bar", for example "3_12" is bar 12 of row 3; each row has bars 0 to 19.
    /// </summary>
    private Dictionary<String, RawImage> ConsoleSkillsDict = new Dictionary<String, RawImage>();
    private Dictionary<String, RawImage> HealingSkillsDict = new Dictionary<String, RawImage>();
    private Dictionary<String, RawImage> PilotingSkillsDict = new Dictionary<String, RawImage>();
    private Dictionary<String, RawImage> RepairSkillsDict = new Dictionary<String, RawImage>();
    private Dictionary<String, RawImage> ServicesSkillsDict = new Dictionary<String, RawImage>();
    private Dictionary<String, RawImage> TargetingSkillsDict = new Dictionary<String, RawImage>();

    // Attributes Panel
    private List<GameObject> CrewMemberAttributesManagement = new List<GameObject>();
    private List<Text> CrewMemberAttributesNameText = new List<Text>();
    /// <summary>
    /// Same "row_bar" keys as the skill dictionaries, with 20 bars per row.
    /// </summary>
    private Dictionary<String, RawImage> IntellectAttributesDict = new Dictionary<String, RawImage>();
    private Dictionary<String, RawImage> LeadershipAttributesDict = new Dictionary<String, RawImage>();
    private Dictionary<String, RawImage> PhysicalityAttributesDict = new Dictionary<String, RawImage>();
    private Dictionary<String, RawImage> PunctualityAttributesDict = new Dictionary<String, RawImage>();
    private Dictionary<String, RawImage> TeamworkAttributesDict = new Dictionary<String, RawImage>();
    private Dictionary<String, RawImage> WorkEthicAttributesDict = new Dictionary<String, RawImage>();

    public GameObject mechanicButtons, flightCrewButtons;
    /// <summary>
    /// Row and work shift taken from the string passed to ChangeSchedule.
    /// </summary>
    private Int32 crewId, workshiftId;

    public Button MaintainEngines, MaintainFighters, MaintainEquipment, MechanicFreetime, FlightConsoles, Shields,
        WeaponSystem, Medbay, FlightCrewFreetime, FlightCommand;

    public GameObject CrewManagementTooltip;
    public Text CrewManagementTooltipText;

    public Image CrewManagementPerk0, CrewManagementPerk1, CrewManagementIssue0, CrewManagementIssue1;

    public Button LevelUpButton;

    public Slider FixNeedsSlider;
    public Toggle FixNeedsToggle, RemoveAIOrderToggle;
    public Text BreakForNeedsText;

    private Button RemoveFromCrewButton;

    /// <summary>
    /// Both must be set before the tutorial objective for viewing skills and attributes is
    /// completed; nothing here clears them.
    /// </summary>
    private Boolean SkillsViewed = false, AttributesViewed = false;

    public Button ChangeNameButton;

    public GameObject CrewManagementSkillsAttributeTooltip;
    public Text CrewManagementSkillsAttributeTooltipText;

    private void Start()
    {
        // Selection Buttons
        CrewManagementFlightCrewButton = GameObject.Find("CrewManagementFlightCrewButton").GetComponent<Button>();
        CrewManagementMechanicButton = GameObject.Find("CrewManagementMechanicButton").GetComponent<Button>();
        CrewManagementPilotButton = GameObject.Find("CrewManagementPilotButton").GetComponent<Button>();
        CrewManagementNeedsButton = GameObject.Find("CrewManagementNeedsButton").GetComponent<Button>();
        CrewManagementAttributesButton = GameObject.Find("CrewManagementAttributesButton").GetComponent<Button>();
        CrewManagementScheduleButton = GameObject.Find("CrewManagementScheduleButton").GetComponent<Button>();
        CrewManagementSkillsButton = GameObject.Find("CrewManagementSkillsButton").GetComponent<Button>();

        // Counts
        CrewManagementFlightCrewCount = GameObject.Find("CrewManagementFlightCrewCount").GetComponent<Text>();
        CrewManagementMechanicCount = GameObject.Find("CrewManagementMechanicCount").GetComponent<Text>();
        CrewManagementPilotCount = GameObject.Find("CrewManagementPilotCount").GetComponent<Text>();

        // Scroll Bar
        CrewManagementScrollbar = GameObject.Find("CrewManagementScrollbar").GetComponent<Scrollbar>();
        UpCrewButton = GameObject.Find("UpCrewButton").GetComponent<Button>();
        DownCrewButton = GameObject.Find("DownCrewButton").GetComponent<Button>();

        // The tooltip starts hidden until ShowCrewTooltip is called.
        CrewManagementTooltip.SetActive(false);

        // Crew Lists
        for (Int32 i = 0; i < MaxCrewView; ++i)
        {
            // Names end in 0 to 6, so list position equals the row index that ChangeSelectedCrewId
            // uses.
            CrewSelectionButtons.Add(GameObject.Find("CrewSelectionButton_" + i).GetComponent<Button>());
        }

        CrewManagementImage = GameObject.Find("CrewManagementImage").GetComponent<Image>();
        SelectedCrewMemberNameText = GameObject.Find("SelectedCrewMemberNameText").GetComponent<Text>();
        SelectedCrewMemberActivityText = GameObject.Find("SelectedCrewMemberActivityText").GetComponent<Text>();
        RemoveFromCrewButton = GameObject.Find("RemoveFromCrewButton").GetComponent<Button>();
        RemoveFromCrewText = GameObject.Find("RemoveFromCrewText").GetComponent<Text>();

        SkillLvlText = GameObject.Find("SkillLvlText").GetComponent<Text>();
        XPToLevelText = GameObject.Find("XPToLevelText").GetComponent<Text>();

        // Get Needs Panel
        NeedsPanel = GameObject.Find("NeedsPanel");

        // Get Crew Needs Average
        MoraleAverage = GameObject.Find("MoraleAverage").GetComponent<Image>();
        BladderAverage = GameObject.Find("BladderAverage").GetComponent<Image>();
        EnergyAverage = GameObject.Find("EnergyAverage").GetComponent<Image>();
        FunAverage = GameObject.Find("FunAverage").GetComponent<Image>();
        HealthAverage = GameObject.Find("HealthAverage").GetComponent<Image>();
        HungerAverage = GameObject.Find("HungerAverage").GetComponent<Image>();
        HygieneAverage = GameObject.Find("HygieneAverage").GetComponent<Image>();

        // Get Crew Needs
        for (Int32 i = 0; i < MaxCrewView; ++i)
        {
            // One needs row per visible slot. The name text and the seven bars share the same
            // suffix, so they share a list index.
            CrewMemberNeedsGameObjects.Add(GameObject.Find("CrewMemberNeeds_" + i));
            CrewMemberNames.Add(GameObject.Find("CrewMemberNameText_" + i).GetComponent<Text>());

            MoraleCrewList.Add(GameObject.Find("MoraleCrew_" + i).GetComponent<Image>());
            BladderCrewList.Add(GameObject.Find("BladderCrew_" + i).GetComponent<Image>());
            EnergyCrewList.Add(GameObject.Find("EnergyCrew_" + i).GetComponent<Image>());
            FunCrewList.Add(GameObject.Find("FunCrew_" + i).GetComponent<Image>());
            HealthCrewList.Add(GameObject.Find("HealthCrew_" + i).GetComponent<Image>());
            HungerCrewList.Add(GameObject.Find("HungerCrew_" + i).GetComponent<Image>());
            HygieneCrewList.Add(GameObject.Find("HygieneCrew_" + i).GetComponent<Image>());
        }

        // Get Schedule Panel
        SchedulePanel = GameObject.Find("SchedulePanel");

        // Get Crew Schedule
        for (Int32 i = 0; i < MaxCrewView; ++i)
        {
            // Schedule rows use their own name texts, separate from the needs rows, with the same
            // 0 to 6 indexing.
            CrewMemberScheduleNames.Add(GameObject.Find("CrewMemberScheduleNameText_" + i).GetComponent<Text>());
            CrewMemberScheduleGameObjects.Add(GameObject.Find("CrewMemberSchedule_" + i));

            MorningText.Add(GameObject.Find("MorningText_" + i).GetComponent<Text>());
            AfternoonText.Add(GameObject.Find("AfternoonText_" + i).GetComponent<Text>());
            MiddayText.Add(GameObject.Find("MiddayText_" + i).GetComponent<Text>());
            EveningText.Add(GameObject.Find("EveningText_" + i).GetComponent<Text>());
            CombatText.Add(GameObject.Find("CombatText_" + i).GetComponent<Text>());
        }
        
        // Template cloned for every bar icon below: 2 × 6 bars × 20 icons × 7 rows, 1680 instances
        // in all.
        GameObject iconObject = GlobalVariables.barIcon;

        // Get Skills Panel
        SkillsPanel = GameObject.Find("SkillsPanel");

        // Get Crew Skills
        for (Int32 i = 0; i < MaxCrewView; ++i)
        {
            CrewMemberSkillsManagement.Add(GameObject.Find("CrewMemberSkillsManagement_" + i));
            CrewMemberSkillsNameText.Add(GameObject.Find("CrewMemberSkillsNameText_" + i).GetComponent<Text>());

            // Vertical Bars
            Transform consoleSkills = GameObject.Find("CrewManagementConsolesSkills_" + i).transform;
            Transform healingSkills = GameObject.Find("CrewManagementHealingSkills_" + i).transform;
            Transform pilotingSkills = GameObject.Find("CrewManagementPilotingSkills_" + i).transform;
            Transform repairSkills = GameObject.Find("CrewManagementRepairSkills_" + i).transform;
            Transform servicesSkills = GameObject.Find("CrewManagementServicesSkills_" + i).transform;
            Transform targetingSkills = GameObject.Find("CrewManagementTargetingSkills_" + i).transform;

            // Skills Buttons        
            ConsoleSkillsButtons.Add(i, consoleSkills.gameObject.GetComponent<Button>());
            HealingSkillsButtons.Add(i, healingSkills.gameObject.GetComponent<Button>());
            PilotingSkillsButtons.Add(i, pilotingSkills.gameObject.GetComponent<Button>());
            RepairSkillsButtons.Add(i, repairSkills.gameObject.GetComponent<Button>());
            ServicesSkillsButtons.Add(i, servicesSkills.gameObject.GetComponent<Button>());
            TargetingSkillsButtons.Add(i, targetingSkills.gameObject.GetComponent<Button>());

            // Looks up the same object on every pass; only the last assignment matters.
            LevelUpCrewMemberText = GameObject.Find("LevelUpCrewMemberText").GetComponent<Text>();

            // Skill Bars
            Vector3 iconPosition = new Vector3(-49.0f, 0.0f); // 49
            for (Int32 j = 0; j < 20; ++j)
            {
                // Console Skills
                GameObject consoleIcon = Instantiate(iconObject, iconPosition, Quaternion.identity) as GameObject;

                consoleIcon.transform.SetParent(consoleSkills);
                consoleIcon.transform.localPosition = iconPosition;
                consoleIcon.transform.localScale = new Vector3(1, 1, 1);

                // Registers the icon under "row_bar" so the refresh methods can recolour it by
                // index.
                ConsoleSkillsDict.Add(i + "_" + j, consoleIcon.GetComponent<RawImage>());

                // Healing Skills
                GameObject healingIcon = Instantiate(iconObject, iconPosition, Quaternion.identity) as GameObject;

                healingIcon.transform.SetParent(healingSkills);
                healingIcon.transform.localPosition = iconPosition;
                healingIcon.transform.localScale = new Vector3(1, 1, 1);

                HealingSkillsDict.Add(i + "_" + j, healingIcon.GetComponent<RawImage>());

                // Piloting Skills
                GameObject pilotingIcon = Instantiate(iconObject, iconPosition, Quaternion.identity) as GameObject;

                pilotingIcon.transform.SetParent(pilotingSkills);
                pilotingIcon.transform.localPosition = iconPosition;
                pilotingIcon.transform.localScale = new Vector3(1, 1, 1);

                PilotingSkillsDict.Add(i + "_" + j, pilotingIcon.GetComponent<RawImage>());

                // Repair Skills
                GameObject repairIcon = Instantiate(iconObject, iconPosition, Quaternion.identity) as GameObject;

                repairIcon.transform.SetParent(repairSkills);
                repairIcon.transform.localPosition = iconPosition;
                repairIcon.transform.localScale = new Vector3(1, 1, 1);

                RepairSkillsDict.Add(i + "_" + j, repairIcon.GetComponent<RawImage>());

                // Services Skills
                GameObject servicesIcon = Instantiate(iconObject, iconPosition, Quaternion.identity) as GameObject;

                servicesIcon.transform.SetParent(servicesSkills);
                servicesIcon.transform.localPosition = iconPosition;
                servicesIcon.transform.localScale = new Vector3(1, 1, 1);

                ServicesSkillsDict.Add(i + "_" + j, servicesIcon.GetComponent<RawImage>());

                // Targeting Skills
                GameObject targetingIcon = Instantiate(iconObject, iconPosition, Quaternion.identity) as GameObject;

                targetingIcon.transform.SetParent(targetingSkills);
                targetingIcon.transform.localPosition = iconPosition;
                targetingIcon.transform.localScale = new Vector3(1, 1, 1);

                TargetingSkillsDict.Add(i + "_" + j, targetingIcon.GetComponent<RawImage>());

                // The position moves once per j, after all six bars, so the six icons at the same
                // j share an x coordinate in their own parents.
                iconPosition.x += 5.2f;
            }
        }

        // Get Attributes Panel
        AttributesPanel = GameObject.Find("AttributesPanel");

        // Get Crew Attributes
        for (Int32 i = 0; i < MaxCrewView; ++i)
        {
            CrewMemberAttributesManagement.Add(GameObject.Find("CrewMemberAttributesManagement_" + i));
            CrewMemberAttributesNameText.Add(GameObject.Find("CrewMemberAttributesNameText_" + i).GetComponent<Text>());

            // Vertical Bars
            Transform intellectAttributes = GameObject.Find("CrewManagementIntellectAttributes_" + i).transform;
            Transform leadershipAttributes = GameObject.Find("CrewManagementLeadershipAttributes_" + i).transform;
            Transform physicalityAttributes = GameObject.Find("CrewManagementPhysicalityAttributes_" + i).transform;
            // The scene object name is spelled "Punctionality"; the lookup must match it exactly.
            Transform punctualityAttributes = GameObject.Find("CrewManagementPunctionalityAttributes_" + i).transform;
            Transform teamworkAttributes = GameObject.Find("CrewManagementTeamworkAttributes_" + i).transform;
            Transform workEthicAttributes = GameObject.Find("CrewManagementWorkEthicAttributes_" + i).transform;

            // Attribute Bars
            Vector3 iconPosition = new Vector3(-49.0f, 0.0f);
            for (Int32 j = 0; j < 20; ++j)
            {
                // Intellect Attributes
                GameObject intellectIcon = Instantiate(iconObject, iconPosition, Quaternion.identity) as GameObject;

                intellectIcon.transform.SetParent(intellectAttributes);
                intellectIcon.transform.localPosition = iconPosition;
                intellectIcon.transform.localScale = new Vector3(1, 1, 1);

                IntellectAttributesDict.Add(i + "_" + j, intellectIcon.GetComponent<RawImage>());

                // Leadership Attributes
                GameObject leadershipIcon = Instantiate(iconObject, iconPosition, Quaternion.identity) as GameObject;

                leadershipIcon.transform.SetParent(leadershipAttributes);
                leadershipIcon.transform.localPosition = iconPosition;
                leadershipIcon.transform.localScale = new Vector3(1, 1, 1);

                LeadershipAttributesDict.Add(i + "_" + j, leadershipIcon.GetComponent<RawImage>());

                // Physicality Attributes
                GameObject physicalityIcon = Instantiate(iconObject, iconPosition, Quaternion.identity) as GameObject;

                physicalityIcon.transform.SetParent(physicalityAttributes);
                physicalityIcon.transform.localPosition = iconPosition;
                physicalityIcon.transform.localScale = new Vector3(1, 1, 1);

                PhysicalityAttributesDict.Add(i + "_" + j, physicalityIcon.GetComponent<RawImage>());

                // Punctuality Attributes
                GameObject punctualityIcon = Instantiate(iconObject, iconPosition, Quaternion.identity) as GameObject;

                punctualityIcon.transform.SetParent(punctualityAttributes);
                punctualityIcon.transform.localPosition = iconPosition;
                punctualityIcon.transform.localScale = new Vector3(1, 1, 1);

                PunctualityAttributesDict.Add(i + "_" + j, punctualityIcon.GetComponent<RawImage>());

                // Teamwork Attributes
                GameObject teamworkIcon = Instantiate(iconObject, iconPosition, Quaternion.identity) as GameObject;

                teamworkIcon.transform.SetParent(teamworkAttributes);
                teamworkIcon.transform.localPosition = iconPosition;
                teamworkIcon.transform.localScale = new Vector3(1, 1, 1);

                TeamworkAttributesDict.Add(i + "_" + j, teamworkIcon.GetComponent<RawImage>());

                // Work Ethic Attributes
                GameObject workEthicIcon = Instantiate(iconObject, iconPosition, Quaternion.identity) as GameObject;

                workEthicIcon.transform.SetParent(workEthicAttributes);
                workEthicIcon.transform.localPosition = iconPosition;
                workEthicIcon.transform.localScale = new Vector3(1, 1, 1);

                WorkEthicAttributesDict.Add(i + "_" + j, workEthicIcon.GetComponent<RawImage>());

                iconPosition.x += 5.2f;
            }
        }

        // Update only refreshes while the canvas is active. Switching the canvas on around this
        // direct call runs one full refresh during Start, then hides it again.
        CanvasController.CrewManagementCanvasActivation(true);

        Update();

        CanvasController.CrewManagementCanvasActivation(false);
    }

    private void Update()
    {
        // When the screen is closed, the only work done is hiding the job picker buttons.
        if (CanvasController.IsCrewManagementCanvasActive())
        {
            // First active frame: select row 0 and make its selection button non-interactable.
            if (SelectedCrewId == 99)
            {
                ChangeSelectedCrewId(0);
            }

            // The crew list must be reloaded first, because the panel refreshes below index into
            // it with CrewOffset.
            UpdateCurrentSelectedCrew();

            UpdateCurrentViewType();

            UpdateCurrentViewPanel();

            // Only the panel being shown is filled. The others keep whatever they showed last.
            switch (CurrentSelectedCrewViewType)
            {
                case CrewViewType.Attributes:
                    UpdateAttributesView();
                    break;
                case CrewViewType.Needs:
                    UpdateNeedsView();
                    break;
                case CrewViewType.Schedule:
                    UpdateScheduleView();
                    break;
                case CrewViewType.Skills:
                    UpdateSkillsView();
                    break;
            }

            UpdateSelectionView();

            UpdateSelectedStats();

            // Called for any effects it has; its return value is not used.
            CompleteCrew.getCurrentCrewCount();

            // Pushes the global settings back into the controls every frame. The On... handlers
            // below write them the other way when the player changes a control.
            FixNeedsToggle.isOn = GlobalVariables.CanLeaveScheduledPosition;
            RemoveAIOrderToggle.isOn = GlobalVariables.RemoveAIOrderOnCombat;
            // The label repeats the slider value with a percent sign, for example 30 shows as
            // "30%".
            FixNeedsSlider.value = Convert.ToSingle(GlobalVariables.LeavePositionPercentage);
            BreakForNeedsText.text = FixNeedsSlider.value + "%";
        }
        else
        {
            CloseWorkJobs();
        }
    }

    private void UpdateCurrentSelectedCrew()
    {
        // A group value with no case leaves CrewMembers as it was on the last refresh.
        switch (CurrentSelectedCrewType)
        {
            case CrewSelectionType.FlightCrew:
                CrewMembers = CompleteCrew.GetCurrentFlightCrewMembers();
                break;
            case CrewSelectionType.Mechanic:
                CrewMembers = CompleteCrew.GetCurrentMechanics();
                break;
            case CrewSelectionType.Pilot:
                CrewMembers = CompleteCrew.GetCurrentPilots();
                break;
        }



        // The chosen group's button is disabled so it reads as the current tab.
        CrewManagementFlightCrewButton.interactable = CurrentSelectedCrewType != CrewSelectionType.FlightCrew;
        CrewManagementMechanicButton.interactable = CurrentSelectedCrewType != CrewSelectionType.Mechanic;
        CrewManagementPilotButton.interactable = CurrentSelectedCrewType != CrewSelectionType.Pilot;
        // The pilot tab stays hidden until the PilotTraining research is unlocked.
        CrewManagementPilotButton.gameObject.SetActive(ResearchSystem.IsUnlockedShipControlResearch(ResearchShipControls.PilotTraining));

        // Counts for all three groups are shown whatever group is selected.
        CrewManagementFlightCrewCount.text = CompleteCrew.GetCurrentFlightCrewMembers().Count.ToString();
        CrewManagementMechanicCount.text = CompleteCrew.GetCurrentMechanics().Count.ToString();
        CrewManagementPilotCount.text = CompleteCrew.GetCurrentPilots().Count.ToString();

        // Scrolling is only possible when the group has more members than rows.
        CrewManagementScrollbar.interactable = CrewMembers.Count > MaxCrewView;
        if (CrewManagementScrollbar.interactable)
        {
            // One step per possible offset, e.g. 10 members and 7 rows give 4 steps (offsets 0 to
            // 3). UpdateScrollBarValue and CrewManagementValueChanged both derive their step
            // size from this number.
            CrewManagementScrollbar.numberOfSteps = CrewMembers.Count - MaxCrewView + 1;
            // Example: 10 members at offset 3 gives 3 + 7 = 10, which is not below 10, so Down is
            // disabled and Up is enabled.
            UpCrewButton.interactable = CrewOffset > 0;
            DownCrewButton.interactable = CrewOffset + MaxCrewView < CrewMembers.Count;
        }
        else
        {
            // Once the group fits in seven rows, the view snaps back to the top and both buttons
            // are disabled.
            CrewManagementScrollbar.value = 0;
            UpCrewButton.interactable = false;
            DownCrewButton.interactable = false;
            CrewOffset = 0;
        }
    }

    private void UpdateCurrentViewType()
    {
        CrewManagementNeedsButton.interactable = CurrentSelectedCrewViewType != CrewViewType.Needs;
        CrewManagementAttributesButton.interactable = CurrentSelectedCrewViewType != CrewViewType.Attributes;
        // The schedule tab is also disabled for pilots, who have no schedule view.
        CrewManagementScheduleButton.interactable = CurrentSelectedCrewViewType != CrewViewType.Schedule && CurrentSelectedCrewType != CrewSelectionType.Pilot;
        CrewManagementSkillsButton.interactable = CurrentSelectedCrewViewType != CrewViewType.Skills;
    }

    private void UpdateCurrentViewPanel()
    {
        // Exactly one panel is active, matching the current view type.
        AttributesPanel.SetActive(CurrentSelectedCrewViewType == CrewViewType.Attributes);
        NeedsPanel.SetActive(CurrentSelectedCrewViewType == CrewViewType.Needs);
        SchedulePanel.SetActive(CurrentSelectedCrewViewType == CrewViewType.Schedule);
        SkillsPanel.SetActive(CurrentSelectedCrewViewType == CrewViewType.Skills);
    }

    private void UpdateNeedsView()
    {
        // The job picker belongs to the schedule view, so other views hide it.
        CloseWorkJobs();

        // Running sums of fill values (0 to 1) for the averages below.
        Single morale = 0.0f, bladder = 0.0f, energy = 0.0f, fun = 0.0f, health = 0.0f, hunger = 0.0f, hygiene = 0.0f;
        Int32 CrewMemberCount = 0;

        for (Int32 i = 0; i < MaxCrewView; ++i)
        {
            // A row is used only if the list holds more than i members; otherwise it is hidden.
            if (CrewMembers.Count > i)
            {
                // If CrewOffset + i reaches the last index, CrewOffset is set to Count - 1 - i.
                // Example: with 10 members, offset 3 and i = 6, 9 ≥ 9 sets the offset to 10 - 1 -
                // 6 = 3, so row 6 shows the last member.
                ReduceCrewOffset(i);

                var LifeForm = CrewMembers[i + CrewOffset];

                CrewMemberNames[i].text = LifeForm.firstName + " " + LifeForm.lastName;
                CrewMemberNeedsGameObjects[i].SetActive(true);
                // Needs are read on a 0 to 100 scale and divided into a fill amount, for example
                // 75 gives 0.75. Unity clamps fillAmount to 0 to 1.
                MoraleCrewList[i].fillAmount = Convert.ToSingle(LifeForm.GetMorale() / 100d);
                BladderCrewList[i].fillAmount = Convert.ToSingle(LifeForm.currentNeeds.getBladder() / 100d);
                EnergyCrewList[i].fillAmount = Convert.ToSingle(LifeForm.currentNeeds.getEnergy() / 100d);
                FunCrewList[i].fillAmount = Convert.ToSingle(LifeForm.currentNeeds.getFun() / 100d);
                HealthCrewList[i].fillAmount = Convert.ToSingle(LifeForm.currentNeeds.getHealth() / 100d);
                HungerCrewList[i].fillAmount = Convert.ToSingle(LifeForm.currentNeeds.getHunger() / 100d);
                HygieneCrewList[i].fillAmount = Convert.ToSingle(LifeForm.currentNeeds.getCleanliness() / 100d);

                // Sums the fill values after they are set, so the averages use the clamped values.
                morale += MoraleCrewList[i].fillAmount;
                bladder += BladderCrewList[i].fillAmount;
                energy += EnergyCrewList[i].fillAmount;
                fun += FunCrewList[i].fillAmount;
                health += HealthCrewList[i].fillAmount;
                hunger += HungerCrewList[i].fillAmount;
                hygiene += HygieneCrewList[i].fillAmount;

                ++CrewMemberCount;
            }
            else
            {
                CrewMemberNeedsGameObjects[i].SetActive(false);
            }
        }

        // Skipped when no rows are shown, which avoids dividing by zero and leaves every average
        // bar empty.
        if (CrewMemberCount > 0)
        {
            morale /= CrewMemberCount;
            bladder /= CrewMemberCount;
            energy /= CrewMemberCount;
            fun /= CrewMemberCount;
            health /= CrewMemberCount;
            hunger /= CrewMemberCount;
            hygiene /= CrewMemberCount;
        }

        // Averages cover only the visible rows (at most seven), not the whole group.
        MoraleAverage.fillAmount = morale;
        BladderAverage.fillAmount = bladder;
        EnergyAverage.fillAmount = energy;
        FunAverage.fillAmount = fun;
        HealthAverage.fillAmount = health;
        HungerAverage.fillAmount = hunger;
        HygieneAverage.fillAmount = hygiene;
    }

    /// <summary>
    /// Pulls CrewOffset down so that row currentIterator does not point past the end of
    /// CrewMembers. Each panel calls it for a row before reading CrewMembers[i + CrewOffset].
    /// </summary>
    private void ReduceCrewOffset(Int32 currentIterator)
    {
        if (CrewOffset + currentIterator >= CrewMembers.Count - 1)
        {
            CrewOffset = CrewMembers.Count - 1 - currentIterator; 
        }
    }

    public void UpdateScheduleView()
    {
        // The fighter maintenance job button is hidden on every schedule refresh.
        MaintainFighters.gameObject.SetActive(false);
        Medbay.gameObject.SetActive(ResearchSystem.IsUnlockedShipControlResearch(ResearchShipControls.MedicalBay));

        // Pilots have no schedule, so the view is switched to Attributes and the next Update shows
        // that panel.
        if (CurrentSelectedCrewType == CrewSelectionType.Pilot)
        {
            CurrentSelectedCrewViewType = CrewViewType.Attributes; // Since there is no schedule

            return;
        }

        // Shows the job picker for the current group while this view is open. ChangeSchedule
        // re-opens it after it has been closed.
        mechanicButtons.SetActive(CurrentSelectedCrewType == CrewSelectionType.Mechanic);
        flightCrewButtons.SetActive(CurrentSelectedCrewType == CrewSelectionType.FlightCrew);
        // Greys out the button of the job currently chosen.
        UpdateSelectedSchedule();

        for (Int32 i = 0; i < MaxCrewView; ++i)
        {
            if (CrewMembers.Count > i)
            {
                ReduceCrewOffset(i);

                var LifeForm = CrewMembers[i + CrewOffset];

                CrewMemberScheduleNames[i].text = LifeForm.firstName + " " + LifeForm.lastName;
                CrewMemberScheduleGameObjects[i].SetActive(true);
                // current_schedule is indexed by the workShifts value converted to int, and each
                // stored activity is shown by name.
                MorningText[i].text = activities.GetActivityName(LifeForm.mySchedule.current_schedule[Convert.ToInt32(activities.workShifts.MORNING)]);
                AfternoonText[i].text = activities.GetActivityName(LifeForm.mySchedule.current_schedule[Convert.ToInt32(activities.workShifts.AFTERNOON)]);
                MiddayText[i].text = activities.GetActivityName(LifeForm.mySchedule.current_schedule[Convert.ToInt32(activities.workShifts.MIDDAY)]);
                EveningText[i].text = activities.GetActivityName(LifeForm.mySchedule.current_schedule[Convert.ToInt32(activities.workShifts.EVENING)]);
                CombatText[i].text = activities.GetActivityName(LifeForm.mySchedule.current_schedule[Convert.ToInt32(activities.workShifts.COMBAT)]);
            }
            else
            {
                CrewMemberScheduleGameObjects[i].SetActive(false);
            }
        }
    }

    private void UpdateSelectedSchedule()
    {
        // Job numbering depends on the group. Flight crew uses 0 to 5 (free time, consoles,
        // medbay, shields, weapons, command); mechanics use 0 to 3 (free time, engines, fighters,
        // equipment).
        if (CurrentSelectedCrewType == CrewSelectionType.FlightCrew)
        {
            FlightCrewFreetime.interactable = ScheduleIndex != 0;
            FlightConsoles.interactable = ScheduleIndex != 1;
            Medbay.interactable = ScheduleIndex != 2;
            Shields.interactable = ScheduleIndex != 3;
            WeaponSystem.interactable = ScheduleIndex != 4;
            FlightCommand.interactable = ScheduleIndex != 5;
        }
        else if (CurrentSelectedCrewType == CrewSelectionType.Mechanic)
        {
            MechanicFreetime.interactable = ScheduleIndex != 0;
            MaintainEngines.interactable = ScheduleIndex != 1;
            MaintainFighters.interactable = ScheduleIndex != 2;
            MaintainEquipment.interactable = ScheduleIndex != 3;
        }
    }

    private void UpdateAttributesView()
    {
        CloseWorkJobs();

        for (Int32 i = 0; i < MaxCrewView; ++i)
        {
            if (CrewMembers.Count > i)
            {
                CrewMemberAttributesManagement[i].SetActive(true);

                ReduceCrewOffset(i);

                var LifeForm = CrewMembers[i + CrewOffset];

                CrewMemberAttributesNameText[i].text = LifeForm.firstName + " " + LifeForm.lastName;

                // Bar j is blue when the attribute is greater than j, so a value of 5 lights bars
                // 0 to 4. Values of 20 or more light all 20.
                for (Int32 j = 0; j < 20; ++j)
                {
                    IntellectAttributesDict[i + "_" + j].texture = (LifeForm.currentAttributes[Stats.Attributes.INTELLECT] > j) ? GlobalVariables.blueVerticalBar : GlobalVariables.grayVerticalBar;
                    LeadershipAttributesDict[i + "_" + j].texture = (LifeForm.currentAttributes[Stats.Attributes.LEADERSHIP] > j) ? GlobalVariables.blueVerticalBar : GlobalVariables.grayVerticalBar;
                    PhysicalityAttributesDict[i + "_" + j].texture = (LifeForm.currentAttributes[Stats.Attributes.PHYSICALITY] > j) ? GlobalVariables.blueVerticalBar : GlobalVariables.grayVerticalBar;
                    PunctualityAttributesDict[i + "_" + j].texture = (LifeForm.currentAttributes[Stats.Attributes.PUNCTUALITY] > j) ? GlobalVariables.blueVerticalBar : GlobalVariables.grayVerticalBar;
                    TeamworkAttributesDict[i + "_" + j].texture = (LifeForm.currentAttributes[Stats.Attributes.TEAMWORK] > j) ? GlobalVariables.blueVerticalBar : GlobalVariables.grayVerticalBar;
                    WorkEthicAttributesDict[i + "_" + j].texture = (LifeForm.currentAttributes[Stats.Attributes.WORK_ETHIC] > j) ? GlobalVariables.blueVerticalBar : GlobalVariables.grayVerticalBar;
                }
            }
            else
            {
                CrewMemberAttributesManagement[i].SetActive(false);
            }
        }
    }

    private void UpdateSkillsView()
    {
        // Becomes true if any visible member's XP text contains "LVL". That decides whether the
        // level-up hint is shown.
        Boolean canLevel = false;

        CloseWorkJobs();

        for (Int32 i = 0; i < MaxCrewView; ++i)
        {
            if (CrewMembers.Count > i)
            {
                CrewMemberSkillsManagement[i].SetActive(true);

                ReduceCrewOffset(i);

                var LifeForm = CrewMembers[i + CrewOffset];

                CrewMemberSkillsNameText[i].text = LifeForm.firstName + " " + LifeForm.lastName;

                // A skill can be upgraded only when the member's XP text contains "LVL" and the
                // skill is below 20, the number of bars drawn.
                ConsoleSkillsButtons[i].interactable = LifeForm.GetXpToLevel().Contains("LVL") && LifeForm.currentSkills[Stats.Skills.CONSOLES] < 20d;
                HealingSkillsButtons[i].interactable = LifeForm.GetXpToLevel().Contains("LVL") && LifeForm.currentSkills[Stats.Skills.HEALING] < 20d;
                PilotingSkillsButtons[i].interactable = LifeForm.GetXpToLevel().Contains("LVL") && LifeForm.currentSkills[Stats.Skills.PILOTING] < 20d;
                RepairSkillsButtons[i].interactable = LifeForm.GetXpToLevel().Contains("LVL") && LifeForm.currentSkills[Stats.Skills.REPAIR] < 20d;
                ServicesSkillsButtons[i].interactable = LifeForm.GetXpToLevel().Contains("LVL") && LifeForm.currentSkills[Stats.Skills.SHIP_SERVICES] < 20d;
                TargetingSkillsButtons[i].interactable = LifeForm.GetXpToLevel().Contains("LVL") && LifeForm.currentSkills[Stats.Skills.TARGETING] < 20d;

                if (LifeForm.GetXpToLevel().Contains("LVL"))
                {
                    canLevel = true;
                }

                // Same fill rule as the attributes: a skill of 7 lights bars 0 to 6.
                for (Int32 j = 0; j < 20; ++j)
                {
                    ConsoleSkillsDict[i + "_" + j].texture = (LifeForm.currentSkills[Stats.Skills.CONSOLES] > j) ? GlobalVariables.blueVerticalBar : GlobalVariables.grayVerticalBar;
                    HealingSkillsDict[i + "_" + j].texture = (LifeForm.currentSkills[Stats.Skills.HEALING] > j) ? GlobalVariables.blueVerticalBar : GlobalVariables.grayVerticalBar;
                    PilotingSkillsDict[i + "_" + j].texture = (LifeForm.currentSkills[Stats.Skills.PILOTING] > j) ? GlobalVariables.blueVerticalBar : GlobalVariables.grayVerticalBar;
                    RepairSkillsDict[i + "_" + j].texture = (LifeForm.currentSkills[Stats.Skills.REPAIR] > j) ? GlobalVariables.blueVerticalBar : GlobalVariables.grayVerticalBar;
                    ServicesSkillsDict[i + "_" + j].texture = (LifeForm.currentSkills[Stats.Skills.SHIP_SERVICES] > j) ? GlobalVariables.blueVerticalBar : GlobalVariables.grayVerticalBar;
                    TargetingSkillsDict[i + "_" + j].texture = (LifeForm.currentSkills[Stats.Skills.TARGETING] > j) ? GlobalVariables.blueVerticalBar : GlobalVariables.grayVerticalBar;
                }
            }
            else
            {
                CrewMemberSkillsManagement[i].SetActive(false);
            }
        }

        // The hint text is hidden when no visible member can level.
        LevelUpCrewMemberText.gameObject.SetActive(canLevel);
    }

    private void UpdateSelectionView()
    {
        // Selection buttons are shown only for rows that have a member.
        for (Int32 i = 0; i < MaxCrewView; ++i)
        {
            if (CrewMembers.Count > i)
            {
                CrewSelectionButtons[i].enabled = true;
                CrewSelectionButtons[i].gameObject.SetActive(true);
            }
            else
            {
                CrewSelectionButtons[i].enabled = false;
                CrewSelectionButtons[i].gameObject.SetActive(false);
            }
        }

        // Moves the selection back to row 0 when it lies beyond the list size.
        if (SelectedCrewId > CrewMembers.Count)
        {
            SelectedCrewId = 0;
        }

        // Selection is active
        if (CrewMembers.Count > 0 && CrewMembers.Count > SelectedCrewId)
        {
            // Shows the selected member's portrait. UpdateSelectedStats later sets the same sprite
            // again.
            CrewManagementImage.sprite = CrewMembers[SelectedCrewId + CrewOffset].getCharacterSpritePortrait();
        }
    }

    private void UpdateSelectedStats()
    {
        // Selection is active
        if (CrewMembers.Count > 0 && CrewMembers.Count > SelectedCrewId)
        {
            var LifeForm = CrewMembers[SelectedCrewId + CrewOffset];

            if (LifeForm != null)
            {
                // Publishes the selected member through CompleteCrew; the else branch clears it to
                // null.
                CompleteCrew.SelectedCrewInCrewManagement = LifeForm;
            }

            CrewManagementImage.gameObject.SetActive(true);
            CrewManagementImage.sprite = LifeForm.getCharacterSpritePortrait();
            SelectedCrewMemberNameText.text = LifeForm.firstName + " " + LifeForm.lastName;
            SelectedCrewMemberActivityText.text = LifeForm.GetCurrentActivityString();
            SkillLvlText.text = LifeForm.GetLevel().ToString();
            XPToLevelText.text = LifeForm.GetXpToLevel();
            // The level-up button needs the stricter text "LVL UP", whereas the skill buttons
            // accept any text containing "LVL".
            LevelUpButton.gameObject.SetActive(LifeForm.GetXpToLevel().Contains("LVL UP"));

            // Crew can be removed only while the ship is at Earth. Elsewhere the button is hidden
            // and disabled, and a notice is shown.
            if (SectorSystem.SectorManager.IsAtEarth())
            {
                RemoveFromCrewText.text = String.Empty;
                RemoveFromCrewButton.image.enabled = true;
                RemoveFromCrewButton.interactable = true;
            }
            else
            {
                RemoveFromCrewText.text = "CAN ONLY REMOVE CREW AT EARTH";
                RemoveFromCrewButton.image.enabled = false;
                RemoveFromCrewButton.interactable = false;
            }

            // Perks and issues are converted to int and used as indexes into
            // CompleteCrew.CrewPerksAndIssues; elements 0 and 1 of each list are read.
            if (LifeForm.MyPerks.Count > 0 && LifeForm.MyIssues.Count > 0)
            {
                CrewManagementPerk0.sprite = CompleteCrew.CrewPerksAndIssues[Convert.ToInt32(LifeForm.MyPerks[0])];
                CrewManagementPerk1.sprite = CompleteCrew.CrewPerksAndIssues[Convert.ToInt32(LifeForm.MyPerks[1])];
                CrewManagementIssue0.sprite = CompleteCrew.CrewPerksAndIssues[Convert.ToInt32(LifeForm.MyIssues[0])];
                CrewManagementIssue1.sprite = CompleteCrew.CrewPerksAndIssues[Convert.ToInt32(LifeForm.MyIssues[1])];
            }
            else
            {
                // When the lists are empty, the member rebuilds them; the sprites are filled on a
                // later refresh.
                LifeForm.UpdatePerksAndIssues();
            }

            RemoveFromCrewButton.gameObject.SetActive(true);
            CrewManagementPerk0.gameObject.SetActive(true);
            CrewManagementPerk1.gameObject.SetActive(true);
            CrewManagementIssue0.gameObject.SetActive(true);
            CrewManagementIssue1.gameObject.SetActive(true);
            ChangeNameButton.gameObject.SetActive(true);
        }
        else
        {
            // With no valid selection, the published member is cleared and every detail widget is
            // hidden or emptied.
            CompleteCrew.SelectedCrewInCrewManagement = null;

            CrewManagementImage.gameObject.SetActive(false);
            SelectedCrewMemberNameText.text = String.Empty;
            SelectedCrewMemberActivityText.text = String.Empty;
            LevelUpButton.gameObject.SetActive(false);
            SkillLvlText.text = String.Empty;
            XPToLevelText.text = String.Empty;
            RemoveFromCrewButton.gameObject.SetActive(false);
            CrewManagementPerk0.gameObject.SetActive(false);
            CrewManagementPerk1.gameObject.SetActive(false);
            CrewManagementIssue0.gameObject.SetActive(false);
            CrewManagementIssue1.gameObject.SetActive(false);
            ChangeNameButton.gameObject.SetActive(false);
        }
    }

    // Button Events
    public void SelectFlightCrewType()
    {
        // Switching group hides the job picker and selects row 0. CrewOffset stays as it was until
        // UpdateCurrentSelectedCrew or ReduceCrewOffset changes it.
        CloseWorkJobs();

        CurrentSelectedCrewType = CrewSelectionType.FlightCrew;
        ChangeSelectedCrewId(0);

        PlayMouseClickButton();
    }

    public void SelectMechanicType()
    {
        CloseWorkJobs();

        CurrentSelectedCrewType = CrewSelectionType.Mechanic;
        ChangeSelectedCrewId(0);

        PlayMouseClickButton();
    }

    public void SelectPilotType()
    {
        // Selects the pilot group and row 0.
        CurrentSelectedCrewType = CrewSelectionType.Pilot;
        ChangeSelectedCrewId(0);

        PlayMouseClickButton();
    }

    public void SelectNeedsViewType()
    {
        // Only stores the view; the panel switches on the next Update.
        CurrentSelectedCrewViewType = CrewViewType.Needs;

        PlayMouseClickButton();
    }

    public void SelectPersonalityViewType()
    {
        CurrentSelectedCrewViewType = CrewViewType.Attributes;

        // Records the attributes view for the tutorial check below. The check fires only after the
        // skills view has been opened too, in either order.
        AttributesViewed = true;

        PlayMouseClickButton();

        if (SkillsViewed && AttributesViewed)
        {
            TutorialManager.CompleteTutorialObjective(TutorialObjectives.CrewMemberAttributeSkillView);
        }
    }

    public void SelectScheduleViewType()
    {
        CurrentSelectedCrewViewType = CrewViewType.Schedule;

        PlayMouseClickButton();
    }

    public void SelectSkillsViewType()
    {
        CurrentSelectedCrewViewType = CrewViewType.Skills;

        // Mirror of SelectPersonalityViewType; whichever of the two is opened second completes the
        // objective.
        SkillsViewed = true;

        PlayMouseClickButton();

        if (SkillsViewed && AttributesViewed)
        {
            TutorialManager.CompleteTutorialObjective(TutorialObjectives.CrewMemberAttributeSkillView);
        }
    }

    /// <summary>
    /// Expects "row_shift", for example "2_3" for visible row 2, shift 3. Convert.ToInt32 throws on
    /// a non-numeric part. The member changed is CrewMembers[row + CrewOffset].
    /// </summary>
    public void ChangeSchedule(String crewIdAndWorkShift)
    {
        CloseWorkJobs();

        String[] ids = crewIdAndWorkShift.Split('_');
        crewId = Convert.ToInt32(ids[0]);
        workshiftId = Convert.ToInt32(ids[1]);

        // Re-opens the job picker for the current group, since CloseWorkJobs has just hidden it.
        if (CurrentSelectedCrewType == CrewSelectionType.FlightCrew)
        {
            flightCrewButtons.SetActive(true);
        }
        else if (CurrentSelectedCrewType == CrewSelectionType.Mechanic)
        {
            mechanicButtons.SetActive(true);
        }

        // Applies the job last chosen with ChangeJob, with no check here on whether it suits the
        // group.
        ship_schedule.ChangeSchedule(ScheduleIndex, CrewMembers[crewId + CrewOffset], workshiftId);

        PlayMouseClickButton();
    }

    /// <summary>
    /// Hides both job pickers. Called by every non-schedule view, by the group handlers, and
    /// whenever the canvas is closed.
    /// </summary>
    private void CloseWorkJobs()
    {
        mechanicButtons.SetActive(false);
        flightCrewButtons.SetActive(false);
    }

    /// <summary>
    /// Only records the choice; nothing changes until ChangeSchedule is called for a crew slot.
    /// </summary>
    public void ChangeJob(Int32 scheduleIndex)
    {
        ScheduleIndex = scheduleIndex;

        PlayMouseClickButton();
    }

    /// <summary>
    /// Takes a visible row index from 0 to 6. All buttons are made clickable again, then the chosen
    /// row's button is disabled to mark it.
    /// </summary>
    public void ChangeSelectedCrewId(Int32 selectedCrewId)
    {
        SelectedCrewId = selectedCrewId;

        foreach (Button button in CrewSelectionButtons)
        {
            if (!button.interactable)
            {
                button.interactable = true;
            }
        }

        CrewSelectionButtons[selectedCrewId].interactable = false;
    }

    public void RemoveCrewMemberFromShip()
    {
        // Uses the list from the last refresh. The removal shows up in CrewMembers only after the
        // next Update reloads it.
        var LifeForm = CrewMembers[SelectedCrewId + CrewOffset];

        if (LifeForm != null)
        {
            CompleteCrew.removeRecruit(LifeForm);

            // When the selection lies past the current list size, the view is scrolled back one
            // step.
            if (SelectedCrewId + CrewOffset > CrewMembers.Count)
            {
                ChangeCrewSelectedOffset(false);
            }

            // Completes the tutorial objective whenever a member is removed.
            TutorialManager.CompleteTutorialObjective(TutorialObjectives.RemoveCrewMemberFromShip);
        }
    }

    /// <summary>
    /// Moves the view by one member. Increases are not capped here; the Down button's interactable
    /// state limits them. Decreases stop at 0.
    /// </summary>
    public void ChangeCrewSelectedOffset(Boolean isIncrease)
    {
        if (isIncrease)
        {
            ++CrewOffset;
        }
        else if (CrewOffset > 0)
        {
            --CrewOffset;
        }

        // Keeps the scrollbar handle in step with the offset chosen by the buttons.
        UpdateScrollBarValue();

        PlayMouseClickButton();
    }

    /// <summary>
    /// Maps the offset onto the 0..1 scrollbar value. Example: 10 members give 4 steps, so the step
    /// size is 1/3 and offset 2 becomes value 0.667.
    /// </summary>
    private void UpdateScrollBarValue()
    {
        // Uses the step count set in UpdateCurrentSelectedCrew, which is at least 2 while
        // scrolling is enabled.
        float stepSize = 1f / (CrewManagementScrollbar.numberOfSteps - 1);
        CrewManagementScrollbar.value = CrewOffset * stepSize;
    }

    public void CrewManagementValueChanged()
    {
        // Inverse of UpdateScrollBarValue: 0.667 / (1/3) ≈ 2, giving offset 2. Convert.ToInt32
        // rounds to the nearest integer, so a handle between steps snaps to the closest offset.
        float stepSize = 1f / (CrewManagementScrollbar.numberOfSteps - 1);
        CrewOffset = Convert.ToInt32(CrewManagementScrollbar.value / stepSize);
    }

    public void UpgradeConsoleButton(Int32 crewId)
    {
        // crewId is the visible row of the clicked bar; CrewOffset turns it into a list index.
        var LifeForm = CrewMembers[crewId + CrewOffset];

        // The member's UpgradeSkill runs first, then this skill is raised by one. The other five
        // upgrade handlers follow the same pattern.
        LifeForm.UpgradeSkill();
        LifeForm.currentSkills[Stats.Skills.CONSOLES] = LifeForm.currentSkills[Stats.Skills.CONSOLES] + 1;
    }

    public void UpgradeHealingButton(Int32 crewId)
    {
        // Same as the console upgrade, for healing.
        var LifeForm = CrewMembers[crewId + CrewOffset];

        LifeForm.UpgradeSkill();
        LifeForm.currentSkills[Stats.Skills.HEALING] = LifeForm.currentSkills[Stats.Skills.HEALING] + 1;
    }

    public void UpgradePilotingButton(Int32 crewId)
    {
        // Same as the console upgrade, for piloting.
        var LifeForm = CrewMembers[crewId + CrewOffset];

        LifeForm.UpgradeSkill();
        LifeForm.currentSkills[Stats.Skills.PILOTING] = LifeForm.currentSkills[Stats.Skills.PILOTING] + 1;
    }

    public void UpgradeRepairButton(Int32 crewId)
    {
        // Same as the console upgrade, for repair.
        var LifeForm = CrewMembers[crewId + CrewOffset];

        LifeForm.UpgradeSkill();
        LifeForm.currentSkills[Stats.Skills.REPAIR] = LifeForm.currentSkills[Stats.Skills.REPAIR] + 1;
    }

    public void UpgradeServicesButton(Int32 crewId)
    {
        // Same as the console upgrade, for ship services.
        var LifeForm = CrewMembers[crewId + CrewOffset];

        LifeForm.UpgradeSkill();
        LifeForm.currentSkills[Stats.Skills.SHIP_SERVICES] = LifeForm.currentSkills[Stats.Skills.SHIP_SERVICES] + 1;
    }

    public void UpgradeTargetingButton(Int32 crewId)
    {
        // Same as the console upgrade, for targeting.
        var LifeForm = CrewMembers[crewId + CrewOffset];

        LifeForm.UpgradeSkill();
        LifeForm.currentSkills[Stats.Skills.TARGETING] = LifeForm.currentSkills[Stats.Skills.TARGETING] + 1;
    }

    public void ShowCrewTooltip(String crewStat)
    {
        String tooltip = String.Empty;

        // Nothing is shown when the group is empty, so the index below needs a non-empty list.
        if (CrewMembers.Count > 0)
        {
            var LifeForm = CrewMembers[SelectedCrewId + CrewOffset];

            // ToUpper makes the key case-insensitive. An unknown key leaves the tooltip text empty
            // but still shows the box.
            switch (crewStat.ToUpper())
            {
                case "PERK_0":
                    tooltip = LifeForm.GetPerkText(0);
                    break;
                case "PERK_1":
                    tooltip = LifeForm.GetPerkText(1);
                    break;
                case "ISSUE_0":
                    tooltip = LifeForm.GetIssueText(0);
                    break;
                case "ISSUE_1":
                    tooltip = LifeForm.GetIssueText(1);
                    break;
                case "CHANGECREWNAME":
                    // The text uses Unity rich-text size tags for the heading line.
                    tooltip = "<size=18>CHANGE NAME</size>\nChange the current Crew Member name.";
                    break;
                case "REMOVEFROMCREW":
                    tooltip = "<size=18>REMOVE FROM CREW</size>\nCrew Member is returned to the recruitment pool.";
                    break;
            }

            CrewManagementTooltipText.text = tooltip;
            CrewManagementTooltip.SetActive(true);

            PlayMouseClickButton();
        }
    }

    public void OpenChangeNamePanel()
    {
        // Only opens the rename panel; the renaming is handled through CanvasController.
        CanvasController.ChangeNameActivation(true);
    }

    public void OnCrewFixNeedsToggle()
    {
        // Only writes the global value. Update reads it back into the toggle every frame.
        GlobalVariables.CanLeaveScheduledPosition = FixNeedsToggle.isOn;
    }

    public void OnRemoveAIOrderToggle()
    {
        GlobalVariables.RemoveAIOrderOnCombat = RemoveAIOrderToggle.isOn;
    }

    public void OnCrewFixNeedsSliderChanged()
    {
        // The slider value becomes the percentage shown by the label on the next Update.
        GlobalVariables.LeavePositionPercentage = FixNeedsSlider.value;
    }

    public void HideCrewTooltip()
    {
        CrewManagementTooltip.SetActive(false);
    }

    public void ShowCrewManagementTooltip(String crewStat)
    {
        // The text comes from CompleteCrew, keyed by the stat name passed in by the UI event.
        String crewTooltip = CompleteCrew.GetCrewTooltip(crewStat);

        CrewManagementSkillsAttributeTooltipText.text = crewTooltip;
        CrewManagementSkillsAttributeTooltip.SetActive(true);

        Vector3 mousePosition = Input.mousePosition;
        // The tooltip is placed 40 pixels above the cursor in screen coordinates.
        mousePosition.y += 40.0f;

        CrewManagementSkillsAttributeTooltip.transform.position = mousePosition;
    }

    public void HideCrewManagementTooltip()
    {
        CrewManagementSkillsAttributeTooltip.SetActive(false);
    }

    public void PlayMouseOverButton()
    {
        // Plays through the AudioSource on this GameObject, looked up on each call, at full
        // volume.
        sfx.playOneShotFx(GetComponent<AudioSource>(), GlobalVariables.menuHover, 1f);
    }

    public void PlayMouseClickButton()
    {
        // Called by most button handlers here, so the click sound plays after their state change.
        sfx.playOneShotFx(GetComponent<AudioSource>(), GlobalVariables.menuClick, 1f);
    }
}
