/*
 * Plays a pooled moving widget with the added score each time IngameScoreAdded reports a gain of
 * at least 5.
 */
namespace RALNEZO
{
    using System.Runtime;

    public class MovingScore : MovingWidgetManager, EventManager.IHandler
    {
        protected override void _Awake()
        {
            IngameScoreAdded.Register(this);
        }

        protected override void _OnDestroy()
        {
            IngameScoreAdded.Unregister(this);
        }

        public void OnEvent(IEvent iEvent)
        {
            if (iEvent is IngameScoreAdded)
            {
                IngameScoreAdded added = iEvent as IngameScoreAdded;
                // Small gains are skipped, e.g. 4 shows nothing and 5 shows a widget.
                if (added.add < 5)
                {
                    return;
                }
                MovingWidget widget = this.Create();
                if (null != widget)
                {
                    widget.PlayOnce(intEx.Thousand(added.add));
                }
            }
        }
    }
}
