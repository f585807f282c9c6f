using UnityEngine;

namespace RALNEZO.Content.Flyweight
{
    public static partial class ItemAttrib
    {
        /// <summary>
        /// The decal attribute of a decoration item, by the item's id. color is written "r,g,b" (0 to 255).
        /// </summary>
        public class Decal : Item.AttributeEx
        {
            public static DecalPool POOL { get { return TableLoaderSingle<DecalPool>.INST; } }

            public Color color;

            public string texture;
            public string ItemTexture { get { return texture; } }

            public override void Load(CSVRow row)
            {
                base.Load(row);

                color = ToColor(row);
                row.Get(Consts.texture, out texture);
            }
        }
    }
}
