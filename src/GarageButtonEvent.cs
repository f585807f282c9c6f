/*
 * Sends a garage action, a content reference and an integer to handlers registered for
 * GarageButtonEvent, using a pooled object. Instance resets action and iConent. The caller fills
 * the fields, and Execute notifies the handlers and then hands the object back to SimplePool.
 */
namespace RALNEZO
{
    public class GarageButtonEvent : IEvent
    {
        public Define.GarageAction action;
        public IContent iConent;
        public int extraData;

        public GarageButtonEvent()
            : base()
        {
        }

        public override void Init()
        {
            this.action = Define.GarageAction.None;
            this.iConent = null;
        }

        public override void Dispose()
        {
            this.Init();
        }

        /// <summary>
        /// Dispose calls Init, so action goes back to None and iConent to null right after the
        /// handlers return.
        /// </summary>
        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            this.Dispose();
            Singleton<SimplePool<GarageButtonEvent>>.Inst.Release(this);
        }

        public static void EXECUTE()
        {
            GarageButtonEvent iEvent = GarageButtonEvent.Instance();
            iEvent.Execute();
        }

        public static GarageButtonEvent Instance()
        {
            GarageButtonEvent iEvent = Singleton<SimplePool<GarageButtonEvent>>.Inst.Create();
            iEvent.Init();
            return iEvent;
        }

        public static void Register(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Register(typeof(GarageButtonEvent), handler);
        }

        public static void Unregister(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Unregister(typeof(GarageButtonEvent), handler);
        }
    }
}
