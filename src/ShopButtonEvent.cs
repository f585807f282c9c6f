/*
 * Delivers a shop action and an extraData integer to handlers registered on EventManager for
 * ShopButtonEvent. The flow is Instance, then set the fields, then Execute, which notifies the
 * handlers, resets the fields through Init and returns the object to SimplePool.
 */
namespace RALNEZO
{
    public class ShopButtonEvent : IEvent
    {
        public Define.ShopAction action;
        public int extraData;

        public ShopButtonEvent()
            : base()
        {
        }

        public override void Init()
        {
            this.action = Define.ShopAction.None;
            this.extraData = 0;
        }

        public override void Dispose()
        {
            this.Init();
        }

        /// <summary>
        /// Both fields are cleared immediately after the handlers return from Notify.
        /// </summary>
        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            this.Dispose();
            Singleton<SimplePool<ShopButtonEvent>>.Inst.Release(this);
        }

        public static void EXECUTE()
        {
            ShopButtonEvent iEvent = ShopButtonEvent.Instance();
            iEvent.Execute();
        }

        public static ShopButtonEvent Instance()
        {
            ShopButtonEvent iEvent = Singleton<SimplePool<ShopButtonEvent>>.Inst.Create();
            iEvent.Init();
            return iEvent;
        }

        public static void Register(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Register(typeof(ShopButtonEvent), handler);
        }

        public static void Unregister(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Unregister(typeof(ShopButtonEvent), handler);
        }
    }
}
