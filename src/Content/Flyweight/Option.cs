namespace RALNEZO.Content.Flyweight
{
    /// <summary>
    /// One ability option: its type names the RALNEZO.Ability.Type, desc is the localize key of its
    /// text ("&lt;Etc&gt;" takes the value).
    /// </summary>
    public class Option : Entity
    {
        public static OptionPool POOL { get { return TableLoaderSingle<OptionPool>.INST; } }

        /// <summary>
        /// An option with its amount, as a row of another table names it (option id + value).
        /// </summary>
        public struct Value
        {
            public Option optionFly;
            public int value;

            /// <summary>
            /// An empty id gives no option (optionFly null); an unknown id asserts.
            /// </summary>
            public static Value Link(string optionID, int value)
            {
                Value result = new Value();
                result.value = value;

                if (false == string.IsNullOrEmpty(optionID))
                {
                    result.optionFly = POOL.Get(optionID);
                }
                return result;
            }

            /// <summary>
            /// The option's text with its amount; no option gives an empty text.
            /// </summary>
            public static implicit operator Instance.Localize(Value info)
            {
                Instance.Localize text = Localize.POOL.Create(null == info.optionFly ? string.Empty : info.optionFly.Desc);
                text.Set("<Etc>", info.value.ToString());
                return text;
            }

            public override string ToString()
            {
                return ((Instance.Localize)this).ToString();
            }
        }

        /// <summary>
        /// Adds a stat option (Speed, Accel, Crash, Boost, AllStat) to a stat; other options add
        /// nothing.
        /// </summary>
        public static void AddStat(Value info, ref RALNEZO.Ability.Status stat)
        {
            if (null == info.optionFly)
                return;

            RALNEZO.Ability.Type type = info.optionFly.Type;
            bool all = RALNEZO.Ability.Type.AllStat == type;

            if (all || RALNEZO.Ability.Type.Speed == type) stat.speedAbstract += info.value;
            if (all || RALNEZO.Ability.Type.Accel == type) stat.accelAbstract += info.value;
            if (all || RALNEZO.Ability.Type.Crash == type) stat.crashAbstract += info.value;
            if (all || RALNEZO.Ability.Type.Boost == type) stat.boostAbstract += info.value;
        }

        public RALNEZO.Ability.Type Type { get; private set; }
        public string Desc { get; private set; }

        public override void Load(CSVRow row)
        {
            base.Load(row);

            string type;
            string desc;
            row.Get(Consts.type, out type);
            row.Get(Consts.desc, out desc);

            Type = (RALNEZO.Ability.Type)System.Enum.Parse(typeof(RALNEZO.Ability.Type), type);
            Desc = desc;
        }
    }
}
