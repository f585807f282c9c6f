/*
 * Carries an install-step report through the shared EventManager: device id, store, client version
 * as a number and as a string, and step text. Senders take a reset instance from Instance, fill it
 * and call Execute. Execute notifies handlers for this type, then resets the object and releases
 * it to its SimplePool.
 */
using UnityEngine;

namespace RALNEZO
{
    public class AppInstallStepReq : IEvent
    {
		public long type;
		public long context;
		public string deviceid;
		public long store;
		public long clientver;
		public string clientverstr;
		public string step;
        public AppInstallStepReq() { }

        public override void Init()
        {
			Singleton<SimplePool<AppInstallStepReq>>.Inst.limit = 0; // unlimited
            // Fixed value restored on every Init, so it survives pooling even if a sender
            // overwrote it.
            type = 15;
			context = 0;
			deviceid = string.Empty;
			store = 0;
			clientver = 0;
			clientverstr = string.Empty;
			step = string.Empty;
        }
        public override void Dispose()
        {
            Init();
        }
        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            // Reset happens before Release, so an instance waiting in the pool holds no data from
            // this report.
            Dispose();
            Singleton<SimplePool<AppInstallStepReq>>.Inst.Release(this);
        }

        // static util
        public static void EXECUTE() { var evt = Instance(); evt.Execute(); }
        public static AppInstallStepReq Instance()
        {
            var instance = Singleton<SimplePool<AppInstallStepReq>>.Inst.Create();
            instance.Init();
            return instance;
        }
        public static void Register(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Register(typeof(AppInstallStepReq), handler);
        }
        public static void Unregister(EventManager.IHandler handler)
        {
            Singleton<EventManager>.Inst.Unregister(typeof(AppInstallStepReq), handler);
        }

    }
}
