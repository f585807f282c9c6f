/*
 * A pooled event without data, sent through the shared EventManager. EXECUTE takes an instance via
 * Instance and runs Execute, which notifies handlers registered for this type and releases the
 * object back to the SimplePool.
 */
using UnityEngine;

namespace RALNEZO
{
    /// <summary>
    /// 결과 출력이 시작됨
    /// </summary>
    public class GameResultStarted : IEvent
    {
        public GameResultStarted() { }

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
            Singleton<SimplePool<GameResultStarted>>.Inst.Release(this);
        }

        // static util
        public static void EXECUTE() { var evt = Instance(); evt.Execute(); }
        public static GameResultStarted Instance()
        {
            var instance = Singleton<SimplePool<GameResultStarted>>.Inst.Create();
            instance.Init();
            return instance;
        }
        /// <summary>
        /// Pair each Register with an Unregister of the same handler object, since both go through
        /// the same EventManager singleton with the same type key.
        /// </summary>
        public static void Register(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Register(typeof(GameResultStarted), handler);
        }
        public static void Unregister(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Unregister(typeof(GameResultStarted), handler);
        }
    }
}
