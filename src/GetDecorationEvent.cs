/*
 * Carries a decoration action and item attribute objects for boost, decal, light and paint through
 * the shared EventManager. A sender takes a reset instance from Instance, sets the action and the
 * attributes it needs, then calls Execute. Execute notifies handlers for this type, nulls every
 * attribute and releases the object to its SimplePool.
 */
using UnityEngine;

using RALNEZO;
using RALNEZO.Content;
using static RALNEZO.Content.Flyweight.ItemAttrib;

namespace RALNEZO
{
    public class GetDecorationEvent : IEvent
    {
        public Define.GetDecorationAction action;
        public Booster attribBoost;
        public Decal attribDecal;
        /// <summary>
        /// Written with its full name because UnityEngine, imported above, also has a Light type,
        /// so the short name would be ambiguous.
        /// </summary>
        public Content.Flyweight.ItemAttrib.Light attribLight;
        public Paint attribPaint;

        public GetDecorationEvent() { }

        public override void Init()
        {
            this.action = Define.GetDecorationAction.None;
            this.attribBoost = null;
            this.attribDecal = null;
            this.attribLight = null;
            this.attribPaint = null;
        }
        public override void Dispose()
        {
            Init();
        }
        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            Dispose();
            Singleton<SimplePool<GetDecorationEvent>>.Inst.Release(this);
        }

        // static util
        public static void EXECUTE() { var evt = Instance(); evt.Execute(); }
        public static GetDecorationEvent Instance()
        {
            var instance = Singleton<SimplePool<GetDecorationEvent>>.Inst.Create();
            instance.Init();
            return instance;
        }
        public static void Register(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Register(typeof(GetDecorationEvent), handler);
        }
        public static void Unregister(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Unregister(typeof(GetDecorationEvent), handler);
        }
    }
}
