/*
 * Defines a pooled response message with an error code, a context and nested ranking data, passed
 * to the shared EventManager. The data nests three levels. Each Stages entry has a stage id, the
 * player's own distance, score and ranks, and a list of Rankingtypes. Each Rankingtypes holds a
 * list of Ranking rows with rank, nickname, user number, nation and score. Instance resets an
 * object from SimplePool, and Execute notifies, resets and releases it.
 */
namespace RALNEZO
{
    using System.Collections.Generic;

    public class StageRankingRes : IEvent
    {
        public long type;
        public long errorcode;
        public long context;
        public List<Stages> stages = new List<Stages>();
        public class Stages 
        {
            public string stageid;
            public long mydistance;
            public long myscore;
            public long myrankfriend;
            public long myrank;
            /// <summary>
            /// Each Stages object owns its own inner list. When the outer stages list is cleared,
            /// these objects are removed along with their lists.
            /// </summary>
            public List<Rankingtypes> rankingtypes = new List<Rankingtypes>();

            public void Init()
            {
                stageid = string.Empty;
                mydistance = default(long);
                myscore = default(long);
                myrankfriend = default(long);
                myrank = default(long);
                rankingtypes.Clear();
            }
        }

        public class Rankingtypes 
        {
            public List<Ranking> ranking = new List<Ranking>();

            public void Init()
            {
                ranking.Clear();
            }
        }

        public class Ranking 
        {
            public long rank;
            public string nickname;
            public long UserNo;
            public string nation;
            public long score;

            public void Init()
            {
                rank = default(long);
                nickname = string.Empty;
                UserNo = default(long);
                nation = string.Empty;
                score = default(long);
            }
        }

        public StageRankingRes() : base() { }

        public override void Init()
        {
            Singleton<SimplePool<StageRankingRes>>.Inst.limit = 0;
            type = 246;
            errorcode = 0;
            context = 0;
            // Only the outer list is cleared here. The Init methods of Stages, Rankingtypes and
            // Ranking are not called on the removed entries.
            stages.Clear();
        }

        public override void Dispose() { Init(); }

        public override void Execute()
        {
            Singleton<EventManager>.Inst.Notify(this);
            Dispose();
            Singleton<SimplePool<StageRankingRes>>.Inst.Release(this);
        }

        public static void EXECUTE()
        {
            var instance = Instance();
            instance.Execute();
        }

        public static StageRankingRes Instance()
        {
            var instance = Singleton<SimplePool<StageRankingRes>>.Inst.Create();
            instance.Init();
            return instance;
        }

        public static void Register(EventManager.IHandler handler) { Singleton<EventManager>.Inst.Register(typeof(StageRankingRes), handler); }

        public static void Unregister(EventManager.IHandler handler) { Singleton<EventManager>.Inst.Unregister(typeof(StageRankingRes), handler); }
    }
}
