/*
 * A pooled event with no fields, sent through the shared EventManager. EXECUTE is enough to fire
 * it: Instance takes an object from the SimplePool, and Execute notifies handlers for this type
 * and then releases it.
 */
using UnityEngine;

namespace RALNEZO
{
    /// <summary>
    /// 피칭머신 고속 모드 탈출
    /// </summary>
    public class HighSpeedLeave : IEvent
    {
        public HighSpeedLeave() { }

        public override void Init()
        {
        }
        public override void Dispose()
        {
        }
        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            Dispose();
            Singleton<SimplePool<HighSpeedLeave>>.Inst.Release(this);
        }

        // static util
        public static void EXECUTE() { var evt = Instance(); evt.Execute(); }
        public static HighSpeedLeave Instance()
        {
            var instance = Singleton<SimplePool<HighSpeedLeave>>.Inst.Create();
            instance.Init();
            return instance;
        }
        public static void Register(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Register(typeof(HighSpeedLeave), handler);
        }
        /// <summary>
        /// A handler listening for both high speed events must call Register and Unregister on each
        /// class, since each uses its own type key.
        /// </summary>
        public static void Unregister(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Unregister(typeof(HighSpeedLeave), handler);
        }
    }
}
