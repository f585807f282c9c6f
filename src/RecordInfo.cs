/*
 * Shows the distance travelled in a child label named Value, starting at 0 and listening only
 * while enabled.
 */
namespace RALNEZO
{
    using System.Runtime;
    using UnityEngine;

    public class RecordInfo : MonoBehaviour, EventManager.IHandler
    {
        private UILabel label;

        private void OnDestroy()
        {
            this.label = null;
        }

        private void OnDisable()
        {
            PlayerMoved.Unregister(this);
        }

        private void OnEnable()
        {
            PlayerMoved.Register(this);
        }

        public void OnEvent(IEvent iEvent)
        {
            // Exact type match, so subclasses of PlayerMoved are ignored.
            if (typeof(PlayerMoved) == iEvent.GetType())
            {
                PlayerMoved moved = iEvent as PlayerMoved;
                // One decimal place, e.g. 123.456 shows 123.5.
                this.label.text = string.Format("{0:F1}", moved.totalMoved);
            }
        }

        private void Start()
        {
            GameObject go = base.gameObject.FindDownward("Value");
            this.label = go.GetComponent<UILabel>();
            this.label.text = "0";
        }
    }
}
