/*
 * Runs the research screen. Start finds the category buttons, text fields and one chip button per
 * ResearchShipControls and ResearchShipWeapons value by name, and while the research canvas is
 * active Update shows the selected item's description, cost and level, shows the image for the
 * chosen category, enables chips that have a matching item in ResearchSystem's list, and switches
 * the brain animation, sprite and hum between online and offline depending on whether the player
 * is at Earth. The category and chip handlers change SelectedResearch and the shared
 * ResearchSystem.SelectedResearchType, while SelectChip and ResetButtonImages drive the chip
 * animators. CommitResearch hands the selection to ResearchSystem and plays an upgrade animation
 * or a failure sound.
 */
using UnityEngine;
using UnityEngine.UI;
using Research;
using Globals;
using System.Collections.Generic;

public class ResearchCanvasScript : MonoBehaviour
{
    /// <summary>
    /// These private references are all looked up by object name in Start rather than assigned in
    /// the inspector.
    /// </summary>
    private Button ShipControlsButton;
    private Button ShipCrewButton;
    private Button ShipWeaponButton;
    private Text ResearchPointsTextObject;
    private Text SelectedResearchDescriptionText;
    private Text ResearchCostText;
    private Text ChooseResearchText;

    /// <summary>
    /// Index handed to ResearchSystem.GetSelectedResearchItem; each category switch resets it to 0,
    /// the category's first item.
    /// </summary>
    private int SelectedResearchItem;
    
    private GameObject ShipControlsImage;
    private GameObject WeaponImage;
    public Sprite DefaultChip;
    public Sprite SelectedChip;
    /// <summary>
    /// Null until the first category view or chip click; Update fills it in from
    /// SelectedResearchItem when it is still null.
    /// </summary>
    private ResearchItem SelectedResearch;
    /// <summary>
    /// Set by the View* handlers and consumed by the next Update, which re-runs SelectChip and the
    /// imagery update once; Animator.Play takes effect only at the animator's next update, so the
    /// immediate SelectChip call may still read the old chip state.
    /// </summary>
    private bool SwitchedOptions;

    public GameObject ResearchTooltipPanel;
    public GameObject ResearchButton;
    public Text ResearchTooltipText;
    public Text ResearchLevelText;
    public Text EarthRequiredText;

    public Sprite ResearchOnImage;
    public Sprite ResearchOffImage;


    /// <summary>
    /// Keyed by enum value so a ResearchItem's ShipControls or ShipWeapons value finds its chip
    /// directly; every enum value gets an entry in Start.
    /// </summary>
    private Dictionary<ResearchShipControls, Button> ResearchShipControlsButtons = new Dictionary<ResearchShipControls, Button>();
    private Dictionary<ResearchShipControls, Image> ResearchShipControlsImages = new Dictionary<ResearchShipControls,Image>();
    private Dictionary<ResearchShipWeapons, Button> ResearchShipWeaponsButtons = new Dictionary<ResearchShipWeapons, Button>();
    private Dictionary<ResearchShipWeapons, Image> ResearchShipWeaponsImages = new Dictionary<ResearchShipWeapons, Image>();

	void Start ()
    {
        ShipControlsButton = GameObject.Find("ShipControlsResearchButton").GetComponent<Button>();
        ShipCrewButton = GameObject.Find("ShipCrewResearchButton").GetComponent<Button>();
        ShipWeaponButton = GameObject.Find("ShipWeaponsResearchButton").GetComponent<Button>();
        ResearchPointsTextObject = GameObject.Find("ResearchPointsText").GetComponent<Text>();
        ChooseResearchText = GameObject.Find("ChooseResearchText").GetComponent<Text>();
        SelectedResearchDescriptionText = GameObject.Find("SelectedResearchDescriptionText").GetComponent<Text>();
        ResearchCostText = GameObject.Find("ResearchCostText").GetComponent<Text>();
        ShipControlsImage = GameObject.Find("ShipControlsImage");
        WeaponImage = GameObject.Find("WeaponImage");

        // Each enum value needs a scene object named after it plus "Button" (value X needs
        // "XButton"), otherwise Find returns null and GetComponent throws.
        foreach (ResearchShipWeapons weapon in System.Enum.GetValues(typeof(ResearchShipWeapons)))
        {
            Button button = GameObject.Find(weapon.ToString() + "Button").GetComponent<Button>();
            Image image = GameObject.Find(weapon.ToString() + "Button").GetComponent<Image>();
            image.enabled = false;
            // Weapon chips also start with their Button component disabled, while control chips
            // only have their image hidden; both are switched on later by the Update*Buttons
            // methods.
            button.enabled = false;
            ResearchShipWeaponsButtons.Add(weapon, button);
            ResearchShipWeaponsImages.Add(weapon, image);
        }
        foreach (ResearchShipControls controls in System.Enum.GetValues(typeof(ResearchShipControls)))
        {
            Button button = GameObject.Find(controls.ToString() + "Button").GetComponent<Button>();
            Image image = GameObject.Find(controls.ToString() + "Button").GetComponent<Image>();
            image.enabled = false;
            ResearchShipControlsButtons.Add(controls, button);
            ResearchShipControlsImages.Add(controls, image);
        }
        // Controls is the default category, which also sets SelectedResearch to its first item.
        ViewShipControls();
        // The crew category button is hidden, so ViewShipCrew cannot be reached from it.
        ShipCrewButton.gameObject.SetActive(false);
	}

    /// <summary>
    /// On the first enable this can run before Start, while the image fields are still null and the
    /// chip dictionaries are empty; the null checks below and ContainsKey in SelectChip let that
    /// call pass without effect.
    /// </summary>
    void OnEnable()
    {
        PlaySoundAndUpdateImagery();
    }

    /// <summary>
    /// Highlights the current chip, then swaps the category images' sprites by matching sprite
    /// names against the on/off sprites. A swap happens only when the image shows the opposite
    /// sprite, so the hum is started or paused once per change rather than restarted every frame;
    /// Pause lets it resume where it stopped.
    /// </summary>
    private void PlaySoundAndUpdateImagery()
    {
        SelectChip();

        if (SectorSystem.SectorManager.IsAtEarth())
        {
            if (WeaponImage != null && ResearchOnImage != null && WeaponImage.GetComponent<Image>().sprite.name.Contains(ResearchOffImage.name))
            {
                WeaponImage.GetComponent<Image>().sprite = ResearchOnImage;
                if (!WeaponImage.GetComponent<AudioSource>().isPlaying)
                    WeaponImage.GetComponent<AudioSource>().Play();
            }
            if (ShipControlsImage != null && ResearchOnImage != null && ShipControlsImage.GetComponent<Image>().sprite.name.Contains(ResearchOffImage.name))
            {
                ShipControlsImage.GetComponent<Image>().sprite = ResearchOnImage;
                if (!ShipControlsImage.GetComponent<AudioSource>().isPlaying)
                    ShipControlsImage.GetComponent<AudioSource>().Play();
            }
        }
        else
        {
            if (WeaponImage != null && ResearchOnImage != null && WeaponImage.GetComponent<Image>().sprite.name.Contains(ResearchOnImage.name))
            {
                WeaponImage.GetComponent<Image>().sprite = ResearchOffImage;
                if (WeaponImage.GetComponent<AudioSource>().isPlaying)
                    WeaponImage.GetComponent<AudioSource>().Pause();
            }
            if (ShipControlsImage != null && ResearchOffImage != null && ShipControlsImage.GetComponent<Image>().sprite.name.Contains(ResearchOnImage.name))
            {
                ShipControlsImage.GetComponent<Image>().sprite = ResearchOffImage;
                if (ShipControlsImage.GetComponent<AudioSource>().isPlaying)
                    ShipControlsImage.GetComponent<AudioSource>().Pause();
            }
        }
    }
	
	void Update ()
    {
        // All refresh work is skipped while the research canvas is hidden.
        if (CanvasControls.CanvasController.IsResearchCanvasActive())
        {
            PlaySoundAndUpdateImagery(); 
            ResearchPointsTextObject.text = ResearchSystem.GetResearchPointsText();

            List<ResearchItem> researchList = ResearchSystem.GetResearchList();
            if(this.SelectedResearch == null)
            {
                SelectedResearch = ResearchSystem.GetSelectedResearchItem(SelectedResearchItem);
                this.ResetButtonImages();
                this.SelectChip();
            }

            SelectedResearchDescriptionText.text = SelectedResearch.GetResearchDescription();
            ChooseResearchText.text = SelectedResearch.DisplayName;
            // Unavailable research shows the disabled notice instead of a cost.
            ResearchCostText.text = SelectedResearch.IsUnvailableResearch ? "COST: <color=red>DISABLED</color>" : "COST: " + SelectedResearch.GetCost();
            ResearchLevelText.text = SelectedResearch.IsUnvailableResearch ? "COST: <color=red>DISABLED</color>" : "LEVEL: " + SelectedResearch.GetLevel();
           

            // For ShipCrew neither branch runs, so both images keep whatever state they had.
            if (ResearchSystem.SelectedResearchType == ResearchType.ShipControls)
            {
                ShipControlsImage.SetActive(true);
                // The hum follows the sfx setting at a tenth of it: sfxVolume 0.8 gives 0.08.
                ShipControlsImage.GetComponent<AudioSource>().volume = GlobalVariables.sfxVolume * 0.1f;
                WeaponImage.SetActive(false);
                UpdateShipControlButtons();

                if (SectorSystem.SectorManager.IsAtEarth())
                {
                    // Play is called only when the animator is in another state, so the loop is
                    // not restarted each frame.
                    if (!ShipControlsImage.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("BrainAnimation"))
                    {
                        ShipControlsImage.GetComponent<Animator>().Play("BrainAnimation");
                    }
                }
                else if (!SectorSystem.SectorManager.IsAtEarth())
                {
                    if (!ShipControlsImage.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("BrainOffline"))
                    {
                        ShipControlsImage.GetComponent<Animator>().Play("BrainOffline");
                    }
                }
            }
            else if (ResearchSystem.SelectedResearchType == ResearchType.ShipWeapons)
            {
                ShipControlsImage.SetActive(false);
                WeaponImage.SetActive(true);
                WeaponImage.GetComponent<AudioSource>().volume = GlobalVariables.sfxVolume * 0.1f;
                UpdateShipWeaponButtons();

                if (SectorSystem.SectorManager.IsAtEarth())
                {
                    if (!WeaponImage.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("BrainAnimation"))
                    {
                        WeaponImage.GetComponent<Animator>().Play("BrainAnimation");
                    }
                }
                else if (!SectorSystem.SectorManager.IsAtEarth())
                {
                    if (!WeaponImage.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("BrainOffline"))
                    {
                        WeaponImage.GetComponent<Animator>().Play("BrainOffline");
                    }
                }
            }

            if(SwitchedOptions)
            {
                SelectChip();
                PlaySoundAndUpdateImagery();
                SwitchedOptions = false;
            }

            // Research can only be started at Earth; the button is also made non-interactable for
            // unavailable research, and the Earth-required notice is shown exactly when the button
            // is hidden.
            ResearchButton.SetActive(SectorSystem.SectorManager.IsAtEarth());
            if(ResearchButton.activeSelf)
                ResearchButton.GetComponent<Button>().interactable = !SelectedResearch.IsUnvailableResearch;

            EarthRequiredText.gameObject.SetActive(!SectorSystem.SectorManager.IsAtEarth());
        }
	}

    /// <summary>
    /// For each enum value, turns on its chip when any list item of the ShipControls type has that
    /// value; chips are never turned off here, so once shown they stay shown.
    /// </summary>
    private void UpdateShipControlButtons()
    {
        List<ResearchItem> researchList = ResearchSystem.GetResearchList();
        foreach (ResearchShipControls controlType in System.Enum.GetValues(typeof(ResearchShipControls)))
        {
            foreach (ResearchItem researchItem in researchList)
            {
                if (researchItem.ItemResearchType == ResearchType.ShipControls &&
                    researchItem.ShipControls == controlType)
                {
                    ResearchShipControlsButtons[controlType].enabled = true;
                    ResearchShipControlsImages[controlType].enabled = true;
                }
            }
        }
    }

    /// <summary>
    /// Same pass as UpdateShipControlButtons for weapon items, turning on both the chip's Button
    /// and Image.
    /// </summary>
    private void UpdateShipWeaponButtons()
    {
        List<ResearchItem> researchList = ResearchSystem.GetResearchList();
        foreach (ResearchShipWeapons weaponType in System.Enum.GetValues(typeof(ResearchShipWeapons)))
        {
            foreach (ResearchItem researchItem in researchList)
            {
                if (researchItem.ItemResearchType == ResearchType.ShipWeapons &&
                    researchItem.ShipWeapons == weaponType)
                {
                    ResearchShipWeaponsButtons[weaponType].enabled = true;
                    ResearchShipWeaponsImages[weaponType].enabled = true;
                }
            }
        }
    }

    /// <summary>
    /// Switches to the controls category, resetting the index, clearing all chip highlights and
    /// selecting the first item before flagging SwitchedOptions for the next Update.
    /// </summary>
    public void ViewShipControls()
    {
        SelectedResearchItem = 0;
        this.ResetButtonImages();
        Sound.sfx.playOneShotFx(GetComponent<AudioSource>(), GlobalVariables.menuClick, 1f);
        ResearchSystem.SelectedResearchType = ResearchType.ShipControls;
        SelectedResearch = ResearchSystem.GetSelectedResearchItem(SelectedResearchItem);
        ShipControlsButton.interactable = false;
        ShipWeaponButton.interactable = true;
        SwitchedOptions = true;
        PlaySoundAndUpdateImagery();
    }

    /// <summary>
    /// Same switch for the crew category.
    /// </summary>
    public void ViewShipCrew()
    {
        SelectedResearchItem = 0;
        this.ResetButtonImages();
        Sound.sfx.playOneShotFx(GetComponent<AudioSource>(), GlobalVariables.menuClick, 1f);
        ResearchSystem.SelectedResearchType = ResearchType.ShipCrew;
        SelectedResearch = ResearchSystem.GetSelectedResearchItem(SelectedResearchItem);
        ShipControlsButton.interactable = true;
        ShipCrewButton.interactable = false;
        ShipWeaponButton.interactable = true;
        SwitchedOptions = true;
        PlaySoundAndUpdateImagery();
    }

    /// <summary>
    /// Same switch for the weapons category; the controls button becomes clickable again while the
    /// weapons button is locked.
    /// </summary>
    public void ViewShipWeapons()
    {
        SelectedResearchItem = 0;
        this.ResetButtonImages();
        Sound.sfx.playOneShotFx(GetComponent<AudioSource>(), GlobalVariables.menuClick, 1f);
        ResearchSystem.SelectedResearchType = ResearchType.ShipWeapons;
        SelectedResearch = ResearchSystem.GetSelectedResearchItem(SelectedResearchItem);
        ShipControlsButton.interactable = true;
        ShipWeaponButton.interactable = false;
        SwitchedOptions = true;
        PlaySoundAndUpdateImagery();
    }

    /// <summary>
    /// Finds the item whose ResearchItemEnum equals the button's name with "Button" removed, e.g.
    /// "XButton" gives "X"; with no match SelectedResearch keeps its old value, but all chip
    /// highlights have already been reset.
    /// </summary>
    public void SelectResearchButton(Button researchButton)
    {
        Sound.sfx.playOneShotFx(GetComponent<AudioSource>(), GlobalVariables.menuClick, 1f);
        this.ResetButtonImages();
        List<ResearchItem> researchList = ResearchSystem.GetResearchList();
        foreach (ResearchItem researchItem in researchList)
        {
            if (researchItem.ResearchItemEnum == researchButton.name.Replace("Button", string.Empty))
            {
                SelectedResearch = researchItem;
                break;
            }
        }
        this.SelectChip();
    }

    public void MouseOverResearchButton(Button researchButton)
    {
        Sound.sfx.playOneShotFx(GetComponent<AudioSource>(), GlobalVariables.menuHover, 1f);
        // Places the tooltip 28 units above the hovered button in world space, using the same name
        // match as SelectResearchButton for its text.
        ResearchTooltipPanel.transform.position = new Vector3(researchButton.transform.position.x, researchButton.transform.position.y + 28f);
        ResearchTooltipPanel.SetActive(true);
        List<ResearchItem> researchList = ResearchSystem.GetResearchList();
        foreach (ResearchItem researchItem in researchList)
        {
            if (researchItem.ResearchItemEnum == researchButton.name.Replace("Button", string.Empty))
            {
                ResearchTooltipText.text = researchItem.DisplayName;
                break;
            }
        }
    }

    public void MouseExitResearchButton(Button researchButton)
    {
        ResearchTooltipPanel.SetActive(false);
    }

    /// <summary>
    /// Plays ChipSelected from the start on the selected item's chip unless it is already selected
    /// or mid-upgrade, so an upgrade animation is not cut short; only the field matching the
    /// current category is used to find the chip.
    /// </summary>
    private void SelectChip()
    {
        if (SelectedResearch != null)
        {
            if (ResearchSystem.SelectedResearchType == ResearchType.ShipControls)
            {
                if (ResearchShipControlsImages.ContainsKey(SelectedResearch.ShipControls))
                {
                    if (ResearchShipControlsImages[SelectedResearch.ShipControls].gameObject != null &&
                        ResearchShipControlsImages[SelectedResearch.ShipControls].gameObject.GetComponent<Animator>() != null)
                    {
                        AnimatorStateInfo animatorInfo = ResearchShipControlsImages[SelectedResearch.ShipControls].gameObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
                        if (!animatorInfo.IsName("ChipSelected") && !animatorInfo.IsName("ChipUpgrade"))
                        {
                            ResearchShipControlsImages[SelectedResearch.ShipControls].gameObject.GetComponent<Animator>().Play("ChipSelected", -1, 0f);
                        }
                    }
                }
            }
            else if (ResearchSystem.SelectedResearchType == ResearchType.ShipWeapons)
            {
                if (ResearchShipWeaponsImages.ContainsKey(SelectedResearch.ShipWeapons) &&
                    ResearchShipWeaponsImages[SelectedResearch.ShipWeapons].gameObject != null &&
                    ResearchShipWeaponsImages[SelectedResearch.ShipWeapons].gameObject.GetComponent<Animator>() != null)
                {
                    AnimatorStateInfo animatorInfo = ResearchShipWeaponsImages[SelectedResearch.ShipWeapons].gameObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
                    if (!animatorInfo.IsName("ChipSelected") && !animatorInfo.IsName("ChipUpgrade"))
                    {
                        ResearchShipWeaponsImages[SelectedResearch.ShipWeapons].gameObject.GetComponent<Animator>().Play("ChipSelected", -1, 0f);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Plays ChipOff from time 0 on every chip of both categories; each chip object needs an
    /// Animator, or GetComponent returns null and Play throws.
    /// </summary>
    private void ResetButtonImages()
    {
        foreach (KeyValuePair<ResearchShipControls, Image> entry in ResearchShipControlsImages)
        {
            entry.Value.gameObject.GetComponent<Animator>().Play("ChipOff", -1, 0f);
        }
        foreach (KeyValuePair<ResearchShipWeapons, Image> entry in ResearchShipWeaponsImages)
        {
            entry.Value.gameObject.GetComponent<Animator>().Play("ChipOff", -1, 0f);
        }
    }

    /// <summary>
    /// ResearchSystem.SelectResearchItem decides success; on true the selected chip plays
    /// ChipUpgrade (which SelectChip will not interrupt) and a click sounds, on false the failure
    /// click plays.
    /// </summary>
    public void CommitResearch()
    {
        if (ResearchSystem.SelectResearchItem(SelectedResearch))
        {
            if (ResearchSystem.SelectedResearchType == ResearchType.ShipControls)
            {
                this.ResearchShipControlsImages[SelectedResearch.ShipControls].gameObject.GetComponent<Animator>().Play("ChipUpgrade", -1, 0f);
            }
            else if (ResearchSystem.SelectedResearchType == ResearchType.ShipWeapons)
            {
                this.ResearchShipWeaponsImages[SelectedResearch.ShipWeapons].gameObject.GetComponent<Animator>().Play("ChipUpgrade", -1, 0f);
            }
            Sound.sfx.playOneShotFx(GetComponent<AudioSource>(), GlobalVariables.menuClick, 1f);
        }
        else
        {
            Sound.sfx.playOneShotFx(GetComponent<AudioSource>(), GlobalVariables.menuFailClick, 1f);
        }
    }

    /// <summary>
    /// Shared hover and click sounds played through this object's AudioSource, for the UI event
    /// handlers.
    /// </summary>
    public void PlayMouseOverButton()
    {
        Sound.sfx.playOneShotFx(GetComponent<AudioSource>(), GlobalVariables.menuHover, 1f);
    }

    public void PlayMouseClickButton()
    {
        Sound.sfx.playOneShotFx(GetComponent<AudioSource>(), GlobalVariables.menuClick, 1f);
    }
}
