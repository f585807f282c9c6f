/*
 * Passes a stage action, a natinID string and an IStage reference to handlers registered for
 * StageButtonEvent. A sender fills a pooled instance from Instance and calls Execute. Execute
 * notifies the handlers, resets the fields through Init and releases the object to SimplePool.
 */
namespace RALNEZO
{
    using RALNEZO.Content.Instance;

    public class StageButtonEvent : IEvent
    {
        public Define.StageAction action;
        public string natinID;
        public IStage iStageInst;

        public StageButtonEvent()
            : base()
        {
        }

        /// <summary>
        /// natinID resets to an empty string, not null, and iStageInst resets to null. Handlers
        /// receiving EXECUTE get those defaults with action None.
        /// </summary>
        public override void Init()
        {
            this.action = Define.StageAction.None;
            this.natinID = string.Empty;
            this.iStageInst = null;
        }

        public override void Dispose()
        {
            this.Init();
        }

        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            this.Dispose();
            Singleton<SimplePool<StageButtonEvent>>.Inst.Release(this);
        }

        public static void EXECUTE()
        {
            StageButtonEvent iEvent = StageButtonEvent.Instance();
            iEvent.Execute();
        }

        public static StageButtonEvent Instance()
        {
            StageButtonEvent iEvent = Singleton<SimplePool<StageButtonEvent>>.Inst.Create();
            iEvent.Init();
            return iEvent;
        }

        public static void Register(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Register(typeof(StageButtonEvent), handler);
        }

        public static void Unregister(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Unregister(typeof(StageButtonEvent), handler);
        }
    }
}
