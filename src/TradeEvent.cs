/*
 * Carries a trade action, an ability page and an IContent reference through the shared
 * EventManager using pooled instances. The sender sets them after Instance and calls Execute.
 * Execute notifies handlers for this type, returns both enums to None, nulls the content and
 * releases the object.
 */
using UnityEngine;

namespace RALNEZO
{
    public class TradeEvent : IEvent
    {
        public Define.TradeAction action;
        public Define.AbilityPage page;
        /// <summary>
        /// Null after every reset, so an event sent through EXECUTE reaches handlers with no
        /// content and both enums at None.
        /// </summary>
        public IContent iContent;

        public TradeEvent() { }

        public override void Init()
        {
            this.action = Define.TradeAction.None;
            this.iContent = null;
            this.page = Define.AbilityPage.None;
        }
        public override void Dispose()
        {
            Init();
        }
        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            Dispose();
            Singleton<SimplePool<TradeEvent>>.Inst.Release(this);
        }

        // static util
        public static void EXECUTE() { var evt = Instance(); evt.Execute(); }
        public static TradeEvent Instance()
        {
            var instance = Singleton<SimplePool<TradeEvent>>.Inst.Create();
            instance.Init();
            return instance;
        }
        public static void Register(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Register(typeof(TradeEvent), handler);
        }
        public static void Unregister(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Unregister(typeof(TradeEvent), handler);
        }
    }
}
