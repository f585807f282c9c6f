/*
 * Sends one HUV GameObject through the shared EventManager as a pooled event. The Obsolete
 * attribute makes the compiler warn wherever the class is used. Execute notifies handlers for this
 * type, then nulls huvObj and releases the object to its SimplePool.
 */
using UnityEngine;

namespace RALNEZO
{
    /// <summary>
    /// withDraw 직전에 날림. WithDraw 이벤트로 타격검출 되니까 타격 처리 전에 HUV object와 관련된 처리를 해야 하면 이걸로.
    /// HUVDestroyed, HUVEscaped로 분리되었으므로, deprecated.
    /// </summary>
    [System.Obsolete("Deprecated. use HUVDestroy, HUVEscaped instead")]
    public class HUVPreWithDraw : IEvent
    {
        /// <summary>
        /// Null after each reset, so a handler should check it before use.
        /// </summary>
        public GameObject huvObj;

        public HUVPreWithDraw() { }

        public override void Init()
        {
            this.huvObj = null;
        }
        public override void Dispose()
        {
            // Same as Init written out a second time; a new field needs resetting in both places.
            this.huvObj = null;
        }
        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            Dispose();
            Singleton<SimplePool<HUVPreWithDraw>>.Inst.Release(this);
        }

        // static util
        public static void EXECUTE() { var evt = Instance(); evt.Execute(); }
        public static HUVPreWithDraw Instance()
        {
            var instance = Singleton<SimplePool<HUVPreWithDraw>>.Inst.Create();
            instance.Init();
            return instance;
        }
        public static void Register(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Register(typeof(HUVPreWithDraw), handler);
        }
        public static void Unregister(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Unregister(typeof(HUVPreWithDraw), handler);
        }
    }
}
