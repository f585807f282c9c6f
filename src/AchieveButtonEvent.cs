/*
 * Carries an achievement action and an integer to handlers through the shared EventManager, using
 * a pooled object. A sender takes an instance from Instance, sets action and extraData, then calls
 * Execute. Execute notifies the handlers registered for exactly this type, resets both fields and
 * returns the object to its SimplePool.
 */
namespace RALNEZO
{
    public class AchieveButtonEvent : IEvent
    {
        public Define.AchieveAction action;
        public int extraData;

        public AchieveButtonEvent()
            : base()
        {
        }

        public override void Init()
        {
            this.action = Define.AchieveAction.None;
            this.extraData = 0;
        }

        public override void Dispose()
        {
            this.Init();
        }

        /// <summary>
        /// Both fields are cleared as soon as Notify returns, so a handler must copy out what it
        /// needs while it is being notified. The caller must not touch the object after this call,
        /// because it is back in the pool.
        /// </summary>
        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            this.Dispose();
            Singleton<SimplePool<AchieveButtonEvent>>.Inst.Release(this);
        }

        public static void EXECUTE()
        {
            AchieveButtonEvent iEvent = AchieveButtonEvent.Instance();
            iEvent.Execute();
        }

        public static AchieveButtonEvent Instance()
        {
            AchieveButtonEvent iEvent = Singleton<SimplePool<AchieveButtonEvent>>.Inst.Create();
            iEvent.Init();
            return iEvent;
        }

        public static void Register(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Register(typeof(AchieveButtonEvent), handler);
        }

        public static void Unregister(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Unregister(typeof(AchieveButtonEvent), handler);
        }
    }
}
