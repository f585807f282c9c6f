/*
 * Hands a vehicle content object and a Unity GameObject to handlers registered on EventManager.
 * The sender sets vehicle and go on an instance from Instance and calls Execute. Execute notifies
 * the handlers, nulls both references and releases the object to SimplePool.
 */
namespace RALNEZO
{
    using UnityEngine;

    public class CarModelCompleted : IEvent
    {
        public IContent vehicle;
        public GameObject go;

        public CarModelCompleted()
            : base()
        {
        }

        public override void Init()
        {
            this.vehicle = null;
            this.go = null;
        }

        /// <summary>
        /// Nulling both references on release means the pooled object no longer points at the
        /// GameObject or the content while it waits to be reused.
        /// </summary>
        public override void Dispose()
        {
            this.Init();
        }

        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            this.Dispose();
            Singleton<SimplePool<CarModelCompleted>>.Inst.Release(this);
        }

        public static void EXECUTE()
        {
            CarModelCompleted iEvent = CarModelCompleted.Instance();
            iEvent.Execute();
        }

        public static CarModelCompleted Instance()
        {
            CarModelCompleted iEvent = Singleton<SimplePool<CarModelCompleted>>.Inst.Create();
            iEvent.Init();
            return iEvent;
        }

        public static void Register(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Register(typeof(CarModelCompleted), handler);
        }

        public static void Unregister(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Unregister(typeof(CarModelCompleted), handler);
        }
    }
}
