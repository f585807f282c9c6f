namespace RALNEZO.Content.Flyweight
{
    /// <summary>
    /// An item of the item table (Table/Server/Item): parts, decorations and in-race items. name
    /// and desc are localize keys.
    /// </summary>
    public class Item : Entity
    {
        public static ItemPool POOL { get { return TableLoaderSingle<ItemPool>.INST; } }

        /// <summary>
        /// The order is the sort order of the item lists.
        /// </summary>
        public enum Type
        {
            Normal,
            Set,
            Speed,
            Accel,
            Crash,
            Boost,
            Handling,
            Grip,
            Stt,
            Additive,
            Paint,
            Decal,
            Light,
            Booster,
        }

        /// <summary>
        /// The decoration attributes of an item (ItemAttrib.Paint, Decal, Light, Booster).
        /// </summary>
        public abstract class AttributeEx : Entity
        {
            /// <summary>
            /// Reads the color column, written "r,g,b" with 0 to 255 each; anything else is white.
            /// </summary>
            protected static UnityEngine.Color ToColor(CSVRow row)
            {
                string text;
                row.Get(Consts.color, out text);

                string[] rgb = text.Split(',');
                int r, g, b;
                if (3 != rgb.Length || !int.TryParse(rgb[0], out r) || !int.TryParse(rgb[1], out g) || !int.TryParse(rgb[2], out b))
                    return UnityEngine.Color.white;

                return new UnityEngine.Color(r / 255f, g / 255f, b / 255f, 1f);
            }
        }

        public Type type { get; private set; }
        public int Class { get; private set; }
        public string NameEng { get; private set; }
        public string Name { get { return Localize.POOL.Create(NameEng).ToString(); } }
        public string Desc { get; private set; }
        public string IconImage { get; private set; }
        public int SellPrice { get; private set; }
        public RALNEZO.Ability.Status Stat;
        public Option.Value? Option { get; private set; }
        public ItemSet ItemSetFly { get; private set; }

        private string optionID;
        private int optionValue;
        private string setID;

        public override void Load(CSVRow row)
        {
            base.Load(row);

            string typeName, name, desc, icon;
            int itemClass, sellPrice;

            row.Get(Consts.type, out typeName);
            row.Get(Consts.Class, out itemClass);
            row.Get(Consts.name, out name);
            row.Get(Consts.desc, out desc);
            row.Get(Consts.icon_image, out icon);
            row.Get(Consts.sell, out sellPrice);
            row.Get(Consts.stat_speed, out Stat.speedAbstract);
            row.Get(Consts.stat_accel, out Stat.accelAbstract);
            row.Get(Consts.stat_crash, out Stat.crashAbstract);
            row.Get(Consts.stat_boost, out Stat.boostAbstract);
            row.Get(Consts.skill, out optionID);
            row.Get(Consts.value, out optionValue);
            row.Get(Consts.setid, out setID);

            type = (Type)System.Enum.Parse(typeof(Type), typeName, true);
            Class = itemClass;
            NameEng = name;
            Desc = desc;
            IconImage = icon;
            SellPrice = sellPrice;
        }

        /// <summary>
        /// An item without an option id has no Option; one without a set id has no ItemSetFly.
        /// </summary>
        public override void Link()
        {
            Option = string.IsNullOrEmpty(optionID) ? (Option.Value?)null : Flyweight.Option.Value.Link(optionID, optionValue);
            ItemSetFly = string.IsNullOrEmpty(setID) ? null : ItemSet.POOL.Get(setID);
        }
    }
}
