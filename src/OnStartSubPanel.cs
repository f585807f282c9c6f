/*
 * Hands a Unity GameObject and a UIKey to handlers registered for OnStartSubPanel. A sender fills
 * an instance from Instance and calls Execute. Execute notifies the handlers, nulls both
 * references through Init and releases the object to SimplePool.
 */
namespace RALNEZO
{
    using UnityEngine;

    public class OnStartSubPanel : IEvent
    {
        public GameObject go;
        public UIKey key;

        public OnStartSubPanel()
            : base()
        {
        }

        /// <summary>
        /// Both references go back to null, so a reused instance never carries the GameObject or
        /// key from its previous use.
        /// </summary>
        public override void Init()
        {
            this.go = null;
            this.key = null;
        }

        public override void Dispose()
        {
            this.Init();
        }

        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            this.Dispose();
            Singleton<SimplePool<OnStartSubPanel>>.Inst.Release(this);
        }

        public static void EXECUTE()
        {
            OnStartSubPanel iEvent = OnStartSubPanel.Instance();
            iEvent.Execute();
        }

        public static OnStartSubPanel Instance()
        {
            OnStartSubPanel iEvent = Singleton<SimplePool<OnStartSubPanel>>.Inst.Create();
            iEvent.Init();
            return iEvent;
        }

        public static void Register(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Register(typeof(OnStartSubPanel), handler);
        }

        public static void Unregister(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Unregister(typeof(OnStartSubPanel), handler);
        }
    }
}
