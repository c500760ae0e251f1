/*
 * Drives the tutorial panel from the static TutorialManager. While its Canvas is enabled, each
 * frame copies the current page text, title, objective lines and reward controls from the
 * manager's CurrentTutorial. While the Canvas is hidden, each frame resets the panel and calls
 * TutorialManager.Clean. The button handlers hide the panel, complete the tutorial, turn pages or
 * play menu sounds, and they act on the manager's shared state, since the panel keeps no tutorial
 * of its own.
 */
using UnityEngine;
using Tutorials;
using UnityEngine.UI;

public class TutorialScript : MonoBehaviour {
    /// <summary>
    /// Taken from this GameObject in Start; its enabled flag decides which branch Update takes
    /// every frame.
    /// </summary>
    Canvas TutorialCanvas;

    public Text TutorialText;
    float PreviousTextOption;
    int TextLoadedPosition;
    private string CurrentStepText = string.Empty;
    private float TextLoadSpeed = .04f;
    public AudioClip TextLoadedClip;
    public AudioClip TextLoadingClip;

    public Text TutorialTitleText;
    public Text TutorialObjectiveTitleText;

    public Text TutorialFirstObjectiveText;
    public Text TutorialSecondObjectiveText;

    public Text TutorialRewardTitleText;
    public Text TutorialRewardText;

    public Button TutorialAcceptTutorialReward;
    public Button TutorialCloseTutorial;
    public Button TutorialNoRewardClose;

    /// <summary>
    /// The TutorialText reference is looked up by scene object name, replacing any inspector value.
    /// Hiding the canvas here means the first Update takes the reset branch.
    /// </summary>
    private void Start() {
        TutorialCanvas = GetComponent<Canvas>();
        TutorialText = GameObject.Find("TutorialText").GetComponent<Text>();
        TutorialCanvas.enabled = false;
    }

    void Update() {
        if (TutorialCanvas.enabled) {
            TutorialText.text = TutorialManager.GetCurrentText();
            Tutorial currentTutorial = TutorialManager.CurrentTutorial;

            TutorialTitleText.text = currentTutorial.GetTutorialTitle();

            // The reward title, the reward text and the accept button appear only for tutorials
            // that grant a research point.
            TutorialRewardTitleText.gameObject.SetActive(currentTutorial.IsRewardGiven());
            TutorialRewardText.gameObject.SetActive(currentTutorial.IsRewardGiven());
            TutorialAcceptTutorialReward.gameObject.SetActive(currentTutorial.IsRewardGiven());
            // Accept is clickable only when both objective slots report complete. An unused slot
            // holds NOTUTORIALOBJECIVE, which the manager counts as complete, so a tutorial with
            // one real objective unlocks as soon as that objective is done.
            TutorialAcceptTutorialReward.interactable = TutorialManager.IsTutorialObjectiveComplete(currentTutorial.GetObjectiveOne()) && TutorialManager.IsTutorialObjectiveComplete(currentTutorial.GetObjectiveTwo());

            // Exactly one close button is visible at a time: this one beside the reward, or the
            // plain one for tutorials without a reward.
            TutorialCloseTutorial.gameObject.SetActive(currentTutorial.IsRewardGiven());
            TutorialNoRewardClose.gameObject.SetActive(!currentTutorial.IsRewardGiven());

            TutorialFirstObjectiveText.gameObject.SetActive(currentTutorial.GetObjectiveOne() != TutorialObjectives.NOTUTORIALOBJECIVE);
            TutorialSecondObjectiveText.gameObject.SetActive(currentTutorial.GetObjectiveTwo() != TutorialObjectives.NOTUTORIALOBJECIVE);

            // The objectives heading shows when at least one slot holds a real objective. Each
            // visible line is green once its objective is complete and red until then.
            if ((currentTutorial.GetObjectiveOne() != TutorialObjectives.NOTUTORIALOBJECIVE) || (currentTutorial.GetObjectiveTwo() != TutorialObjectives.NOTUTORIALOBJECIVE)) {
                TutorialObjectiveTitleText.gameObject.SetActive(true);

                if (TutorialFirstObjectiveText.gameObject.activeSelf) {
                    TutorialFirstObjectiveText.text = currentTutorial.GetObjectiveOneText();
                    TutorialFirstObjectiveText.color = (TutorialManager.IsTutorialObjectiveComplete(currentTutorial.GetObjectiveOne())) ? Color.green : Color.red;
                }

                if (TutorialSecondObjectiveText.gameObject.activeSelf) {
                    TutorialSecondObjectiveText.text = currentTutorial.GetObjectiveTwoText();
                    TutorialSecondObjectiveText.color = (TutorialManager.IsTutorialObjectiveComplete(currentTutorial.GetObjectiveTwo())) ? Color.green : Color.red;
                }
            } else {
                TutorialObjectiveTitleText.gameObject.SetActive(false);
            }

        } else {
            // While the panel is hidden, the reveal counters and the text are reset, and the
            // manager's current tutorial and page are cleared on every frame, so reopening starts
            // from page 0.
            TextLoadedPosition = 0;
            TutorialText.text = string.Empty;
            TutorialManager.Clean();
            this.PreviousTextOption = 0f;
            this.CurrentStepText = string.Empty;
        }
    }

    /// <summary>
    /// Marks the tutorial done if its objectives are met, hides the panel, and then lets the
    /// manager start the follow-up tutorials. CheckIfStartNextTutorial reads CurrentTutorial, so it
    /// must run in this same call, before a hidden-panel Update clears it through Clean.
    /// </summary>
    public void CompleteTutorial() {
        TutorialManager.CompleteTutorial();
        TutorialCanvas.enabled = false;
        Sound.sfx.playOneShotFx(GetComponent<AudioSource>(), Globals.GlobalVariables.menuClick);
        TutorialManager.CheckIfStartNextTutorial();
    }

    /// <summary>
    /// Hides the panel without marking anything complete, so the tutorial stays in the manager's
    /// active list.
    /// </summary>
    public void LowerUncompletedTutorial() {
        Sound.sfx.playOneShotFx(GetComponent<AudioSource>(), Globals.GlobalVariables.menuClick);
        TutorialCanvas.enabled = false;
    }

    /// <summary>
    /// The next tip button: turns to the tutorial's next page, and from its last page back to the first.
    /// </summary>
    public void NextTip() {
        Sound.sfx.playOneShotFx(GetComponent<AudioSource>(), Globals.GlobalVariables.menuClick);
        // For example, with TutorialLength 3 the pages are 0 to 2. From page 2, LoadNextStep
        // raises the step to 3 and returns false, and the step is set back to 0.
        if (!TutorialManager.LoadNextStep()) {
            TutorialManager.TutorialStep = 0;
        }
    }

    private void LoadText() {
        PreviousTextOption += Time.deltaTime;
        if (PreviousTextOption >= this.TextLoadSpeed) {
            TextLoadedPosition++;

            // Finish loading.
            if (TextLoadedPosition >= CurrentStepText.Length) {
                LoadFullText(false);
            } else {
                // Continue loading
                this.TutorialText.text = CurrentStepText.Substring(0, TextLoadedPosition);
                this.PreviousTextOption = 0;

                // Play text ticking sound.
                Sound.sfx.playLoopFx(this.GetComponent<AudioSource>(), this.TextLoadingClip);
            }
        }
    }

    private void LoadFullText(bool playSkipTone) {
        Sound.sfx.stopFx(this.GetComponent<AudioSource>());
        this.TutorialText.text = CurrentStepText;
        TextLoadedPosition = 0;
        if (playSkipTone) Sound.sfx.playOneShotFx(GetComponent<AudioSource>(), TextLoadedClip);
    }

    public void PlayMouseOverButton() {
        Sound.sfx.playOneShotFx(GetComponent<AudioSource>(), Globals.GlobalVariables.menuHover);
    }
}
