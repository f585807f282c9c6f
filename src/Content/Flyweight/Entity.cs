namespace RALNEZO.Content.Flyweight
{
    /// <summary>
    /// A row of a table pool: read from its CSVRow (the id column by default), linked to the rows
    /// of other tables once every table is read, and let go with its pool.
    /// </summary>
    public abstract class Entity : IFlyweight
    {
        public string ID { get; protected set; }
        public int IDNum { get; protected set; }

        public virtual void Load(CSVRow row)
        {
            string id;
            row.Get(Consts.id, out id);
            SetID(id);
        }

        public virtual void Link() { }

        public virtual void Dispose() { }

        protected void SetID(string id)
        {
            ID = id;

            int begin = id.Length;
            while (0 < begin && char.IsDigit(id[begin - 1]))
                --begin;

            int num = 0;
            int.TryParse(id.Substring(begin), out num);
            IDNum = num;
        }
    }
}
