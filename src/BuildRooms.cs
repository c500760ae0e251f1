/*
 * Drives the ship's room-building menu. While the build canvas is active, each frame pauses the
 * game, shows the selected room's name and description, and disables the active mode's button to
 * mark it. It then shows and refills that mode's panel: wall previews, object grid or turret
 * slots. The public methods act as button and hover handlers. The wall and object panels share the
 * scroll offset OptionOffset, which is reset to zero along with the selected wall and object
 * whenever the room or mode changes.
 */
using Globals;
using Research;
using Weapons;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Sound;
using CanvasControls;
using shipSelection;

public class BuildRooms : MonoBehaviour
{
    public Text RoomNameText;
    public Text ObjectRoomNameText;

    public Text WarningDestoryRoomText;

    public Text BuildRoomsMenuSelectionText;

    public Button DestroyMenuGameObject;
    public Button WallCreationObject;
    public Button TurretMenuObject;
    public Button ObjectMenuObject;
    public Button LeftMenuSelection;
    public Button RightMenuSelection;
    public Button LeftObjectMenuSelection;
    public Button RightObjectMenuSelection;
    public Button ConfirmDeleteRoomButton;

    public GameObject PowerArmorMenuObject;

    public GameObject SelectionPanel;
    public GameObject ObjectSelectionPanel;
    public GameObject DemolishPanel;
    public GameObject WeaponSelectionPanel;

    public GameObject turretTooltip;
    public GameObject ObjectTooltip;

    public GameObject SelectionOption_0, SelectionOption_1, SelectionOption_2, SelectionOption_3;
    public GameObject ObjectSelectionOption_0, ObjectSelectionOption_1, ObjectSelectionOption_2, ObjectSelectionOption_3, ObjectSelectionOption_4,
        ObjectSelectionOption_5, ObjectSelectionOption_6, ObjectSelectionOption_7, ObjectSelectionOption_8, ObjectSelectionOption_9,
        ObjectSelectionOption_10, ObjectSelectionOption_11;

    /// <summary>
    /// Count of list entries scrolled past; slot i shows entry i + OptionOffset. Walls scroll by 1
    /// over 4 slots, objects by 2 over 12 slots.
    /// </summary>
    private int OptionOffset;

    /// <summary>
    /// Set once the weapon widgets have been looked up, so the lookups in InitializeWeaponBuilds
    /// run only once.
    /// </summary>
    private bool WeaponsInitialized = false;

    /// <summary>
    /// These four lists hold one entry per turret slot 0 to 3, indexed by slot number and filled by
    /// InitializeWeaponBuilds.
    /// </summary>
    private List<GameObject> WeaponOptionsList = new List<GameObject>();
    private List<Button> LeftWeaponButtonList = new List<Button>();
    private List<Button> RightWeaponButtonList = new List<Button>();
    private List<Text> WeaponTextList = new List<Text>();

    public Text turretTooltipTitle;
    public Text turretTooltipDescription;

    public Text objectSelectionTitleText;
    public Text objectSelectionDescriptionText;
    public Text objectSelectionBonusesText;

    public Text MinimumRoomSize;

    public Image objectSelectionImage;

    public Image BGImage;

    private Vector3 WallSizeVector = new Vector3(32, 160);

    /// <summary>
    /// Maps object-grid slot 0 to 11 to its button object; filled in Start and indexed by
    /// UpdateObjectSelections.
    /// </summary>
    private Dictionary<int, GameObject> ObjectSelections = new Dictionary<int, GameObject>();

    public AudioClip DestroyRoomSoundEffect;

    /// <summary>
    /// Background tint for the selected object slot; whiteBGColor is the faint tint for the others.
    /// </summary>
    Color blueBGColor = new Color((float)0.47, (float)0.76, 1, (float)0.5);
    Color whiteBGColor = new Color(((float)255/255), 1, 1, (float)0.1);

    public Text WallDescriptionText;

    // Use this for initialization
    void Start()
    {
        // Dictionary.Add throws on an existing key, so the map is emptied before the twelve slots
        // are added.
        ObjectSelections.Clear();
        ObjectSelections.Add(0, ObjectSelectionOption_0);
        ObjectSelections.Add(1, ObjectSelectionOption_1);
        ObjectSelections.Add(2, ObjectSelectionOption_2);
        ObjectSelections.Add(3, ObjectSelectionOption_3);
        ObjectSelections.Add(4, ObjectSelectionOption_4);
        ObjectSelections.Add(5, ObjectSelectionOption_5);
        ObjectSelections.Add(6, ObjectSelectionOption_6);
        ObjectSelections.Add(7, ObjectSelectionOption_7);
        ObjectSelections.Add(8, ObjectSelectionOption_8);
        ObjectSelections.Add(9, ObjectSelectionOption_9);
        ObjectSelections.Add(10, ObjectSelectionOption_10);
        ObjectSelections.Add(11, ObjectSelectionOption_11);
    }

    void Update()
    {
        if (CanvasController.IsBuildRoomsCanvasActive())
        {
            // The flag is true on the first active frame, so the crew is moved once per opening;
            // the else branch below sets it true again while the canvas is closed.
            if (CanvasController.InitialBuildRoomsOpen)
            {
                CrewMembers.CompleteCrew.MoveToHallway();
                CanvasController.InitialBuildRoomsOpen = false;
            }
            InitializeWeaponBuilds();
            // The demolish panel follows battleships.destroyPrompt, and its text and confirm
            // button are refreshed only while it is shown.
            DemolishPanel.SetActive(battleships.destroyPrompt);
            if (battleships.destroyPrompt)
            {
                UpdateDestroyRoomPrompt();
            }

            // Speed is forced to 0 on every active frame, so anything that reads getGameSpeed,
            // such as the ArkDocking animator, stands still while building.
            time.gameTime.setGameSpeed(0);
            RoomNameText.text = battleships.SelectedRoomName(battleships.GetWalkMapInt(battleships.selectedRoom), true);
            ObjectRoomNameText.text = battleships.SelectedRoomName(battleships.GetWalkMapInt(battleships.selectedRoom), true);
            WallDescriptionText.text = RoomsControls.rooms.getRoomDescription((Globals.WalkMap.walkPositions)battleships.GetWalkMapInt(battleships.selectedRoom)).RoomDescription;

            // The power armor entry's image is hidden once the commander owns a ship; nothing here
            // turns it back on.
            if (Player.Commander.commanderShip != null)
            {
                PowerArmorMenuObject.GetComponent<Image>().enabled = false;
            }

            // The button for the active mode is disabled to mark it as selected.
            PowerArmorMenuObject.GetComponent<Button>().interactable = battleships.currentBuildSelection == BuildSelections.PowerArmorSelection ? false : true;
            DestroyMenuGameObject.interactable = battleships.currentBuildSelection == BuildSelections.DestroySelection ? false : true;
            WallCreationObject.interactable = battleships.currentBuildSelection == BuildSelections.WallSelection ? false : true;
            TurretMenuObject.interactable = battleships.currentBuildSelection == BuildSelections.TurretSelection ? false : true;
            ObjectMenuObject.interactable = battleships.currentBuildSelection == BuildSelections.ObjectSelection ? false : true;

            if (battleships.currentBuildSelection == BuildSelections.DestroySelection)
            {
                BuildRoomsMenuSelectionText.text = "Destroy Selection";
                // The destroy cursor is set every frame while this mode is active; the default
                // cursor is restored only when the canvas closes.
                Cursor.SetCursor(GlobalVariables.destroyIcon, Vector2.zero, CursorMode.Auto);
                CanvasController.HideInteractionTip();
                BGImage.enabled = false;
            }
            else
            {
                BGImage.enabled = true;
            }

            // Each mode shows at most one of the three panels. In turret mode, UpdateWeaponSystems
            // switches the panels itself, and destroy or power armor mode hides all three.
            if (battleships.currentBuildSelection == BuildSelections.WallSelection)
            {
                WeaponSelectionPanel.SetActive(false);
                ObjectSelectionPanel.SetActive(false);
                SelectionPanel.SetActive(true);
                BuildRoomsMenuSelectionText.text = "Wall Selection";
                UpdateWallSelections();
            }
            else if (battleships.currentBuildSelection == BuildSelections.ObjectSelection)
            {
                WeaponSelectionPanel.SetActive(false);
                ObjectSelectionPanel.SetActive(true);
                SelectionPanel.SetActive(false);
                // Only wall mode fills the minimum-size label, so other modes clear it.
                MinimumRoomSize.text = String.Empty;
                BuildRoomsMenuSelectionText.text = "Object Selection";
                UpdateObjectSelections();
            }
            else if (battleships.currentBuildSelection == BuildSelections.TurretSelection)
            {
                BuildRoomsMenuSelectionText.text = "Turret Selection";
                MinimumRoomSize.text = String.Empty;
                UpdateWeaponSystems();
            }
            else
            {
                ObjectSelectionPanel.SetActive(false);
                SelectionPanel.SetActive(false);
                WeaponSelectionPanel.SetActive(false);
            }
        }
        else
        {
            // The flag is false only if the canvas was open on the previous frame, so the cursor
            // and tip are reset once, on the first closed frame.
            if (!CanvasController.InitialBuildRoomsOpen)
            {
                Cursor.SetCursor(GlobalVariables.defaultCursor, Vector2.zero, CursorMode.Auto);
                CanvasController.HideInteractionTip();
            }
            CanvasController.InitialBuildRoomsOpen = true;
        }
    }

    /// <summary>
    /// GameObject.Find returns only active objects. Update calls this only while the build canvas
    /// is active and before UpdateWeaponSystems indexes the lists.
    /// </summary>
    private void InitializeWeaponBuilds()
    {
        if (!WeaponsInitialized)
        {
            for (int i = 0; i < 4; i++)
            {
                WeaponOptionsList.Add(GameObject.Find("WeaponOption_" + i));
                LeftWeaponButtonList.Add(GameObject.Find("LeftWeaponButton_" + i).GetComponent<Button>());
                RightWeaponButtonList.Add(GameObject.Find("RightWeaponButton_" + i).GetComponent<Button>());
                WeaponTextList.Add(GameObject.Find("WeaponText_" + i).GetComponent<Text>());
            }
            WeaponsInitialized = true;
        }
    }

    /// <summary>
    /// Slots below commanderShip.totalWeapons get the weapon's menu sprite and name. The rest are
    /// hidden along with their parent; for example, with 2 weapons, slots 2 and 3 are hidden. Both
    /// arrow buttons follow ResearchSystem.CanChangeWeapon.
    /// </summary>
    private void UpdateWeaponSystems()
    {
        WeaponSelectionPanel.SetActive(true);
        SelectionPanel.SetActive(false);
        ObjectSelectionPanel.SetActive(false);

        for (int i = 0; i < 4; i++)
        {
            if(i < Player.Commander.commanderShip.totalWeapons)
            {
                WeaponOptionsList[i].transform.parent.gameObject.SetActive(true);
                WeaponOptionsList[i].SetActive(true);
                WeaponOptionsList[i].GetComponent<Image>().sprite = Player.Commander.commanderShip.GetWeapon(i).GetMenuSprite();
                WeaponOptionsList[i].GetComponent<Image>().SetNativeSize();
                LeftWeaponButtonList[i].interactable = ResearchSystem.CanChangeWeapon();
                RightWeaponButtonList[i].interactable = ResearchSystem.CanChangeWeapon();

                WeaponTextList[i].text = Player.Commander.commanderShip.GetWeapon(i).GetName();
            }
            else
            {
                WeaponOptionsList[i].transform.parent.gameObject.SetActive(false);
                WeaponOptionsList[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Resetting the offset and both selections makes the panels start at the first entry, with
    /// that entry selected, for the newly chosen room.
    /// </summary>
    public void ChangeRoomSelection(bool IsIncreaseNextRoom)
    {
        PlayMouseClickButton();
        OptionOffset = 0;
        shipObjects.ship_objects.selectedObject = 0;
        shipObjects.ship_objects.selectedWall = 0;
        shipSelection.battleships.changeRoomSelection(IsIncreaseNextRoom);
    }

    public void PlayMouseOverButton()
    {
        sfx.playOneShotFx(GetComponent<AudioSource>(), Globals.GlobalVariables.menuHover, 1);
    }

    public void PlayMouseClickButton()
    {
        sfx.playOneShotFx(GetComponent<AudioSource>(), Globals.GlobalVariables.menuClick, 1);
    }

    /// <summary>
    /// The int from the button is cast straight to BuildSelections. The scroll and both selections
    /// reset, as on a room change.
    /// </summary>
    public void ChangeBuildSelection(int buildSelection)
    {
        OptionOffset = 0;
        shipObjects.ship_objects.selectedObject = 0;
        shipObjects.ship_objects.selectedWall = 0;
        shipSelection.battleships.currentBuildSelection = (BuildSelections)buildSelection;
        PlayMouseClickButton();
    }

    /// <summary>
    /// Fills the four wall slots from GetPreviewWallList. A slot is shown when Count &gt; i, and it
    /// reads entry i + OptionOffset, which stays in range while OptionOffset &lt;= Count - 4. For
    /// example, with 6 walls and offset 2, slots show walls 2 to 5.
    /// </summary>
    private void UpdateWallSelections()
    {
        List<Sprite> spriteList = shipSelection.battleships.GetPreviewWallList();
        Vector2 blankSelectionSizeVector = new Vector2(135, 101);
        for (int i = 0; i < 4; i++)
        {
            switch (i)
            {
                case 0:
                    if (spriteList.Count > i)
                    {
                        SelectionOption_0.GetComponent<Image>().sprite = spriteList[i + OptionOffset];
                        SelectionOption_0.GetComponent<Image>().rectTransform.sizeDelta = WallSizeVector;
                        SelectionOption_0.GetComponent<Image>().enabled = true;
                        // The slot holding the selected wall is made non-interactable to mark it.
                        SelectionOption_0.GetComponent<Button>().interactable = shipObjects.ship_objects.selectedWall == 0 + OptionOffset ? false : true;
                        SelectionOption_0.GetComponent<RectTransform>().sizeDelta = blankSelectionSizeVector;
                        // Child 0 is the background highlight that the object grid uses; wall
                        // slots keep it hidden.
                        SelectionOption_0.transform.GetChild(0).gameObject.SetActive(false);
                    }
                    else
                    {
                        SelectionOption_0.GetComponent<Image>().enabled = false;
                    }
                    break;

                case 1:
                    if (spriteList.Count > i)
                    {
                        SelectionOption_1.GetComponent<Image>().sprite = spriteList[i + OptionOffset];
                        SelectionOption_1.GetComponent<Image>().rectTransform.sizeDelta = WallSizeVector;
                        SelectionOption_1.GetComponent<Image>().enabled = true;
                        SelectionOption_1.GetComponent<Button>().interactable = shipObjects.ship_objects.selectedWall == 1 + OptionOffset ? false : true;
                        SelectionOption_1.GetComponent<RectTransform>().sizeDelta = blankSelectionSizeVector;
                        SelectionOption_1.transform.GetChild(0).gameObject.SetActive(false);
                    }
                    else
                    {
                        SelectionOption_1.GetComponent<Image>().enabled = false;
                    }
                    break;

                case 2:
                    if (spriteList.Count > i)
                    {
                        SelectionOption_2.GetComponent<Image>().sprite = spriteList[i + OptionOffset];
                        SelectionOption_2.GetComponent<Image>().rectTransform.sizeDelta = WallSizeVector;
                        SelectionOption_2.GetComponent<Image>().enabled = true;
                        SelectionOption_2.GetComponent<Button>().interactable = shipObjects.ship_objects.selectedWall == 2 + OptionOffset ? false : true;
                        SelectionOption_2.GetComponent<RectTransform>().sizeDelta = blankSelectionSizeVector;
                        SelectionOption_2.transform.GetChild(0).gameObject.SetActive(false);
                    }
                    else
                    {
                        SelectionOption_2.GetComponent<Image>().enabled = false;
                    }
                    break;

                case 3:

                    if (spriteList.Count > i)
                    {
                        SelectionOption_3.GetComponent<Image>().sprite = spriteList[i + OptionOffset];
                        SelectionOption_3.GetComponent<Image>().rectTransform.sizeDelta = WallSizeVector;
                        SelectionOption_3.GetComponent<Image>().enabled = true;
                        SelectionOption_3.GetComponent<Button>().interactable = shipObjects.ship_objects.selectedWall == 3 + OptionOffset ? false : true;
                        SelectionOption_3.GetComponent<RectTransform>().sizeDelta = blankSelectionSizeVector;
                        SelectionOption_3.transform.GetChild(0).gameObject.SetActive(false);
                    }
                    else
                    {
                        SelectionOption_3.GetComponent<Image>().enabled = false;
                    }
                    break;
            }
        }

        // Shows one more than GetMinimumRoomSize returns; for example, a returned 2 is shown as
        // "Minimum Size: 3".
        MinimumRoomSize.text = "Minimum Size: " + (shipSelection.ship_Selection.GetMinimumRoomSize() + 1);
        LeftMenuSelection.interactable = OptionOffset > 0 ? true : false;
        // The right arrow stays enabled while more than four walls remain from the offset; with 6
        // walls it disables once the offset reaches 2.
        RightMenuSelection.interactable = spriteList.Count - OptionOffset > 4 ? true : false;
    }

    /// <summary>
    /// option is a slot index; the stored value is the list index, slot + OptionOffset. In the power
    /// armor menu, option is the armor bought: 0 light, 1 medium, 2 heavy. Other modes ignore the click.
    /// </summary>
    public void SelectOption(int option)
    {
        switch (battleships.currentBuildSelection)
        {
            case BuildSelections.ObjectSelection:
                PlayMouseClickButton();
                shipObjects.ship_objects.selectedObject = option + OptionOffset;
                break;
            case BuildSelections.WallSelection:
                PlayMouseClickButton();
                shipObjects.ship_objects.selectedWall = option + OptionOffset;
                break;
            case BuildSelections.PowerArmorSelection:
                PlayMouseClickButton();
                // Any option other than 0 or 1 falls through to the heavy power armor texture.
                battleships.purchasePersonalShip(option, option == 0 ? GlobalVariables.lightPowerArmorTexture : option == 1 ? GlobalVariables.mediumPowerArmorTexture : GlobalVariables.heavyPowerArmorTexture);
                break;
        }
    }

    /// <summary>
    /// Fills the twelve object slots from GetObjectList, keeping the selected object visible by
    /// moving the offset two at a time. A list of 12 or fewer always shows from offset 0. When the
    /// offset has passed the selection, the grid scrolls back here.
    /// </summary>
    private void UpdateObjectSelections()
    {
        List<Sprite> spriteList = shipSelection.battleships.GetObjectList();
        if (spriteList.Count <= 4 * 3)
        {
            OptionOffset = 0;
        }
        else
        {
            if (OptionOffset > shipObjects.ship_objects.selectedObject)
            {
                OptionOffset = OptionOffset - 2;
            }
        }
        Vector2 blankSelectionSizeVector = new Vector2(60, 32);
        Vector3 objSelectionDefaultScale = new Vector3((float)0.48, (float)0.48, (float)0.48);
        // 0.48 × 2.083 ≈ 1, so the background child ends up at roughly its unscaled size while the
        // icon itself is shrunk.
        Vector3 sizeSelectedScale = new Vector3((float)2.083, (float)2.083, (float)2.083);

        for (int i = 0; i < 12; i++)
        {
            if (spriteList.Count > i + OptionOffset)
            {
                ObjectSelections[i].SetActive(true);
                if (ObjectSelections[i] != null)
                {
                    ObjectSelections[i].GetComponent<Image>().sprite = spriteList[i + OptionOffset];
                    ObjectSelections[i].GetComponent<Image>().SetNativeSize();
                    ObjectSelections[i].GetComponent<Image>().enabled = true;
                    // The selected slot is made non-interactable, and that state then picks its
                    // blue background; every other slot gets the white tint.
                    ObjectSelections[i].GetComponent<Button>().interactable = shipObjects.ship_objects.selectedObject == i + OptionOffset ? false : true;
                    ObjectSelections[i].GetComponent<RectTransform>().localScale = objSelectionDefaultScale;
                    ObjectSelections[i].transform.GetChild(0).GetComponent<RectTransform>().localScale = sizeSelectedScale;
                    ObjectSelections[i].transform.GetChild(0).gameObject.SetActive(true);
                    if(!ObjectSelections[i].GetComponent<Button>().interactable)
                    {
                        ObjectSelections[i].transform.GetChild(0).GetComponent<Image>().color = blueBGColor;
                    }
                    else
                    {
                        ObjectSelections[i].transform.GetChild(0).GetComponent<Image>().color = whiteBGColor;
                    }
                }
            }
            else
            {
                ObjectSelections[i].SetActive(false);
            }
        }

        LeftObjectMenuSelection.interactable = OptionOffset > 0 ? true : false;
        // Enabled while more than twelve entries remain from the offset. For example, with 16
        // objects, offset 2 leaves 14 (enabled) and offset 4 leaves 12 (disabled).
        RightObjectMenuSelection.interactable = spriteList.Count - OptionOffset > 4 * 3 ? true : false;

        // When the selection lies beyond the last visible slot, the offset moves forward by 2. The
        // grid shows this on the next frame; for example, selection 13 at offset 0 gives offset 2.
        if (shipObjects.ship_objects.selectedObject > OptionOffset + 11)
        {
            OptionOffset = OptionOffset + 2;
        }
    }

    /// <summary>
    /// Scrolls the active panel and drags the selection by the same step, so it stays inside the
    /// visible window. For example, walls at offset 0 with wall 0 selected become offset 1 with
    /// wall 1 selected. Objects at offset 2 with object 13 selected, scrolled back, become offset 0
    /// with object 11 selected. Other modes only play the click.
    /// </summary>
    public void IncreaseSelectionOption(bool IsIncrease)
    {
        PlayMouseClickButton();
        
        // If this is a wall build selection, 1:1 + or -
        if (battleships.currentBuildSelection == BuildSelections.WallSelection)
        {
            if (IsIncrease)
            {
                OptionOffset = OptionOffset + 1;
            }
            else
            {
                OptionOffset = OptionOffset - 1;
            }

            if (shipObjects.ship_objects.selectedWall < OptionOffset)
            {
                shipObjects.ship_objects.selectedWall = shipObjects.ship_objects.selectedWall + 1;
            }
            else if (shipObjects.ship_objects.selectedWall >= OptionOffset + 4)
            {
                shipObjects.ship_objects.selectedWall = shipObjects.ship_objects.selectedWall - 1;
            }
        }
        else if(battleships.currentBuildSelection == BuildSelections.ObjectSelection)
        {
            if (IsIncrease)
            {
                OptionOffset = OptionOffset + 2;
            }
            else
            {
                OptionOffset = OptionOffset - 2;
            }

            if (shipObjects.ship_objects.selectedObject < OptionOffset)
            {
                shipObjects.ship_objects.selectedObject = shipObjects.ship_objects.selectedObject + 2;
            }
            else if (shipObjects.ship_objects.selectedObject >= OptionOffset + (4 * 3))
            {
                shipObjects.ship_objects.selectedObject = shipObjects.ship_objects.selectedObject - 2;
            }
        }
    }

    /// <summary>
    /// Each of the four handlers passes its fixed slot to ChangeBattleshipWeapon, then refreshes
    /// the turret tooltip so it shows that slot's new weapon.
    /// </summary>
    public void IncreaseWeaponOption_0(bool isIncrease)
    {
        Player.Commander.commanderShip.ChangeBattleshipWeapon(isIncrease, 0);
        MouseOverTurret(0);
    }

    public void IncreaseWeaponOption_1(bool isIncrease)
    {
        Player.Commander.commanderShip.ChangeBattleshipWeapon(isIncrease, 1);
        MouseOverTurret(1);
    }

    public void IncreaseWeaponOption_2(bool isIncrease)
    {
        Player.Commander.commanderShip.ChangeBattleshipWeapon(isIncrease, 2);
        MouseOverTurret(2);
    }

    public void IncreaseWeaponOption_3(bool isIncrease)
    {
        Player.Commander.commanderShip.ChangeBattleshipWeapon(isIncrease, 3);
        MouseOverTurret(3);
    }

    /// <summary>
    /// Builds the demolish warning from the doomed room's name in upper case. For crew quarters, it
    /// blocks removal when the remaining beds cannot hold the current crew.
    /// </summary>
    private void UpdateDestroyRoomPrompt()
    {
        WalkMap.walkPositions destroyingRoom = ship_Selection.GetDestroyedRoomWalkPosition();

        WarningDestoryRoomText.text = battleships.SelectedRoomName((int)destroyingRoom, false).ToUpper() + "\n";

        if (destroyingRoom == WalkMap.walkPositions.CREW_QUARTERS)
        {
            List<shipObjects.ship_object> destroyedRoomObjects = ship_Selection.GetDestroyedRoomObjects();
            if (destroyedRoomObjects != null)
            {
                int currentCrew = CrewMembers.CompleteCrew.currentCrew.Count;
                int removingBunks = 0;
                // A single bed counts as one bunk and a double bed as two.
                foreach (shipObjects.ship_object shipObj in destroyedRoomObjects)
                {
                    if (shipObj is shipObjects.crew_bed)
                    {
                        removingBunks++;
                    }
                    else if(shipObj is shipObjects.crew_bed_double)
                    {
                        removingBunks = removingBunks + 2;
                    }
                }

                // Example: max crew 8 and current crew 7, with one double and one single bed in
                // the room, gives 7 > 8 - 3, so confirming is disabled. If the object list is
                // null, the button keeps its previous state.
                if (currentCrew > (CrewMembers.CompleteCrew.maxCrewSize - removingBunks))
                {
                    WarningDestoryRoomText.text += "Cannot remove room due to current crew size.";
                    ConfirmDeleteRoomButton.interactable = false;
                }
                else
                {
                    ConfirmDeleteRoomButton.interactable = true;
                }
            }
        }
        else
        {
            ConfirmDeleteRoomButton.interactable = true;
        }
    }

    /// <summary>
    /// Shows the tooltip for a slot that holds a weapon, at that slot's x position and a fixed y of
    /// 135. A slot past the weapon count hides it instead.
    /// </summary>
    public void MouseOverTurret(int weaponSlot)
    {
        List<BattleshipWeapon> weaponSystems = Player.Commander.commanderShip.GetWeapons();
        if(weaponSlot < weaponSystems.Count)
        {
            sfx.playOneShotFx(GetComponent<AudioSource>(), Globals.GlobalVariables.menuHover, 1);
            BattleshipWeapon weaponSystem = weaponSystems[weaponSlot];
            turretTooltip.SetActive(true);
            turretTooltip.transform.localPosition = new Vector3(WeaponOptionsList[weaponSlot].transform.localPosition.x, 135);
            turretTooltipTitle.text = weaponSystem.GetName();
            turretTooltipDescription.text = weaponSystem.GetDmgText();
        }
        else
        {
            HideTurretPanel();
        }
    }

    public void HideTurretPanel()
    {
        turretTooltip.SetActive(false);
    }

    /// <summary>
    /// Removes the room and plays the optional sound. It then clears destroyPrompt so Update hides
    /// the demolish panel on the next frame.
    /// </summary>
    public void DestroyRoom()
    {
        PlayMouseClickButton();
        ship_Selection.removeRoom();
        if (DestroyRoomSoundEffect != null)
        {
            sfx.playOneShotFx(GetComponent<AudioSource>(), DestroyRoomSoundEffect, 1);
        }
        battleships.destroyPrompt = false;
    }

    public void CancelDestroyRoom()
    {
        PlayMouseClickButton();
        battleships.destroyPrompt = false;
    }

    /// <summary>
    /// objectSelectionId is a grid slot; the entry shown is slot + OptionOffset. Its object type
    /// picks the tooltip text from ObjectList.ObjectTypeData. The tooltip appears only in object
    /// mode and is hidden otherwise.
    /// </summary>
    public void MouseOverSelectionPanel(int objectSelectionId)
    {
        List<Sprite> spriteList = shipSelection.battleships.GetObjectList();
        List<Globals.ObjectList.ObjectTypes> objectTypeList = shipSelection.battleships.GetObjectTypeList();
        if (spriteList.Count > objectSelectionId && objectTypeList.Count > objectSelectionId && battleships.currentBuildSelection == BuildSelections.ObjectSelection)
        {
            shipObjects.ObjectTooltipData objTypeData = Globals.ObjectList.ObjectTypeData[objectTypeList[objectSelectionId + OptionOffset]];
            objectSelectionTitleText.text = objTypeData.ObjectDisplayName;
            objectSelectionDescriptionText.text = objTypeData.ObjectDescription;
            objectSelectionBonusesText.text = objTypeData.ModifierText;
            objectSelectionImage.sprite = spriteList[objectSelectionId + OptionOffset];
            objectSelectionImage.SetNativeSize();
            ObjectTooltip.SetActive(true);
            PlayMouseOverButton();
        }
        else
        {
            ObjectTooltip.SetActive(false);
        }
    }

    public void HideSelectionPanel()
    {
        ObjectTooltip.SetActive(false);
    }
}
