/*
 * A pooled event with no fields, sent through the shared EventManager. EXECUTE fires it in one
 * call: Instance takes an object from the SimplePool, and Execute notifies handlers registered for
 * this type and releases it back.
 */
using UnityEngine;

namespace RALNEZO
{
    public class QueryItemListEvt : IEvent
    {
        public QueryItemListEvt() { }

        /// <summary>
        /// Empty because there are no fields, and it does not set the pool limit as the request and
        /// response events do.
        /// </summary>
        public override void Init()
        {
        }
        public override void Dispose()
        {
        }
        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            Dispose();
            Singleton<SimplePool<QueryItemListEvt>>.Inst.Release(this);
        }

        // static util
        public static void EXECUTE() { var evt = Instance(); evt.Execute(); }
        public static QueryItemListEvt Instance()
        {
            var instance = Singleton<SimplePool<QueryItemListEvt>>.Inst.Create();
            instance.Init();
            return instance;
        }
        public static void Register(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Register(typeof(QueryItemListEvt), handler);
        }
        public static void Unregister(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Unregister(typeof(QueryItemListEvt), handler);
        }
    }
}
