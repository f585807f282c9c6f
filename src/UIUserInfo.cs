/*
 * Sends one user-info action through the shared EventManager as a pooled event. EXECUTE sends it
 * with action None. To send another action, take an instance from Instance, set action and call
 * Execute, which notifies handlers for this type and resets action before release.
 */
using UnityEngine;

namespace RALNEZO
{
    public class UIUserInfo : IEvent
    {
        public Define.UserInfoAction action;

        public UIUserInfo() { }

        public override void Init()
        {
            this.action = Define.UserInfoAction.None;
        }
        public override void Dispose()
        {
            // Repeats Init's reset instead of calling it, so a new field must be reset in both.
            this.action = Define.UserInfoAction.None;
        }
        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            Dispose();
            Singleton<SimplePool<UIUserInfo>>.Inst.Release(this);
        }

        // static util
        public static void EXECUTE() { var evt = Instance(); evt.Execute(); }
        public static UIUserInfo Instance()
        {
            var instance = Singleton<SimplePool<UIUserInfo>>.Inst.Create();
            instance.Init();
            return instance;
        }
        public static void Register(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Register(typeof(UIUserInfo), handler);
        }
        public static void Unregister(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Unregister(typeof(UIUserInfo), handler);
        }
    }
}
