/*
 * Sends a present action to handlers registered for PresentButtonEvent, using a pooled object. A
 * sender takes an instance from Instance, sets action and calls Execute. Execute notifies the
 * handlers, resets action to None and returns the object to SimplePool.
 */
namespace RALNEZO
{
    public class PresentButtonEvent : IEvent
    {
        public Define.PresentAction action;

        public PresentButtonEvent()
            : base()
        {
        }

        public override void Init()
        {
            this.action = Define.PresentAction.None;
        }

        public override void Dispose()
        {
            this.action = Define.PresentAction.None;
        }

        /// <summary>
        /// Handlers see action only while Notify runs. The caller must drop its reference after
        /// this call.
        /// </summary>
        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            this.Dispose();
            Singleton<SimplePool<PresentButtonEvent>>.Inst.Release(this);
        }

        public static void EXECUTE()
        {
            PresentButtonEvent iEvent = PresentButtonEvent.Instance();
            iEvent.Execute();
        }

        public static PresentButtonEvent Instance()
        {
            PresentButtonEvent iEvent = Singleton<SimplePool<PresentButtonEvent>>.Inst.Create();
            iEvent.Init();
            return iEvent;
        }

        public static void Register(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Register(typeof(PresentButtonEvent), handler);
        }

        public static void Unregister(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Unregister(typeof(PresentButtonEvent), handler);
        }
    }
}
