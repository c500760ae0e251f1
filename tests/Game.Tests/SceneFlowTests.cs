/*
 * These tests drive the game the way a player would, by sending the console host commands such as
 * press, set, key and frames. After each step they check the loaded scene number, which canvases
 * are enabled, tutorial objectives and PlayerPrefs. The constructor boots and runs frames so every
 * test starts at the title menu. Dispose returns to the menu and clears the static intro,
 * tutorial, ship selection, game time and galaxy map state, then resets the player loop, so no
 * test sees another's leftovers.
 */
using System;
using Globals;
using IntroGameSystem;
using shipSelection;
using Tutorials;
using UnityEngine;
using Xunit;

/// <summary>
/// The scenes: boot (0), title menu (1), intro and ship selection (2), gameplay (4), driven
/// through the console host as a player would.
/// </summary>
public class SceneFlowTests : FreshDataFolder
{
    public SceneFlowTests()
    {
        PlayerLoop.Reset();
        Map.GalaxyMap.ClearGalaxyMap();
        // Boot followed by frames loads the title menu (scene 1);
        // BootLoadsTheTitleMenuAtTheEndOfTheFrame below shows one frame is enough.
        ConsolePlayer.Boot();
        ConsolePlayer.Frames(2);
    }

    public override void Dispose()
    {
        // Going back to the menu comes before the static state is cleared, so nothing the menu
        // return does can set it again.
        Cleanup.ReturnToMenu();
        IntroManager.ClearIntroManager();
        TutorialManager.ClearTutorials();
        GlobalVariables.IntroSkipped = false;
        ship_Selection.selectedShip = 0;
        ship_Selection.DefaultShipLayout = false;
        time.gameTime.ClearGameTime();
        // A ship abandoned away from Earth leaves its sector lost, with no Return to Menu to clear it.
        Map.GalaxyMap.ClearGalaxyMap();
        // The loop is reset last, after every static clear, and before the data folder is released
        // by base.Dispose.
        PlayerLoop.Reset();
        base.Dispose();
    }

    static void Run(params string[] commands)
    {
        // The message each command returns is dropped, so a refused press does not fail here; the
        // assertions that follow must catch it.
        foreach (string command in commands) { ConsolePlayer.Command(command); }
    }

    static bool Shown(string canvas)
    {
        // This reads the Canvas component's enabled flag rather than whether the GameObject is
        // active, because these screens are hidden by disabling their canvas.
        return GameObject.Find(canvas).GetComponent<Canvas>().enabled;
    }

    [Fact]
    public void BootLoadsTheTitleMenuAtTheEndOfTheFrame()
    {
        // This test resets and boots again instead of relying on the constructor's frames, so it
        // can observe the state after exactly one frame.
        PlayerLoop.Reset();
        ConsolePlayer.Boot();
        PlayerLoop.RunFrame();
        Assert.Equal(1, Application.loadedLevel);
        Assert.True(GameObject.Find("TitleMenuCanvas").GetComponent<TitleScreenScript>() != null);
    }

    [Fact]
    public void NewGameRunsTheIntroThenStartsGameplayWithTheChosenHull()
    {
        // A zero here makes the intro play; ending it sets CanSkipIntro to 1, as the assertion
        // further down checks.
        PlayerPrefs.SetInt("CanSkipIntro", 0);
        Run("press TitleScreenScript.NewGame", "frames 2");
        Assert.Equal(2, Application.loadedLevel);
        Assert.True(Shown("IntroStoryCanvas"));
        Assert.False(TutorialManager.IsTutorialObjectiveComplete(TutorialObjectives.MemorySync));

        Run("press IntroGameSystem.IntroCanvasScript.EndIntro", "frames 1");
        Assert.True(Shown("ShipSelectionCanvas"));
        Assert.False(Shown("IntroStoryCanvas"));
        Assert.True(TutorialManager.IsTutorialObjectiveComplete(TutorialObjectives.MemorySync));
        Assert.Equal(1, PlayerPrefs.GetInt("CanSkipIntro"));

        // NextShip moves the choice from hull 0 to hull 1, so the commander's ship takes
        // gameShips[1]'s maxSize and the game opens at zoom 3.
        Run("press IntroGameSystem.IntroCanvasScript.NextShip", "press IntroGameSystem.IntroCanvasScript.LaunchShip", "frames 2");
        Assert.Equal(4, Application.loadedLevel);
        Assert.Equal(1, ship_Selection.selectedShip);
        Assert.Equal(battleships.gameShips[1].maxSize, Player.Commander.commanderShip.maxSize);
        Assert.Equal(3, Camera.main.GetComponent<PixelPerfectCamera>().cameraZoom);
    }

    [Fact]
    public void ASkippedIntroOpensAtShipSelection()
    {
        // The intro was seen in an earlier game, so the title menu offers the skip.
        PlayerPrefs.SetInt("CanSkipIntro", 1);
        // The boot is repeated so the title menu starts with CanSkipIntro already at 1, since the
        // constructor booted before it was set.
        PlayerLoop.Reset();
        ConsolePlayer.Boot();
        Run("frames 2", "set SkipIntroToggle true", "press TitleScreenScript.SkipIntro", "press TitleScreenScript.NewGame", "frames 2");
        Assert.True(Shown("ShipSelectionCanvas"));
        Assert.False(Shown("IntroStoryCanvas"));
        Assert.True(TutorialManager.IsTutorialObjectiveComplete(TutorialObjectives.MemorySync));
    }

    [Fact]
    public void TheIntroPlaysOnceAGameAndAgainAfterReturningToTheMenu()
    {
        Run("press TitleScreenScript.NewGame", "frames 1", "press IntroGameSystem.IntroCanvasScript.EndIntro",
            "press IntroGameSystem.IntroCanvasScript.LaunchShip", "frames 2");

        // Changing ship at Earth comes back to ship selection, without the intro.
        Run("press EarthControls.EarthCanvasScript.ConfirmShipConfirmation", "frames 2");
        Assert.Equal(2, Application.loadedLevel);
        Assert.True(Shown("ShipSelectionCanvas"));

        // Escape opens the pause menu, whose Return to Menu loads scene 1 and makes the next new
        // game play the intro again.
        Run("press IntroGameSystem.IntroCanvasScript.LaunchShip", "frames 2", "key Escape", "frames 1", "press OptionsCanvas.ReturnToMenu", "frames 1");
        Assert.Equal(1, Application.loadedLevel);
        Run("press TitleScreenScript.NewGame", "frames 2");
        Assert.True(Shown("IntroStoryCanvas"));
    }

    [Fact]
    public void AbandoningTheShipAwayFromEarthGoesBackToShipSelection()
    {
        Run("press TitleScreenScript.NewGame", "frames 1", "press IntroGameSystem.IntroCanvasScript.EndIntro", "press IntroGameSystem.IntroCanvasScript.DefaultShipLayout true",
            "press IntroGameSystem.IntroCanvasScript.LaunchShip", "frames 2", "press TopOverlayScript.EngageFTL", "frames 1",
            "press JumpSelection.SelectGalaxyLocation galaxyLocation_32_31", "press JumpSelection.OnJumpSelection");
        // At speed 60, each of the 40 frames below advances one game minute, long enough for the
        // jump to arrive.
        time.gameTime.setGameSpeed(60);

        Run("frames 40", "press EventGameSystem.EventScript.ChooseOption 0", "press RewardScript.ExitReward", "frames 1",
            "key Escape", "frames 1", "press OptionsCanvas.OpenChangeShipConfirmation", "press OptionsCanvas.ConfirmShipConfirmation", "frames 2");
        Assert.Equal(2, Application.loadedLevel);
        Assert.True(Shown("ShipSelectionCanvas"));
    }

    [Fact]
    public void ASaveKeepsWhetherTheIntroHasPlayed()
    {
        Run("press TitleScreenScript.NewGame", "frames 1", "press IntroGameSystem.IntroCanvasScript.EndIntro");
        // The manager is saved, cleared and loaded again. StartIntro leaving IntroPlaying false
        // shows the played flag survived the round trip.
        IntroManager.SaveIntroManager("intro.SSV");
        IntroManager.ClearIntroManager();
        IntroManager.LoadIntroManager("intro.SSV");
        ES2.Delete("intro.SSV");

        IntroManager.StartIntro();
        Assert.False(IntroManager.IntroPlaying);
    }

    [Fact]
    public void ZoomingChangesTheCameraSize()
    {
        Camera.main.GetComponent<PixelPerfectCamera>().cameraZoom = 3;
        // At zoom 3 the orthographic size is 4; zooming in once brings it to 3.
        Assert.Equal(4f, Camera.main.orthographicSize);
        battleships.zoomIn();
        Assert.Equal(3f, Camera.main.orthographicSize);

        // Once the ship is lost the camera keeps the size it is given.
        Camera.main.GetComponent<PixelPerfectCamera>().enabled = false;
        // With PixelPerfectCamera disabled, the size of 12 set by hand stays in place through
        // zoomOut.
        Camera.main.orthographicSize = 12;
        battleships.zoomOut();
        Assert.Equal(12f, Camera.main.orthographicSize);
    }
}
