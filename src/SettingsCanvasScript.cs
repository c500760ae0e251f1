using System;
using CanvasControls;
using Globals;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Settings screen, opened from the title menu and from the pause menu. Each control's handler sets
/// its global and stores it under the PlayerPrefs key that __mainGame.Start reads back.
/// </summary>
public class SettingsCanvasScript : MonoBehaviour
{
    Slider MusicVolumeSlider, SfxVolumeSlider, AmbianceVolumeSlider, CameraSensitivitySlider;
    Toggle AutoSaveToggle, ScreenShakeToggle, FullScreenToggle, PushCameraToggle;
    Text ResolutionText;

    /// <summary>
    /// Found in the title menu only, while it is still shown, so that closing settings can show it
    /// again.
    /// </summary>
    GameObject MainMenuPanel;

    void Start()
    {
        MusicVolumeSlider = GameObject.Find("MusicVolumeSlider").GetComponent<Slider>();
        SfxVolumeSlider = GameObject.Find("SfxVolumeSlider").GetComponent<Slider>();
        AmbianceVolumeSlider = GameObject.Find("AmbianceVolumeSlider").GetComponent<Slider>();
        CameraSensitivitySlider = GameObject.Find("CameraSensitivitySlider").GetComponent<Slider>();
        AutoSaveToggle = GameObject.Find("AutoSaveToggle").GetComponent<Toggle>();
        ScreenShakeToggle = GameObject.Find("ScreenShakeToggle").GetComponent<Toggle>();
        FullScreenToggle = GameObject.Find("FullScreenToggle").GetComponent<Toggle>();
        PushCameraToggle = GameObject.Find("PushCameraToggle").GetComponent<Toggle>();
        ResolutionText = GameObject.Find("ResolutionText").GetComponent<Text>();

        // The controls open on the settings in force, which __mainGame.Start has read.
        MusicVolumeSlider.value = GlobalVariables.musicVolume;
        SfxVolumeSlider.value = GlobalVariables.sfxVolume;
        AmbianceVolumeSlider.value = GlobalVariables.ambianceVolume;
        CameraSensitivitySlider.value = GlobalVariables.cameraSensitivity;
        AutoSaveToggle.isOn = GlobalVariables.autoSaveEnabled;
        ScreenShakeToggle.isOn = GlobalVariables.screenShakeEnabled;
        FullScreenToggle.isOn = GlobalVariables.FullScreenMode;
        PushCameraToggle.isOn = GlobalVariables.PushCameraEnabled;
        ShowResolution();

        if (Application.loadedLevel == (int)GameScenes.MainMenu)
        {
            MainMenuPanel = GameObject.Find("MainMenuPanel");
        }
        GetComponent<Canvas>().enabled = false;
    }

    #region Controls
    /// <summary>
    /// Heard at once: __mainGame.Update passes it to the music every frame.
    /// </summary>
    public void OnMusicVolumeSliderChanged()
    {
        GlobalVariables.musicVolume = MusicVolumeSlider.value;
        PlayerPrefs.SetFloat("MusicVolume", GlobalVariables.musicVolume);
    }

    public void OnSfxVolumeSliderChanged()
    {
        GlobalVariables.sfxVolume = SfxVolumeSlider.value;
        PlayerPrefs.SetFloat("SfxVolume", GlobalVariables.sfxVolume);
    }

    public void OnAmbianceVolumeSliderChanged()
    {
        GlobalVariables.ambianceVolume = AmbianceVolumeSlider.value;
        PlayerPrefs.SetFloat("AmbianceVolume", GlobalVariables.ambianceVolume);
    }

    public void OnCameraSensitivitySliderChanged()
    {
        GlobalVariables.cameraSensitivity = CameraSensitivitySlider.value;
        PlayerPrefs.SetFloat("CameraSensitivity", GlobalVariables.cameraSensitivity);
    }

    // Toggles are stored as 0 or 1, as __mainGame.Start reads them.
    public void OnAutoSaveToggle()
    {
        PlayMouseClickButton();
        GlobalVariables.autoSaveEnabled = AutoSaveToggle.isOn;
        PlayerPrefs.SetInt("AutoSaveEnabled", Convert.ToInt32(AutoSaveToggle.isOn));
    }

    public void OnScreenShakeToggle()
    {
        PlayMouseClickButton();
        GlobalVariables.screenShakeEnabled = ScreenShakeToggle.isOn;
        PlayerPrefs.SetInt("ScreenShakeEnabled", Convert.ToInt32(ScreenShakeToggle.isOn));
    }

    public void OnFullScreenToggle()
    {
        PlayMouseClickButton();
        GlobalVariables.FullScreenMode = FullScreenToggle.isOn;
        PlayerPrefs.SetInt("FullScreenMode", Convert.ToInt32(FullScreenToggle.isOn));
    }

    public void OnPushCameraToggle()
    {
        PlayMouseClickButton();
        GlobalVariables.PushCameraEnabled = PushCameraToggle.isOn;
        PlayerPrefs.SetInt("PushCameraMode", Convert.ToInt32(PushCameraToggle.isOn));
    }

    /// <summary>
    /// Steps to the next preset, from the largest back to the smallest; __mainGame.Update applies it.
    /// </summary>
    public void NextResolution()
    {
        PlayMouseClickButton();
        GlobalVariables.resolutionSetting = (GlobalVariables.resolutionSetting + 1) % GlobalVariables.widthResolutions.Length;
        PlayerPrefs.SetInt("ResolutionSetting", GlobalVariables.resolutionSetting);
        ShowResolution();
    }

    void ShowResolution()
    {
        ResolutionText.text = GlobalVariables.widthResolutions[GlobalVariables.resolutionSetting] + "x" + GlobalVariables.heightResolutions[GlobalVariables.resolutionSetting];
    }
    #endregion Controls

    /// <summary>
    /// Goes back to the screen that opened settings: the title menu, or the pause menu in play.
    /// </summary>
    public void CloseSettingsCanvas()
    {
        PlayMouseClickButton();
        GetComponent<Canvas>().enabled = false;
        if (Application.loadedLevel == (int)GameScenes.MainMenu)
        {
            MainMenuPanel.SetActive(true);
        }
        else
        {
            CanvasController.GetOptionsCanvas().enabled = true;
        }
    }

    public void PlayMouseClickButton()
    {
        Sound.sfx.playOneShotFx(GetComponent<AudioSource>(), GlobalVariables.menuClick);
    }
}
