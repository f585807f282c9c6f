/*
 * Delivers a message action to handlers registered for MailButtonEvent, using a pooled object.
 * Instance resets action to None. The caller sets it, and Execute notifies the handlers, clears
 * action again and returns the object to SimplePool.
 */
namespace RALNEZO
{
    public class MailButtonEvent : IEvent
    {
        public Define.MessageAction action;

        public MailButtonEvent()
            : base()
        {
        }

        public override void Init()
        {
            this.action = Define.MessageAction.None;
        }

        public override void Dispose()
        {
            this.action = Define.MessageAction.None;
        }

        /// <summary>
        /// Any handler logic that needs action must run inside Notify, because Dispose follows
        /// immediately.
        /// </summary>
        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            this.Dispose();
            Singleton<SimplePool<MailButtonEvent>>.Inst.Release(this);
        }

        public static void EXECUTE()
        {
            MailButtonEvent iEvent = MailButtonEvent.Instance();
            iEvent.Execute();
        }

        public static MailButtonEvent Instance()
        {
            MailButtonEvent iEvent = Singleton<SimplePool<MailButtonEvent>>.Inst.Create();
            iEvent.Init();
            return iEvent;
        }

        public static void Register(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Register(typeof(MailButtonEvent), handler);
        }

        public static void Unregister(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Unregister(typeof(MailButtonEvent), handler);
        }
    }
}
