/*
 * Plays a pooled moving widget showing the added amount, formatted by intEx.Thousand, each time
 * IngameMitoAdded is raised.
 */
namespace RALNEZO
{
    using System.Runtime;

    public class MovingMito : MovingWidgetManager, EventManager.IHandler
    {
        protected override void _Awake()
        {
            // Called from the base Awake, before the template widget is prepared.
            IngameMitoAdded.Register(this);
        }

        protected override void _OnDestroy()
        {
            IngameMitoAdded.Unregister(this);
        }

        public void OnEvent(IEvent iEvent)
        {
            if (iEvent is IngameMitoAdded)
            {
                MovingWidget widget = this.Create();
                // When Create yields no widget, the event is dropped.
                if (null != widget)
                {
                    IngameMitoAdded added = iEvent as IngameMitoAdded;
                    widget.PlayOnce(intEx.Thousand(added.add));
                }
            }
        }
    }
}
