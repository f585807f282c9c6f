using UnityEngine;

namespace RALNEZO.Content.Flyweight
{
    public static partial class ItemAttrib
    {
        /// <summary>
        /// The light attribute of a decoration item, by the item's id. color is written "r,g,b" (0 to 255).
        /// </summary>
        public class Light : Item.AttributeEx
        {
            public static LightPool POOL { get { return TableLoaderSingle<LightPool>.INST; } }

            public Color color;

            public override void Load(CSVRow row)
            {
                base.Load(row);

                color = ToColor(row);
            }
        }
    }
}
