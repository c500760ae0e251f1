/*
 * These tests drive the settings screen through the console host. They check that changed values
 * reach the music source and the screen size, that they are read back after a restart, and that
 * closing the screen during play returns to the pause menu. A further test checks that autosave
 * writes nothing while switched off. ResetSettings puts the globals back to their starting values.
 * The restart test calls it partway through, so the values it checks afterwards can only come from
 * storage in the fresh folder.
 */
using System;
using System.IO;
using CanvasControls;
using Globals;
using UnityEngine;
using Xunit;

/// <summary>The settings screen and the autosave switch, with settings in a fresh folder for each test.</summary>
public class SettingsTests : FreshDataFolder
{
    public SettingsTests()
    {
        PlayerLoop.Reset();
    }

    public override void Dispose()
    {
        PlayerLoop.Reset();
        // The globals are restored before base.Dispose so the next test starts from the same
        // values whatever this one changed.
        ResetSettings();
        base.Dispose();
    }

    /// <summary>The globals as a fresh run has them.</summary>
    static void ResetSettings()
    {
        GlobalVariables.musicVolume = 0.5f;
        GlobalVariables.autoSaveEnabled = false;
        GlobalVariables.screenShakeEnabled = true;
        GlobalVariables.resolutionSetting = 3;
    }

    /// <summary>Boots to the title menu, with the settings screen's script on its canvas.</summary>
    static void StartGame()
    {
        PlayerLoop.Reset();
        ConsolePlayer.Boot();
        ConsolePlayer.Frames(1);
        GameObject.Find("SettingsCanvas").GetComponent<SettingsCanvasScript>();
        ConsolePlayer.Frames(1);
    }

    [Fact]
    public void ChangedSettingsTakeEffectAndAreReadBackAfterARestart()
    {
        StartGame();
        ConsolePlayer.Command("press TitleScreenScript.Settings");
        ConsolePlayer.Command("set MusicVolumeSlider 0.2");
        ConsolePlayer.Command("press SettingsCanvasScript.OnMusicVolumeSliderChanged");
        ConsolePlayer.Command("set ScreenShakeToggle false");
        ConsolePlayer.Command("press SettingsCanvasScript.OnScreenShakeToggle");
        // One step on from resolution setting 3 gives setting 4, shown as 1408x792 and checked
        // after the restart.
        ConsolePlayer.Command("press SettingsCanvasScript.NextResolution");
        Assert.Contains("ResolutionText: 1408x792", ConsolePlayer.Show());
        ConsolePlayer.Command("press SettingsCanvasScript.CloseSettingsCanvas");
        Assert.False(GameObject.Find("SettingsCanvas").GetComponent<Canvas>().enabled);
        Assert.True(GameObject.Find("MainMenuPanel").activeSelf);
        // A frame runs after closing before the audio volume and screen size are checked.
        ConsolePlayer.Frames(1);
        Assert.Equal(0.2f, Camera.main.GetComponent<AudioSource>().volume);
        Assert.Equal((1408, 792), (Screen.width, Screen.height));

        // Clearing the globals to 0.5, shake on and resolution 3 here means the 0.2, false and 4
        // seen after the second boot were read back from storage.
        ResetSettings();
        StartGame();

        Assert.Equal((0.2f, false, 4), (GlobalVariables.musicVolume, GlobalVariables.screenShakeEnabled, GlobalVariables.resolutionSetting));
        Assert.Equal(0.2f, GameObject.Find("MusicVolumeSlider").GetComponent<UnityEngine.UI.Slider>().value);
    }

    [Fact]
    public void ClosingSettingsInPlayReturnsToThePauseMenu()
    {
        // Marking the game as loaded makes closing settings return to the pause menu rather than
        // the title menu's panel.
        Application.loadedLevel = (int)GameScenes.LoadedGame;
        Canvas settings = GameObject.Find("SettingsCanvas").GetComponent<Canvas>();
        settings.GetComponent<SettingsCanvasScript>();
        PlayerLoop.RunFrame();
        // The pause menu's Options button, as OptionsCanvas.OpenOptions does it.
        CanvasController.SetConfirmChangeShipGameObject(GameObject.Find("ConfirmChangeShip"));
        CanvasController.DisableMiddleScreenCanvases();
        settings.enabled = true;

        ConsolePlayer.Command("press SettingsCanvasScript.CloseSettingsCanvas");

        Assert.False(settings.enabled);
        Assert.True(CanvasController.IsOptionsCanvasActive());
        // The CanvasController static is cleared so the confirm-change-ship object does not carry
        // over into later tests.
        CanvasController.SetConfirmChangeShipGameObject(null);
    }

    [Fact]
    public void AutosaveOffWritesNoAutosave()
    {
        GlobalVariables.autoSaveEnabled = false;
        time.gameTime.AutoSaveGame();
        // No Autosave_ file in the test's folder and no AutoSaveIncrement key shows the save was
        // skipped entirely.
        Assert.Empty(Directory.GetFiles(folder, "Autosave_*"));
        Assert.False(PlayerPrefs.HasKey("AutoSaveIncrement"));
    }
}
