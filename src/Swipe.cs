/*
 * Signals a swipe through EventManager as a pooled event with no payload. Init and Dispose are
 * empty, so EXECUTE alone notifies the handlers registered for Swipe and returns the object to
 * SimplePool.
 */
namespace RALNEZO
{
    public class Swipe : IEvent
    {
        public Swipe()
            : base()
        {
        }

        public override void Init()
        {
        }

        public override void Dispose()
        {
        }

        /// <summary>
        /// Release still runs on every call, even though there are no fields to clear.
        /// </summary>
        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            this.Dispose();
            Singleton<SimplePool<Swipe>>.Inst.Release(this);
        }

        public static void EXECUTE()
        {
            Swipe iEvent = Swipe.Instance();
            iEvent.Execute();
        }

        public static Swipe Instance()
        {
            Swipe iEvent = Singleton<SimplePool<Swipe>>.Inst.Create();
            iEvent.Init();
            return iEvent;
        }

        public static void Register(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Register(typeof(Swipe), handler);
        }

        public static void Unregister(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Unregister(typeof(Swipe), handler);
        }
    }
}
