/*
 * Sends weak references to a game object and a geometry texture, plus an ID string, through the
 * shared EventManager as a pooled event. The sender fills them after Instance and calls Execute,
 * which notifies handlers for this type, then nulls all three and releases the object.
 */
using UnityEngine;

namespace RALNEZO
{
    /// <summary>
    /// RenderTexture Shadow가 사라짐
    /// </summary>
    public class LostRTShadow : IEvent
    {
        /// <summary>
        /// A WeakReference does not keep its target alive, so handlers should check Target for
        /// null, since the object may already be collected.
        /// </summary>
        public System.WeakReference gameObjRef;
        public System.WeakReference geomTxRef;
        public string ID; // 지정 안하면 shadow

        public LostRTShadow() { }

        public override void Init()
        {
            this.gameObjRef = null;
            this.geomTxRef = null;
            this.ID = null;
        }
        public override void Dispose()
        {
            Init();
        }
        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            Dispose();
            Singleton<SimplePool<LostRTShadow>>.Inst.Release(this);
        }

        // static util
        public static void EXECUTE() { var evt = Instance(); evt.Execute(); }
        public static LostRTShadow Instance()
        {
            var instance = Singleton<SimplePool<LostRTShadow>>.Inst.Create();
            instance.Init();
            return instance;
        }
        public static void Register(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Register(typeof(LostRTShadow), handler);
        }
        public static void Unregister(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Unregister(typeof(LostRTShadow), handler);
        }
    }
}
