/*
 * Signals through EventManager that a panel has finished loading. The event has no payload, so
 * Init and Dispose do nothing, and EXECUTE is the usual way to fire it. The object still goes
 * through SimplePool on each use.
 */
namespace RALNEZO
{
    public class OnCompleteLoadPanel : IEvent
    {
        public OnCompleteLoadPanel()
            : base()
        {
        }

        public override void Init()
        {
        }

        public override void Dispose()
        {
            this.Init();
        }

        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            this.Dispose();
            Singleton<SimplePool<OnCompleteLoadPanel>>.Inst.Release(this);
        }

        /// <summary>
        /// Takes an object from the pool and fires it at once. No fields need to be set first.
        /// </summary>
        public static void EXECUTE()
        {
            OnCompleteLoadPanel iEvent = OnCompleteLoadPanel.Instance();
            iEvent.Execute();
        }

        public static OnCompleteLoadPanel Instance()
        {
            OnCompleteLoadPanel iEvent = Singleton<SimplePool<OnCompleteLoadPanel>>.Inst.Create();
            iEvent.Init();
            return iEvent;
        }

        public static void Register(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Register(typeof(OnCompleteLoadPanel), handler);
        }

        public static void Unregister(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Unregister(typeof(OnCompleteLoadPanel), handler);
        }
    }
}
