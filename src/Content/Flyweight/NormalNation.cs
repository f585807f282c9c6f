namespace RALNEZO.Content.Flyweight
{
    /// <summary>
    /// A nation of the world map (Table/Server/WorldList rows of type normal). name is a localize
    /// key.
    /// </summary>
    public class NormalNation : Entity
    {
        public static NormalNationPool POOL { get { return TableLoaderSingle<NormalNationPool>.INST; } }

        public string NameID { get; private set; }
        public string Name { get { return Localize.POOL.Create(NameID).ToString(); } }
        public string Type { get; private set; }

        public override void Load(CSVRow row)
        {
            base.Load(row);

            string name, type;
            row.Get(Consts.nation_name, out name);
            row.Get(Consts.type, out type);

            NameID = name;
            Type = type;
        }
    }
}
