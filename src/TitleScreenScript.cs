/*
 * Runs the title menu. Start finds and hides the settings, credits and load canvases and restores
 * the skip toggles from PlayerPrefs. Update keeps Continue clickable only while a .SSV save exists
 * in the persistent data folder. The button handlers swap panels and set the intro and tutorial
 * flags in GlobalVariables, and NewGame stores the toggle states before loading scene index 2.
 */
using Globals;
using Research;
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class TitleScreenScript : MonoBehaviour {
    Canvas CreditsCanvas, SettingsCanvas;
    Button ContinueButton;
    Canvas LoadGameCanvas;

    GameObject MainMenuPanel;

    DirectoryInfo directoryInfo;

    public Toggle SkipIntroToggle, SkipTutorialToggle;

    public GameObject Disclaimer;

    // Use this for initialization
    void Start() {
        SettingsCanvas = GameObject.Find("SettingsCanvas").GetComponent<Canvas>();
        CreditsCanvas = GameObject.Find("CreditsCanvas").GetComponent<Canvas>();
        LoadGameCanvas = GameObject.Find("LoadMainGameCanvas").GetComponent<Canvas>();
        CreditsCanvas.enabled = false;
        SettingsCanvas.enabled = false;
        LoadGameCanvas.enabled = false;
        MainMenuPanel = GameObject.Find("MainMenuPanel");
        ContinueButton = GameObject.Find("ContinueButton").GetComponent<Button>();
        directoryInfo = new DirectoryInfo(Application.persistentDataPath);

        // A CanSkip key decides whether its toggle is visible at all, with any non-zero int
        // counting as true, and a Checked key written by NewGame restores the last choice. When
        // the CanSkip key is absent, the toggle stays hidden.
        if (PlayerPrefs.HasKey("CanSkipIntro")) {
            SkipIntroToggle.gameObject.SetActive(Convert.ToBoolean(PlayerPrefs.GetInt("CanSkipIntro")));
            if (PlayerPrefs.HasKey("SkipIntroChecked")) {
                SkipIntroToggle.isOn = Convert.ToBoolean(PlayerPrefs.GetInt("SkipIntroChecked"));
            }
        } else {
            SkipIntroToggle.gameObject.SetActive(false);
        }
        if (PlayerPrefs.HasKey("CanSkipTutorial")) {
            SkipTutorialToggle.gameObject.SetActive(Convert.ToBoolean(PlayerPrefs.GetInt("CanSkipTutorial")));
            if (PlayerPrefs.HasKey("SkipTutorialChecked")) {
                SkipTutorialToggle.isOn = Convert.ToBoolean(PlayerPrefs.GetInt("SkipTutorialChecked"));
            }
        } else {
            SkipTutorialToggle.gameObject.SetActive(false);
        }
    }

    void Update() {
        // The folder is rescanned every frame, so a save written while the menu is open enables
        // the button right away.
        ContinueButton.interactable = directoryInfo.GetFiles("*.SSV").Length > 0;
    }
    #region Buttons
    public void CloseDisclaimer() {
        if (Disclaimer != null) { Disclaimer.SetActive(false); }
    }
    public void NewGame() {
        PlayMouseClickButton();
        // Ten research points are granted only when tutorialEnabled is false, and SkipTutorial
        // clears it when its toggle is checked.
        if (!GlobalVariables.tutorialEnabled) {
            ResearchSystem.AddResearchPoints(10);
        }
        // Prefs are stored before the scene changes, with true saved as 1 and false as 0, so the
        // next visit to the title screen restores these choices.
        PlayerPrefs.SetInt("SkipIntroChecked", Convert.ToInt32(SkipIntroToggle.isOn));
        PlayerPrefs.SetInt("SkipTutorialChecked", Convert.ToInt32(SkipTutorialToggle.isOn));
        Application.LoadLevel(2);
    }

    public void Continue() {
        PlayMouseClickButton();
        // Unlike Settings and Credits, this leaves the main menu panel shown behind the load
        // canvas.
        LoadGameCanvas.enabled = true;
    }

    public void Settings() {
        PlayMouseClickButton();
        MainMenuPanel.SetActive(false);
        SettingsCanvas.enabled = true;
    }

    public void Credits() {
        PlayMouseClickButton();
        MainMenuPanel.SetActive(false);
        CreditsCanvas.enabled = true;
    }

    public void CloseCredits() {
        PlayMouseClickButton();
        CreditsCanvas.enabled = false;
        MainMenuPanel.SetActive(true);
    }

    public void ExitGame() {
        PlayMouseClickButton();
        Application.Quit();
    }

    public void SkipIntro() {
        GlobalVariables.IntroSkipped = SkipIntroToggle.isOn;
        PlayMouseClickButton();
    }
    public void SkipTutorial() {
        // The flag is the inverse of the toggle, so a checked toggle turns the tutorial off.
        GlobalVariables.tutorialEnabled = !SkipTutorialToggle.isOn;
        PlayMouseClickButton();
    }
    #endregion Buttons

    #region Sounds
    public void PlayMouseOverButton() {
        Sound.sfx.playOneShotFx(GetComponent<AudioSource>(), GlobalVariables.menuHover);
    }
    public void PlayMouseClickButton() {
        Sound.sfx.playOneShotFx(GetComponent<AudioSource>(), GlobalVariables.menuClick);
    }
    #endregion Sounds
}
