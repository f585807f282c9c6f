/*
 * Carries a garage info action, a content object, an ability page, two Transforms and a Camera to
 * handlers registered on EventManager. A sender fills an instance from Instance and calls Execute.
 * Execute notifies the handlers, clears every field and releases the object to SimplePool.
 */
namespace RALNEZO
{
    using UnityEngine;

    public class GarageInfoEvent : IEvent
    {
        public Define.GarageInfoEvent action;
        public IContent content;
        public Define.AbilityPage page;
        public Transform topLeft, bottomRight;
        public Camera cam;

        public GarageInfoEvent()
            : base()
        {
        }

        /// <summary>
        /// Every reference, meaning content, topLeft, bottomRight and cam, is nulled. A reused
        /// instance therefore cannot point at Unity objects supplied by an earlier sender.
        /// </summary>
        public override void Init()
        {
            this.action = Define.GarageInfoEvent.None;
            this.content = null;
            this.page = Define.AbilityPage.None;
            this.topLeft = null;
            this.bottomRight = null;
            this.cam = null;
        }

        public override void Dispose()
        {
            this.Init();
        }

        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            this.Dispose();
            Singleton<SimplePool<GarageInfoEvent>>.Inst.Release(this);
        }

        public static void EXECUTE()
        {
            GarageInfoEvent iEvent = GarageInfoEvent.Instance();
            iEvent.Execute();
        }

        public static GarageInfoEvent Instance()
        {
            GarageInfoEvent iEvent = Singleton<SimplePool<GarageInfoEvent>>.Inst.Create();
            iEvent.Init();
            return iEvent;
        }

        public static void Register(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Register(typeof(GarageInfoEvent), handler);
        }

        public static void Unregister(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Unregister(typeof(GarageInfoEvent), handler);
        }
    }
}
