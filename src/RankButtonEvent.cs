/*
 * Carries a rank action and an extraData integer to handlers registered for RankButtonEvent. The
 * sender fills a pooled instance and calls Execute. Execute notifies the handlers, resets both
 * fields through Init and releases the object back to SimplePool.
 */
namespace RALNEZO
{
    public class RankButtonEvent : IEvent
    {
        public Define.RankAction action;
        public int extraData;

        public RankButtonEvent()
            : base()
        {
        }

        /// <summary>
        /// Both fields return to None and 0 on every Instance and every Dispose.
        /// </summary>
        public override void Init()
        {
            this.action = Define.RankAction.None;
            this.extraData = 0;
        }

        public override void Dispose()
        {
            this.Init();
        }

        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            this.Dispose();
            Singleton<SimplePool<RankButtonEvent>>.Inst.Release(this);
        }

        public static void EXECUTE()
        {
            RankButtonEvent iEvent = RankButtonEvent.Instance();
            iEvent.Execute();
        }

        public static RankButtonEvent Instance()
        {
            RankButtonEvent iEvent = Singleton<SimplePool<RankButtonEvent>>.Inst.Create();
            iEvent.Init();
            return iEvent;
        }

        public static void Register(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Register(typeof(RankButtonEvent), handler);
        }

        public static void Unregister(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Unregister(typeof(RankButtonEvent), handler);
        }
    }
}
