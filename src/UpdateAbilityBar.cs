/*
 * Sends an ability page, a contents value and an IContent reference through the shared
 * EventManager as a pooled event. The sender fills them after Instance and calls Execute. Execute
 * notifies handlers for this type, resets both enums to None, nulls the content and releases the
 * object.
 */
using UnityEngine;

namespace RALNEZO
{
    public class UpdateAbilityBar : IEvent
    {
        public Define.AbilityPage page;
        public Define.Contents contents;
        public IContent iContent;

        public UpdateAbilityBar() { }

        public override void Init()
        {
            this.page = Define.AbilityPage.None;
            this.contents = Define.Contents.None;
            this.iContent = null;
        }
        public override void Dispose()
        {
            Init();
        }
        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            // Reset before release, so the pooled object no longer points at the content it
            // carried.
            Dispose();
            Singleton<SimplePool<UpdateAbilityBar>>.Inst.Release(this);
        }

        // static util
        public static void EXECUTE() { var evt = Instance(); evt.Execute(); }
        public static UpdateAbilityBar Instance()
        {
            var instance = Singleton<SimplePool<UpdateAbilityBar>>.Inst.Create();
            instance.Init();
            return instance;
        }
        public static void Register(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Register(typeof(UpdateAbilityBar), handler);
        }
        public static void Unregister(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Unregister(typeof(UpdateAbilityBar), handler);
        }
    }
}
