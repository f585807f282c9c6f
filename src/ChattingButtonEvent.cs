/*
 * Sends a chatting action to handlers registered for ChattingButtonEvent, using a pooled object.
 * The flow is Instance, then set action, then Execute, which notifies the handlers, resets action
 * to None and puts the object back into SimplePool.
 */
namespace RALNEZO
{
    public class ChattingButtonEvent : IEvent
    {
        public Define.ChattingAction action;

        public ChattingButtonEvent()
            : base()
        {
        }

        public override void Init()
        {
            this.action = Define.ChattingAction.None;
        }

        public override void Dispose()
        {
            this.action = Define.ChattingAction.None;
        }

        /// <summary>
        /// Dispose and Release run right after Notify returns. A handler therefore sees action only
        /// during notification, and the sender must drop its reference after this call.
        /// </summary>
        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            this.Dispose();
            Singleton<SimplePool<ChattingButtonEvent>>.Inst.Release(this);
        }

        public static void EXECUTE()
        {
            ChattingButtonEvent iEvent = ChattingButtonEvent.Instance();
            iEvent.Execute();
        }

        public static ChattingButtonEvent Instance()
        {
            ChattingButtonEvent iEvent = Singleton<SimplePool<ChattingButtonEvent>>.Inst.Create();
            iEvent.Init();
            return iEvent;
        }

        public static void Register(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Register(typeof(ChattingButtonEvent), handler);
        }

        public static void Unregister(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Unregister(typeof(ChattingButtonEvent), handler);
        }
    }
}
