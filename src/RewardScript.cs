/*
 * Fills a reward dialog each frame from the event system's current reward. A combat reward wins
 * over a plain one when both exist, and only the combat branch shows the experience row. Start
 * records where the three icon and text rows sit in the scene, and Update reuses those positions
 * to close gaps left by hidden rows. ExitReward accepts the reward, closes the reward and combat
 * canvases and autosaves.
 */
using EventGameSystem;
using Globals;
using System;
using time;
using UnityEngine;
using UnityEngine.UI;

public class RewardScript : MonoBehaviour {
    public Text MainText, ExitText, RewardOneText, RewardTwoText, XpRewardText;
    public Image RewardGivenPanel, RewardOneImage, RewardTwoImage, XpImage;
    bool OpenedCanvas;
    
    /// <summary>
    /// Slot positions from top to bottom: Left holds icon positions and Right holds text positions.
    /// Start replaces these defaults with the scene's own positions.
    /// </summary>
    private Vector3 TopTransformLeft = new Vector3(-55, -27, 0), 
        MiddleTransformLeft = new Vector3(-55, -63.3f, 0), 
        BottomTransformLeft = new Vector3(-55, -98.8f, 0),

        TopTransformRight = new Vector3(42, -20.5f, 0),
        MiddleTransformRight = new Vector3(42, -56.5f, 0),
        BottomTransformRight = new Vector3(42, -92.5f, 0);

    // Use this for initialization
    void Start() {
        // Row one's spot becomes Top, row two's Middle and the XP row's Bottom, and Update later
        // moves rows between these spots.
        TopTransformLeft = RewardOneImage.transform.localPosition;
        MiddleTransformLeft = RewardTwoImage.transform.localPosition;
        BottomTransformLeft = XpImage.transform.localPosition;

        TopTransformRight = RewardOneText.transform.localPosition;
        MiddleTransformRight = RewardTwoText.transform.localPosition;
        BottomTransformRight = XpRewardText.transform.localPosition;
    }

    // Update is called once per frame
    void Update() {

        if (this.gameObject.activeSelf) {
            CombatRewardDef combatDef = EventGameSystem.EventManager.GetCurrentCombatReward();
            RewardDef def = EventGameSystem.EventManager.GetCurrentReward();
            if (combatDef != null) {
                MainText.text = combatDef.GetMainText();
                ExitText.text = combatDef.GetExitText();

                // Each amount is a string parsed with Convert.ToInt32, so it must be a
                // whole-number string, and a null string parses as 0. The panel shows if any of
                // the three amounts is positive.
                RewardGivenPanel.enabled = Convert.ToInt32(combatDef.GetSuppliesAmount()) > 0 || Convert.ToInt32(combatDef.GetResearchAmount()) > 0 || Convert.ToInt32(combatDef.GetExperienceText()) > 0;

                RewardOneText.text = combatDef.GetSuppliesAmount();
                RewardOneText.enabled = Convert.ToInt32(combatDef.GetSuppliesAmount()) > 0;
                RewardOneImage.enabled = Convert.ToInt32(combatDef.GetSuppliesAmount()) > 0;

                RewardTwoText.text = combatDef.GetResearchAmount();
                RewardTwoText.enabled = Convert.ToInt32(combatDef.GetResearchAmount()) > 0;

                // Research slides up into the top slot when supplies are hidden, so supplies "0"
                // with research "5" puts research at Top.
                RewardTwoText.transform.localPosition = RewardOneText.enabled ? MiddleTransformRight : TopTransformRight;


                RewardTwoImage.enabled = Convert.ToInt32(combatDef.GetResearchAmount()) > 0;
                RewardTwoImage.transform.localPosition = RewardOneText.enabled ? MiddleTransformLeft : TopTransformLeft;

                XpImage.gameObject.SetActive(true);
                XpRewardText.text = combatDef.GetExperienceText();

                // XP sits in Bottom when research shows, otherwise in Middle. With supplies 0 and
                // research 5, XP lands in Middle just under research at Top, and with research 0
                // it also takes Middle.
                XpRewardText.transform.localPosition = RewardTwoText.enabled ? BottomTransformRight : MiddleTransformRight;

                XpImage.transform.localPosition = RewardTwoText.enabled ? BottomTransformLeft : MiddleTransformLeft;

                OpenedCanvas = true;
            }
            else if (def != null) {
                MainText.text = def.GetMainText();
                ExitText.text = def.GetExitText();

                // A plain reward has no experience amount, so only supplies and research decide
                // the panel, and the XP row is hidden below.
                RewardGivenPanel.enabled = Convert.ToInt32(def.GetSuppliesAmount()) > 0 || Convert.ToInt32(def.GetResearchAmount()) > 0;

                RewardOneText.text = def.GetSuppliesAmount();
                RewardOneText.enabled = Convert.ToInt32(def.GetSuppliesAmount()) > 0;
                RewardOneImage.enabled = Convert.ToInt32(def.GetSuppliesAmount()) > 0;

                RewardTwoText.text = def.GetResearchAmount();
                RewardTwoText.enabled = Convert.ToInt32(def.GetResearchAmount()) > 0;
                RewardTwoImage.enabled = Convert.ToInt32(def.GetResearchAmount()) > 0;

                RewardTwoText.transform.localPosition = RewardOneText.enabled ? MiddleTransformRight : TopTransformRight;

                RewardTwoImage.transform.localPosition = RewardOneText.enabled ? MiddleTransformLeft : TopTransformLeft;

                XpImage.gameObject.SetActive(false);
                XpRewardText.text = string.Empty;

                OpenedCanvas = true;
            }
        }
        else {
            if (OpenedCanvas) {
                OpenedCanvas = false;
            }
            MainText.text = string.Empty;
            ExitText.text = string.Empty;
            RewardOneText.text = string.Empty;
            RewardTwoText.text = string.Empty;
        }
    }

    /// <summary>
    /// The reward is accepted and both canvases are closed before the autosave runs at the end.
    /// </summary>
    public void ExitReward() {
        EventManager.AcceptReward();
        PlayMouseClickButton();
        CanvasControls.CanvasController.RewardCanvasActivation(false);
        CanvasControls.CanvasController.CombatCanvasActivation(false);
        time.gameTime.AutoSaveGame();
    }

    #region Sounds

    public void PlayMouseOverButton() {
        // Each sound method fetches the AudioSource on this object, so one must be attached.
        Sound.sfx.playOneShotFx(GetComponent<AudioSource>(), GlobalVariables.menuHover);
    }
    public void PlayMouseClickButton() {
        Sound.sfx.playOneShotFx(GetComponent<AudioSource>(), GlobalVariables.menuClick);
    }
    public void PlayMouseFailButton() {
        Sound.sfx.playOneShotFx(GetComponent<AudioSource>(), GlobalVariables.menuFailClick);
    }
    #endregion Sounds
}
