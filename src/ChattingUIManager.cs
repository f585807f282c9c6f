/*
 * Floating chat panel that listens for ChattingButtonEvent from _Awake until _OnDestroy and closes
 * itself when the action is ClosePanel.
 */
namespace RALNEZO
{
    public class ChattingUIManager : DCFloatingPanel
    {
        protected override void _Awake()
        {
            ChattingButtonEvent.Register(this);
        }

        protected override void _OnDestroy()
        {
            ChattingButtonEvent.Unregister(this);
        }

        public override void OnEvent(IEvent iEvent)
        {
            // Base handling runs first for every event; chat actions other than ClosePanel are
            // ignored here.
            base.OnEvent(iEvent);

            if(iEvent is ChattingButtonEvent)
            {
                ChattingButtonEvent castEvent = iEvent as ChattingButtonEvent;
                if (Define.ChattingAction.ClosePanel == castEvent.action)
                {
                    Close();
                }
            }
        }
    }
}
