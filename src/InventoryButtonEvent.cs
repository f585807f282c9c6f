/*
 * Delivers an inventory action to handlers registered for InventoryButtonEvent. An instance from
 * Instance has action reset to None. The caller sets action and calls Execute, which notifies the
 * handlers, resets action and returns the object to SimplePool.
 */
namespace RALNEZO
{
    public class InventoryButtonEvent : IEvent
    {
        public Define.InventoryAction action;

        public InventoryButtonEvent()
            : base()
        {
        }

        public override void Init()
        {
            this.action = Define.InventoryAction.None;
        }

        public override void Dispose()
        {
            this.action = Define.InventoryAction.None;
        }

        /// <summary>
        /// Handlers can read action only during Notify, because Dispose clears it immediately
        /// afterwards.
        /// </summary>
        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            this.Dispose();
            Singleton<SimplePool<InventoryButtonEvent>>.Inst.Release(this);
        }

        public static void EXECUTE()
        {
            InventoryButtonEvent iEvent = InventoryButtonEvent.Instance();
            iEvent.Execute();
        }

        public static InventoryButtonEvent Instance()
        {
            InventoryButtonEvent iEvent = Singleton<SimplePool<InventoryButtonEvent>>.Inst.Create();
            iEvent.Init();
            return iEvent;
        }

        public static void Register(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Register(typeof(InventoryButtonEvent), handler);
        }

        public static void Unregister(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Unregister(typeof(InventoryButtonEvent), handler);
        }
    }
}
