/*
 * A pooled event with no data, sent through the shared EventManager. EXECUTE takes an instance via
 * Instance and runs Execute, which notifies handlers registered for this type and returns the
 * object to its SimplePool.
 */
using UnityEngine;

namespace RALNEZO
{
    /// <summary>
    /// 피칭머신 고속 모드 진입
    /// </summary>
    public class HighSpeedEnter : IEvent
    {
        public HighSpeedEnter() { }

        public override void Init()
        {
        }
        public override void Dispose()
        {
        }
        /// <summary>
        /// With Init and Dispose both empty, each cycle only notifies and releases; HighSpeedLeave
        /// is the matching event with the same structure.
        /// </summary>
        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            Dispose();
            Singleton<SimplePool<HighSpeedEnter>>.Inst.Release(this);
        }

        // static util
        public static void EXECUTE() { var evt = Instance(); evt.Execute(); }
        public static HighSpeedEnter Instance()
        {
            var instance = Singleton<SimplePool<HighSpeedEnter>>.Inst.Create();
            instance.Init();
            return instance;
        }
        public static void Register(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Register(typeof(HighSpeedEnter), handler);
        }
        public static void Unregister(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Unregister(typeof(HighSpeedEnter), handler);
        }
    }
}
