/*
 * Carries a gacha machine action and its data through the shared EventManager: a UI texture, a
 * button guard object, ids, names, counts and a renew time string. A sender takes a reset instance
 * from Instance, sets action and whatever fields that action needs, and calls Execute. Execute
 * notifies handlers for this type, clears everything and releases the object to its SimplePool.
 */
using UnityEngine;

namespace RALNEZO
{
    public class GachaMachineEvent : RALNEZO.IEvent
    {
        public RALNEZO.Define.GachaMachineAction action;
        public UITexture uiTexture;
        public GameObject buttonGuard;
        public string id;
        public string capsule;
        public string coin;
        public string gachaName;
        public int count;
        public int level;
        public string mitoRenewTime;

        public GachaMachineEvent() {}

        public override void Init()
        {
            // None is the default action, so an event sent without setting action, for example
            // through EXECUTE, reaches handlers as None.
            this.action = RALNEZO.Define.GachaMachineAction.None;
            // Clearing the Unity references means a pooled instance no longer points at the
            // previous sender's texture or guard object.
            this.uiTexture = null;
            this.buttonGuard = null;
            this.id = string.Empty;
            this.capsule = string.Empty;
            this.coin = string.Empty;
            this.gachaName = string.Empty;
            this.level = 0;
            this.count = 0;
            this.mitoRenewTime = string.Empty;
        }
        public override void Dispose()
        {
            Init();
        }
        public override void Execute()
        {
            RALNEZO.Singleton<RALNEZO.EventManager>.Inst.Notify(this);
            Dispose();
            RALNEZO.Singleton<RALNEZO.SimplePool<GachaMachineEvent>>.Inst.Release(this);
        }

        // static util
        public static void EXECUTE() { var evt = Instance(); evt.Execute(); }
        public static GachaMachineEvent Instance()
        {
            var instance = RALNEZO.Singleton<RALNEZO.SimplePool<GachaMachineEvent>>.Inst.Create();
            instance.Init();
            return instance;
        }
        public static void Register(RALNEZO.EventManager.IHandler handler)
        {
            RALNEZO.Singleton<RALNEZO.EventManager>.Inst.Register(typeof(GachaMachineEvent), handler);
        }
        public static void Unregister(RALNEZO.EventManager.IHandler handler)
        {
            RALNEZO.Singleton<RALNEZO.EventManager>.Inst.Unregister(typeof(GachaMachineEvent), handler);
        }
    }
}
