/*
 * Replaces a UITexture's image with a grayscale hue map: each pixel of the original Texture2D goes
 * through RGBtoHSV into a new texture of the same size and format, without mipmaps. The source
 * must be a readable Texture2D.
 */
using UnityEngine;

namespace RALNEZO
{
    public class Hue : MonoBehaviour
    {

        private struct HsvColor
        {
            public float h;
            public float s;
            public float v;
        }

        private Texture2D sourceTex;
        private UITexture uiTexture;

        void Awake()
        {
            uiTexture = GetComponent<UITexture>();
            sourceTex = uiTexture.mainTexture as Texture2D;

            Texture2D tex = new Texture2D(sourceTex.width, sourceTex.height, sourceTex.format, false);

            for (int y = 0; y < tex.height; y++)
            {
                for (int x = 0; x < tex.width; x++)
                {
                    Color col = sourceTex.GetPixel(x, y);
                    Color newcolor = RGBtoHSV(col);

                    tex.SetPixel(x, y, newcolor);
                }
            }
            tex.Apply();
            uiTexture.mainTexture = tex;
        }

        public Color RGBtoHSV(Color source)
        {
            // Channels are floored to 0-255; the clamp's bound of 256 is never reached, because a
            // channel of 1 gives 255.
            float max = 255.0f;
            Color ret = new Color();

            ret.r = Mathf.Clamp(Mathf.FloorToInt(source.r * max), 0, 256);
            ret.g = Mathf.Clamp(Mathf.FloorToInt(source.g * max), 0, 256);
            ret.b = Mathf.Clamp(Mathf.FloorToInt(source.b * max), 0, 256);

            HsvColor hsvData;

            float min = (ret.r < ret.g) ? ((ret.r < ret.b) ? ret.r : ret.b) : ((ret.g < ret.b) ? ret.g : ret.b);
            float max2 = (ret.r > ret.g) ? ((ret.r > ret.b) ? ret.r : ret.b) : ((ret.g > ret.b) ? ret.g : ret.b);

            hsvData.v = max2;
            // Black returns black, and so below does any gray, since a saturation of 0 leaves the
            // hue undefined.
            if (hsvData.v == 0)
            {
                hsvData.h = 0;
                hsvData.s = 0;
                return new Color(hsvData.h / max, hsvData.h / max, hsvData.h / max);
            }

            hsvData.s = (Mathf.FloorToInt(max * (max2 - min) / hsvData.v));

            if (hsvData.s == 0)
            {
                hsvData.h = 0;
                return new Color(hsvData.h / max, hsvData.h / max, hsvData.h / max);
            }

            // Hue uses a 0-255 wheel with red centred on 0, green on 85 and blue on 171, each
            // about 43 either side; negative red hues wrap, so (255, 0, 128) gives -21.6, then
            // 234.4.
            if (max2 == ret.r)
            {
                hsvData.h = (0 + 43 * (ret.g - ret.b) / (max2 - min));
                if (hsvData.h < 0)
                {
                    hsvData.h += 256;
                }
            }
            else if (max2 == ret.g)
            {
                hsvData.h = (85 + 43 * (ret.b - ret.r) / (max2 - min));
            }
            else
            {
                hsvData.h = (171 + 43 * (ret.r - ret.g) / (max2 - min));
            }

            // Only the hue is kept, written to all three channels as h/255; pure green gives
            // 85/255, about 0.33.
            return new Color(hsvData.h / max, hsvData.h / max, hsvData.h / max);
        }


    }
}
