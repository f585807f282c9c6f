/*
 * A pooled event with no fields, sent through the shared EventManager. EXECUTE fires it in one
 * call: Instance takes it from the SimplePool, Execute notifies handlers for this type, Dispose
 * calls the empty Init, and Release returns the object.
 */
using UnityEngine;

namespace RALNEZO
{
    /// <summary>
    /// 타격에 실패해서 도망침
    /// </summary>
    public class HUVEscaped : IEvent
    {
        public HUVEscaped() { }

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
            Singleton<SimplePool<HUVEscaped>>.Inst.Release(this);
        }

        // static util
        public static void EXECUTE() { var evt = Instance(); evt.Execute(); }
        public static HUVEscaped Instance()
        {
            var instance = Singleton<SimplePool<HUVEscaped>>.Inst.Create();
            instance.Init();
            return instance;
        }
        /// <summary>
        /// HUVDestroyed and HUVTimeOver each have their own Register, so a handler that also needs
        /// those must register with each class.
        /// </summary>
        public static void Register(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Register(typeof(HUVEscaped), handler);
        }
        public static void Unregister(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Unregister(typeof(HUVEscaped), handler);
        }
    }
}
