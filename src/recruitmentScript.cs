/*
 * Runs the recruitment screen while the ship is at Earth. Start looks up scene objects by name and
 * caches them, including twenty bar segments for each skill and attribute. Update runs every
 * frame: it hides the canvas away from Earth, closes the hangar tunnel once no crew member stands
 * in it, and, while the canvas is enabled, redraws the counts, the current crew listing and the
 * selected recruit's name, portrait, bars and perk/issue icons from RecruitmentView and
 * CompleteCrew. Button handlers change the recruit, the category, the skill/attribute toggle, or
 * recruit the selected member, which also opens the tunnel. Start must run before Update because
 * Update reads the fields that Start fills.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

using SectorSystem;
using Research;
using CrewMembers;
using Recruitment;
using System;

public class recruitmentScript : MonoBehaviour {

    /// <summary>
    /// Shows the current crew size against the maximum, written by Update as "current/max".
    /// </summary>
    Text AvailableCrewText;

    Text RecruitName;
    Image RecruitmentCrewImage;

    /// <summary>
    /// Show how many recruits are left in each category: flight crew, mechanics and pilots.
    /// </summary>
    Text FlightCrewAvailableText;
    Text MechanicAvailableText;
    Text PilotAvailableText;
    Button RecruitFlightCrewButton;
    Button RecruitMechanicButton;
    Button RecruitPilotButton;

    GameObject SkillsLabels;
    GameObject AttributeLabels;
    GameObject Tunnel;

    public GameObject ForegroundImages;
    public GameObject BackgroundImages;

    /// <summary>
    /// Each bar list holds twenty segments, filled in order 0 to 19 by Start, so list index i is
    /// the segment whose object name ends in i; a bar lights segment i when the stat is greater
    /// than i.
    /// </summary>
    List<RawImage> RepairImages = new List<RawImage>();
    List<RawImage> ConsoleImages = new List<RawImage>();
    List<RawImage> ServicesImages = new List<RawImage>();
    List<RawImage> TargetingImages = new List<RawImage>();
    List<RawImage> PilotingImages = new List<RawImage>();
    List<RawImage> HealingImages = new List<RawImage>();

    List<RawImage> IntellectImages = new List<RawImage>();
    List<RawImage> LeadershipImages = new List<RawImage>();
    List<RawImage> PhysicalityImages = new List<RawImage>();
    List<RawImage> PunctionalityImages = new List<RawImage>();
    List<RawImage> TeamWorkImages = new List<RawImage>();
    List<RawImage> WorkEthicImages = new List<RawImage>();

    /// <summary>
    /// Update does its per-frame UI work only while this canvas is enabled, and this script only
    /// ever disables it, when the ship is not at Earth.
    /// </summary>
    Canvas RecruitmentCanvas;

    /// <summary>
    /// When true the recruit's skill bars are drawn, and when false the attribute bars are drawn;
    /// it also decides which of the two toggle buttons can be clicked.
    /// </summary>
    bool SkillSelection = false;
    
    /// <summary>
    /// GameObject.Find only returns active objects, so every named object must exist and be active
    /// when this runs; otherwise Find returns null and the chained GetComponent throws.
    /// </summary>
    void Start() {
        RecruitName = GameObject.Find("recruitNameText").GetComponent<Text>();
            RecruitmentCrewImage = GameObject.Find("RecruitmentCrewImage").GetComponent<Image>();
            
        RecruitFlightCrewButton = GameObject.Find("RecruitFlightCrewButton").GetComponent<Button>();
        RecruitMechanicButton = GameObject.Find("RecruitMechanicButton").GetComponent<Button>();
        RecruitPilotButton = GameObject.Find("RecruitPilotButton").GetComponent<Button>();

        // Object names are built from a prefix plus the loop index, such as "Repair_0" to
        // "Repair_19", so each list needs all twenty objects to be present in the scene.
        for (int i = 0; i < 20; i++) {
            RepairImages.Add(GameObject.Find("Repair_"+ i).GetComponent<RawImage>());
            ConsoleImages.Add(GameObject.Find("Consoles_" + i).GetComponent<RawImage>());
            ServicesImages.Add(GameObject.Find("Services_" + i).GetComponent<RawImage>());
            TargetingImages.Add(GameObject.Find("Targeting_" + i).GetComponent<RawImage>());
            PilotingImages.Add(GameObject.Find("Piloting_" + i).GetComponent<RawImage>());
            HealingImages.Add(GameObject.Find("Healing_" + i).GetComponent<RawImage>());

            IntellectImages.Add(GameObject.Find("Intellect_" + i).GetComponent<RawImage>());
            LeadershipImages.Add(GameObject.Find("Leadership_" + i).GetComponent<RawImage>());
            PhysicalityImages.Add(GameObject.Find("Physicality_" + i).GetComponent<RawImage>());
            PunctionalityImages.Add(GameObject.Find("Punctiality_" + i).GetComponent<RawImage>());
            TeamWorkImages.Add(GameObject.Find("Teamwork_" + i).GetComponent<RawImage>());
            WorkEthicImages.Add(GameObject.Find("WorkEthic_" + i).GetComponent<RawImage>());
        }

        SkillsLabels = GameObject.Find("SkillsLabels");
        AttributeLabels = GameObject.Find("AttributeLabels");

        FlightCrewAvailableText = GameObject.Find("FlightCrewAvailableText").GetComponent<Text>();
        MechanicAvailableText = GameObject.Find("MechanicAvailableText").GetComponent<Text>();
        PilotAvailableText = GameObject.Find("PilotAvailableText").GetComponent<Text>();
        AvailableCrewText = GameObject.Find("AvailableCrewText").GetComponent<Text>();

        // Tunnel may stay null if it is not found here; Update checks for null and RecruitMember
        // looks it up again.
        Tunnel = GameObject.Find("Tunnel");
        RecruitmentCanvas = GameObject.Find("RecruitmentCanvas").GetComponent<Canvas>();
    }

    // Update is called once per frame
    private void Update() {
        if (!SectorManager.IsAtEarth()) {
            RecruitmentCanvas.enabled = false;
        }
        if (Tunnel != null) {
            // The animator speed follows the game speed, so the tunnel animation slows, speeds up
            // or freezes along with game time.
            Tunnel.GetComponent<Animator>().speed = time.gameTime.getGameSpeed();
            // The closing check only runs once the animator has settled in the fully opened state,
            // not while it is still opening.
            if (Tunnel.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("TunnelOpened")) {
                bool crewMemberIsInTunnel = false;
                foreach (LifeForm lifeform in CompleteCrew.currentCrew) {
                    // The tunnel occupies column 22 on floor 4 in rows 0 to 3. For example, a
                    // member at x 22, y 2, floor 4 keeps it open, but one at y 4 does not.
                    if (lifeform.xLoc == 22 && lifeform.floor == 4 && lifeform.yLoc <= 3) {
                        crewMemberIsInTunnel = true;
                        break;
                    }
                }
                if (!crewMemberIsInTunnel) {
                    // Playing from normalized time 0 starts the close from its first frame; once
                    // the animator leaves TunnelOpened, this branch and its sound stop repeating.
                    Tunnel.GetComponent<Animator>().Play("TunnelClose", -1, 0);
                    Sound.sfx.playOneShotFx(Tunnel.GetComponent<AudioSource>(), Globals.GlobalVariables.tunnelClosingSfx, 0.05f);
                }
            }
        }

        // Every UI refresh below happens only while the screen is visible.
        if (RecruitmentCanvas.enabled) {
            UpdateCurrentCrewText();
            RecruitmentView.UpdateRemainingView();
            UpdateCurrentViewButton();

            FlightCrewAvailableText.text = CompleteCrew.availableFlightCrew.Count.ToString();
            MechanicAvailableText.text = CompleteCrew.availableMechanics.Count.ToString();
            PilotAvailableText.text = CompleteCrew.availablePilots.Count.ToString();

            // For example, 3 members with room for 8 reads "3/8".
            AvailableCrewText.text = CompleteCrew.getCurrentCrewCount() + "/" + CompleteCrew.getMaxCrewSize();

            // The button for the mode already shown is disabled and the other is enabled, so
            // exactly one of them can be clicked.
            AbilitiesButton.GetComponent<Button>().interactable = SkillSelection;
            SkillsButton.GetComponent<Button>().interactable = !SkillSelection;

            // The warning and the recruit button are complementary. For example, at 8 of 8 the
            // warning shows and the button hides, while at 7 of 8 the reverse holds.
            RecruitFullWarningText.SetActive(CompleteCrew.getCurrentCrewCount() >= CompleteCrew.getMaxCrewSize());
            RecruitButton.SetActive(CompleteCrew.getCurrentCrewCount() < CompleteCrew.getMaxCrewSize());

            if (RecruitmentView.CrewMembersAreAvailable()) {
                RecruitName.text = RecruitmentView.getFullRecruitName();
                RecruitmentCrewImage.gameObject.SetActive(true);
                RecruitmentCrewImage.sprite = RecruitmentView.getCurrentSelectedRecruit().getCharacterSpritePortrait();

                if (SkillSelection) {
                    UpdateSkillView();
                } else {
                    UpdateAttributesView();
                }
                // The pilot category button appears only after PilotTraining research has reached
                // a level above zero.
                PilotGameObjectButton.SetActive(ResearchSystem.GetResearchShipControlLevel(ResearchShipControls.PilotTraining) > 0);

                ForegroundImages.SetActive(true);
                BackgroundImages.SetActive(true);
                AbilitiesButton.SetActive(true);
                SkillsButton.SetActive(true);

                if (RecruitmentView.getCurrentSelectedRecruit().MyPerks.Count == 0 || RecruitmentView.getCurrentSelectedRecruit().MyIssues.Count == 0) { //this is in here because this view updates with skills/attributes not the perk/issues
                    RecruitmentView.getCurrentSelectedRecruit().UpdatePerksAndIssues();
                }
                // Each perk or issue entry is converted to an int and used as an index into
                // CompleteCrew.CrewPerksAndIssues, reading positions 0 and 1 of each list.
                Perks0.sprite = CompleteCrew.CrewPerksAndIssues[Convert.ToInt32(RecruitmentView.getCurrentSelectedRecruit().MyPerks[0])];
                Perks1.sprite = CompleteCrew.CrewPerksAndIssues[Convert.ToInt32(RecruitmentView.getCurrentSelectedRecruit().MyPerks[1])];
                Issues0.sprite = CompleteCrew.CrewPerksAndIssues[Convert.ToInt32(RecruitmentView.getCurrentSelectedRecruit().MyIssues[0])];
                Issues1.sprite = CompleteCrew.CrewPerksAndIssues[Convert.ToInt32(RecruitmentView.getCurrentSelectedRecruit().MyIssues[1])];

                Perks0.enabled = true;
                Perks1.enabled = true;
                Issues0.enabled = true;
                Issues1.enabled = true;
            } else {
                // With no recruit to show, every detail widget is hidden; hiding RecruitButton
                // here overrides the SetActive call made earlier in the same frame.
                RecruitName.text = "NO RECRUITS AVAILABLE";
                RecruitmentCrewImage.gameObject.SetActive(false);

                RecruitButton.SetActive(false);
                ForegroundImages.SetActive(false);
                BackgroundImages.SetActive(false);
                AbilitiesButton.SetActive(false);
                SkillsButton.SetActive(false);

                Perks0.enabled = false;
                Perks1.enabled = false;
                Issues0.enabled = false;
                Issues1.enabled = false;
            }
        }
    }









    /// <summary>
    /// Steps the selection by -1 or +1; any wrapping at the ends is handled by RecruitmentView.
    /// </summary>
    public void PreviousRecruit() {
        PlayMouseClickButton();
        RecruitmentView.changeRecruitSelection(-1);
    }
    public void NextRecruit() {
        PlayMouseClickButton();
        RecruitmentView.changeRecruitSelection(1);
    }

    /// <summary>
    /// The view ids used are 0 for flight crew, 1 for mechanics and 2 for pilots, and they match
    /// the cases in UpdateCurrentViewButton.
    /// </summary>
    public void SelectFlightCrew() {
        PlayMouseClickButton();
        UpdateFlightCrewButtons();
        RecruitmentView.SetCurrentView(0);
    }
    /// <summary>
    /// The button for the shown category is disabled to mark it as the current one, while the other
    /// two stay clickable.
    /// </summary>
    private void UpdateFlightCrewButtons() {
        RecruitFlightCrewButton.interactable = false;
        RecruitMechanicButton.interactable = true;
        RecruitPilotButton.interactable = true;
    }

    public void SelectMechanic() {
        PlayMouseClickButton();
        UpdateMechanicCrewButtons();
        RecruitmentView.SetCurrentView(1);
    }
    private void UpdateMechanicCrewButtons() {
        RecruitFlightCrewButton.interactable = true;
        RecruitMechanicButton.interactable = false;
        RecruitPilotButton.interactable = true;
    }

    public void SelectPilot() {
        PlayMouseClickButton();
        RecruitmentView.SetCurrentView(2);
    }
    private void UpdatePilotCrewButtons() {
        RecruitFlightCrewButton.interactable = true;
        RecruitMechanicButton.interactable = true;
        RecruitPilotButton.interactable = false;
    }

    /// <summary>
    /// Rebuilds the rich-text crew listing every frame. Sections are added in the order flight
    /// crew, mechanics, pilots, and empty categories are skipped. Each section has a coloured
    /// header, then one line per member followed by that role's skills from currentSkills.
    /// </summary>
    private void UpdateCurrentCrewText() {

        List<LifeForm> CurrentView;
        CurrentView = CompleteCrew.GetCurrentFlightCrewMembers();
        List<LifeForm> CurrentMechanicView = CompleteCrew.GetCurrentMechanics();
        List<LifeForm> CurrentPilotView = CompleteCrew.GetCurrentPilots();

        // The text becomes an empty string whenever any crew exists, so the sections below can
        // append to it with +=.
        CurrentCrewDetailsText.text = (CurrentView.Count + CurrentMechanicView.Count + CurrentPilotView.Count == 0 ? "NO CURRENT CREW MEMBERS" : string.Empty);

         if (CurrentView.Count > 0) {
            // Plain assignment is used here because flight crew is the first section, so nothing
            // written before it is lost.
            CurrentCrewDetailsText.text = ("<size=19><color=blue>FLIGHT CREW</color></size>");
            foreach (LifeForm lf in CurrentView) {
                CurrentCrewDetailsText.text += "\n\t<color=blue>" + lf.firstName + " " + lf.lastName  + "</color>";
                CurrentCrewDetailsText.text += string.Format("\n\t\tCONSOLES:{0}\n\t\tHEALING:{1}", lf.currentSkills[Stats.Skills.CONSOLES], lf.currentSkills[Stats.Skills.HEALING]);
                CurrentCrewDetailsText.text += string.Format("\n\t\tPILOTING:{0}\n\t\tTARGETING:{1}", lf.currentSkills[Stats.Skills.PILOTING], lf.currentSkills[Stats.Skills.TARGETING]);
            }
            // The trailing newline separates this section from the next; the pilot section adds
            // none because it comes last.
            CurrentCrewDetailsText.text += "\n";
        }

        CurrentView = CompleteCrew.GetCurrentMechanics();

        
        if (CurrentView.Count > 0) {
            CurrentCrewDetailsText.text += ("<size=19><color=orange>MECHANICS</color></size>");
            foreach (LifeForm lf in CurrentView) {
                CurrentCrewDetailsText.text += "\n\t<color=orange>" + lf.firstName + " " + lf.lastName  + "</color>";
                CurrentCrewDetailsText.text += string.Format("\n\t\tREPAIR:{0}", lf.currentSkills[Stats.Skills.REPAIR]);
            }
            CurrentCrewDetailsText.text += "\n";
        }

        CurrentView = CompleteCrew.GetCurrentPilots();


        if (CurrentView.Count > 0) {
            CurrentCrewDetailsText.text += ("<size=19><color=brown>PILOTS</color></size>");
            foreach (LifeForm lf in CurrentView) {
                CurrentCrewDetailsText.text += "\n\t<color=brown>" + lf.firstName + " " + lf.lastName  + "</color>";
                CurrentCrewDetailsText.text += string.Format("\n\t\tPILOTING:{0}", lf.currentSkills[Stats.Skills.PILOTING]);
            }
        }
    }

    /// <summary>
    /// Called every frame, so the category buttons follow RecruitmentView's current view even if it
    /// is changed elsewhere; any id other than 0, 1 or 2 leaves the buttons unchanged.
    /// </summary>
    private void UpdateCurrentViewButton() {
        switch (RecruitmentView.GetCurrentViewId()) {
            case 0:
            UpdateFlightCrewButtons();
            break;
            case 1:
            UpdateMechanicCrewButtons();
                break;
            case 2:
            UpdatePilotCrewButtons();
                break;
        }
    }

    /// <summary>
    /// These only flip the flag; Update redraws the bars and the toggle buttons on the next frame.
    /// </summary>
    public void SelectSkills() {
        PlayMouseClickButton();
        SkillSelection = true;
    }
    public void SelectAttributes() {
        PlayMouseClickButton();
        SkillSelection = false;
    }
    #region RecruitButton

    /// <summary>
    /// The tunnel's world position is passed to RecruitmentView.RecruitMember, which reports
    /// success as a bool. On success the opening animation starts only if the tunnel is not already
    /// opening or opened, so quick repeated recruits do not restart it, and Update later closes it.
    /// On failure only the fail click plays.
    /// </summary>
    public void RecruitMember() {
        if (Tunnel == null) {
            // Looked up again in case the tunnel was not found, or was inactive, when Start ran.
            Tunnel = GameObject.Find("Tunnel");
        }
        if (RecruitmentView.RecruitMember(Tunnel.transform.position)) {
            PlayMouseClickButton();
            if (!Tunnel.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("TunnelOpening") &&
                !Tunnel.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("TunnelOpened")) {
                Tunnel.GetComponent<Animator>().Play("TunnelOpening");
                Sound.sfx.playOneShotFx(Tunnel.GetComponent<AudioSource>(), Globals.GlobalVariables.tunnelOpeningSfx, 0.05f);
            }
        } else {
            PlayMouseFailButton();
        }
    }

    #endregion

    #region Stat_Bars


    /// <summary>
    /// Shows the attribute labels and hides the skill labels, then fills each bar by the rule that
    /// segment i is on when the value is greater than i. For example, an intellect of 5 lights
    /// segments 0 to 4 of 20, a value of 20 or more fills the bar, and 0 or less leaves it empty.
    /// </summary>
    private void UpdateAttributesView() {
        this.SkillsLabels.SetActive(false);
        this.AttributeLabels.SetActive(true);
        LifeForm current = RecruitmentView.getCurrentSelectedRecruit();
        for (int i = 0; i < 20; i++) {
            if (current.currentAttributes[Stats.Attributes.INTELLECT] > i) {
                IntellectImages[i].enabled = true;
            } else {
                IntellectImages[i].enabled = false;
            }
            if (current.currentAttributes[Stats.Attributes.LEADERSHIP] > i) {
                LeadershipImages[i].enabled = true;
            } else {
                LeadershipImages[i].enabled = false;
            }
            if (current.currentAttributes[Stats.Attributes.PHYSICALITY] > i) {
                PhysicalityImages[i].enabled = true;
            } else {
                PhysicalityImages[i].enabled = false;
            }
            if (current.currentAttributes[Stats.Attributes.PUNCTUALITY] > i) {
                PunctionalityImages[i].enabled = true;
            } else {
                PunctionalityImages[i].enabled = false;
            }
            if (current.currentAttributes[Stats.Attributes.TEAMWORK] > i) {
                TeamWorkImages[i].enabled = true;
            } else {
                TeamWorkImages[i].enabled = false;
            }
            if (current.currentAttributes[Stats.Attributes.WORK_ETHIC] > i) {
                WorkEthicImages[i].enabled = true;
            } else {
                WorkEthicImages[i].enabled = false;
            }
        }
    }

    /// <summary>
    /// Uses the same segment rule as UpdateAttributesView for the six skills, with the label groups
    /// swapped.
    /// </summary>
    private void UpdateSkillView() {
        this.SkillsLabels.SetActive(true);
        this.AttributeLabels.SetActive(false);

        LifeForm current = RecruitmentView.getCurrentSelectedRecruit();

        for (int i = 0; i < 20; i++) {
            if (current.currentSkills[Stats.Skills.CONSOLES] > i) {
                ConsoleImages[i].enabled = true;
            } else {
                ConsoleImages[i].enabled = false;
            }

            if (current.currentSkills[Stats.Skills.HEALING] > i) {
                HealingImages[i].enabled = true;
            } else {
                HealingImages[i].enabled = false;
            }

            if (current.currentSkills[Stats.Skills.PILOTING] > i) {
                PilotingImages[i].enabled = true;
            } else {
                PilotingImages[i].enabled = false;
            }

            if (current.currentSkills[Stats.Skills.REPAIR] > i) {
                RepairImages[i].enabled = true;
            } else {
                RepairImages[i].enabled = false;
            }
            if (current.currentSkills[Stats.Skills.SHIP_SERVICES] > i) {
                ServicesImages[i].enabled = true;
            } else {
                ServicesImages[i].enabled = false;
            }
            if (current.currentSkills[Stats.Skills.TARGETING] > i) {
                TargetingImages[i].enabled = true;
            } else {
                TargetingImages[i].enabled = false;
            }
        }
    }
    #endregion

    #region Tooltips

    /// <summary>
    /// These public references are not looked up in Start, so they must be assigned on the
    /// component.
    /// </summary>
    public GameObject RecruitmentTooltip;
    public GameObject PilotGameObjectButton;
    public GameObject RecruitFullWarningText;
    public GameObject AbilitiesButton;
    public GameObject SkillsButton;
    public GameObject RecruitButton;


    public Text RecruitmentTooltipText;
    public Text CurrentCrewDetailsText;

        public Image Perks0;
        public Image Perks1;

        public Image Issues0;
        public Image Issues1;
    

    /// <summary>
    /// Fetches the tooltip text for crewStat from CompleteCrew, sets the selected recruit's perk
    /// and issue sprites again, and shows the tooltip 40 units above the mouse position. It reads
    /// positions 0 and 1 of MyPerks and MyIssues, so it expects a recruit to be selected.
    /// </summary>
    public void ShowCrewTooltip(string crewStat) {
        string tooltip = CompleteCrew.GetCrewTooltip(crewStat);
        Perks0.sprite = CompleteCrew.CrewPerksAndIssues[Convert.ToInt32(RecruitmentView.getCurrentSelectedRecruit().MyPerks[0])];
        Perks1.sprite = CompleteCrew.CrewPerksAndIssues[Convert.ToInt32(RecruitmentView.getCurrentSelectedRecruit().MyPerks[1])];

        Issues0.sprite = CompleteCrew.CrewPerksAndIssues[Convert.ToInt32(RecruitmentView.getCurrentSelectedRecruit().MyIssues[0])];
        Issues1.sprite = CompleteCrew.CrewPerksAndIssues[Convert.ToInt32(RecruitmentView.getCurrentSelectedRecruit().MyIssues[1])];
        
        RecruitmentTooltipText.text = tooltip;
        RecruitmentTooltip.SetActive(true);

        Vector3 newPos;
        newPos = Input.mousePosition;
        newPos.y += 40;
        RecruitmentTooltip.transform.position = newPos;
    }
    public void HideCrewTooltip() {
        RecruitmentTooltip.SetActive(false);
    }
    #endregion

    #region MouseSFX

    /// <summary>
    /// These click sounds play through this object's own AudioSource at volume 1, while the tunnel
    /// sounds use the tunnel's AudioSource at 0.05.
    /// </summary>
    public void PlayMouseOverButton() {
        Sound.sfx.playOneShotFx(this.GetComponent<AudioSource>(), Globals.GlobalVariables.menuHover, 1f);
    }
    public void PlayMouseClickButton() {
        Sound.sfx.playOneShotFx(this.GetComponent<AudioSource>(), Globals.GlobalVariables.menuClick, 1f);
    }

    public void PlayMouseFailButton() {
        Sound.sfx.playOneShotFx(this.GetComponent<AudioSource>(), Globals.GlobalVariables.menuFailClick, 1f);
    }

    #endregion
}
