/*
 * Runs the combat screen each frame while the combat canvas is up and an enemy exists. It advances
 * player weapon and enemy recharge timers by frame time times game speed, and it repaints the five
 * action buttons, the scanner and the target buttons from research and ship state. Keys 1 to 6 and
 * UI callbacks route into FireBattleshipWeapon, StartCombatManeuver and PerformBattleScan, and
 * each of these does nothing once the enemy hull is at zero. The enemy's type string picks one of
 * four panels, images and animators wherever the enemy picture is touched, and LateUpdate then
 * rewrites that picture's sprite from the enemy's own sprite list. Scene objects are found by
 * name, are looked up again when they compare null, and must first be recorded by Start.
 */
using UnityEngine;
using Research;
using Combat;
using Weapons;
using System;
using Sound;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

/// <summary>
/// Every sound is played through an AudioSource on this same object, and the scene must hold
/// objects with exactly the names passed to GameObject.Find.
/// </summary>
public class CombatCanvasControls : MonoBehaviour
{
    /// <summary>
    /// ShowCombatPanel fills this tooltip and its three texts for a hovered slot, and
    /// HideCombatPanel hides it. Each show rewrites all three texts.
    /// </summary>
    public GameObject combatTooltip;
    public Text combatTooltipTitle;
    public Text combatTooltipDescription;
    public Text combatTooltipActivationText;

    //PlaceHolder Turret Images
    private Sprite emptyLockedTurret;

    //Evasive Locked Images
    private Sprite lockedEvasiveIcon;

    //Scan Locked Images
    private Sprite lockedScanIcon;
    /// <summary>
    /// Loaded in Start. Update swaps between this sprite and lockedScanIcon every frame, depending
    /// on whether the scanner research is unlocked.
    /// </summary>
    private Sprite scanIcon;

    //Targeting System
    private Text ToHitEnemyPercent;

    //Enemy ship panels
    public GameObject TargetSmallPanel;
    public GameObject TargetMediumPanel;
    public GameObject TargetHeavyPanel;
    public GameObject TargetCruiserPanel;

    /// <summary>
    /// There is one image per enemy size. The enemy's type string picks which image is animated,
    /// resized and given a new sprite.
    /// </summary>
    public Image SmallEnemyShip;
    public Image MediumEnemyShip;
    public Image HeavyEnemyShip;
    public Image CruiserEnemyShip;

    /// <summary>
    /// Each subsystem target button shows UnknownTargetLocation until the enemy reports that
    /// location as found.
    /// </summary>
    public Sprite HullTarget;
    public Sprite WeaponsTarget;
    public Sprite ShieldsTarget;
    public Sprite EnginesTarget;
    public Sprite UnknownTargetLocation;

    /// <summary>
    /// Loaded in Start and put back on button 4 every frame that the maneuver research is unlocked.
    /// </summary>
    private Sprite EvasiveIcon;

    //Public Battleship Target Elements
    public Button CombatScanButton;
    public Button HullTargetButton;
    public Button WeaponsTargetButton;
    public Button ShieldsTargetButton;
    public Button EnginesTargetButton;
    /// <summary>
    /// Found by name on first use in Update, and found again if the object was destroyed.
    /// </summary>
    private GameObject EnemyHull;
    private GameObject EnemyShields;
    public AudioClip scanSfx;
    /// <summary>
    /// Keys 0 to 3 are the weapon slot buttons and key 4 is the evasive maneuver button, matching
    /// the scene names Combat_Button_0 to Combat_Button_4.
    /// </summary>
    private Dictionary<int, Image> CombatButtonImages = new Dictionary<int, Image>();

    // Scene sprites of the combat buttons, recorded once in Start.
    private Dictionary<int, Sprite> CombatButtonSprites = new Dictionary<int, Sprite>();

    /// <summary>
    /// Holds the animators of the turret_0 to turret_4 objects that exist, in index order. Missing
    /// turrets are skipped, so a list index equals a turret number only while every lower-numbered
    /// turret is present.
    /// </summary>
    private List<Animator> turretAnimations = new List<Animator>();

    private void Start() {
        InitializeTurrets();

        // Looked up by name only while the field is still null.
        if (ToHitEnemyPercent == null) {
            ToHitEnemyPercent = GameObject.Find("ToHitEnemyPercent").GetComponent<Text>();
        }

        EvasiveIcon = Resources.Load<Sprite>("UI/CombatCanvas/EvasiveIcon");

        // Records each button's scene sprite before any sprite is replaced. This lets Update
        // restore a weapon button after it has shown the empty-slot icon. Because of this order,
        // key 4 stores the scene sprite and not EvasiveIcon.
        for (int i = 0; i < 5; i++)
        {
            CombatButtonImages.Add(i, GameObject.Find("Combat_Button_" + i).GetComponent<Image>());
            CombatButtonSprites.Add(i, CombatButtonImages[i].sprite);
        }

        // Button 4 starts with the evasive icon. Update then keeps it, or swaps in
        // lockedEvasiveIcon, according to the research state.
        CombatButtonImages[4].sprite = EvasiveIcon;

        // Resources.Load returns null for a missing asset, so a wrong path leaves the field null
        // without an error here.
        emptyLockedTurret = Resources.Load<Sprite>("UI/CombatCanvas/EmptyLockedIcon");
        lockedEvasiveIcon = Resources.Load<Sprite>("UI/CombatCanvas/LockedEvasiveIcon");
        lockedScanIcon = Resources.Load<Sprite>("UI/CombatCanvas/LockedBattleScanCombat");
        scanIcon = Resources.Load<Sprite>("UI/CombatCanvas/BattleScanCombat");
    }

    /// <summary>
    /// Rebuilds turretAnimations from scratch. FireBattleshipWeapon calls it again when a slot
    /// lookup fails, which drops stale or destroyed animators.
    /// </summary>
    private void InitializeTurrets()
    {
        turretAnimations.Clear();
        for (int i = 0; i < 5; i++)
        {
            // GameObject.Find returns only active objects, so an inactive turret is skipped just
            // like a missing one.
            GameObject tg = GameObject.Find("turret_" + i);
            if (tg != null)
                turretAnimations.Add(tg.GetComponent<Animator>());
        }
    }

    // Update is called once per frame
    void Update () {
        // All per-frame combat work needs both the combat canvas showing and an enemy assigned.
        // Otherwise the else branch only resets the enemy animations and keeps the evasive
        // cooldown ticking.
        if (CanvasControls.CanvasController.IsCombatCanvasActive() && CombatManager.enemyBattleship != null)
        {
            //Update Turret Recharges.
            List<BattleshipWeapon> weapons = Player.Commander.commanderShip.GetWeapons();
            // Slots 0 to 3 are weapons; slot 4 is handled separately below. Each weapon timer
            // advances by frame time times game speed, so at speed 2 a 0.016s frame adds 0.032s.
            for (int i = 0; i < 4; i++)
            {
                //Check to see if in turret slot.
                if (i < weapons.Count)
                {
                    //Update Recharge Time.
                    weapons[i].UpdateTime(Time.deltaTime * time.gameTime.getGameSpeed());

                    // The cached Image compares null once its scene object is destroyed, so it is
                    // found again by name.
                    if (CombatButtonImages[i] == null)
                    {
                        CombatButtonImages[i] = GameObject.Find("Combat_Button_" + i).GetComponent<Image>();
                    }

                    //fill amount of the button.
                    CombatButtonImages[i].fillAmount = weapons[i].GetRechargeTime();
                    // Restored every frame because the empty-slot branch below replaces it with
                    // emptyLockedTurret, so a weapon that later fills the slot gets the recorded
                    // sprite back. The colour test after this puts power first: a weapon whose
                    // cost exceeds currentWeaponPower stays grey even when fully recharged.
                    // Otherwise a fill of 0.995 shows white and 0.98 stays grey.
                    CombatButtonImages[i].sprite = CombatButtonSprites[i];

                    //Check to see if weapon power is high enough to activate.
                    if (weapons[i].GetCost() > Player.Commander.commanderShip.currentWeaponPower)
                        CombatButtonImages[i].color = Color.grey;

                    //Grey out the weapon button if not full fill amount. white if full.
                    else if (CombatButtonImages[i].fillAmount >= .99f)
                        CombatButtonImages[i].color = Color.white;
                    else
                        CombatButtonImages[i].color = Color.grey;
                }
                else
                {
                    if (CombatButtonImages[i] == null)
                    {
                        CombatButtonImages[i] = GameObject.Find("Combat_Button_" + i).GetComponent<Image>();
                    }

                    //Empty turret slot. Change color to gray.
                    CombatButtonImages[i].color = Color.grey;
                    // The fill amount is not reset for an empty slot and keeps whatever value was
                    // last set.
                    CombatButtonImages[i].gameObject.GetComponent<Button>().image.sprite = emptyLockedTurret;
                }
            }

            //Update Evasive Maneuvers Optional
            if (Research.ResearchSystem.IsUnlockedShipControlResearch(Research.ResearchShipControls.EvasiveManeuvers))
            {
                // The fill set below comes from GetEvasiveRechargeTime, which is handed the scaled
                // frame time. The same call runs in the else branch at the end of Update, so the
                // cooldown also advances while combat is not shown.
                if (CombatButtonImages[4] == null)
                {
                    CombatButtonImages[4] = GameObject.Find("Combat_Button_" + 4).GetComponent<Image>();
                }

                //fill amount of the button.
                CombatButtonImages[4].fillAmount = Player.Commander.commanderShip.GetEvasiveRechargeTime(Time.deltaTime * time.gameTime.getGameSpeed());

                //Yellow while the maneuver is active, white otherwise.
                CombatButtonImages[4].color = Player.Commander.commanderShip.IsEvasiveManeuverActivated() ? Color.yellow : Color.white;
                // Re-enabled on every unlocked frame. The locked branch below does not disable
                // this Button, but StartCombatManeuver checks the research itself.
                CombatButtonImages[4].gameObject.GetComponent<Button>().enabled = true;
                CombatButtonImages[4].gameObject.GetComponent<Button>().image.sprite = EvasiveIcon;
            }
            else
            {
                if (CombatButtonImages[4] == null)
                {
                    CombatButtonImages[4] = GameObject.Find("Combat_Button_" + 4).GetComponent<Image>();
                }

                //Locked evasive slot. Change color to gray.
                CombatButtonImages[4].color = Color.gray;
                // A full fill draws the whole locked icon rather than a partly filled one.
                CombatButtonImages[4].fillAmount = 1.0f;
                CombatButtonImages[4].gameObject.GetComponent<Button>().image.sprite = lockedEvasiveIcon;
            }

            //Update Battle Ship Scanner
            if (!Research.ResearchSystem.IsUnlockedShipControlResearch(Research.ResearchShipControls.BattleShipScanner))
            {
                // Disabling the Button only stops clicks. Key 6 calls PerformBattleScan directly,
                // and that method checks the enemy hull and GetScanButtonStatus.
                CombatScanButton.gameObject.GetComponent<Button>().image.sprite = lockedScanIcon;
                CombatScanButton.gameObject.GetComponent<Button>().image.color = Color.grey;
                CombatScanButton.gameObject.GetComponent<Button>().enabled = false;
            }
            else
            {
                CombatScanButton.gameObject.GetComponent<Button>().image.sprite = scanIcon;
                CombatScanButton.gameObject.GetComponent<Button>().image.color = Color.white;
                CombatScanButton.gameObject.GetComponent<Button>().enabled = true;
            }

            //Update Battle Ship Targetting Icons.
            if (EnemyHull == null)
            {
                // Looked up by name on first use and again if destroyed. The hull value is shown
                // by concatenating it with an empty string.
                EnemyHull = GameObject.Find("EnemyHull");
            }
            EnemyHull.GetComponent<Text>().text = CombatManager.enemyBattleship.GetHull() + "";


            if (EnemyShields == null)
            {
                EnemyShields = GameObject.Find("EnemyShields");
            }
            EnemyShields.GetComponent<Text>().text = CombatManager.enemyBattleship.GetShields() + "";


            //Update the Enemy Battleship weapons.
            //Check to see when to fire weapons.
            if (CombatManager.enemyBattleship.UpdateTime(Time.deltaTime * time.gameTime.getGameSpeed()))
            {
                // UpdateTime returns true on a frame when the enemy fires. The fire animation wins
                // that frame even if the ship is also destroyed, because the destroyed check is
                // only the second branch.
                FireEnemyWeapon();
            }
            else if (CombatManager.enemyBattleship.IsDestroyed())
            {
                //Play dead animation.
                PlayDeadAnimation();
            }
            else
            {
                //Play default animation.
                PlayDefaultAnimation();
            }

            //Set active enemy ship to the enemy in question.
            SetActiveShipImage();

            //Update Targetting Options.
            UpdateTargetingOptions();

            //Add key triggers for firing battleship weapons.
            if (Globals.GlobalVariables.ApplicationFocused && Input.GetKeyDown(KeyCode.Alpha1))
            {
                // The else-if chain handles at most one key per frame, lowest number first. Keys 1
                // to 4 map to slots 0 to 3, key 5 to the maneuver and key 6 to the scan, and every
                // key requires ApplicationFocused.
                FireBattleshipWeapon(0);
            }
            else if (Globals.GlobalVariables.ApplicationFocused && Input.GetKeyDown(KeyCode.Alpha2))
            {
                FireBattleshipWeapon(1);
            }
            else if (Globals.GlobalVariables.ApplicationFocused && Input.GetKeyDown(KeyCode.Alpha3))
            {
                FireBattleshipWeapon(2);
            }
            else if (Globals.GlobalVariables.ApplicationFocused && Input.GetKeyDown(KeyCode.Alpha4))
            {
                FireBattleshipWeapon(3);
            }
            else if (Globals.GlobalVariables.ApplicationFocused && Input.GetKeyDown(KeyCode.Alpha5))
            {
                StartCombatManeuver();
            }
            else if (Globals.GlobalVariables.ApplicationFocused && Input.GetKeyDown(KeyCode.Alpha6))
            {
                PerformBattleScan();
            }

            //Update ToHit Percentage.
            ToHitEnemyPercent.text = Player.commander_controls.GetAttackPercentInt() + "";
        }
        else
        {
            //Reset Enemy Ship Animations.
            CombatManager.ResetEnemyAnimations(TargetSmallPanel);
            // All four panels are reset because no enemy type is consulted on this path.
            CombatManager.ResetEnemyAnimations(TargetMediumPanel);
            CombatManager.ResetEnemyAnimations(TargetHeavyPanel);
            CombatManager.ResetEnemyAnimations(TargetCruiserPanel);

            //Update evasive cooldown.
            Player.Commander.commanderShip.GetEvasiveRechargeTime(Time.deltaTime * time.gameTime.getGameSpeed());
        }
	}

    private void FireEnemyWeapon()
    {
        // Starts with the small ship's animator, so an unrecognised type string still plays the
        // fire clip on the small image.
        Animator tempEnemyAnimator = SmallEnemyShip.gameObject.GetComponent<Animator>();

        // Type strings must match exactly, including case.
        switch (CombatManager.enemyBattleship.GetShipType())
        {
            case "Small":
                tempEnemyAnimator = SmallEnemyShip.gameObject.GetComponent<Animator>();
                break;
            case "Medium":
                tempEnemyAnimator = MediumEnemyShip.gameObject.GetComponent<Animator>();
                break;
            case "Heavy":
                tempEnemyAnimator = HeavyEnemyShip.gameObject.GetComponent<Animator>();
                break;
            case "Cruiser":
                tempEnemyAnimator = CruiserEnemyShip.gameObject.GetComponent<Animator>();
                break;
        }

        if (tempEnemyAnimator != null)
        {
            // Animator speed follows game speed, so at speed 3 the fire clip plays three times as
            // fast.
            tempEnemyAnimator.speed = time.gameTime.getGameSpeed();
            // Layer -1 with normalized time 0 restarts the state from its first frame, even if it
            // is already playing.
            tempEnemyAnimator.Play("EnemyFireAnimation", -1, 0.0f);
        }
    }

    private void PlayDeadAnimation()
    {
        // Uses the same lookup as FireEnemyWeapon, including the fallback to the small image for
        // unknown types.
        Animator tempEnemyAnimator = SmallEnemyShip.gameObject.GetComponent<Animator>();

        switch (CombatManager.enemyBattleship.GetShipType())
        {
            case "Small":
                tempEnemyAnimator = SmallEnemyShip.gameObject.GetComponent<Animator>();
                break;
            case "Medium":
                tempEnemyAnimator = MediumEnemyShip.gameObject.GetComponent<Animator>();
                break;
            case "Heavy":
                tempEnemyAnimator = HeavyEnemyShip.gameObject.GetComponent<Animator>();
                break;
            case "Cruiser":
                tempEnemyAnimator = CruiserEnemyShip.gameObject.GetComponent<Animator>();
                break;
        }

        if (tempEnemyAnimator != null)
        {
            tempEnemyAnimator.speed = time.gameTime.getGameSpeed();
            tempEnemyAnimator.Play("EnemyDeathAnimation", -1, 0.0f);
        }
    }

    private void PlayDefaultAnimation()
    {
        // Starts null, unlike the two methods above, so an unknown type leaves every animator
        // alone.
        Animator tempEnemyAnimator = null;

        switch (CombatManager.enemyBattleship.GetShipType())
        {
            case "Small":
                tempEnemyAnimator = SmallEnemyShip.gameObject.GetComponent<Animator>();
                break;
            case "Medium":
                tempEnemyAnimator = MediumEnemyShip.gameObject.GetComponent<Animator>();
                break;
            case "Heavy":
                tempEnemyAnimator = HeavyEnemyShip.gameObject.GetComponent<Animator>();
                break;
            case "Cruiser":
                tempEnemyAnimator = CruiserEnemyShip.gameObject.GetComponent<Animator>();
                break;
        }

        if (tempEnemyAnimator != null)
        {
            tempEnemyAnimator.speed = time.gameTime.getGameSpeed();
            // Only a ship still in the death state is put back into the default state. Any other
            // current state, such as a running fire clip, is left to play on.
            if (tempEnemyAnimator.GetCurrentAnimatorStateInfo(0).IsName("EnemyDeathAnimation"))
            {
                tempEnemyAnimator.Play("EnemyDefaultAnimation", -1, 0.0f);
            }
        }
    }

    void LateUpdate()
    {
        // LateUpdate runs after Unity has evaluated Animators for the frame. So the sprite swap in
        // PlayRandomAnimation overrides whatever sprite an animation wrote this frame.
        PlayRandomAnimation();
    }

    private void PlayRandomAnimation()
    {
        if (CanvasControls.CanvasController.IsCombatCanvasActive())
        {
            Sprite enemyShip = null;
            switch (CombatManager.enemyBattleship.GetShipType())
            {
                case "Small":
                    enemyShip = SmallEnemyShip.sprite;
                    break;
                case "Medium":
                    enemyShip = MediumEnemyShip.sprite;
                    break;
                case "Heavy":
                    enemyShip = HeavyEnemyShip.sprite;
                    break;
                case "Cruiser":
                    enemyShip = CruiserEnemyShip.sprite;
                    break;
            }

            // The current sprite's name must hold an underscore followed by an integer index. For
            // a name like ship_3, sprites[1] is "3", so entry 3 of the enemy's sprite list is
            // taken. A name without that form makes the conversion or the indexing throw.
            string spriteName = enemyShip.name;
            string[] sprites = spriteName.Split('_');
            Sprite tempSprite = CombatManager.enemyBattleship.GetSprites()[Convert.ToInt32(sprites[1])];
            // A sprite is swapped in only when its name differs, so a sprite already taken from
            // this enemy's list is kept. The animation's frame index is thereby applied to the
            // current enemy's own art.
            if (tempSprite.name != spriteName)
            {
                enemyShip = tempSprite;
            }

            // Writes the result back to the same image chosen by type above.
            switch (CombatManager.enemyBattleship.GetShipType())
            {
                case "Small":
                    SmallEnemyShip.sprite = enemyShip;
                    break;
                case "Medium":
                    MediumEnemyShip.sprite = enemyShip;
                    break;
                case "Heavy":
                    HeavyEnemyShip.sprite = enemyShip;
                    break;
                case "Cruiser":
                    CruiserEnemyShip.sprite = enemyShip;
                    break;
            }
        }

    }

    private void SetActiveShipImage()
    {
        // For a known type, exactly one panel is shown and the other three are hidden; an unknown
        // type leaves all panels as they were. SetNativeSize resizes the image to its current
        // sprite, which LateUpdate may have swapped on the previous frame.
        switch (CombatManager.enemyBattleship.GetShipType())
        {
            case "Small":
                TargetSmallPanel.SetActive(true);
                SmallEnemyShip.SetNativeSize();
                TargetMediumPanel.SetActive(false);
                TargetHeavyPanel.SetActive(false);
                TargetCruiserPanel.SetActive(false);
                break;
            case "Medium":
                TargetSmallPanel.SetActive(false);
                TargetMediumPanel.SetActive(true);
                MediumEnemyShip.SetNativeSize();
                TargetHeavyPanel.SetActive(false);
                TargetCruiserPanel.SetActive(false);
                break;
            case "Heavy":
                TargetSmallPanel.SetActive(false);
                TargetMediumPanel.SetActive(false);
                TargetHeavyPanel.SetActive(true);
                HeavyEnemyShip.SetNativeSize();
                TargetCruiserPanel.SetActive(false);
                break;
            case "Cruiser":
                TargetSmallPanel.SetActive(false);
                TargetMediumPanel.SetActive(false);
                TargetHeavyPanel.SetActive(false);
                TargetCruiserPanel.SetActive(true);
                CruiserEnemyShip.SetNativeSize();
                break;
        }
    }

    private void UpdateTargetingOptions()
    {
        //Update the battle scan.
        CombatScanButton.image.fillAmount = Player.Commander.GetScanButtonRecharge();

        // A subsystem button shows its icon, and is interactable, only once the enemy reports that
        // location as found. The hull button's interactable state is never changed here.
        WeaponsTargetButton.GetComponent<Image>().sprite = CombatManager.enemyBattleship.IsWeaponsFound() ? WeaponsTarget : UnknownTargetLocation;
        ShieldsTargetButton.GetComponent<Image>().sprite = CombatManager.enemyBattleship.IsShieldsFound() ? ShieldsTarget : UnknownTargetLocation;
        EnginesTargetButton.GetComponent<Image>().sprite = CombatManager.enemyBattleship.IsEnginesFound() ? EnginesTarget : UnknownTargetLocation;

        WeaponsTargetButton.interactable = CombatManager.enemyBattleship.IsWeaponsFound();
        ShieldsTargetButton.interactable = CombatManager.enemyBattleship.IsShieldsFound();
        EnginesTargetButton.interactable = CombatManager.enemyBattleship.IsEnginesFound();

        // Colours are read from the enemy every frame, so target highlighting follows enemy state
        // alone.
        HullTargetButton.GetComponent<Image>().color = CombatManager.enemyBattleship.GetHullTargetColor();
        WeaponsTargetButton.GetComponent<Image>().color = CombatManager.enemyBattleship.GetWeaponsTargetColor();
        ShieldsTargetButton.GetComponent<Image>().color = CombatManager.enemyBattleship.GetShieldsTargetColor();
        EnginesTargetButton.GetComponent<Image>().color = CombatManager.enemyBattleship.GetEnginesTargetButton();

        // Each child of a target button is shown exactly while that location is the enemy's
        // current target. For example, markers under the hull button appear while IsHullTargetted
        // is true.
        foreach (Transform child in HullTargetButton.transform)
        {
            child.gameObject.SetActive(CombatManager.enemyBattleship.IsHullTargetted());
        }
        foreach (Transform child in WeaponsTargetButton.transform)
        {
            child.gameObject.SetActive(CombatManager.enemyBattleship.IsWeaponsTargetted());
        }
        foreach (Transform child in ShieldsTargetButton.transform)
        {
            child.gameObject.SetActive(CombatManager.enemyBattleship.IsShieldsTargetted());
        }
        foreach (Transform child in EnginesTargetButton.transform)
        {
            child.gameObject.SetActive(CombatManager.enemyBattleship.IsEnginesTargetted());
        }
    }

    public void FireBattleshipWeapon(int weaponSlot)
    {
        // Public so that UI buttons can call it with their slot number. Nothing fires once the
        // enemy hull is at or below zero.
        if (CombatManager.enemyBattleship.GetHull() <= 0)
            return;

        List<BattleshipWeapon> weapons = Player.Commander.commanderShip.GetWeapons();
        // Slot 4 is the evasive button, so calls for it go to the maneuver. Slots below the weapon
        // count fire that weapon, and any other slot does nothing.
        if (weaponSlot == 4)
        {
            StartCombatManeuver();
        }
        else if (weaponSlot < weapons.Count)
        {
            BattleshipWeapon weapon = weapons[weaponSlot];
            // This method only compares power and does not subtract it. If FireWeapon returns
            // false, no sound plays at all, while lacking power plays the fail click.
            if (weapon.GetCost() <= Player.Commander.commanderShip.currentWeaponPower)
            {
                if (weapon.FireWeapon())
                {
                    sfx.playOneShotFx(GetComponent<AudioSource>(), Globals.GlobalVariables.menuClick);


                    //Fire the animation.
                    if (turretAnimations.Count - 1 < weaponSlot || turretAnimations[weaponSlot] == null)
                    {
                        InitializeTurrets();
                    }
                    turretAnimations[weaponSlot].Play("fireTurret");
                    // The projectile spawns at the firing turret with no rotation and is given the
                    // weapon through projectileScript.SetProperties.
                    GameObject projectile = Instantiate(Globals.GlobalVariables.PlayerProjectile, turretAnimations[weaponSlot].transform.position, Quaternion.identity) as GameObject;
                    projectile.GetComponent<projectileScript>().SetProperties(weapon);
                }
            }
            else
            {
                sfx.playOneShotFx(GetComponent<AudioSource>(), Globals.GlobalVariables.menuFailClick);
            }
        }
    }

    public void StartCombatManeuver()
    {
        // Uses the same dead-enemy guard as firing. While the research is locked the call does
        // nothing and plays no sound; otherwise StartEvasiveManeuver's result picks the success or
        // fail click.
        if (CombatManager.enemyBattleship.GetHull() <= 0)
            return;

        if (ResearchSystem.IsUnlockedShipControlResearch(ResearchShipControls.EvasiveManeuvers))
        {
            if (Player.Commander.commanderShip.StartEvasiveManeuver())
            {
                sfx.playOneShotFx(GetComponent<AudioSource>(), Globals.GlobalVariables.menuClick);
            }
            else
            {
                sfx.playOneShotFx(GetComponent<AudioSource>(), Globals.GlobalVariables.menuFailClick);
            }
        }
    }

    public void ShowCombatPanel(int weaponSlot)
    {
        List<BattleshipWeapon> weapons = Player.Commander.commanderShip.GetWeapons();

        // Slot numbering: 0 to 3 are weapons, 4 the evasive maneuver, 5 the scanner, and 6 to 9
        // the hull, shields, weapons and engines targets. Slots 4 to 9 are tested before the
        // weapon list, so they never show a weapon.
        if (weaponSlot == 4 && ResearchSystem.IsUnlockedShipControlResearch(ResearchShipControls.EvasiveManeuvers))
        {
            sfx.playOneShotFx(GetComponent<AudioSource>(), Globals.GlobalVariables.menuHover);

            combatTooltip.SetActive(true);
            combatTooltipTitle.text = "Evasive Maneuvers";
            // These formulas use integer division. At level 7, dodge is 20 + 7/3 = 22% and the
            // penalty is 50 - 2 = 48%. Duration is 5 + (8/3) * 0.2 = 5 + 2 * 0.2 = 5.4s, so each
            // value changes only every third level.
            int researchLevel = ResearchSystem.GetResearchShipControlLevel(ResearchShipControls.EvasiveManeuvers);
            combatTooltipDescription.text = string.Format("Dodge = <color=green>{0}%</color>", (20 + researchLevel / 3));
            combatTooltipDescription.text += string.Format("\nTarget Penalty = <color=red>{0}%</color>", (50 - researchLevel / 3));
            combatTooltipDescription.text += string.Format("\n\nDuration = {0}s", 5f + ((researchLevel + 1) / 3 * 0.2f));
            // The recharge figure is fixed text and is not read from the ship.
            combatTooltipDescription.text += "\nRecharge = 90s";
            combatTooltipActivationText.text = "<color=green>(5)</color> TO ACTIVATE";
        }
        else if (weaponSlot == 4)
        {
            sfx.playOneShotFx(GetComponent<AudioSource>(), Globals.GlobalVariables.menuHover);

            combatTooltip.SetActive(true);
            combatTooltipTitle.text = "Evasive Maneuvers";
            combatTooltipDescription.text = "\nMust be unlocked via research.";
            combatTooltipActivationText.text = string.Empty;
        }
        else if (weaponSlot == 5)
        {
            sfx.playOneShotFx(GetComponent<AudioSource>(), Globals.GlobalVariables.menuHover);

            combatTooltip.SetActive(true);
            combatTooltipTitle.text = "Combat Scanner";
            // The chance adds the research level and the monitor bonus. A total of zero shows the
            // locked text even when researched. Totals above 100 are capped, so 70 + 40 = 110
            // shows as 100%.
            int chance = ResearchSystem.GetResearchShipControlLevel(ResearchShipControls.BattleShipScanner) +
                Player.commander_controls.GetScannerBonusFromMonitors();
            if (!ResearchSystem.IsUnlockedShipControlResearch(ResearchShipControls.BattleShipScanner) || chance == 0)
            {
                combatTooltipDescription.text = "\nMust be unlocked via research.";
                combatTooltipActivationText.text = string.Empty;
            }
            else
            {
                if (chance > 100)
                    chance = 100;

                combatTooltipDescription.text = string.Format("\nChance To Find \nEnemy Subsystem = <color=green>{0}%</color>", chance);
                // The recharge figure here is also fixed text.
                combatTooltipDescription.text += "\nRecharge = 5s";
                combatTooltipActivationText.text = "<color=green>(6)</color> TO ACTIVATE";
            }
            
        }
        else if (weaponSlot >= 6 && weaponSlot <= 9)
        {
            // Each target tooltip appears only while its button is interactable. Otherwise the
            // tooltip is left as it was, not hidden.
            switch (weaponSlot)
            {
                case 6:
                    if (HullTargetButton.interactable)
                    {
                        sfx.playOneShotFx(GetComponent<AudioSource>(), Globals.GlobalVariables.menuHover);
                        combatTooltip.SetActive(true);
                        combatTooltipTitle.text = "Target Hull";
                        combatTooltipDescription.text = "\n100% of damage directly to the hull.";
                        // The activation line shows whatever text the enemy supplies for this
                        // location.
                        combatTooltipActivationText.text = CombatManager.enemyBattleship.GetHullTargetPercent();
                    }
                    break;
                case 7:
                    if (ShieldsTargetButton.interactable)
                    {
                        sfx.playOneShotFx(GetComponent<AudioSource>(), Globals.GlobalVariables.menuHover);
                        combatTooltip.SetActive(true);
                        combatTooltipTitle.text = "Target Shields";
                        combatTooltipDescription.text = "\n25% damage to hull.\nRemaining damage reduces shield regeneration rate.";
                        combatTooltipActivationText.text = CombatManager.enemyBattleship.GetShieldsTargetPercent();
                    }
                    break;
                case 8:
                    if (WeaponsTargetButton.interactable)
                    {
                        sfx.playOneShotFx(GetComponent<AudioSource>(), Globals.GlobalVariables.menuHover);
                        combatTooltip.SetActive(true);
                        combatTooltipTitle.text = "Target Weapons";
                        combatTooltipDescription.text = "\n25% damage to hull.\nRemaining damage reduces weapon recharge rate.";
                        combatTooltipActivationText.text = CombatManager.enemyBattleship.GetWeaponsTargetPercent();
                    }
                    break;
                case 9:
                    if (EnginesTargetButton.interactable)
                    {
                        sfx.playOneShotFx(GetComponent<AudioSource>(), Globals.GlobalVariables.menuHover);
                        combatTooltip.SetActive(true);
                        combatTooltipTitle.text = "Target Engines";
                        combatTooltipDescription.text = "\n25% damage to hull.\nRemaining damage reduces ability to dodge.";
                        combatTooltipActivationText.text = CombatManager.enemyBattleship.GetEnginesTargetPercent();
                    }
                    break;
            }
        }
        else if (weaponSlot < weapons.Count)
        {
            // A weapon slot shows the weapon's own name and damage text, with the key hint slot +
            // 1 matching keys 1 to 4.
            sfx.playOneShotFx(GetComponent<AudioSource>(), Globals.GlobalVariables.menuHover);
            BattleshipWeapon weapon = weapons[weaponSlot];

            combatTooltip.SetActive(true);
            combatTooltipTitle.text = weapon.GetName();
            combatTooltipDescription.text = weapon.GetDmgText();
            combatTooltipActivationText.text = string.Format("<color=green>({0})</color> TO ACTIVATE", (weaponSlot + 1));
        }
        else
        {
            // Any other slot hides the tooltip. For example, slot 3 with three weapons fitted
            // fails 3 < 3 and lands here.
            HideCombatPanel();
        }
    }

    public void PerformBattleScan()
    {
        // Scanning needs a living enemy and a ready scan button. The animation and sound play
        // before the scan itself, whose finding goes to the ship messages as hits do.
        if (CombatManager.enemyBattleship.GetHull() <= 0 || !Player.Commander.GetScanButtonStatus())
            return;

        // Plays the scan effect on the panel for the enemy's type, which needs a child named
        // ScanAnimation with an Animator. An unknown type skips the effect, but the scan still
        // runs.
        switch (CombatManager.enemyBattleship.GetShipType())
        {
            case "Small":
                TargetSmallPanel.gameObject.transform.FindChild("ScanAnimation").GetComponent<Animator>().Play("ScanShipAnimation");
                break;
            case "Medium":
                TargetMediumPanel.gameObject.transform.FindChild("ScanAnimation").GetComponent<Animator>().Play("ScanShipAnimation");
                break;
            case "Heavy":
                TargetHeavyPanel.gameObject.transform.FindChild("ScanAnimation").GetComponent<Animator>().Play("ScanShipAnimation");
                break;
            case "Cruiser":
                TargetCruiserPanel.gameObject.transform.FindChild("ScanAnimation").GetComponent<Animator>().Play("ScanShipAnimation");
                break;
        }

        // The scan sound is optional and is played only when assigned.
        if (scanSfx != null)
        {
            sfx.playOneShotFx(GetComponent<AudioSource>(), scanSfx, 0.5f);
        }

        shipEvents.ShipMessages.AddMessage(Player.Commander.ScanEnemyShip(), false);
        Player.Commander.StartShipScan();
    }

    public void HideCombatPanel()
    {
        // Also called from ShowCombatPanel for slots that have no tooltip.
        combatTooltip.SetActive(false);
    }

    public void SelectTargetLocation(int targetLocation)
    {
        // Ignores the call when no enemy is set, and passes the index to the enemy unchanged.
        if (CombatManager.enemyBattleship != null)
        {
            CombatManager.enemyBattleship.SelectTarget(targetLocation);
        }
    }
}
