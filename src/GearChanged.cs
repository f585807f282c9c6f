/*
 * Reports a gear change as a from/to pair of ints through the shared EventManager, with instances
 * taken from and returned to a SimplePool. The sender sets both values after Instance and calls
 * Execute; the values are zeroed once handlers have been notified.
 */
using UnityEngine;

namespace RALNEZO
{
    public class GearChanged : IEvent
    {
        public int from;
        public int to;

        public GearChanged() { }

        public override void Init()
        {
            this.from = this.to = 0;
        }
        public override void Dispose()
        {
            // Repeats Init's work instead of calling it, so a field added to Init must also be
            // reset here.
            this.from = this.to = 0;
        }
        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            Dispose();
            Singleton<SimplePool<GearChanged>>.Inst.Release(this);
        }

        // static util
        public static void EXECUTE() { var evt = Instance(); evt.Execute(); }
        public static GearChanged Instance()
        {
            var instance = Singleton<SimplePool<GearChanged>>.Inst.Create();
            instance.Init();
            return instance;
        }
        public static void Register(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Register(typeof(GearChanged), handler);
        }
        public static void Unregister(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Unregister(typeof(GearChanged), handler);
        }
    }
}
