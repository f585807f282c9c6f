/*
 * Passes an inventory action, a trade action and an Item to handlers registered on EventManager,
 * using a pooled event. The sender sets the fields on an object from Instance and calls Execute.
 * Execute notifies the handlers, resets the fields through Init and releases the object back to
 * SimplePool.
 */
namespace RALNEZO
{
    using RALNEZO.Content.Instance;

    public class InventoryInfoEvent : IEvent
    {
        public Define.InventoryAction action;
        public Define.TradeAction tradeType;
        public Item item;

        public InventoryInfoEvent()
            : base()
        {
        }

        /// <summary>
        /// Both enums return to None and item to null, so EXECUTE fires with no item attached.
        /// </summary>
        public override void Init()
        {
            this.action = Define.InventoryAction.None;
            this.tradeType = Define.TradeAction.None;
            this.item = null;
        }

        public override void Dispose()
        {
            this.Init();
        }

        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            this.Dispose();
            Singleton<SimplePool<InventoryInfoEvent>>.Inst.Release(this);
        }

        public static void EXECUTE()
        {
            InventoryInfoEvent iEvent = InventoryInfoEvent.Instance();
            iEvent.Execute();
        }

        public static InventoryInfoEvent Instance()
        {
            InventoryInfoEvent iEvent = Singleton<SimplePool<InventoryInfoEvent>>.Inst.Create();
            iEvent.Init();
            return iEvent;
        }

        public static void Register(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Register(typeof(InventoryInfoEvent), handler);
        }

        public static void Unregister(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Unregister(typeof(InventoryInfoEvent), handler);
        }
    }
}
