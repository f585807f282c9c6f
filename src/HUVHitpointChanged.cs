/*
 * Reports a HUV hit point change through the shared EventManager using pooled instances. It
 * carries the object, flags for booster and player cause, and max and current HP. A sender fills
 * the fields after Instance and calls Execute, which notifies handlers for this type and restores
 * the defaults before releasing the object.
 */
using UnityEngine;

namespace RALNEZO
{
    /// <summary>
    /// HUV 체력이 변경됨 - HUD 출력용
    /// </summary>
    public class HUVHitpointChanged : IEvent
    {
        public GameObject huvObj;
        public bool isInBooster;
        public bool happenByPlayer;
        public int maxHP;
        public int curHP;

        public HUVHitpointChanged() { }

        public override void Init()
        {
            huvObj = null;
            isInBooster = false;
            happenByPlayer = false;
            // Defaults to 10, not 0: a sender that sets only curHP = 4 delivers 4 out of 10 to
            // handlers.
            maxHP = 10;
            curHP = 0;
        }
        public override void Dispose()
        {
            Init();
        }
        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            Dispose();
            Singleton<SimplePool<HUVHitpointChanged>>.Inst.Release(this);
        }

        // static util
        public static void EXECUTE() { var evt = Instance(); evt.Execute(); }
        public static HUVHitpointChanged Instance()
        {
            var instance = Singleton<SimplePool<HUVHitpointChanged>>.Inst.Create();
            instance.Init();
            return instance;
        }
        public static void Register(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Register(typeof(HUVHitpointChanged), handler);
        }
        public static void Unregister(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Unregister(typeof(HUVHitpointChanged), handler);
        }
    }
}
