/*
 * Carries the response to an install-step report, an error code and a context value, through the
 * shared EventManager with pooled instances. Instance hands out a reset object, and Execute
 * notifies handlers registered for this type. Dispose then resets it and Release returns it to the
 * SimplePool.
 */
using UnityEngine;

namespace RALNEZO
{
    public class AppInstallStepRes : IEvent
    {
		public long type;
		public long errorcode;
		public long context;
        public AppInstallStepRes() { }

        public override void Init()
        {
			Singleton<SimplePool<AppInstallStepRes>>.Inst.limit = 0; // unlimited
            // Restored to 16 on every Init, including the one Dispose runs after notification.
            type = 16;
			errorcode = 0;
			context = 0;
        }
        public override void Dispose()
        {
            Init();
        }
        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            Dispose();
            Singleton<SimplePool<AppInstallStepRes>>.Inst.Release(this);
        }

        // static util
        public static void EXECUTE() { var evt = Instance(); evt.Execute(); }
        public static AppInstallStepRes Instance()
        {
            var instance = Singleton<SimplePool<AppInstallStepRes>>.Inst.Create();
            instance.Init();
            return instance;
        }
        public static void Register(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Register(typeof(AppInstallStepRes), handler);
        }
        public static void Unregister(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Unregister(typeof(AppInstallStepRes), handler);
        }

    }
}
