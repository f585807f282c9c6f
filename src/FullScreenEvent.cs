/*
 * Carries a full-screen action, horizontal and vertical rotation deltas, a zoom scale and a
 * Character reference to handlers registered on EventManager. An instance from Instance is filled
 * and then passed to Execute, which notifies the handlers, resets the fields and releases the
 * object to SimplePool.
 */
namespace RALNEZO
{
    using RALNEZO.Content.Flyweight;

    public class FullScreenEvent : IEvent
    {
        public Define.FullScreenAction action;
        public float rotDeltaH, rotDeltaV;
        public float zoomScale;
        public Character characterFly;

        public FullScreenEvent()
            : base()
        {
        }

        /// <summary>
        /// The rotation deltas and zoomScale start at 0. EXECUTE therefore delivers zero deltas, a
        /// zero zoom and a null characterFly.
        /// </summary>
        public override void Init()
        {
            this.action = Define.FullScreenAction.None;
            this.rotDeltaH = this.rotDeltaV = 0;
            this.zoomScale = 0;
            this.characterFly = null;
        }

        public override void Dispose()
        {
            this.Init();
        }

        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            this.Dispose();
            Singleton<SimplePool<FullScreenEvent>>.Inst.Release(this);
        }

        public static void EXECUTE()
        {
            FullScreenEvent iEvent = FullScreenEvent.Instance();
            iEvent.Execute();
        }

        public static FullScreenEvent Instance()
        {
            FullScreenEvent iEvent = Singleton<SimplePool<FullScreenEvent>>.Inst.Create();
            iEvent.Init();
            return iEvent;
        }

        public static void Register(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Register(typeof(FullScreenEvent), handler);
        }

        public static void Unregister(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Unregister(typeof(FullScreenEvent), handler);
        }
    }
}
