/*
 * Carries one active flag to handlers registered for LoadingShieldAction through EventManager. The
 * flow is Instance, then set active, then Execute, which notifies the handlers, resets active to
 * false through Init and releases the object to SimplePool.
 */
namespace RALNEZO
{
    public class LoadingShieldAction : IEvent
    {
        public bool active;

        public LoadingShieldAction()
            : base()
        {
        }

        public override void Init()
        {
            this.active = false;
        }

        public override void Dispose()
        {
            this.Init();
        }

        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            this.Dispose();
            Singleton<SimplePool<LoadingShieldAction>>.Inst.Release(this);
        }

        public static void EXECUTE()
        {
            LoadingShieldAction iEvent = LoadingShieldAction.Instance();
            iEvent.Execute();
        }

        /// <summary>
        /// Init sets active to false, so EXECUTE always sends false.
        /// </summary>
        public static LoadingShieldAction Instance()
        {
            LoadingShieldAction iEvent = Singleton<SimplePool<LoadingShieldAction>>.Inst.Create();
            iEvent.Init();
            return iEvent;
        }

        public static void Register(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Register(typeof(LoadingShieldAction), handler);
        }

        public static void Unregister(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Unregister(typeof(LoadingShieldAction), handler);
        }
    }
}
