using UnityEngine;

namespace RALNEZO.Content.Flyweight
{
    public static partial class ItemAttrib
    {
        /// <summary>
        /// The paint attribute of a decoration item, by the item's id. color is written "r,g,b" (0 to 255).
        /// </summary>
        public class Paint : Item.AttributeEx
        {
            public static PaintPool POOL { get { return TableLoaderSingle<PaintPool>.INST; } }

            public Color color;

            public override void Load(CSVRow row)
            {
                base.Load(row);

                color = ToColor(row);
            }
        }
    }
}
