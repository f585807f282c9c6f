/*
 * Reports an in-game score gain and the event that caused it through the shared EventManager,
 * using pooled instances. After Instance the sender sets add and triggerEvent. Execute notifies
 * handlers for this type, then resets both fields and releases the object to its SimplePool.
 */
using UnityEngine;

namespace RALNEZO
{
    /// <summary>
    /// 스코어 획득(인게임)
    /// </summary>
    public class IngameScoreAdded : IEvent
    {
        public int add;
        /// <summary>
        /// May be null, which is also its value after each reset; a pooled trigger event that has
        /// already run Execute carries reset fields.
        /// </summary>
        public IEvent triggerEvent;
        public IngameScoreAdded() { }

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
            Singleton<SimplePool<IngameScoreAdded>>.Inst.Release(this);
        }

        // static util
        public static void EXECUTE() { var evt = Instance(); evt.Execute(); }
        public static IngameScoreAdded Instance()
        {
            var instance = Singleton<SimplePool<IngameScoreAdded>>.Inst.Create();
            instance.Init();
            return instance;
        }
        public static void Register(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Register(typeof(IngameScoreAdded), handler);
        }
        public static void Unregister(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Unregister(typeof(IngameScoreAdded), handler);
        }
    }
}
