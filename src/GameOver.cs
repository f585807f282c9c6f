/*
 * A pooled event with no data, sent through the shared EventManager. EXECUTE fires it in one call:
 * Instance takes an object from the SimplePool, Execute notifies handlers registered for this
 * type, and the object goes back to the pool.
 */
using UnityEngine;

namespace RALNEZO
{
    /// <summary>
    /// 게임오버됨
    /// </summary>
    public class GameOver : IEvent
    {
        public GameOver() { }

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
            // Dispose only calls the empty Init, so it has nothing to clear here.
            Dispose();
            Singleton<SimplePool<GameOver>>.Inst.Release(this);
        }

        // static util
        public static void EXECUTE() { var evt = Instance(); evt.Execute(); }
        public static GameOver Instance()
        {
            var instance = Singleton<SimplePool<GameOver>>.Inst.Create();
            instance.Init();
            return instance;
        }
        public static void Register(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Register(typeof(GameOver), handler);
        }
        public static void Unregister(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Unregister(typeof(GameOver), handler);
        }
    }
}
