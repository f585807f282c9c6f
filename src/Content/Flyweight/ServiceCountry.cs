namespace RALNEZO.Content.Flyweight
{
    /// <summary>
    /// A country the game is served in, by its code: name and flag image.
    /// </summary>
    public class ServiceCountry : Entity
    {
        public static ServiceCountryPool Pool { get { return TableLoaderSingle<ServiceCountryPool>.INST; } }

        public string Name { get; private set; }
        public string Image { get; private set; }

        public override void Load(CSVRow row)
        {
            base.Load(row);

            string name, image;
            row.Get(Consts.name, out name);
            row.Get(Consts.image, out image);

            Name = name;
            Image = image;
        }
    }
}
