namespace RALNEZO.Content.Flyweight
{
    /// <summary>
    /// The talk shown before a stage is first played, by the stage's id: who talks and what
    /// (contents, a localize key; content is its text).
    /// </summary>
    public class Scenario : Entity
    {
        public static ScenarioPool POOL { get { return TableLoaderSingle<ScenarioPool>.INST; } }

        public string npc;
        private string contentKey;
        public string content { get { return Localize.POOL.Create(contentKey).ToString(); } }

        public override void Load(CSVRow row)
        {
            base.Load(row);

            row.Get("npc", out npc);
            row.Get(Consts.contents, out contentKey);
        }
    }
}
