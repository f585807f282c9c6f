/*
 * Reports a destroyed HUV, with one IFlyweight reference, through the shared EventManager using
 * pooled instances. The sender sets iFlyweight after Instance and calls Execute, which notifies
 * handlers for this type, nulls the reference and releases the object to the SimplePool.
 */
using UnityEngine;

namespace RALNEZO
{
    /// <summary>
    /// HUV 파괴됨
    /// </summary>
    public class HUVDestroyed : IEvent
    {
        /// <summary>
        /// Null by default, so handlers should expect null when the sender did not set it or the
        /// event came from EXECUTE.
        /// </summary>
        public Content.IFlyweight iFlyweight;

        public HUVDestroyed() { }

        public override void Init() { iFlyweight = null; }
        public override void Dispose() { Init(); }
        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            Dispose();
            Singleton<SimplePool<HUVDestroyed>>.Inst.Release(this);
        }

        // static util
        public static void EXECUTE() { var evt = Instance(); evt.Execute(); }
        public static HUVDestroyed Instance()
        {
            var instance = Singleton<SimplePool<HUVDestroyed>>.Inst.Create();
            instance.Init();
            return instance;
        }
        public static void Register(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Register(typeof(HUVDestroyed), handler);
        }
        public static void Unregister(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Unregister(typeof(HUVDestroyed), handler);
        }
    }
}
