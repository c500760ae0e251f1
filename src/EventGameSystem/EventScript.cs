using UnityEngine;

namespace EventGameSystem
{
    /// <summary>
    /// The event screen's buttons: EventButton_0 to EventButton_2 pass their index, which picks
    /// that choice of the current event, or, once a choice has led to a combat, starts it.
    /// </summary>
    public class EventScript : MonoBehaviour
    {
        public void ChooseOption(int selectedOption)
        {
            EventManager.ChooseOption(selectedOption);
        }
    }
}
