/*
 * Drives the ship management canvas. Start looks up every display Text by its scene name, fills
 * the turret and power-armor lists so that index i holds the object with suffix _i, and then hides
 * the canvas. While the canvas is enabled, Update rewrites every field each frame from the
 * commander's ship, crew, hangar and research state, so nothing on screen is cached. The selection
 * set by ChangeSelectionType decides whether the power-armor panel shows and is refreshed. The
 * room-lights toggle mirrors a shared flag that ChangeRemainLights writes back.
 */
using CanvasControls;
using CrewMembers;
using Research;
using shipSelection;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Weapons;

public class ShipManagement : MonoBehaviour {
    /// <summary>
    /// Row counts for the turret and power-armor tables, so Start expects scene objects suffixed
    /// from 0 to one less than each count.
    /// </summary>
    private const int maxTurrets = 4;
    private const int MaxPowerArmors = 7;
    Text CrewCurrentCount,
        CrewMaxCount,
        HullCurrentCount,
        HullMaxCount,
        ShieldPowerCurrentCount,
        ShieldPowerMaxCount,
        ShipSuppliesCurrentCount,
        ShipSuppliesMaxCount,
        WeaponPowerCurrentCount,
        WeaponPowerMaxCount;

    List<Text> TurretNames = new List<Text>(),
        TurretShieldDamages = new List<Text>(),
        TurretHullDamages = new List<Text>(),
        TurretEnergyCosts = new List<Text>(),
        TurretRechargeCosts = new List<Text>();

    /// <summary>
    /// Holds the enum's zero value until a button calls ChangeSelectionType.
    /// </summary>
    private ShipManagementSelectionType CurrentSelectionType;

    private GameObject PowerArmorSystemsManagementPanel;
    private List<Text> PowerArmorTypes = new List<Text>(),
        PowerArmorCurrentHulls = new List<Text>(),
        PowerArmorMaxHulls = new List<Text>(),
        PowerArmorWeaponTypes = new List<Text>(),
        PowerArmorShieldDamages = new List<Text>(),
        PowerArmorHullDamages = new List<Text>();

    Text BattleScannerStatusText, EvasiveManeuversStatusText;

    public Toggle roomLightsRemainOn;


    void Start() {
        // GameObject.Find returns null for missing or inactive objects, and GetComponent on null
        // then throws. Every named object, including the power-armor panel that is hidden later,
        // must therefore exist and be active when Start runs.
        CrewCurrentCount = GameObject.Find("ShipManagementCrewCurrentCount").GetComponent<Text>();
        CrewMaxCount = GameObject.Find("ShipManagementCrewMaxCount").GetComponent<Text>();
        HullCurrentCount = GameObject.Find("ShipManagementHullCurrentCount").GetComponent<Text>();
        HullMaxCount = GameObject.Find("ShipManagementHullMaxCount").GetComponent<Text>();
        ShieldPowerCurrentCount = GameObject.Find("ShipManagementShieldPowerCurrentCount").GetComponent<Text>();
        ShieldPowerMaxCount = GameObject.Find("ShipManagementShieldPowerMaxCount").GetComponent<Text>();
        ShipSuppliesCurrentCount = GameObject.Find("ShipManagementShipSuppliesCurrentCount").GetComponent<Text>();
        ShipSuppliesMaxCount = GameObject.Find("ShipManagementShipSuppliesMaxCount").GetComponent<Text>();
        WeaponPowerCurrentCount = GameObject.Find("ShipManagementWeaponPowerCurrentCount").GetComponent<Text>();
        WeaponPowerMaxCount = GameObject.Find("ShipManagementWeaponPowerMaxCount").GetComponent<Text>();

        PowerArmorSystemsManagementPanel = GameObject.Find("PowerArmorSystemsManagementPanel");

        for (int i = 0; i < maxTurrets; i++) {
            TurretNames.Add(GameObject.Find("WeaponSystemTurretName_" + i).GetComponent<Text>());
            TurretShieldDamages.Add(GameObject.Find("WeaponSystemShieldDamage_" + i).GetComponent<Text>());
            TurretHullDamages.Add(GameObject.Find("WeaponSystemHullDamage_" + i).GetComponent<Text>());
            TurretEnergyCosts.Add(GameObject.Find("WeaponSystemEnergyCost_" + i).GetComponent<Text>());
            TurretRechargeCosts.Add(GameObject.Find("WeaponSystemRechargeCost_" + i).GetComponent<Text>());
        }
        for (int i = 0; i < MaxPowerArmors; i++) {
            PowerArmorTypes.Add(GameObject.Find("PowerArmorType_" + i).GetComponent<Text>());
            PowerArmorCurrentHulls.Add(GameObject.Find("PowerArmorCurrentHull_" + i).GetComponent<Text>());
            PowerArmorMaxHulls.Add(GameObject.Find("PowerArmorMaxHull_" + i).GetComponent<Text>());
            PowerArmorWeaponTypes.Add(GameObject.Find("PowerArmorWeaponType_" + i).GetComponent<Text>());
            PowerArmorShieldDamages.Add(GameObject.Find("PowerArmorShieldDamage_" + i).GetComponent<Text>());
            PowerArmorHullDamages.Add(GameObject.Find("PowerArmorHullDamage_" + i).GetComponent<Text>());
        }

        BattleScannerStatusText = GameObject.Find("BattleScannerStatusText").GetComponent<Text>();
        EvasiveManeuversStatusText = GameObject.Find("EvasiveManeuversStatusText").GetComponent<Text>();

        // The canvas is hidden only after all lookups are done. Update does nothing until another
        // script enables it.
        GetComponent<Canvas>().enabled = false;
    }

    void Update() {
        if (GetComponent<Canvas>().enabled) {
            UpdateSelectionType();

            UpdateWeaponSystems();
            UpdateShipStats();
            // Power-armor rows refresh only while their panel is selected, and other selections
            // leave the last written texts in place.
            if (CurrentSelectionType == ShipManagementSelectionType.PowerArmors) {
                UpdatePowerArmors();
            }

            // Copies the shared flag into the toggle each frame, so a change made elsewhere shows
            // here. The null check lets the screen run without a toggle assigned.
            if (roomLightsRemainOn != null) {
                roomLightsRemainOn.isOn = RoomsControls.rooms.roomLightsAlwaysOn;
            }

        }
    }

    private void UpdateSelectionType() {
        // Any selection other than PowerArmors hides the panel, including a cast value that has no
        // named member.
        PowerArmorSystemsManagementPanel.SetActive(CurrentSelectionType == ShipManagementSelectionType.PowerArmors);
    }

    private void UpdatePowerArmors() {
        // Each of the seven bays shows the first fighter whose launchBay (1-based) is the bay's.
        // A fighter sharing a bay with an earlier one is not shown.
        List<Fighter> fighters = Player.Commander.commanderShip.shipHangar.hangarFighters;
        // Bays are numbered 1 to 7 against rows 0 to 6, so launchBay 3 fills row index 2, and a
        // fighter with launchBay 0 or above 7 appears in no row.
        for (int i = 0; i < MaxPowerArmors; i++) {
            bool foundLauncher = false;
            Fighter currentFighter = null;
            foreach (Fighter fighter in fighters) {
                if (fighter.launchBay == i + 1) {
                    foundLauncher = true;
                    currentFighter = fighter;
                    break;
                }
            }
            if (foundLauncher) {
                PowerArmorTypes[i].text = currentFighter.GetFighterType();
                PowerArmorCurrentHulls[i].text = currentFighter.hull.ToString();
                PowerArmorMaxHulls[i].text = currentFighter.hullMax.ToString();
                // The weapon columns are fixed strings for every fighter type; only the type and
                // hull values come from the fighter.
                PowerArmorWeaponTypes[i].text = "Flak Rifle";
                PowerArmorShieldDamages[i].text = "1";
                PowerArmorHullDamages[i].text = "1";
            } else {
                PowerArmorTypes[i].text = "N/A";
                PowerArmorCurrentHulls[i].text = "N/A";
                PowerArmorMaxHulls[i].text = "N/A";
                PowerArmorWeaponTypes[i].text = "N/A";
                PowerArmorShieldDamages[i].text = "N/A";
                PowerArmorHullDamages[i].text = "N/A";
            }
        }

    }

    private void UpdateShipStats() {
        CrewCurrentCount.text = CompleteCrew.getCurrentCrewCount().ToString();
        CrewMaxCount.text = CompleteCrew.getMaxCrewSize().ToString();
        // The hull figures are read from the ship's armor values, with the current value first and
        // the maximum second in each pair.
        HullCurrentCount.text = Player.Commander.commanderShip.currentArmor.ToString();
        HullMaxCount.text = Player.Commander.commanderShip.fullArmor.ToString();
        ShieldPowerCurrentCount.text = Player.Commander.commanderShip.currentShield.ToString();
        ShieldPowerMaxCount.text = Player.Commander.commanderShip.fullShields.ToString();
        ShipSuppliesCurrentCount.text = Player.Commander.ShipSupplies.ToString();
        ShipSuppliesMaxCount.text = Player.Commander.GetMaxSupplies().ToString();
        WeaponPowerCurrentCount.text = Player.Commander.commanderShip.currentWeaponPower.ToString();
        WeaponPowerMaxCount.text = Player.Commander.commanderShip.fullWeaponPower.ToString();
    }

    private void UpdateWeaponSystems() {
        List<BattleshipWeapon> currentTurrets = Player.Commander.commanderShip.GetWeapons();

        for (int i = 0; i < maxTurrets; i++) {
            // Rows past the ship's weapon count say a larger ship is needed, and weapons beyond
            // the fourth are never shown. For example, two weapons fill rows 0 and 1 and mark rows
            // 2 and 3.
            if (currentTurrets.Count > i) {
                TurretNames[i].text = currentTurrets[i].GetName();
                TurretShieldDamages[i].text = currentTurrets[i].GetShieldDmgRange();
                TurretHullDamages[i].text = currentTurrets[i].GetHullDmgRange();
                TurretEnergyCosts[i].text = currentTurrets[i].GetCost().ToString();
                // If RechargeRate is fractional, Convert.ToInt32 rounds it to the nearest whole
                // number, with halves going to even, instead of truncating it.
                TurretRechargeCosts[i].text = Convert.ToInt32(currentTurrets[i].RechargeRate).ToString();
            } else {
                TurretNames[i].text = "Requires a larger ship";
                TurretShieldDamages[i].text = "N/A";
                TurretHullDamages[i].text = "N/A";
                TurretEnergyCosts[i].text = "N/A";
                TurretRechargeCosts[i].text = "N/A";
            }
        }

        // Each status shows its research level only once unlocked, otherwise a fixed prompt.
        BattleScannerStatusText.text = ResearchSystem.IsUnlockedShipControlResearch(ResearchShipControls.BattleShipScanner) ?
            GetBattleScannerResearchText(ResearchSystem.GetResearchShipControlLevel(ResearchShipControls.BattleShipScanner)) : "Must be unlocked via research";
        EvasiveManeuversStatusText.text = ResearchSystem.IsUnlockedShipControlResearch(ResearchShipControls.EvasiveManeuvers) ?
            GetEvasiveResearchText(ResearchSystem.GetResearchShipControlLevel(ResearchShipControls.EvasiveManeuvers)) : "Must be unlocked via research";
    }

    string GetBattleScannerResearchText(int researchLevel) {
        // Only the top is clamped, so level 130 displays as 100%, and the level itself is shown as
        // the percentage.
        if (researchLevel > 100) {
            researchLevel = 100;
        }
        return string.Format("Chance To Find \nSubsystem = <color=green>{0}%</color>",
                             researchLevel);
    }

    string GetEvasiveResearchText(int researchLevel) {
        // Uses integer division by three, so level 30 gives Dodge 30% and Target Penalty 40%, and
        // level 10 gives 23% and 47%. The color tags rely on the Text's rich-text rendering.
        string text = string.Format("Dodge = <color=green>{0}%</color>", (20 + (researchLevel / 3)).ToString());

        text += string.Format("\nTarget Penalty = <color=red>{0}%</color>", (50 - (researchLevel / 3)).ToString());

        return text;
    }
    #region Buttons


    public void CloseShipManagementCanvas() {
        CanvasController.ShipManagementCanvasActivation(false);
    }
    public void ChangeRemainLights() {
        // Writes the toggle back to the shared flag that Update copies into it each frame.
        RoomsControls.rooms.roomLightsAlwaysOn = roomLightsRemainOn.isOn;
    }
    public void ChangeSelectionType(int selectionType) {
        // The int comes from the calling button and is cast without a range check. It takes effect
        // on the next Update.
        CurrentSelectionType = (ShipManagementSelectionType)selectionType;
    }
    #endregion Buttons

    #region Sounds
    public void PlayMouseClickButton() {
        Sound.sfx.playOneShotFx(GetComponent<AudioSource>(), Globals.GlobalVariables.menuClick);
    }
    public void PlayMouseOverButton() {
        Sound.sfx.playOneShotFx(GetComponent<AudioSource>(), Globals.GlobalVariables.menuHover);
    }
    #endregion Sounds
}
