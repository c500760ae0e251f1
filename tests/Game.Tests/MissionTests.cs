using System;
using System.Linq;
using CrewMembers;
using IntroGameSystem;
using missionTypes;
using shipSelection;
using Tutorials;
using UnityEngine;
using Xunit;

/// <summary>Power armor bought in build mode, and scout missions planned on the mission map and launched.</summary>
public class MissionTests : IDisposable
{
    public MissionTests()
    {
        PlayerLoop.Reset();
        ConsolePlayer.Boot();
        Run("frames 2", "press TitleScreenScript.NewGame", "frames 2", "press IntroGameSystem.IntroCanvasScript.EndIntro",
            "press IntroGameSystem.IntroCanvasScript.NextShip", "press IntroGameSystem.IntroCanvasScript.LaunchShip", "frames 5");
    }

    public void Dispose()
    {
        if (Application.loadedLevel == 4) { Run("press OptionsCanvas.ReturnToMenu", "frames 1"); }
        IntroManager.ClearIntroManager();
        TutorialManager.ClearTutorials();
        ship_Selection.selectedShip = 0;
        PlayerLoop.Reset();
    }

    static void Run(params string[] commands)
    {
        foreach (string command in commands) { Console.Write(ConsolePlayer.Command(command)); }
    }

    [Fact]
    public void PowerArmorBoughtInBuildModeStandsInTheNextHangarBay()
    {
        Run("press EarthControls.EarthCanvasScript.OpenBuildRoomsOptions", "frames 1", "press BuildRooms.ChangeBuildSelection 3",
            "press BuildRooms.SelectOption 0", "frames 1");
        Fighter armor = Assert.Single(Player.Commander.commanderShip.shipHangar.hangarFighters);
        Assert.IsType<LightPowerArmor>(armor);
        Assert.Equal(1, armor.launchBay);
        Assert.Same(GameObject.Find("hangar_0"), armor.shipObject);
        Assert.True(armor.shipObject.GetComponent<SpriteRenderer>().enabled);

        Run("press BuildRooms.SelectOption 0", "frames 1");
        Assert.Equal(2, Player.Commander.commanderShip.shipHangar.hangarFighters[1].launchBay);
        Assert.Same(GameObject.Find("hangar_1"), Player.Commander.commanderShip.shipHangar.hangarFighters[1].shipObject);
    }
}
