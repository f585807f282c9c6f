namespace RALNEZO.Content.Flyweight
{
    /// <summary>
    /// The talk shown before a stage is first played, by the stage's id: who talks and what
    /// (contents, a localize key).
    /// </summary>
    public class Scenario : Entity
    {
        public static ScenarioPool POOL { get { return TableLoaderSingle<ScenarioPool>.INST; } }

        public string npc;
        public string content;

        public override void Load(CSVRow row)
        {
            base.Load(row);

            row.Get("npc", out npc);
            row.Get(Consts.contents, out content);
        }
    }
}
