namespace RALNEZO.Content.Flyweight
{
    /// <summary>
    /// One row of the localize tables (Table/Localize/Local_*): a key and its text in each
    /// language. Localize.POOL.Create(key) gives the text to show (Instance.Localize).
    /// </summary>
    public class Localize : Entity
    {
        public static LocalizePool POOL { get { return TableLoaderSingle<LocalizePool>.INST; } }

        public string Eng { get; private set; }
        public string Kor { get; private set; }
        public string Chi { get; private set; }

        public override void Load(CSVRow row)
        {
            base.Load(row);

            string eng, kor, chi;
            row.Get(Consts.eng, out eng);
            row.Get(Consts.kor, out kor);
            row.Get(Consts.chi, out chi);

            Eng = eng;
            Kor = kor;
            Chi = chi;
        }

        /// <summary>
        /// The text in BinaryProperty.language; an empty one falls back to English.
        /// </summary>
        public override string ToString()
        {
            string text;
            switch (BinaryProperty.language)
            {
                case Consts.kor: text = Kor; break;
                case Consts.chi: text = Chi; break;
                default: text = Eng; break;
            }
            return string.IsNullOrEmpty(text) ? Eng : text;
        }
    }
}
