/*
 * Delivers a friend action together with a content object and two integers to handlers registered
 * for FriendEvent. Senders fill an instance from Instance and call Execute. Execute notifies the
 * handlers, then resets the fields through Init and returns the object to SimplePool.
 */
namespace RALNEZO
{
    public class FriendEvent : IEvent
    {
        public Define.FriendAction action;
        public IContent iContent;
        public int extraData;
        public int tempID;

        public FriendEvent()
            : base()
        {
        }

        /// <summary>
        /// All four fields return to None, null or 0 on every Init, and Dispose reuses this method.
        /// A pooled instance therefore starts clean each time.
        /// </summary>
        public override void Init()
        {
            this.action = Define.FriendAction.None;
            this.iContent = null;
            this.extraData = 0;
            this.tempID = 0;
        }

        public override void Dispose()
        {
            this.Init();
        }

        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            this.Dispose();
            Singleton<SimplePool<FriendEvent>>.Inst.Release(this);
        }

        public static void EXECUTE()
        {
            FriendEvent iEvent = FriendEvent.Instance();
            iEvent.Execute();
        }

        public static FriendEvent Instance()
        {
            FriendEvent iEvent = Singleton<SimplePool<FriendEvent>>.Inst.Create();
            iEvent.Init();
            return iEvent;
        }

        public static void Register(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Register(typeof(FriendEvent), handler);
        }

        public static void Unregister(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Unregister(typeof(FriendEvent), handler);
        }
    }
}
