using System.Collections.Generic;
using UnityEngine;

namespace RALNEZO.Content.Flyweight
{
    /// <summary>
    /// The decal stickers of one car: by decal, the position of each of its stickers. A row of the
    /// decal table is one sticker (DecalPosInfo); the pool gathers them into DecalList.
    /// </summary>
    public class DecalInfo : Entity
    {
        public struct DecalPos
        {
            public string stickerName;
            /// <summary>
            /// Area of the car's decal texture (0 to 5).
            /// </summary>
            public int decalPart;
            public Vector2 flip;
            public Vector2 scale;
            public float rotation;
            public Vector2 translate;
        }

        public DecalPos DecalPosInfo;
        public Dictionary<string, DecalPos[]> DecalList { get; private set; }

        /// <summary>
        /// Vectors are written "x,y".
        /// </summary>
        public override void Load(CSVRow row)
        {
            row.Get(Consts.stickerName, out DecalPosInfo.stickerName);
            row.Get(Consts.stickerPart, out DecalPosInfo.decalPart);
            row.Get(Consts.rotation, out DecalPosInfo.rotation);
            DecalPosInfo.flip = ToVector2(row, Consts.flip);
            DecalPosInfo.scale = ToVector2(row, Consts.scale);
            DecalPosInfo.translate = ToVector2(row, Consts.translate);
        }

        public void Load(Dictionary<string, DecalPos[]> decalList)
        {
            DecalList = decalList;
        }

        public override void Dispose()
        {
            if (null != DecalList)
            {
                DecalList.Clear();
                DecalList = null;
            }
        }

        private static Vector2 ToVector2(CSVRow row, string column)
        {
            string text;
            row.Get(column, out text);

            string[] xy = text.Split(',');
            float x = 0f, y = 0f;
            if (2 == xy.Length)
            {
                float.TryParse(xy[0], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out x);
                float.TryParse(xy[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out y);
            }
            return new Vector2(x, y);
        }
    }
}
