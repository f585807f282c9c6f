namespace RALNEZO.Content.Flyweight
{
    /// <summary>
    /// A server error code and the key of its text in the packet result table.
    /// </summary>
    public class PacketError : Entity
    {
        public static PacketErrorPool POOL { get { return TableLoaderSingle<PacketErrorPool>.INST; } }

        public string Desc { get; private set; }

        public override void Load(CSVRow row)
        {
            string code, desc;
            row.Get(Consts.result_id, out code);
            row.Get(Consts.result_desc, out desc);

            SetID(code);
            Desc = desc;
        }
    }
}
