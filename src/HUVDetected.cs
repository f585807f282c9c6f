/*
 * Sends a HUV object and a float escape time through the shared EventManager with pooled
 * instances. The class carries the Obsolete attribute, so the compiler warns at each use of it.
 * Execute notifies handlers for this type, clears both fields and releases the object to its
 * SimplePool.
 */
using UnityEngine;

namespace RALNEZO
{
    /// <summary>
    /// HUV를 발견했음
    /// </summary>
    [System.Obsolete("Deprecated")]
    public class HUVDetected : IEvent
    {
        public GameObject huvObj;
        public float escapeAt;

        public HUVDetected() { }

        public override void Init()
        {
            this.huvObj = null;
            this.escapeAt = 0;
        }
        public override void Dispose()
        {
            // Same reset as Init, written out again, so both methods need changing together if a
            // field is added.
            this.huvObj = null;
            this.escapeAt = 0;
        }
        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            Dispose();
            Singleton<SimplePool<HUVDetected>>.Inst.Release(this);
        }

        // static util
        public static void EXECUTE() { var evt = Instance(); evt.Execute(); }
        public static HUVDetected Instance()
        {
            var instance = Singleton<SimplePool<HUVDetected>>.Inst.Create();
            instance.Init();
            return instance;
        }
        public static void Register(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Register(typeof(HUVDetected), handler);
        }
        public static void Unregister(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Unregister(typeof(HUVDetected), handler);
        }
    }
}
