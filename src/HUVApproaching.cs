/*
 * A pooled event with no data, sent through the shared EventManager. EXECUTE does the whole cycle:
 * Instance takes an object from the SimplePool, Execute notifies handlers registered for this
 * type, Dispose runs the empty Init, and Release returns the object.
 */
using UnityEngine;

namespace RALNEZO
{
    /// <summary>
    /// HUV가 멀리에서 다가옴. HUD 출력 용도.
    /// </summary>
    public class HUVApproaching : IEvent
    {
        public HUVApproaching() { }

        public override void Init()
        {
        }
        public override void Dispose()
        {
            Init();
        }
        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            Dispose();
            Singleton<SimplePool<HUVApproaching>>.Inst.Release(this);
        }

        // static util
        public static void EXECUTE() { var evt = Instance(); evt.Execute(); }
        /// <summary>
        /// Init runs on every object handed out, though for this event it has nothing to reset.
        /// </summary>
        public static HUVApproaching Instance()
        {
            var instance = Singleton<SimplePool<HUVApproaching>>.Inst.Create();
            instance.Init();
            return instance;
        }
        public static void Register(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Register(typeof(HUVApproaching), handler);
        }
        public static void Unregister(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Unregister(typeof(HUVApproaching), handler);
        }
    }
}
