using CanvasControls;
using CrewMembers;
using UnityEngine;
using UnityEngine.UI;

namespace EventGameSystem
{
    /// <summary>
    /// Fills the demand panel from the current demand each frame it is shown, with the one cost
    /// that accepting applies, and accepts it.
    /// </summary>
    public class DemandScript : MonoBehaviour
    {
        private Text MainText, ExitText, CostText;

        void Start()
        {
            MainText = GameObject.Find("DemandMainText").GetComponent<Text>();
            ExitText = GameObject.Find("DemandExitText").GetComponent<Text>();
            CostText = GameObject.Find("DemandCostText").GetComponent<Text>();
        }

        void Update()
        {
            DemandDef demand = EventManager.GetCurrentDemand();
            if (demand != null)
            {
                MainText.text = demand.GetMainText();
                ExitText.text = demand.GetExitText();

                // Same order as RemoveDemands: supplies, then a crew member, then damage.
                if (demand.IsRemoveSupplies())
                {
                    CostText.text = "Supplies -" + demand.GetDemandCost();
                }
                else if (demand.IsRemoveAnyCrew())
                {
                    // The crew member shown is the one taken on accepting.
                    demand.SetRemovedCrewTarget();
                    LifeForm target = demand.GetRemovedCrewTarget();
                    CostText.text = target != null ? target.firstName + " " + target.lastName : string.Empty;
                }
                else if (demand.IsTakeDamage())
                {
                    CostText.text = "Damage " + demand.GetDamageAmount();
                }
                else
                {
                    CostText.text = string.Empty;
                }
            }
        }

        public void AcceptDemand()
        {
            // Applying the demand also ends the event.
            EventManager.AcceptDemand();
            CanvasController.DemandCanvasActivation(false);
        }
    }
}
