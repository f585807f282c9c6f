/*
 * Sends a lobby action, an extraData integer and a panelDepth value to handlers registered for
 * LobbyButtonEvent, using a pooled object. The sender fills an instance from Instance and calls
 * Execute. Execute notifies the handlers, runs Dispose and releases the object to SimplePool.
 */
namespace RALNEZO
{
    public class LobbyButtonEvent : IEvent
    {
        public Define.LobbyAction action;
        public int extraData;
        public int panelDepth;

        public LobbyButtonEvent()
            : base()
        {
        }

        public override void Init()
        {
            this.action = Define.LobbyAction.None;
            this.extraData = 0;
        }

        public override void Dispose()
        {
            this.Init();
        }

        /// <summary>
        /// The sender must not keep the object after this call, because it goes back to the pool
        /// for the next Instance.
        /// </summary>
        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            this.Dispose();
            Singleton<SimplePool<LobbyButtonEvent>>.Inst.Release(this);
        }

        public static void EXECUTE()
        {
            LobbyButtonEvent iEvent = LobbyButtonEvent.Instance();
            iEvent.Execute();
        }

        public static LobbyButtonEvent Instance()
        {
            LobbyButtonEvent iEvent = Singleton<SimplePool<LobbyButtonEvent>>.Inst.Create();
            iEvent.Init();
            return iEvent;
        }

        public static void Register(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Register(typeof(LobbyButtonEvent), handler);
        }

        public static void Unregister(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Unregister(typeof(LobbyButtonEvent), handler);
        }
    }
}
