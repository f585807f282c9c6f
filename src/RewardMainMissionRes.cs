/*
 * Defines a pooled response message with an error code, a context, a list of Rewarditem records
 * and two reward totals, passed to the shared EventManager. Each Rewarditem describes one item by
 * gid, id, stack, car gid, car slot, upgrade and option value. Instance resets a pooled object,
 * and Execute notifies, resets and releases it.
 */
namespace RALNEZO
{
    using System.Collections.Generic;

    public class RewardMainMissionRes : IEvent
    {
        public long type;
        public long errorcode;
        public long context;
        /// <summary>
        /// This list is cleared, not replaced, on each Init. For example, a response that held
        /// three items has an empty list when Instance next returns it.
        /// </summary>
        public List<Rewarditem> rewarditem = new List<Rewarditem>();
        public long rewardmito;
        public long rewardcash;
        public class Rewarditem 
        {
            public long gid;
            public string id;
            public long stack;
            public long cargid;
            public long carslot;
            public long upgrade;
            public long optionval;

            /// <summary>
            /// Resets one reward entry: every numeric field goes to 0 and id becomes an empty
            /// string.
            /// </summary>
            public void Init()
            {
                gid = default(long);
                id = string.Empty;
                stack = default(long);
                cargid = default(long);
                carslot = default(long);
                upgrade = default(long);
                optionval = default(long);
            }
        }

        public RewardMainMissionRes() : base() { }

        public override void Init()
        {
            Singleton<SimplePool<RewardMainMissionRes>>.Inst.limit = 0;
            type = 256;
            errorcode = 0;
            context = 0;
            // Clear removes the entries without calling Rewarditem.Init on any of them.
            rewarditem.Clear();
            rewardmito = default(long);
            rewardcash = default(long);
        }

        public override void Dispose() { Init(); }

        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            Dispose();
            Singleton<SimplePool<RewardMainMissionRes>>.Inst.Release(this);
        }

        public static void EXECUTE()
        {
            var instance = Instance();
            instance.Execute();
        }

        public static RewardMainMissionRes Instance()
        {
            var instance = Singleton<SimplePool<RewardMainMissionRes>>.Inst.Create();
            instance.Init();
            return instance;
        }

        public static void Register(EventManager.IHandler handler) { Singleton<EventManager>.Inst.Register(typeof(RewardMainMissionRes), handler); }

        public static void Unregister(EventManager.IHandler handler) { Singleton<EventManager>.Inst.Unregister(typeof(RewardMainMissionRes), handler); }
    }
}
