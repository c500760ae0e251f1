/*
 * Tests two small behaviours through the game's own UI objects: confirming or escaping the rename
 * panel for the roster's selected crew member, and a bullet hitting a fighter's shield and hull
 * children. Both rename tests share OpenRenamePanel, which sets the static selection and fills the
 * input field before the panel is confirmed or closed. Dispose clears the static selection and
 * resets the player loop, because the statics outlive each test instance.
 */
using System;
using CanvasControls;
using CrewMembers;
using shipSelection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Renaming a crew member, and hits on a fighter's shield and hull.</summary>
public class SmallClassesTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance of the class for each test, so every test starts with the name
    /// Ada Shaw; the escape test relies on this.
    /// </summary>
    readonly FlightCrew crew = new FlightCrew { firstName = "Ada", lastName = "Shaw" };

    public SmallClassesTests()
    {
        PlayerLoop.Reset();
    }

    public void Dispose()
    {
        CompleteCrew.SelectedCrewInCrewManagement = null;
        PlayerLoop.Reset();
    }

    /// <summary>The roster's selected crew member, with the rename panel opened from the roster.</summary>
    GameObject OpenRenamePanel()
    {
        GameObject panel = GameObject.Find("ChangeNamePanel");
        panel.AddComponent<ChangeName>();
        CompleteCrew.SelectedCrewInCrewManagement = crew;
        CanvasController.IsChangeNamePanelEnabled();
        GameObject.Find("CrewManagementCanvas").AddComponent<CrewManagement>().OpenChangeNamePanel();
        // The text is set after the panel opens. The rename test expects the first word, "Grace",
        // as the first name and the rest, "Van Dyke", as the last name.
        GameObject.Find("ChangeNameInputField").GetComponent<InputField>().text = "Grace Van Dyke";
        return panel;
    }

    [Fact]
    public void TheRenamePanelRenamesTheSelectedCrewMember()
    {
        GameObject panel = OpenRenamePanel();
        Assert.True(CanvasController.IsChangeNamePanelEnabled());

        panel.GetComponent<ChangeName>().ConfirmChangeName();

        Assert.Equal("Grace", crew.firstName);
        Assert.Equal("Van Dyke", crew.lastName);
        Assert.False(CanvasController.IsChangeNamePanelEnabled());
    }

    [Fact]
    public void EscapeClosesTheRenamePanelWithoutRenaming()
    {
        OpenRenamePanel();

        CanvasController.EscapePressed();

        Assert.Equal("Ada Shaw", crew.firstName + " " + crew.lastName);
        Assert.False(CanvasController.IsChangeNamePanelEnabled());
    }

    [Fact]
    public void AHitOnAFightersShieldOrHullLowersItsShieldOrHull()
    {
        var fighterObject = new GameObject("playerCombat_0");
        GameObject shield = fighterObject.transform.Find("playerShield").gameObject;
        GameObject hull = fighterObject.transform.Find("ShipCollision").gameObject;
        // A new fighter's hull starts at 0 until it is built up.
        var fighter = new MediumPowerArmor { hull = 40 };
        fighterObject.AddComponent<playerFighterBattle>().currentFighter = fighter;
        double shields = fighter.shields;
        // A bullet's name carries its shield and hull damage, as Combat.FireEnemyWeapon names it.
        var bullet = new Collision { gameObject = new GameObject("enemyBaseBullet(Clone)_5_3") };

        // The same bullet hits the shield first and then the hull. The asserts below expect the
        // shield to drop by 5 and the hull to fall from 40 to 37.
        shield.SendMessage("OnCollisionEnter", bullet, SendMessageOptions.DontRequireReceiver);
        hull.SendMessage("OnCollisionEnter", bullet, SendMessageOptions.DontRequireReceiver);

        Assert.Equal(shields - 5, fighter.shields);
        Assert.Equal(37, fighter.hull);
    }
}
