namespace RALNEZO.Content.Flyweight
{
    /// <summary>
    /// A parts set: a row of four parts of one set gives its option.
    /// </summary>
    public class ItemSet : Entity
    {
        public static ItemSetPool POOL { get { return TableLoaderSingle<ItemSetPool>.INST; } }

        public Option.Value? Option { get; private set; }

        private string optionID;
        private int optionValue;

        public override void Load(CSVRow row)
        {
            base.Load(row);

            row.Get(Consts.skill, out optionID);
            row.Get(Consts.value, out optionValue);
        }

        public override void Link()
        {
            Option = Flyweight.Option.Value.Link(optionID, optionValue);
        }
    }
}
