// The start: a console program that plays the Unity engine player's part for the game's scripts.
// It boots scene 0, creates each scene's scripts when the scene loads, runs frames and takes the
// player's commands on standard input, one a line (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class ConsolePlayer
{
    /// <summary>
    /// The scripts each scene holds from its start, as "object:type", in the order they start (the
    /// engine's script execution order): the screens' scripts sit on the canvases that the code finds
    /// by name ("object:" a screen with no script of its own, "canvas/object" a control on a screen, a
    /// button named after the handler it is wired to); every scene has __mainGame.
    /// </summary>
    static readonly Dictionary<int, string[]> scenes = new Dictionary<int, string[]>
    {
        { 0, new[] { "GameManager:__mainGame" } },
        { 1, new[] { "GameManager:__mainGame", "TitleMenuCanvas:TitleScreenScript", "LoadMainGameCanvas:LoadGameScript", "SettingsCanvas:SettingsCanvasScript" } },
        { 2, new[] { "TutorialCanvas:TutorialScript", "GameManager:__mainGame", "IntroCanvas:IntroGameSystem.IntroCanvasScript", "ActiveTutorialsPanel:ActiveTutorialsScript" } },
        { 4, new[] { "TutorialCanvas:TutorialScript", "GameManager:__mainGame", "TopOverlayCanvas:TopOverlayScript", "BottomOverlayCanvas:BottomOverlayScript",
            "OptionsCanvas:OptionsCanvas", "CombatCanvas:CombatCanvasControls", "EarthCanvas:EarthControls.EarthCanvasScript",
            "ShipManagementCanvas:ShipManagement", "RecruitmentCanvas:recruitmentScript", "SaveGameCanvas:SaveGameScript",
            "LoadGameCanvas:LoadGameScript", "ResearchCanvas:ResearchCanvasScript", "CrewManagementCanvas:CrewManagement",
            "RewardCanvas:RewardScript", "GalaxyTravelCanvas:JumpSelection",
            "BuildRoomsCanvas:BuildRooms", "ChangeNamePanel:ChangeName", "SettingsCanvas:SettingsCanvasScript",
            "mainShipExplosion:MainShipExplosion", "EventManageScripts:EventGameSystem.EventScript", "DemandCanvas:EventGameSystem.DemandScript",
            "EventManagerCanvas:", "EventManagerCanvas/EventMainText:", "EventManagerCanvas/EventButton_0/EventButtonText_0:",
            "EventManagerCanvas/EventButton_1/EventButtonText_1:", "EventManagerCanvas/EventButton_2/EventButtonText_2:",
            "SectorTravelCanvas:SectorSystem.SectorTravelScript", "ActiveTutorialsPanel:ActiveTutorialsScript", "ShipLostPanel:",
            "ShipLostPanel/OptionsCanvas.ConfirmShipConfirmation:UnityEngine.UI.Button", "ShipReturnedPanel:" } },
    };

    /// <summary>
    /// The toggles whose value-changed event the scenes wire to a handler: the toggle's object name and
    /// TYPE.METHOD, run on the scene object holding TYPE as `press` does.
    /// </summary>
    static readonly Dictionary<string, string> toggles = new Dictionary<string, string>
    {
        { "SkipIntroToggle", "TitleScreenScript.SkipIntro" }, { "SkipTutorialToggle", "TitleScreenScript.SkipTutorial" },
        { "AutoSaveToggle", "SettingsCanvasScript.OnAutoSaveToggle" }, { "ScreenShakeToggle", "SettingsCanvasScript.OnScreenShakeToggle" },
        { "FullScreenToggle", "SettingsCanvasScript.OnFullScreenToggle" }, { "PushCameraToggle", "SettingsCanvasScript.OnPushCameraToggle" },
        { "FixNeedsToggle", "CrewManagement.OnCrewFixNeedsToggle" }, { "RemoveAIOrderToggle", "CrewManagement.OnRemoveAIOrderToggle" },
        { "roomLightsRemainOn", "ShipManagement.ChangeRemainLights" },
    };

    /// <summary>
    /// The buttons whose state the scripts set: the button's path on its screen and the handler the
    /// scene wires to it, as `press` names it (with no ARG, whatever ARG it is pressed with). Each
    /// stands on its screen from the scene's start; as in the engine, a handler whose buttons are all
    /// hidden, disabled or not interactable does not run. Any other handler's buttons stand on the
    /// screen holding its script, and are hidden with it; with no such screen in the scene, there are none.
    /// </summary>
    static readonly Dictionary<string, string> buttons = new Dictionary<string, string>
    {
        { "TitleMenuCanvas/ContinueButton", "TitleScreenScript.Continue" }, // TitleScreenScript.cs:62
        { "OptionsCanvas/SaveButton", "OptionsCanvas.SaveGame" }, // OptionsCanvas.cs:96
        { "OptionsCanvas/AbandonButton", "OptionsCanvas.OpenChangeShipConfirmation" }, // OptionsCanvas.cs:61, 99
        { "OptionsCanvas/ConfirmAbandonShipPanel/ConfirmButton", "OptionsCanvas.ConfirmShipConfirmation" }, // OptionsCanvas.cs:200
        { "ShipLostPanel/OptionsCanvas.ConfirmShipConfirmation", "OptionsCanvas.ConfirmShipConfirmation" }, // CanvasController.cs:427
        { "EarthCanvas/BuildRoomsButton", "EarthControls.EarthCanvasScript.OpenBuildRoomsOptions" }, // EarthCanvasScript.cs:59
        { "EarthCanvas/RecruitButton", "EarthControls.EarthCanvasScript.OpenRecruitOptions" }, // EarthCanvasScript.cs:60
        { "TutorialCanvas/TutorialAcceptTutorialReward", "TutorialScript.CompleteTutorial" }, // TutorialScript.cs:50-53
        { "TutorialCanvas/TutorialNoRewardClose", "TutorialScript.CompleteTutorial" }, // TutorialScript.cs:57
        { "TutorialCanvas/TutorialCloseTutorial", "TutorialScript.LowerUncompletedTutorial" }, // TutorialScript.cs:56
        { "TopOverlayCanvas/ShipStatusPanel/PauseButton", "TopOverlayScript.PauseGame" }, // TopOverlayScript.cs:184
        { "TopOverlayCanvas/ShipStatusPanel/NormalSpeedButton", "TopOverlayScript.NormalSpeed" },
        { "TopOverlayCanvas/ShipStatusPanel/FastSpeedButton", "TopOverlayScript.FastSpeed" },
        { "TopOverlayCanvas/ShipStatusPanel/ZoomInButton", "TopOverlayScript.ZoomIn" },
        { "TopOverlayCanvas/ShipStatusPanel/ZoomOutButton", "TopOverlayScript.ZoomOut" },
        { "TopOverlayCanvas/FTLButton", "TopOverlayScript.EngageFTL" }, // TopOverlayScript.cs:275, 300, 306
        { "EventManagerCanvas/EventButton_0", "EventGameSystem.EventScript.ChooseOption 0" }, // EventDef.cs:144-156, CombatDef.cs:65-101
        { "EventManagerCanvas/EventButton_1", "EventGameSystem.EventScript.ChooseOption 1" },
        { "EventManagerCanvas/EventButton_2", "EventGameSystem.EventScript.ChooseOption 2" },
        { "BottomOverlayCanvas/ResearchButton", "BottomOverlayScript.ViewResearchCanvas" }, // BottomOverlayScript.cs:443
        { "BottomOverlayCanvas/CrewButton", "BottomOverlayScript.ViewCrewManagementCanvas" }, // BottomOverlayScript.cs:444
        { "BottomOverlayCanvas/ShipButton", "BottomOverlayScript.ViewShipManagementCanvas" }, // BottomOverlayScript.cs:445
        { "BottomOverlayCanvas/CrewNeedsPanel/NeedsButton", "BottomOverlayScript.NeedsSelected" }, // BottomOverlayScript.cs:1249
        { "BottomOverlayCanvas/CrewNeedsPanel/ScheduleButton", "BottomOverlayScript.ScheduleSelected" }, // BottomOverlayScript.cs:1250
        { "BottomOverlayCanvas/CrewNeedsPanel/SkillsButton", "BottomOverlayScript.SkillsSelected" }, // BottomOverlayScript.cs:1251
        { "BottomOverlayCanvas/CrewSkillsPanel/NeedsButton", "BottomOverlayScript.NeedsSelected" }, // BottomOverlayScript.cs:1265
        { "BottomOverlayCanvas/CrewSkillsPanel/ScheduleButton", "BottomOverlayScript.ScheduleSelected" }, // BottomOverlayScript.cs:1266
        { "BottomOverlayCanvas/CrewSkillsPanel/SkillsButton", "BottomOverlayScript.SkillsSelected" }, // BottomOverlayScript.cs:1267
        { "BottomOverlayCanvas/CrewSkillsPanel/BottomRepairSkillsBG", "BottomOverlayScript.UpgradeRepairButton" }, // BottomOverlayScript.cs:1300
        { "BottomOverlayCanvas/CrewSkillsPanel/BottomServicesSkillsBG", "BottomOverlayScript.UpgradeServicesButton" }, // BottomOverlayScript.cs:1301
        { "BottomOverlayCanvas/CrewSkillsPanel/BottomTargetingSkillsBG", "BottomOverlayScript.UpgradeTargetingButton" }, // BottomOverlayScript.cs:1302
        { "BottomOverlayCanvas/CrewSkillsPanel/BottomPilotingSkillsBG", "BottomOverlayScript.UpgradePilotingButton" }, // BottomOverlayScript.cs:1303
        { "BottomOverlayCanvas/CrewSkillsPanel/BottomHealingSkillsBG", "BottomOverlayScript.UpgradeHealingButton" }, // BottomOverlayScript.cs:1304
        { "BottomOverlayCanvas/CrewSkillsPanel/BottomConsolesSkillsBG", "BottomOverlayScript.UpgradeConsoleButton" }, // BottomOverlayScript.cs:1305
        { "BottomOverlayCanvas/CrewMissionsPanel/NeedsButton", "BottomOverlayScript.NeedsSelected" }, // BottomOverlayScript.cs:1322
        { "BottomOverlayCanvas/CrewMissionsPanel/MissionsButton", "BottomOverlayScript.ScheduleSelected" }, // BottomOverlayScript.cs:1323
        { "BottomOverlayCanvas/CrewMissionsPanel/SkillsButton", "BottomOverlayScript.SkillsSelected" }, // BottomOverlayScript.cs:1324
        { "BottomOverlayCanvas/CrewSchedulePanel/NeedsButton", "BottomOverlayScript.NeedsSelected" }, // BottomOverlayScript.cs:1330
        { "BottomOverlayCanvas/CrewSchedulePanel/ScheduleButton", "BottomOverlayScript.ScheduleSelected" }, // BottomOverlayScript.cs:1331
        { "BottomOverlayCanvas/CrewSchedulePanel/SkillsButton", "BottomOverlayScript.SkillsSelected" }, // BottomOverlayScript.cs:1332
        { "BottomOverlayCanvas/FlightCrewOptions/FCFreeTimeButton", "BottomOverlayScript.ChangeJob 0" }, // BottomOverlayScript.cs:1401
        { "BottomOverlayCanvas/FlightCrewOptions/FCFlightConsolesButton", "BottomOverlayScript.ChangeJob 1" }, // BottomOverlayScript.cs:1404
        { "BottomOverlayCanvas/FlightCrewOptions/FCMedbayButton", "BottomOverlayScript.ChangeJob 2" }, // BottomOverlayScript.cs:1407 (and :465)
        { "BottomOverlayCanvas/FlightCrewOptions/FCSensorsButton", "BottomOverlayScript.ChangeJob 3" }, // BottomOverlayScript.cs:1410
        { "BottomOverlayCanvas/FlightCrewOptions/FCWeaponSystemsButton", "BottomOverlayScript.ChangeJob 4" }, // BottomOverlayScript.cs:1413
        { "BottomOverlayCanvas/FlightCrewOptions/FCCommandButton", "BottomOverlayScript.ChangeJob 5" }, // BottomOverlayScript.cs:1416
        { "BottomOverlayCanvas/MechanicOptions/MechanicFreeTimeButton", "BottomOverlayScript.ChangeJob 0" }, // BottomOverlayScript.cs:1426
        { "BottomOverlayCanvas/MechanicOptions/MaintainEnginesButton", "BottomOverlayScript.ChangeJob 1" }, // BottomOverlayScript.cs:1429
        { "BottomOverlayCanvas/MechanicOptions/MaintainFightersButton", "BottomOverlayScript.ChangeJob 2" }, // BottomOverlayScript.cs:1435 (and :468)
        { "BottomOverlayCanvas/MechanicOptions/MaintainEquipmentButton", "BottomOverlayScript.ChangeJob 3" }, // BottomOverlayScript.cs:1438
        { "CrewManagementCanvas/CrewManagementFlightCrewButton", "CrewManagement.SelectFlightCrewType" }, // CrewManagement.cs:471
        { "CrewManagementCanvas/CrewManagementMechanicButton", "CrewManagement.SelectMechanicType" }, // CrewManagement.cs:472
        { "CrewManagementCanvas/CrewManagementPilotButton", "CrewManagement.SelectPilotType" }, // CrewManagement.cs:473 (and :475)
        { "CrewManagementCanvas/CrewManagementNeedsButton", "CrewManagement.SelectNeedsViewType" }, // CrewManagement.cs:507
        { "CrewManagementCanvas/CrewManagementAttributesButton", "CrewManagement.SelectPersonalityViewType" }, // CrewManagement.cs:508
        { "CrewManagementCanvas/CrewManagementScheduleButton", "CrewManagement.SelectScheduleViewType" }, // CrewManagement.cs:510
        { "CrewManagementCanvas/CrewManagementSkillsButton", "CrewManagement.SelectSkillsViewType" }, // CrewManagement.cs:511
        { "CrewManagementCanvas/UpCrewButton", "CrewManagement.ChangeCrewSelectedOffset false" }, // CrewManagement.cs:491 (and :499)
        { "CrewManagementCanvas/DownCrewButton", "CrewManagement.ChangeCrewSelectedOffset true" }, // CrewManagement.cs:492 (and :500)
        { "CrewManagementCanvas/Group 0/CrewSelectionButton_0", "CrewManagement.ChangeSelectedCrewId 0" }, // CrewManagement.cs:1010 (and :774-780)
        { "CrewManagementCanvas/Group 1/CrewSelectionButton_1", "CrewManagement.ChangeSelectedCrewId 1" }, // CrewManagement.cs:1010 (and :774-780)
        { "CrewManagementCanvas/Group 2/CrewSelectionButton_2", "CrewManagement.ChangeSelectedCrewId 2" }, // CrewManagement.cs:1010 (and :774-780)
        { "CrewManagementCanvas/Group 3/CrewSelectionButton_3", "CrewManagement.ChangeSelectedCrewId 3" }, // CrewManagement.cs:1010 (and :774-780)
        { "CrewManagementCanvas/Group 4/CrewSelectionButton_4", "CrewManagement.ChangeSelectedCrewId 4" }, // CrewManagement.cs:1010 (and :774-780)
        { "CrewManagementCanvas/Group 5/CrewSelectionButton_5", "CrewManagement.ChangeSelectedCrewId 5" }, // CrewManagement.cs:1010 (and :774-780)
        { "CrewManagementCanvas/Group 6/CrewSelectionButton_6", "CrewManagement.ChangeSelectedCrewId 6" }, // CrewManagement.cs:1010 (and :774-780)
        { "CrewManagementCanvas/FlightCrewFreetime", "CrewManagement.ChangeJob 0" }, // CrewManagement.cs:662
        { "CrewManagementCanvas/FlightConsoles", "CrewManagement.ChangeJob 1" }, // CrewManagement.cs:663
        { "CrewManagementCanvas/Medbay", "CrewManagement.ChangeJob 2" }, // CrewManagement.cs:664 (and :611)
        { "CrewManagementCanvas/Shields", "CrewManagement.ChangeJob 3" }, // CrewManagement.cs:665
        { "CrewManagementCanvas/WeaponSystem", "CrewManagement.ChangeJob 4" }, // CrewManagement.cs:666
        { "CrewManagementCanvas/FlightCommand", "CrewManagement.ChangeJob 5" }, // CrewManagement.cs:667
        { "CrewManagementCanvas/MechanicFreetime", "CrewManagement.ChangeJob 0" }, // CrewManagement.cs:671
        { "CrewManagementCanvas/MaintainEngines", "CrewManagement.ChangeJob 1" }, // CrewManagement.cs:672
        { "CrewManagementCanvas/MaintainFighters", "CrewManagement.ChangeJob 2" }, // CrewManagement.cs:673 (and :609)
        { "CrewManagementCanvas/MaintainEquipment", "CrewManagement.ChangeJob 3" }, // CrewManagement.cs:674
        { "CrewManagementCanvas/Group 0/CrewManagementConsolesSkills_0", "CrewManagement.UpgradeConsoleButton 0" }, // CrewManagement.cs:735
        { "CrewManagementCanvas/Group 0/CrewManagementHealingSkills_0", "CrewManagement.UpgradeHealingButton 0" }, // CrewManagement.cs:736
        { "CrewManagementCanvas/Group 0/CrewManagementPilotingSkills_0", "CrewManagement.UpgradePilotingButton 0" }, // CrewManagement.cs:737
        { "CrewManagementCanvas/Group 0/CrewManagementRepairSkills_0", "CrewManagement.UpgradeRepairButton 0" }, // CrewManagement.cs:738
        { "CrewManagementCanvas/Group 0/CrewManagementServicesSkills_0", "CrewManagement.UpgradeServicesButton 0" }, // CrewManagement.cs:739
        { "CrewManagementCanvas/Group 0/CrewManagementTargetingSkills_0", "CrewManagement.UpgradeTargetingButton 0" }, // CrewManagement.cs:740
        { "CrewManagementCanvas/Group 1/CrewManagementConsolesSkills_1", "CrewManagement.UpgradeConsoleButton 1" }, // CrewManagement.cs:735
        { "CrewManagementCanvas/Group 1/CrewManagementHealingSkills_1", "CrewManagement.UpgradeHealingButton 1" }, // CrewManagement.cs:736
        { "CrewManagementCanvas/Group 1/CrewManagementPilotingSkills_1", "CrewManagement.UpgradePilotingButton 1" }, // CrewManagement.cs:737
        { "CrewManagementCanvas/Group 1/CrewManagementRepairSkills_1", "CrewManagement.UpgradeRepairButton 1" }, // CrewManagement.cs:738
        { "CrewManagementCanvas/Group 1/CrewManagementServicesSkills_1", "CrewManagement.UpgradeServicesButton 1" }, // CrewManagement.cs:739
        { "CrewManagementCanvas/Group 1/CrewManagementTargetingSkills_1", "CrewManagement.UpgradeTargetingButton 1" }, // CrewManagement.cs:740
        { "CrewManagementCanvas/Group 2/CrewManagementConsolesSkills_2", "CrewManagement.UpgradeConsoleButton 2" }, // CrewManagement.cs:735
        { "CrewManagementCanvas/Group 2/CrewManagementHealingSkills_2", "CrewManagement.UpgradeHealingButton 2" }, // CrewManagement.cs:736
        { "CrewManagementCanvas/Group 2/CrewManagementPilotingSkills_2", "CrewManagement.UpgradePilotingButton 2" }, // CrewManagement.cs:737
        { "CrewManagementCanvas/Group 2/CrewManagementRepairSkills_2", "CrewManagement.UpgradeRepairButton 2" }, // CrewManagement.cs:738
        { "CrewManagementCanvas/Group 2/CrewManagementServicesSkills_2", "CrewManagement.UpgradeServicesButton 2" }, // CrewManagement.cs:739
        { "CrewManagementCanvas/Group 2/CrewManagementTargetingSkills_2", "CrewManagement.UpgradeTargetingButton 2" }, // CrewManagement.cs:740
        { "CrewManagementCanvas/Group 3/CrewManagementConsolesSkills_3", "CrewManagement.UpgradeConsoleButton 3" }, // CrewManagement.cs:735
        { "CrewManagementCanvas/Group 3/CrewManagementHealingSkills_3", "CrewManagement.UpgradeHealingButton 3" }, // CrewManagement.cs:736
        { "CrewManagementCanvas/Group 3/CrewManagementPilotingSkills_3", "CrewManagement.UpgradePilotingButton 3" }, // CrewManagement.cs:737
        { "CrewManagementCanvas/Group 3/CrewManagementRepairSkills_3", "CrewManagement.UpgradeRepairButton 3" }, // CrewManagement.cs:738
        { "CrewManagementCanvas/Group 3/CrewManagementServicesSkills_3", "CrewManagement.UpgradeServicesButton 3" }, // CrewManagement.cs:739
        { "CrewManagementCanvas/Group 3/CrewManagementTargetingSkills_3", "CrewManagement.UpgradeTargetingButton 3" }, // CrewManagement.cs:740
        { "CrewManagementCanvas/Group 4/CrewManagementConsolesSkills_4", "CrewManagement.UpgradeConsoleButton 4" }, // CrewManagement.cs:735
        { "CrewManagementCanvas/Group 4/CrewManagementHealingSkills_4", "CrewManagement.UpgradeHealingButton 4" }, // CrewManagement.cs:736
        { "CrewManagementCanvas/Group 4/CrewManagementPilotingSkills_4", "CrewManagement.UpgradePilotingButton 4" }, // CrewManagement.cs:737
        { "CrewManagementCanvas/Group 4/CrewManagementRepairSkills_4", "CrewManagement.UpgradeRepairButton 4" }, // CrewManagement.cs:738
        { "CrewManagementCanvas/Group 4/CrewManagementServicesSkills_4", "CrewManagement.UpgradeServicesButton 4" }, // CrewManagement.cs:739
        { "CrewManagementCanvas/Group 4/CrewManagementTargetingSkills_4", "CrewManagement.UpgradeTargetingButton 4" }, // CrewManagement.cs:740
        { "CrewManagementCanvas/Group 5/CrewManagementConsolesSkills_5", "CrewManagement.UpgradeConsoleButton 5" }, // CrewManagement.cs:735
        { "CrewManagementCanvas/Group 5/CrewManagementHealingSkills_5", "CrewManagement.UpgradeHealingButton 5" }, // CrewManagement.cs:736
        { "CrewManagementCanvas/Group 5/CrewManagementPilotingSkills_5", "CrewManagement.UpgradePilotingButton 5" }, // CrewManagement.cs:737
        { "CrewManagementCanvas/Group 5/CrewManagementRepairSkills_5", "CrewManagement.UpgradeRepairButton 5" }, // CrewManagement.cs:738
        { "CrewManagementCanvas/Group 5/CrewManagementServicesSkills_5", "CrewManagement.UpgradeServicesButton 5" }, // CrewManagement.cs:739
        { "CrewManagementCanvas/Group 5/CrewManagementTargetingSkills_5", "CrewManagement.UpgradeTargetingButton 5" }, // CrewManagement.cs:740
        { "CrewManagementCanvas/Group 6/CrewManagementConsolesSkills_6", "CrewManagement.UpgradeConsoleButton 6" }, // CrewManagement.cs:735
        { "CrewManagementCanvas/Group 6/CrewManagementHealingSkills_6", "CrewManagement.UpgradeHealingButton 6" }, // CrewManagement.cs:736
        { "CrewManagementCanvas/Group 6/CrewManagementPilotingSkills_6", "CrewManagement.UpgradePilotingButton 6" }, // CrewManagement.cs:737
        { "CrewManagementCanvas/Group 6/CrewManagementRepairSkills_6", "CrewManagement.UpgradeRepairButton 6" }, // CrewManagement.cs:738
        { "CrewManagementCanvas/Group 6/CrewManagementServicesSkills_6", "CrewManagement.UpgradeServicesButton 6" }, // CrewManagement.cs:739
        { "CrewManagementCanvas/Group 6/CrewManagementTargetingSkills_6", "CrewManagement.UpgradeTargetingButton 6" }, // CrewManagement.cs:740
        { "CrewManagementCanvas/RemoveFromCrewButton", "CrewManagement.RemoveCrewMemberFromShip" }, // CrewManagement.cs:829 (and :823, :847, :866)
        { "CrewManagementCanvas/ChangeNameButton", "CrewManagement.OpenChangeNamePanel" }, // CrewManagement.cs:871 (and :852)
        { "BuildRoomsCanvas/WallCreationObject", "BuildRooms.ChangeBuildSelection 0" }, // BuildRooms.cs:149
        { "BuildRoomsCanvas/ObjectMenuObject", "BuildRooms.ChangeBuildSelection 1" }, // BuildRooms.cs:151
        { "BuildRoomsCanvas/DestroyMenuGameObject", "BuildRooms.ChangeBuildSelection 2" }, // BuildRooms.cs:148
        { "BuildRoomsCanvas/PowerArmorMenuObject", "BuildRooms.ChangeBuildSelection 3" }, // BuildRooms.cs:147
        { "BuildRoomsCanvas/TurretMenuObject", "BuildRooms.ChangeBuildSelection 4" }, // BuildRooms.cs:150
        { "BuildRoomsCanvas/LeftMenuSelection", "BuildRooms.IncreaseSelectionOption false" }, // BuildRooms.cs:372
        { "BuildRoomsCanvas/RightMenuSelection", "BuildRooms.IncreaseSelectionOption true" }, // BuildRooms.cs:373
        { "BuildRoomsCanvas/LeftObjectMenuSelection", "BuildRooms.IncreaseSelectionOption false" }, // BuildRooms.cs:455
        { "BuildRoomsCanvas/RightObjectMenuSelection", "BuildRooms.IncreaseSelectionOption true" }, // BuildRooms.cs:457
        { "BuildRoomsCanvas/Group 0/LeftWeaponButton_0", "BuildRooms.IncreaseWeaponOption_0 false" }, // BuildRooms.cs:247 (parent Group SetActive 244, 254)
        { "BuildRoomsCanvas/Group 0/RightWeaponButton_0", "BuildRooms.IncreaseWeaponOption_0 true" }, // BuildRooms.cs:248 (parent Group SetActive 244, 254)
        { "BuildRoomsCanvas/Group 1/LeftWeaponButton_1", "BuildRooms.IncreaseWeaponOption_1 false" }, // BuildRooms.cs:247 (parent Group SetActive 244, 254)
        { "BuildRoomsCanvas/Group 1/RightWeaponButton_1", "BuildRooms.IncreaseWeaponOption_1 true" }, // BuildRooms.cs:248 (parent Group SetActive 244, 254)
        { "BuildRoomsCanvas/Group 2/LeftWeaponButton_2", "BuildRooms.IncreaseWeaponOption_2 false" }, // BuildRooms.cs:247 (parent Group SetActive 244, 254)
        { "BuildRoomsCanvas/Group 2/RightWeaponButton_2", "BuildRooms.IncreaseWeaponOption_2 true" }, // BuildRooms.cs:248 (parent Group SetActive 244, 254)
        { "BuildRoomsCanvas/Group 3/LeftWeaponButton_3", "BuildRooms.IncreaseWeaponOption_3 false" }, // BuildRooms.cs:247 (parent Group SetActive 244, 254)
        { "BuildRoomsCanvas/Group 3/RightWeaponButton_3", "BuildRooms.IncreaseWeaponOption_3 true" }, // BuildRooms.cs:248 (parent Group SetActive 244, 254)
        { "BuildRoomsCanvas/ConfirmDeleteRoomButton", "BuildRooms.DestroyRoom" }, // BuildRooms.cs:584, 588, 594
        { "SaveGameCanvas/saveGameButton0", "SaveGameScript.SaveGameButton 0" }, // SaveGameScript.cs:141, 164
        { "SaveGameCanvas/saveGameButton1", "SaveGameScript.SaveGameButton 1" }, // SaveGameScript.cs:63 (SetActive), 142, 167
        { "SaveGameCanvas/saveGameButton2", "SaveGameScript.SaveGameButton 2" }, // SaveGameScript.cs:71 (SetActive), 143, 170
        { "SaveGameCanvas/saveGameButton3", "SaveGameScript.SaveGameButton 3" }, // SaveGameScript.cs:79 (SetActive), 144, 173
        { "SaveGameCanvas/saveGameButton4", "SaveGameScript.SaveGameButton 4" }, // SaveGameScript.cs:87 (SetActive), 145, 176
        { "SaveGameCanvas/saveGameButton5", "SaveGameScript.SaveGameButton 5" }, // SaveGameScript.cs:95 (SetActive), 146, 179
        { "SaveGameCanvas/saveGameButton6", "SaveGameScript.SaveGameButton 6" }, // SaveGameScript.cs:103 (SetActive), 147, 182
        { "SaveGameCanvas/upButton", "SaveGameScript.UpButton" }, // SaveGameScript.cs:48
        { "SaveGameCanvas/downButton", "SaveGameScript.DownButton" }, // SaveGameScript.cs:49
        { "SaveGameCanvas/newSaveGameButton", "SaveGameScript.SaveFile true" }, // SaveGameScript.cs:125
        { "SaveGameCanvas/oldSaveGameButton", "SaveGameScript.SaveFile false" }, // SaveGameScript.cs:62
        { "LoadMainGameCanvas/loadGameButton0", "LoadGameScript.LoadFromMainMenu 0" }, // LoadGameScript.cs:79 (SetActive), 90
        { "LoadMainGameCanvas/loadGameButton1", "LoadGameScript.LoadFromMainMenu 1" }, // LoadGameScript.cs:92 (SetActive), 99
        { "LoadMainGameCanvas/loadGameButton2", "LoadGameScript.LoadFromMainMenu 2" }, // LoadGameScript.cs:101 (SetActive), 108
        { "LoadMainGameCanvas/loadGameButton3", "LoadGameScript.LoadFromMainMenu 3" }, // LoadGameScript.cs:110 (SetActive), 117
        { "LoadMainGameCanvas/loadGameButton4", "LoadGameScript.LoadFromMainMenu 4" }, // LoadGameScript.cs:119 (SetActive), 126
        { "LoadMainGameCanvas/loadGameButton5", "LoadGameScript.LoadFromMainMenu 5" }, // LoadGameScript.cs:128 (SetActive), 135
        { "LoadMainGameCanvas/loadGameButton6", "LoadGameScript.LoadFromMainMenu 6" }, // LoadGameScript.cs:137 (SetActive), 144
        { "LoadMainGameCanvas/upButton", "LoadGameScript.UpButton" }, // LoadGameScript.cs:74
        { "LoadMainGameCanvas/downButton", "LoadGameScript.DownButton" }, // LoadGameScript.cs:77
        { "LoadMainGameCanvas/DeleteSaveButton", "LoadGameScript.ShowDeleteWarning" }, // LoadGameScript.cs:147
        { "LoadMainGameCanvas/ConfirmLoadButton", "LoadGameScript.ConfirmLoadGame" }, // LoadGameScript.cs:148
        { "LoadGameCanvas/loadGameButton0", "LoadGameScript.LoadFromMidGame 0" }, // LoadGameScript.cs:79 (SetActive), 90
        { "LoadGameCanvas/loadGameButton1", "LoadGameScript.LoadFromMidGame 1" }, // LoadGameScript.cs:92 (SetActive), 99
        { "LoadGameCanvas/loadGameButton2", "LoadGameScript.LoadFromMidGame 2" }, // LoadGameScript.cs:101 (SetActive), 108
        { "LoadGameCanvas/loadGameButton3", "LoadGameScript.LoadFromMidGame 3" }, // LoadGameScript.cs:110 (SetActive), 117
        { "LoadGameCanvas/loadGameButton4", "LoadGameScript.LoadFromMidGame 4" }, // LoadGameScript.cs:119 (SetActive), 126
        { "LoadGameCanvas/loadGameButton5", "LoadGameScript.LoadFromMidGame 5" }, // LoadGameScript.cs:128 (SetActive), 135
        { "LoadGameCanvas/loadGameButton6", "LoadGameScript.LoadFromMidGame 6" }, // LoadGameScript.cs:137 (SetActive), 144
        { "LoadGameCanvas/upButton", "LoadGameScript.UpButton" }, // LoadGameScript.cs:74
        { "LoadGameCanvas/downButton", "LoadGameScript.DownButton" }, // LoadGameScript.cs:77
        { "LoadGameCanvas/DeleteSaveButton", "LoadGameScript.ShowDeleteWarning" }, // LoadGameScript.cs:147
        { "LoadGameCanvas/ConfirmLoadButton", "LoadGameScript.ConfirmLoadGame" }, // LoadGameScript.cs:148
        { "RecruitmentCanvas/RecruitFlightCrewButton", "recruitmentScript.SelectFlightCrew" }, // recruitmentScript.cs:234, 245, 255
        { "RecruitmentCanvas/RecruitMechanicButton", "recruitmentScript.SelectMechanic" }, // recruitmentScript.cs:235, 246, 256
        { "RecruitmentCanvas/PilotGameObjectButton/RecruitPilotButton", "recruitmentScript.SelectPilot" }, // recruitmentScript.cs:236, 247, 257 (parent PilotGameObjectButton SetActive 160)
        { "RecruitmentCanvas/AbilitiesButton", "recruitmentScript.SelectAttributes" }, // recruitmentScript.cs:141 (SetActive 164, 191)
        { "RecruitmentCanvas/SkillsButton", "recruitmentScript.SelectSkills" }, // recruitmentScript.cs:142 (SetActive 165, 192)
        { "RecruitmentCanvas/RecruitButton", "recruitmentScript.RecruitMember" }, // recruitmentScript.cs:147, 188 (SetActive)
        { "ResearchCanvas/ShipControlsResearchButton", "ResearchCanvasScript.ViewShipControls" }, // ResearchCanvasScript.cs:273, 286, 300
        { "ResearchCanvas/ShipCrewResearchButton", "ResearchCanvasScript.ViewShipCrew" }, // ResearchCanvasScript.cs:84 (SetActive), 287
        { "ResearchCanvas/ShipWeaponsResearchButton", "ResearchCanvasScript.ViewShipWeapons" }, // ResearchCanvasScript.cs:274, 288, 301
        { "ResearchCanvas/ResearchButton", "ResearchCanvasScript.CommitResearch" }, // ResearchCanvasScript.cs:216 (SetActive), 218
        { "ResearchCanvas/FlakCannonButton", "ResearchCanvasScript.SelectResearchButton FlakCannonButton" }, // ResearchCanvasScript.cs:69 (enabled false), 255 (enabled true)
        { "ResearchCanvas/LaserWeaponsButton", "ResearchCanvasScript.SelectResearchButton LaserWeaponsButton" }, // ResearchCanvasScript.cs:69 (enabled false), 255 (enabled true)
        { "ResearchCanvas/LightPowerArmorButton", "ResearchCanvasScript.SelectResearchButton LightPowerArmorButton" }, // ResearchCanvasScript.cs:69 (enabled false), 255 (enabled true)
        { "ResearchCanvas/LaserRifleButton", "ResearchCanvasScript.SelectResearchButton LaserRifleButton" }, // ResearchCanvasScript.cs:69 (enabled false), 255 (enabled true)
        { "ResearchCanvas/LaserTurretButton", "ResearchCanvasScript.SelectResearchButton LaserTurretButton" }, // ResearchCanvasScript.cs:69 (enabled false), 255 (enabled true)
        { "ResearchCanvas/PlasmaWeaponButton", "ResearchCanvasScript.SelectResearchButton PlasmaWeaponButton" }, // ResearchCanvasScript.cs:69 (enabled false), 255 (enabled true)
        { "ResearchCanvas/PlasmaTurretButton", "ResearchCanvasScript.SelectResearchButton PlasmaTurretButton" }, // ResearchCanvasScript.cs:69 (enabled false), 255 (enabled true)
        { "ResearchCanvas/MediumPowerArmorButton", "ResearchCanvasScript.SelectResearchButton MediumPowerArmorButton" }, // ResearchCanvasScript.cs:69 (enabled false), 255 (enabled true)
        { "ResearchCanvas/PlasmaRifleButton", "ResearchCanvasScript.SelectResearchButton PlasmaRifleButton" }, // ResearchCanvasScript.cs:69 (enabled false), 255 (enabled true)
        { "ResearchCanvas/IonWeaponsButton", "ResearchCanvasScript.SelectResearchButton IonWeaponsButton" }, // ResearchCanvasScript.cs:69 (enabled false), 255 (enabled true)
        { "ResearchCanvas/HeavyPowerArmorButton", "ResearchCanvasScript.SelectResearchButton HeavyPowerArmorButton" }, // ResearchCanvasScript.cs:69 (enabled false), 255 (enabled true)
        { "ResearchCanvas/IonRifleButton", "ResearchCanvasScript.SelectResearchButton IonRifleButton" }, // ResearchCanvasScript.cs:69 (enabled false), 255 (enabled true)
        { "ResearchCanvas/IonTurretButton", "ResearchCanvasScript.SelectResearchButton IonTurretButton" }, // ResearchCanvasScript.cs:69 (enabled false), 255 (enabled true)
        { "CombatCanvas/CombatScanButton", "CombatCanvasControls.PerformBattleScan" }, // CombatCanvasControls.cs:204, 210
        { "CombatCanvas/ShieldsTargetButton", "CombatCanvasControls.SelectTargetLocation 1" }, // CombatCanvasControls.cs:511
        { "CombatCanvas/WeaponsTargetButton", "CombatCanvasControls.SelectTargetLocation 2" }, // CombatCanvasControls.cs:510
        { "CombatCanvas/EnginesTargetButton", "CombatCanvasControls.SelectTargetLocation 3" }, // CombatCanvasControls.cs:512
    };

    public static void Main()
    {
        PlayerLoop.exceptionThrown = e => Console.WriteLine("Exception: " + e);
        Boot();
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            try { Console.Write(Command(line.Trim())); }
            catch (Exception e) { Console.WriteLine("Exception: " + e); }
        }
    }

    /// <summary>Starts scene 0 as the engine does; each later scene gets its scripts when it loads.</summary>
    public static void Boot()
    {
        PlayerLoop.sceneLoaded = CreateScene;
        PlayerLoop.toggleAdded = toggle => toggle.onValueChanged = toggles.TryGetValue(toggle.name, out string handler) ? on => Call(handler) : null;
        CreateScene(0);
    }

    static void CreateScene(int level)
    {
        string[] scene = scenes.TryGetValue(level, out string[] scripts) ? scripts : scenes[0];
        foreach (string entry in scene)
        {
            string[] parts = entry.Split(':');
            GameObject holder = parts[0].Contains('/') ? GameObject.Find(parts[0]) : new GameObject(parts[0]);
            if (parts[0].EndsWith("Canvas") || parts[0].EndsWith("Panel")) { holder.AddComponent<Canvas>(); }
            if (parts[1] != "") { holder.AddComponent(typeof(__mainGame).Assembly.GetType(parts[1]) ?? typeof(Button).Assembly.GetType(parts[1], true)); }
        }
        foreach (string path in buttons.Keys.Where(p => scene.Any(e => e.StartsWith(p.Split('/')[0] + ":"))))
        {
            GameObject.Find(path).GetComponent<Button>();
        }
        // The options screen's hotkeys screen and abandon-ship confirmation are closed until its buttons open them.
        if (level == 4)
        {
            GameObject.Find("HotkeyCanvas").GetComponent<Canvas>().enabled = false;
            GameObject.Find("OptionsCanvas/ConfirmAbandonShipPanel").SetActive(false);
        }
        // The ship management screen's power-armor rows lie on its power-armor panel, which shows and hides them.
        for (int bay = 0; level == 4 && bay < 7; bay++)
        {
            foreach (string row in new[] { "Type", "CurrentHull", "MaxHull", "WeaponType", "ShieldDamage", "HullDamage" })
            {
                GameObject.Find("ShipManagementCanvas/PowerArmorSystemsManagementPanel/PowerArmor" + row + "_" + bay);
            }
        }
        // The mission map's nodes "map_x_y" (Map.map) are scene objects that take the player's click (gridSelection).
        for (int x = 0; level == 4 && x < Map.map.MapWidth; x++)
        {
            for (int y = 0; y < Map.map.MapHeight; y++) { new GameObject("map_" + x + "_" + y).AddComponent<gridSelection>(); }
        }
    }

    /// <summary>Carries out one command and returns what it prints.</summary>
    public static string Command(string line)
    {
        string[] words = line.Split(' ', 2);
        string argument = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "frames":
                Frames(int.Parse(argument));
                return "";
            case "key":
                Input.keys.Add(Enum.Parse<KeyCode>(argument));
                return "";
            case "press":
                return Press(argument);
            case "set":
                return Set(argument);
            case "click":
                return Click(argument);
            case "drag":
                return Drag(argument);
            case "gui":
                GUI.pressed = argument;
                return "";
            case "type":
                GUI.typed = argument;
                return "";
            case "show":
                return Show();
            case "quit":
                Application.Quit();
                return "";
            case "":
                return "";
            default:
                return "Unknown command: " + line + "\n";
        }
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count && !Application.quitRequested; i++) { PlayerLoop.RunFrame(); }
    }

    /// <summary>A UI control wired to TYPE.METHOD is used: the method runs on the scene object that holds TYPE, unless the buttons wired to it are all hidden or disabled, or no scene object holds TYPE.</summary>
    static string Press(string argument)
    {
        string handler = string.Join(" ", argument.Split(' ', StringSplitOptions.RemoveEmptyEntries));
        List<Button> wired = buttons.Where(b => (b.Value == handler || b.Value == handler.Split(' ')[0]) && PlayerLoop.roots.Any(r => r.name == b.Key.Split('/')[0]))
            .Select(b => GameObject.Find(b.Key).GetComponent<Button>()).ToList();
        if (wired.Count > 0 ? wired.All(b => Hidden(b.gameObject) || !b.enabled || !b.interactable) : !(Holder(handler) is MonoBehaviour holder) || Hidden(holder.gameObject))
        {
            return "The button is disabled: " + handler + "\n";
        }
        Call(argument);
        return "";
    }

    /// <summary>The scene object's script that holds TYPE.METHOD, if one does.</summary>
    static MonoBehaviour Holder(string handler)
    {
        Type type = typeof(__mainGame).Assembly.GetType(handler.Substring(0, handler.Split(' ')[0].LastIndexOf('.')), true);
        return (MonoBehaviour)PlayerLoop.All().Select(o => o.FindComponent(type)).FirstOrDefault(c => c != null);
    }

    /// <summary>As in the engine, a control is hidden while it or a parent is inactive, or while a canvas holding it is switched off.</summary>
    static bool Hidden(GameObject control)
    {
        for (Transform t = control.transform; t != null; t = t.parent)
        {
            if (t.gameObject.FindComponent(typeof(Canvas)) is Canvas canvas && !canvas.enabled) { return true; }
        }
        return !control.activeInHierarchy;
    }

    /// <summary>Runs TYPE.METHOD [ARG] on the scene object that holds TYPE.</summary>
    static void Call(string argument)
    {
        string[] words = argument.Split(' ', 2);
        int dot = words[0].LastIndexOf('.');
        Type type = typeof(__mainGame).Assembly.GetType(words[0].Substring(0, dot), true);
        MonoBehaviour behaviour = Holder(words[0]);
        MethodInfo method = type.GetMethod(words[0].Substring(dot + 1), BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
        ParameterInfo[] parameters = method.GetParameters();
        object[] args = parameters.Length == 0 ? null : new[] { Convert(words.Length > 1 ? words[1] : "", parameters[0].ParameterType) };
        PlayerLoop.Call(behaviour, method, args);
    }

    static object Convert(string value, Type type)
    {
        if (typeof(Component).IsAssignableFrom(type)) { return GameObject.Find(value).GetComponent(type); }
        if (type == typeof(GameObject)) { return GameObject.Find(value); }
        if (type.IsEnum) { return Enum.Parse(type, value); }
        return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
    }

    /// <summary>Sets a control's value as the player's input does: a toggle's event fires with it, another's with `press`. A hidden or non-interactable control is refused.</summary>
    static string Set(string argument)
    {
        string[] words = argument.Split(' ', 2);
        GameObject control = GameObject.Find(words[0]);
        string value = words.Length > 1 ? words[1] : "";
        if (Hidden(control) || control.FindComponent(typeof(Selectable)) is Selectable selectable && !selectable.interactable)
        {
            return "The control is disabled: " + words[0] + "\n";
        }
        if (control.FindComponent(typeof(Toggle)) is Toggle toggle) { toggle.isOn = bool.Parse(value); }
        else if (control.FindComponent(typeof(Slider)) is Slider slider) { slider.value = float.Parse(value, CultureInfo.InvariantCulture); }
        else if (control.FindComponent(typeof(Scrollbar)) is Scrollbar scrollbar) { scrollbar.value = float.Parse(value, CultureInfo.InvariantCulture); }
        else if (bool.TryParse(value, out bool on)) { control.GetComponent<Toggle>().isOn = on; }
        else if (float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out float number) && control.FindComponent(typeof(InputField)) == null)
        {
            control.GetComponent<Slider>().value = number;
        }
        else { control.GetComponent<InputField>().text = value; }
        return "";
    }

    /// <summary>
    /// Puts the mouse over a world object and presses a button for one frame, so that the game's own
    /// picking and the engine's mouse messages handle it; the button is up again from the next frame.
    /// A clickable object has a 2D collider in the scene data: one is added if it has none.
    /// </summary>
    static string Click(string argument)
    {
        string[] words = argument.Split(' ');
        Input.mousePosition = Over(words[0]);
        Input.mouseButtons[words.Length > 1 && words[1] == "right" ? 1 : 0] = true;
        Frames(1);
        return "";
    }

    /// <summary>
    /// Presses the left button over one world object, moves the held mouse in a straight line to
    /// another, a few pixels a frame, and releases it there, as a player's drag.
    /// </summary>
    static string Drag(string argument)
    {
        string[] words = argument.Split(' ');
        Vector3 from = Over(words[0]), to = Over(words[1]);
        Input.mousePosition = from;
        Input.mouseButtons[0] = true;
        Input.mouseHeld = true;
        Frames(1);
        int steps = (int)Math.Ceiling(Vector3.Distance(from, to) / 8f);
        for (int i = 1; i <= steps; i++)
        {
            Input.mousePosition = from + (to - from) * ((float)i / steps);
            Frames(1);
        }
        Input.mouseHeld = false;
        Frames(1);
        return "";
    }

    /// <summary>The screen point over the centre of a world object's collider.</summary>
    static Vector3 Over(string name)
    {
        GameObject target = GameObject.Find(name);
        var collider = (Collider2D)(target.FindComponent(typeof(Collider2D)) ?? target.AddComponent<BoxCollider2D>());
        return Camera.main.WorldToScreenPoint(collider.WorldBounds.center);
    }

    /// <summary>The screen: each shown canvas with its active texts, buttons and toggles, then what OnGUI drew in the last frame.</summary>
    public static string Show()
    {
        var screen = new System.Text.StringBuilder();
        foreach (GameObject root in PlayerLoop.roots.ToList())
        {
            if (!root.activeInHierarchy || !(root.FindComponent(typeof(Canvas)) is Canvas canvas) || !canvas.enabled) { continue; }
            screen.AppendLine("[" + root.name + "]");
            foreach (GameObject o in root.SelfAndDescendants().Where(o => o.activeInHierarchy))
            {
                if (o.FindComponent(typeof(Text)) is Text text && text.enabled && text.text != "") { screen.AppendLine("  " + o.name + ": " + text.text); }
                if (o.FindComponent(typeof(Button)) is Button button) { screen.AppendLine("  (" + o.name + ")" + (button.enabled && button.interactable ? "" : " disabled")); }
                if (o.FindComponent(typeof(Toggle)) is Toggle toggle) { screen.AppendLine("  [" + (toggle.isOn ? "x" : " ") + "] " + o.name); }
            }
        }
        if (GUI.drawn.Count > 0) { screen.AppendLine("[GUI]"); }
        foreach (string drawn in GUI.drawn) { screen.AppendLine("  " + drawn); }
        return screen.ToString();
    }
}
