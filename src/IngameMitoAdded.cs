/*
 * Reports an in-game bonus amount and the event that caused it through the shared EventManager,
 * using pooled instances. The sender sets add and triggerEvent after Instance. Execute notifies
 * handlers for this type, then zeroes add, nulls triggerEvent and releases the object.
 */
using UnityEngine;

namespace RALNEZO
{
    /// <summary>
    /// 타격점에서 타석 거리, 방향 등으로 보너스 MITO 획득(인게임)
    /// </summary>
    public class IngameMitoAdded : IEvent
    {
        /// <summary>
        /// If the trigger is a pooled event whose Execute has already returned, its fields have
        /// already been reset.
        /// </summary>
        public IEvent triggerEvent;
        public int add;

        public IngameMitoAdded() { }

        public override void Init()
        {
            this.add = 0;
            this.triggerEvent = null;
        }
        public override void Dispose()
        {
            Init();
        }
        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            Dispose();
            Singleton<SimplePool<IngameMitoAdded>>.Inst.Release(this);
        }

        // static util
        public static void EXECUTE() { var evt = Instance(); evt.Execute(); }
        public static IngameMitoAdded Instance()
        {
            var instance = Singleton<SimplePool<IngameMitoAdded>>.Inst.Create();
            instance.Init();
            return instance;
        }
        public static void Register(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Register(typeof(IngameMitoAdded), handler);
        }
        public static void Unregister(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Unregister(typeof(IngameMitoAdded), handler);
        }
    }
}
