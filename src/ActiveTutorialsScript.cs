using UnityEngine;
using Tutorials;
using UnityEngine.UI;

/// <summary>
/// The panel of open tutorials: a button for each tutorial in TutorialManager's open list, in the
/// order they opened, coloured green once its objectives are done. A button reopens its tutorial,
/// or lowers it when it is the one shown.
/// </summary>
public class ActiveTutorialsScript : MonoBehaviour {
    public Button[] ActiveTutorialButtons;

    void Update() {
        for (int id = 0; id < ActiveTutorialButtons.Length; id++) {
            ActiveTutorialButtons[id].gameObject.SetActive(id < TutorialManager.GetActiveTutorialsCount());
            if (ActiveTutorialButtons[id].gameObject.activeSelf) {
                ActiveTutorialButtons[id].GetComponent<Image>().color = TutorialManager.GetTutorialColor(id);
            }
        }
    }

    public void OpenActiveTutorial(int id) {
        Sound.sfx.playOneShotFx(GetComponent<AudioSource>(), Globals.GlobalVariables.menuClick);
        TutorialManager.OpenActiveTutorial(id);
    }
}
