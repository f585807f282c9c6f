/*
 * Sends a character-shop action to handlers registered for ShopCharEvent. An instance from
 * Instance has action set to None. The caller sets action and calls Execute, which notifies the
 * handlers, clears action and releases the object to SimplePool.
 */
namespace RALNEZO
{
    public class ShopCharEvent : IEvent
    {
        public Define.ShopCharAction action;

        public ShopCharEvent()
            : base()
        {
        }

        public override void Init()
        {
            this.action = Define.ShopCharAction.None;
        }

        public override void Dispose()
        {
            this.action = Define.ShopCharAction.None;
        }

        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            this.Dispose();
            Singleton<SimplePool<ShopCharEvent>>.Inst.Release(this);
        }

        public static void EXECUTE()
        {
            ShopCharEvent iEvent = ShopCharEvent.Instance();
            iEvent.Execute();
        }

        /// <summary>
        /// The object comes from the pool already reset. Set action before calling Execute.
        /// </summary>
        public static ShopCharEvent Instance()
        {
            ShopCharEvent iEvent = Singleton<SimplePool<ShopCharEvent>>.Inst.Create();
            iEvent.Init();
            return iEvent;
        }

        public static void Register(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Register(typeof(ShopCharEvent), handler);
        }

        public static void Unregister(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Unregister(typeof(ShopCharEvent), handler);
        }
    }
}
