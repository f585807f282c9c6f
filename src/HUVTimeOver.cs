/*
 * Sends one HUV GameObject through the shared EventManager as a pooled event. The sender sets
 * huvObj after Instance and calls Execute, which notifies handlers for this type, nulls the
 * reference and releases the object back to the SimplePool.
 */
using UnityEngine;

namespace RALNEZO
{
    /// <summary>
    /// 도망, 혹은 미타격으로 인한 사라짐
    /// </summary>
    public class HUVTimeOver : IEvent
    {
        public GameObject huvObj;

        public HUVTimeOver() { }

        public override void Init() { this.huvObj = null; }
        /// <summary>
        /// Clears the same single field as Init without calling it, so adding a field means
        /// updating both.
        /// </summary>
        public override void Dispose() { this.huvObj = null; }
        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            Dispose();
            Singleton<SimplePool<HUVTimeOver>>.Inst.Release(this);
        }

        // static util
        public static void EXECUTE() { var evt = Instance(); evt.Execute(); }
        public static HUVTimeOver Instance()
        {
            var instance = Singleton<SimplePool<HUVTimeOver>>.Inst.Create();
            instance.Init();
            return instance;
        }
        public static void Register(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Register(typeof(HUVTimeOver), handler);
        }
        public static void Unregister(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Unregister(typeof(HUVTimeOver), handler);
        }
    }
}
