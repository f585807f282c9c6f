/*
 * Shows the current speed as a four-digit number in the UILabel on the same object, starting at
 * 0000.
 */
namespace RALNEZO
{
    using System.Runtime;
    using UnityEngine;

    public class SpeedInfo : MonoBehaviour, EventManager.IHandler
    {
        private UILabel label;

        private void OnDestroy()
        {
            this.label = null;
        }

        private void OnDisable()
        {
            SpeedChanged.Unregister(this);
        }

        private void OnEnable()
        {
            SpeedChanged.Register(this);
        }

        public void OnEvent(IEvent iEvent)
        {
            if (typeof(SpeedChanged) == iEvent.GetType())
            {
                SpeedChanged changed = iEvent as SpeedChanged;
                // The cast truncates toward zero, e.g. 87.9 becomes 87.
                this.Set((int) changed.curKM);
            }
        }

        public void Set(int spd)
        {
            // Zero-padded to at least four digits, e.g. 87 shows 0087.
            this.label.text = string.Format("{0:D4}", spd);
        }

        private void Start()
        {
            this.label = base.gameObject.GetComponent<UILabel>();
            this.Set(0);
        }
    }
}
