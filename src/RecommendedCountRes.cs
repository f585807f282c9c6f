/*
 * Defines a pooled message with a fixed type code, an error code, a context, a count and a list of
 * Rewarded entries, passed to the shared EventManager through Notify. Instance takes an object
 * from SimplePool and resets it with Init. Execute notifies, resets the object again and releases
 * it to the pool, so handlers can read the fields only while Notify runs.
 */
namespace RALNEZO
{
    using System.Collections.Generic;

    public class RecommendedCountRes : IEvent
    {
        public long type;
        public long errorcode;
        public long context;
        public long cnt;
        /// <summary>
        /// This list object lives as long as the instance does. Init empties it with Clear instead
        /// of replacing it, so entries added before a reuse are gone afterwards.
        /// </summary>
        public List<Rewarded> rewarded = new List<Rewarded>();
        public class Rewarded 
        {
            public long id_cnt;
            public long state;
            public string rewardstr;

            /// <summary>
            /// Resets one entry to zero values and an empty rewardstr. The outer Init clears the
            /// list without calling this method.
            /// </summary>
            public void Init()
            {
                id_cnt = 0;
                state = default(long);
                rewardstr = string.Empty;
            }
        }

        public RecommendedCountRes() : base() { }

        public override void Init()
        {
            Singleton<SimplePool<RecommendedCountRes>>.Inst.limit = 0;
            type = 292;
            errorcode = 0;
            context = 0;
            cnt = default(long);
            rewarded.Clear();
        }

        public override void Dispose() { Init(); }

        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            Dispose();
            Singleton<SimplePool<RecommendedCountRes>>.Inst.Release(this);
        }

        public static void EXECUTE()
        {
            var instance = Instance();
            instance.Execute();
        }

        public static RecommendedCountRes Instance()
        {
            var instance = Singleton<SimplePool<RecommendedCountRes>>.Inst.Create();
            instance.Init();
            return instance;
        }

        public static void Register(EventManager.IHandler handler) { Singleton<EventManager>.Inst.Register(typeof(RecommendedCountRes), handler); }

        public static void Unregister(EventManager.IHandler handler) { Singleton<EventManager>.Inst.Unregister(typeof(RecommendedCountRes), handler); }
    }
}
