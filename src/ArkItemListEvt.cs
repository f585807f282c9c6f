/*
 * Signals handlers through the shared EventManager with a pooled event that has no payload.
 * EXECUTE, or Instance followed by Execute, notifies handlers registered for this type and returns
 * the object to its SimplePool.
 */
using UnityEngine;

namespace RALNEZO
{
    public class ArkItemListEvt : IEvent
    {
        public ArkItemListEvt() { }

        /// <summary>
        /// Empty because the class has no fields; unlike the request and response events, it does
        /// not set the pool limit either.
        /// </summary>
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
            Singleton<SimplePool<ArkItemListEvt>>.Inst.Release(this);
        }

        // static util
        public static void EXECUTE() { var evt = Instance(); evt.Execute(); }
        public static ArkItemListEvt Instance()
        {
            var instance = Singleton<SimplePool<ArkItemListEvt>>.Inst.Create();
            instance.Init();
            return instance;
        }
        public static void Register(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Register(typeof(ArkItemListEvt), handler);
        }
        public static void Unregister(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Unregister(typeof(ArkItemListEvt), handler);
        }
    }
}
