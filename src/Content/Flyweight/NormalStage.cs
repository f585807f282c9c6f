/*
 * Stores a world map stage. The stage looks up its nation among the normal nations, and at link
 * time it resolves the stage that must be cleared before it.
 */
namespace RALNEZO.Content.Flyweight
{
    /// <summary>
    /// A stage of the world map; req_clear_id names the stage to clear first.
    /// </summary>
    public class NormalStage : IStage
    {
        public static NormalStagePool POOL { get { return TableLoaderSingle<NormalStagePool>.INST; } }

        public NormalStage ReqStageFly { get; private set; }

        private string reqStageID;

        public override void Load(CSVRow row)
        {
            base.Load(row);

            row.Get(Consts.req_clear_id, out reqStageID);
        }

        protected override NormalNation FindNation(string nationID)
        {
            return NormalNation.POOL.Get(nationID);
        }

        public override void Link()
        {
            base.Link();

            // An empty req_clear_id means there is no required stage; an unknown ID asserts in Get
            // and leaves this null.
            ReqStageFly = string.IsNullOrEmpty(reqStageID) ? null : POOL.Get(reqStageID);
        }
    }
}
