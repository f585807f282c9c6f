namespace RALNEZO.Content.Flyweight
{
    /// <summary>
    /// Maps an id of the decal table to its name.
    /// </summary>
    public class DecalCarIDHelper : Entity
    {
        public static DecalCarIDHelperPool POOL { get { return TableLoaderSingle<DecalCarIDHelperPool>.INST; } }

        public string Name { get; private set; }

        public override void Load(CSVRow row)
        {
            base.Load(row);

            string name;
            row.Get(Consts.name, out name);
            Name = name;
        }
    }
}
