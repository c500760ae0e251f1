/*
 * Drives a new game with tutorials on through ConsolePlayer commands, which press buttons, send
 * keys and step frames as a player would, then reads the screen text from ConsolePlayer.Show. The
 * constructor boots the host and runs two frames, so each test starts from the title menu. Dispose
 * returns to the menu if level 4 is loaded. It then clears the intro, tutorial and ship-selection
 * statics and resets the loop, so the next boot starts like a fresh run.
 */
using System;
using Globals;
using IntroGameSystem;
using shipSelection;
using Tutorials;
using UnityEngine;
using Xunit;

/// <summary>
/// The tutorials from a new game, with tutorials on, driven through the console host as a player would.
/// </summary>
public class TutorialTests : IDisposable
{
    public TutorialTests()
    {
        PlayerLoop.Reset();
        ConsolePlayer.Boot();
        ConsolePlayer.Frames(2);
    }

    public void Dispose()
    {
        Cleanup.ReturnToMenu();
        IntroManager.ClearIntroManager();
        TutorialManager.ClearTutorials();
        GlobalVariables.IntroSkipped = false;
        ship_Selection.selectedShip = 0;
        PlayerLoop.Reset();
    }

    /// <summary>
    /// Commands run in the order given. A "frames n" command between presses lets the game update
    /// before the next command.
    /// </summary>
    static void Run(params string[] commands)
    {
        foreach (string command in commands) { ConsolePlayer.Command(command); }
    }

    [Fact]
    public void TheFirstTutorialsShowTurnTheirPageReopenFromThePanelAndLeadOn()
    {
        Run("press TitleScreenScript.NewGame", "frames 2", "press IntroGameSystem.IntroCanvasScript.EndIntro", "frames 1");
        Assert.Contains("TutorialTitleText: SHIP SELECTION", ConsolePlayer.Show());
        Run("press TutorialScript.NextTip", "frames 1");
        Assert.Contains("TutorialText: Pick a ship", ConsolePlayer.Show());

        Run("press TutorialScript.CompleteTutorial", "press IntroGameSystem.IntroCanvasScript.LaunchShip", "frames 3");
        string screen = ConsolePlayer.Show();
        Assert.Contains("TutorialTitleText: MOVING AROUND", screen);
        Assert.Contains("TutorialFirstObjectiveText: Move the camera with the keys", screen);
        // The reward button stays disabled until the movement objectives are met.
        Assert.Contains("(TutorialAcceptTutorialReward) disabled", screen);

        // Lowering an uncompleted tutorial hides the tutorial canvas. Entry 0 in the
        // active-tutorials panel then reopens it.
        Run("press TutorialScript.LowerUncompletedTutorial", "frames 1");
        Assert.DoesNotContain("[TutorialCanvas]", ConsolePlayer.Show());
        Run("press ActiveTutorialsScript.OpenActiveTutorial 0", "frames 1");
        Assert.Contains("TutorialTitleText: MOVING AROUND", ConsolePlayer.Show());

        // Together, the W, A, S and D keys and a middle-click on GameManager should enable the
        // reward button.
        Run("key W", "frames 1", "key A", "frames 1", "key S", "frames 1", "key D", "frames 1", "key Mouse2", "click GameManager", "frames 1");
        Assert.DoesNotContain("(TutorialAcceptTutorialReward) disabled", ConsolePlayer.Show());
        Run("press TutorialScript.CompleteTutorial", "frames 1");
        Assert.Contains("TutorialTitleText: SHIP TRAVEL", ConsolePlayer.Show());
    }

    [Fact]
    public void AfterReturnToMenuANewGameOpensTheFirstTutorialsAgain()
    {
        Run("press TitleScreenScript.NewGame", "frames 2", "press IntroGameSystem.IntroCanvasScript.EndIntro",
            "press IntroGameSystem.IntroCanvasScript.LaunchShip", "frames 3");
        Assert.Contains("TutorialTitleText: MOVING AROUND", ConsolePlayer.Show());

        // Escape opens the pause menu so Return to Menu can be pressed. The second new game must
        // show SHIP SELECTION again, which shows that tutorial progress is not kept from the first
        // game.
        Run("key Escape", "frames 1", "press OptionsCanvas.ReturnToMenu", "frames 2",
            "press TitleScreenScript.NewGame", "frames 2", "press IntroGameSystem.IntroCanvasScript.EndIntro", "frames 1");
        Assert.Contains("TutorialTitleText: SHIP SELECTION", ConsolePlayer.Show());
        Run("press IntroGameSystem.IntroCanvasScript.LaunchShip", "frames 3");
        Assert.Contains("TutorialTitleText: MOVING AROUND", ConsolePlayer.Show());
    }
}
