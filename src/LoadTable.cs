/*
 * Sends a single force flag through the shared EventManager as a pooled event. EXECUTE sends it
 * with force false. To send true, take an instance from Instance, set force and call Execute,
 * which notifies handlers for this type and resets the flag before release.
 */
using UnityEngine;

namespace RALNEZO
{
    public class LoadTable : IEvent
    {
        public bool force;
        public LoadTable() { }

        public override void Init()
        {
            this.force = false;
        }
        public override void Dispose()
        {
            // Same reset as Init, repeated rather than called.
            this.force = false;
        }
        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            Dispose();
            Singleton<SimplePool<LoadTable>>.Inst.Release(this);
        }

        // static util
        public static void EXECUTE() { var evt = Instance(); evt.Execute(); }
        public static LoadTable Instance()
        {
            var instance = Singleton<SimplePool<LoadTable>>.Inst.Create();
            instance.Init();
            return instance;
        }
        public static void Register(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Register(typeof(LoadTable), handler);
        }
        public static void Unregister(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Unregister(typeof(LoadTable), handler);
        }
    }
}
