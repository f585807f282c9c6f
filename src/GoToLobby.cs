/*
 * Signals a move to the lobby through EventManager as a pooled event with no payload. Init and
 * Dispose are empty because there is nothing to reset, so EXECUTE alone is enough to notify the
 * handlers registered for GoToLobby.
 */
namespace RALNEZO
{
    public class GoToLobby : IEvent
    {
        public GoToLobby()
            : base()
        {
        }

        public override void Init()
        {
        }

        public override void Dispose()
        {
        }

        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            this.Dispose();
            Singleton<SimplePool<GoToLobby>>.Inst.Release(this);
        }

        /// <summary>
        /// Takes an object from the pool, notifies the handlers and releases the object in a single
        /// call.
        /// </summary>
        public static void EXECUTE()
        {
            GoToLobby iEvent = GoToLobby.Instance();
            iEvent.Execute();
        }

        public static GoToLobby Instance()
        {
            GoToLobby iEvent = Singleton<SimplePool<GoToLobby>>.Inst.Create();
            iEvent.Init();
            return iEvent;
        }

        public static void Register(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Register(typeof(GoToLobby), handler);
        }

        public static void Unregister(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Unregister(typeof(GoToLobby), handler);
        }
    }
}
