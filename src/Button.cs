using UnityEngine;

namespace RALNEZO
{
    public class GachaCash10Button : MonoBehaviour
    {
        public GameObject buttonGuard;

        /// <summary>
        /// The guard is shown before the event fires and is passed along with it; nothing in this
        /// class hides it again.
        /// </summary>
        public void OnClick()
        {
            buttonGuard.SetActive(true);
            GachaMachineEvent evt = GachaMachineEvent.Instance();

            evt.action = Define.GachaMachineAction.Cash10MachineButton;
            evt.buttonGuard = buttonGuard;
            evt.Execute();
        }
    }

    public class GachaCashButton : MonoBehaviour
    {
        public GameObject buttonGuard;

        /// <summary>
        /// Same as GachaCash10Button, but for the single draw.
        /// </summary>
        public void OnClick()
        {
            buttonGuard.SetActive(true);
            
            GachaMachineEvent evt = GachaMachineEvent.Instance();
            evt.action = Define.GachaMachineAction.CashMachineButton;
            evt.buttonGuard = buttonGuard;
            
            evt.Execute();
        }
    }
}
