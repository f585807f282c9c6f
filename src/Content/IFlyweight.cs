namespace RALNEZO.Content
{
    /// <summary>
    /// One row of a table, shared by every instance that points at it. ID is the row's key and
    /// IDNum the number at the key's end ("stage_012" gives 12; no number gives 0).
    /// </summary>
    public abstract class IFlyweight : IContent
    {
        public string ID { get; protected set; }
        public int IDNum { get; protected set; }

        public virtual void Load(CSVRow row)
        {
            string id;
            row.Get("id", out id);
            SetID(id);
        }

        /// <summary>
        /// Runs once every table is loaded, to reach the rows of other tables.
        /// </summary>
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
