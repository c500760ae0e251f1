using CrewMembers;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The rename panel ("ChangeNamePanel"), opened from the crew roster. Its input field holds the
/// new name of the crew member selected in the roster.
/// </summary>
public class ChangeName : MonoBehaviour
{
    /// <summary>
    /// The confirm button: the first word of the input becomes the first name, the rest the last
    /// name, then the panel closes.
    /// </summary>
    public void ConfirmChangeName()
    {
        InputField nameInputField = GameObject.Find("ChangeNameInputField").GetComponent<InputField>();
        string[] names = nameInputField.text.Trim().Split(new[] { ' ' }, 2);
        LifeForm crew = CompleteCrew.SelectedCrewInCrewManagement;
        crew.firstName = names[0];
        crew.lastName = names.Length > 1 ? names[1].Trim() : string.Empty;

        CancelChangeName();
    }

    /// <summary>
    /// Closes the panel and empties the input field; the name stays as it was.
    /// </summary>
    public void CancelChangeName()
    {
        GameObject.Find("ChangeNameInputField").GetComponent<InputField>().text = string.Empty;
        gameObject.SetActive(false);
    }
}
