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

    /// <summary>
    /// The free mito draw: as GachaCashButton, with MitoMachineButton.
    /// </summary>
    public class GachaMitoButton : MonoBehaviour
    {
        public GameObject buttonGuard;

        public void OnClick()
        {
            buttonGuard.SetActive(true);
            GachaMachineEvent evt = GachaMachineEvent.Instance();
            evt.action = Define.GachaMachineAction.MitoMachineButton;
            evt.buttonGuard = buttonGuard;
            evt.Execute();
        }
    }

    /// <summary>
    /// A slot of the season lists: its tap asks for the info of its car or item. The slot is named
    /// after its index in its list (GachaSeasonListRenewal.CreateGacha), which rides as gachaName.
    /// </summary>
    public class GachaInfoButton : MonoBehaviour
    {
        public void OnClick()
        {
            GachaMachineEvent evt = GachaMachineEvent.Instance();
            bool mito = GetComponentInParent<GachaSeasonListRenewal>().mitoGrid == transform.parent.gameObject;
            evt.action = mito ? Define.GachaMachineAction.MitoGachaInfoButton : Define.GachaMachineAction.CashGachaInfoButton;
            evt.gachaName = gameObject.name;
            evt.Execute();
        }
    }
}
