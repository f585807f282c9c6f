namespace RALNEZO.Content.Flyweight
{
    /// <summary>
    /// Maps an id of the decal table to its name.
    /// </summary>
    public class DecalIDHelper : Entity
    {
        public static DecalIDHelperPool POOL { get { return TableLoaderSingle<DecalIDHelperPool>.INST; } }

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
