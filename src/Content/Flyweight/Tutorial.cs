namespace RALNEZO.Content.Flyweight
{
    /// <summary>
    /// A step of the tutorial: its type (a TutorialReceiver.TutorialConsts name), who talks and
    /// what (contents, a localize key; content is its text), and the step after it. check_point
    /// marks a step the tutorial can resume from.
    /// </summary>
    public class Tutorial : Entity
    {
        public static TutorialPool POOL { get { return TableLoaderSingle<TutorialPool>.INST; } }

        public string type;
        public string npc;
        public string content { get { return Localize.POOL.Create(contentKey).ToString(); } }
        public string compareID;
        public string contentsID;
        public bool isCheckPoint;
        public Tutorial next;

        private string nextID;
        private string contentKey;

        public override void Load(CSVRow row)
        {
            base.Load(row);

            row.Get(Consts.type, out type);
            row.Get("npc", out npc);
            row.Get(Consts.contents, out contentKey);
            row.Get(Consts.compareID, out compareID);
            row.Get(Consts.contentsID, out contentsID);
            row.Get(Consts.check_point, out isCheckPoint);
            row.Get("next", out nextID);
        }

        public override void Link()
        {
            next = string.IsNullOrEmpty(nextID) ? null : POOL.Get(nextID);
        }
    }
}
