namespace RALNEZO.Content.Flyweight
{
    /// <summary>
    /// A stage quest: its type (a Define.Quest name) and the value to reach. desc is a localize
    /// key; the type's name is the key of its label.
    /// </summary>
    public class Quest : Entity
    {
        public static QuestPool POOL { get { return TableLoaderSingle<QuestPool>.INST; } }

        public Define.Quest Type { get; private set; }
        public long Value { get; private set; }
        public string TypeString { get { return Localize.POOL.Create(Type.ToString()).ToString(); } }
        public string Desc
        {
            get
            {
                Instance.Localize text = Localize.POOL.Create(descID);
                text.Set("<Etc>", Value.ToString());
                return text.ToString();
            }
        }

        private string descID;

        public override void Load(CSVRow row)
        {
            base.Load(row);

            string type;
            long value;
            row.Get(Consts.type, out type);
            row.Get(Consts.value, out value);
            row.Get(Consts.desc, out descID);

            Type = (Define.Quest)System.Enum.Parse(typeof(Define.Quest), type);
            Value = value;
        }
    }
}
