/*
 * Reports a spawned NPC vehicle through the shared EventManager with pooled instances: its
 * GameObject, whether it is a HUV, and an escape time. The sender fills the fields after Instance
 * and calls Execute, which notifies handlers for this type, restores the defaults and releases the
 * object.
 */
using UnityEngine;

namespace RALNEZO
{
    public class NPCVehicleSpawned : IEvent
    {
        public bool isHUV;
        public GameObject go;   // HUV, HUE, HUS 중 1
        public float escapeAt;  // HUV일 때만 의미있음

        public NPCVehicleSpawned() { }

        public override void Init()
        {
            // Defaults to true, so a sender spawning anything other than a HUV must set isHUV to
            // false explicitly.
            this.isHUV = true;
            this.go = null;
            this.escapeAt = 0f;
        }
        public override void Dispose()
        {
            Init();
        }
        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            Dispose();
            Singleton<SimplePool<NPCVehicleSpawned>>.Inst.Release(this);
        }

        // static util
        public static void EXECUTE() { var evt = Instance(); evt.Execute(); }
        public static NPCVehicleSpawned Instance()
        {
            var instance = Singleton<SimplePool<NPCVehicleSpawned>>.Inst.Create();
            instance.Init();
            return instance;
        }
        public static void Register(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Register(typeof(NPCVehicleSpawned), handler);
        }
        public static void Unregister(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Unregister(typeof(NPCVehicleSpawned), handler);
        }
    }
}
