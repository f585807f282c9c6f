namespace RALNEZO.Content.Flyweight
{
    /// <summary>
    /// A tip shown while loading: desc is its localize key; clear marks the tips for after a
    /// cleared stage.
    /// </summary>
    public class LoadingTip : Entity
    {
        public static LoadingTipPool POOL { get { return TableLoaderSingle<LoadingTipPool>.INST; } }

        public bool Clear { get; private set; }
        public string Desc { get { return Localize.POOL.Create(descID).ToString(); } }

        private string descID;

        public override void Load(CSVRow row)
        {
            base.Load(row);

            bool clear;
            row.Get(Consts.clear, out clear);
            row.Get(Consts.desc, out descID);
            Clear = clear;
        }
    }
}
