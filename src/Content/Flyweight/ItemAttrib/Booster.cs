using UnityEngine;

namespace RALNEZO.Content.Flyweight
{
    public static partial class ItemAttrib
    {
        /// <summary>
        /// The booster attribute of a decoration item, by the item's id. color is written "r,g,b" (0 to 255).
        /// </summary>
        public class Booster : Item.AttributeEx
        {
            public static BoosterPool POOL { get { return TableLoaderSingle<BoosterPool>.INST; } }

            public Color color;

            public override void Load(CSVRow row)
            {
                base.Load(row);

                color = ToColor(row);
            }
        }
    }
}
