/*
 * Asks handlers registered for Update3DView to refresh a 3D view. The event carries a UITexture,
 * an ability page, the once and fullscreen flags and a user string. A sender fills a pooled
 * instance and calls Execute. Execute notifies the handlers, resets the fields through Init and
 * releases the object to SimplePool.
 */
namespace RALNEZO
{
    public class Update3DView : IEvent
    {
        public UITexture uiTexture;
        public Define.AbilityPage page;
        public bool once;
        public bool fullscreen;
        /// <summary>
        /// The initializer gives a new object an empty string. Init sets the same value again on
        /// every Instance and Dispose.
        /// </summary>
        public string user = string.Empty;

        public Update3DView()
            : base()
        {
        }

        public override void Init()
        {
            this.uiTexture = null;
            this.page = Define.AbilityPage.None;
            this.once = false;
            this.fullscreen = false;
            this.user = string.Empty;
        }

        public override void Dispose()
        {
            this.Init();
        }

        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            this.Dispose();
            Singleton<SimplePool<Update3DView>>.Inst.Release(this);
        }

        public static void EXECUTE()
        {
            Update3DView iEvent = Update3DView.Instance();
            iEvent.Execute();
        }

        public static Update3DView Instance()
        {
            Update3DView iEvent = Singleton<SimplePool<Update3DView>>.Inst.Create();
            iEvent.Init();
            return iEvent;
        }

        public static void Register(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Register(typeof(Update3DView), handler);
        }

        public static void Unregister(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Unregister(typeof(Update3DView), handler);
        }
    }
}
