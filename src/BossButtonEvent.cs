/*
 * Delivers a boss action value to handlers registered on EventManager for BossButtonEvent.
 * Instance takes an object from SimplePool and resets it, the caller sets action, and Execute
 * notifies the handlers, clears the object and releases it back to the pool.
 */
namespace RALNEZO
{
    public class BossButtonEvent : IEvent
    {
        public Define.BossAction action;

        public BossButtonEvent()
            : base()
        {
        }

        public override void Init()
        {
            this.action = Define.BossAction.None;
        }

        public override void Dispose()
        {
            this.action = Define.BossAction.None;
        }

        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            this.Dispose();
            Singleton<SimplePool<BossButtonEvent>>.Inst.Release(this);
        }

        public static void EXECUTE()
        {
            BossButtonEvent iEvent = BossButtonEvent.Instance();
            iEvent.Execute();
        }

        /// <summary>
        /// Init runs on every reuse, so an action left by a previous sender never reaches the next
        /// set of handlers.
        /// </summary>
        public static BossButtonEvent Instance()
        {
            BossButtonEvent iEvent = Singleton<SimplePool<BossButtonEvent>>.Inst.Create();
            iEvent.Init();
            return iEvent;
        }

        public static void Register(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Register(typeof(BossButtonEvent), handler);
        }

        public static void Unregister(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Unregister(typeof(BossButtonEvent), handler);
        }
    }
}
