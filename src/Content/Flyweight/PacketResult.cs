/*
 * Holds the English, Korean and Chinese texts of one server result row, keyed by the row's ID.
 */
namespace RALNEZO.Content.Flyweight
{
    /// <summary>
    /// The text of a server result (Table/Localize/Local_PacketResult) in each language.
    /// </summary>
    public class PacketResult : Entity
    {
        public static PacketResultPool POOL { get { return TableLoaderSingle<PacketResultPool>.INST; } }

        public string Eng { get; private set; }
        public string Kor { get; private set; }
        public string Chi { get; private set; }

        public override void Load(CSVRow row)
        {
            // Keeps all three texts and picks no language, unlike Localize.ToString.
            base.Load(row);

            string eng, kor, chi;
            row.Get(Consts.eng, out eng);
            row.Get(Consts.kor, out kor);
            row.Get(Consts.chi, out chi);

            Eng = eng;
            Kor = kor;
            Chi = chi;
        }
    }
}
