/*
 * Builds a recolored icon for a car decoration. SetMask picks a source and mask texture pair and
 * converts the mask into a new HSV-encoded texture. SetIcon then turns the item's color into a hue
 * shift measured from yellow and gives both textures and the HSV numbers to a new material.
 * SetMask must run first, because SetIcon reads the UITexture that it stores. SetDecoAttribute
 * fills a label with one stat bonus, and OnDestroy releases the generated texture and material.
 */
using UnityEngine;
using System.Collections.Generic;
using RALNEZO.Content.Flyweight;

namespace RALNEZO
{
    public class IconMask : MonoBehaviour
    {
        public UILabel decoAttribute;
        public List<Texture> sourceList;
        public List<Texture> maskList;  
        public UILabel decoLabel;

        private Texture sourceTex;
        private Texture maskTexture;    
        private UITexture maskTex;

        private void SetMask(int type, string id)
        {
            if (null == sourceList || null == maskList)
                Dev.Log.Error("vehicle icon Texture is null");

            // Type 9, the value SetIcon maps to Decal, searches for a matching pair; every other
            // type uses the first entries.
            if (type != 9)
            {
                maskTexture = maskList[0];
                sourceTex = sourceList[0];
            }
            else
            {
                for (int i = 0; i < sourceList.Count; ++i)
                {
                    // An entry matches when its name equals id or id contains the text of its
                    // index plus 12, e.g. index 0 matches any id containing "12"; the first match
                    // wins, and with none the pair from the previous call stays.
                    int decalNumber = i + 12;
                    if ((sourceList[i].name.CompareTo(id) == 0) || id.Contains(decalNumber.ToString()))
                    {
                        maskTexture = maskList[i];
                        sourceTex = sourceList[i];
                        break;
                    }
                }
            }

            GetComponent<UITexture>().mainTexture = maskTexture;
            maskTex = GetComponent<UITexture>();
            Texture2D tex = maskTex.mainTexture as Texture2D;
            Texture2D destTex = Allocator.Texture2D(tex.width, tex.height, tex.format, false, false);
			
            // Copies the mask pixel by pixel, storing each pixel's hue, saturation and value in
            // its r, g and b channels; GetPixel needs the mask to be a readable Texture2D.
            for (int i = 0; i < destTex.height; ++i)
            {
                for (int j = 0; j < destTex.width; ++j)
                {
                    Color color = tex.GetPixel(j, i);
                    Color hsvColor = Utility.RGBtoHSV(color);
                    destTex.SetPixel(j, i, hsvColor);
                }
            }
            destTex.Apply();
            // The generated texture replaces the mask on the widget and is released in OnDestroy.
            maskTex.mainTexture = destTex;
        }

        public void SetIcon(int rgb, int typeNum, string id)
        {
            string decoType = string.Empty;
            decoLabel.enabled = false;

            switch (typeNum)
            {
                case 9: decoType = "Decal"; break;
                case 8: decoType = "Paint"; break;
                case 10: decoType = "Light"; break;
                case 11: decoType = "Booster"; break;
            }
            SetMask(typeNum, id);

            Color32 yellow = UnityEngine.Color.yellow;    //for compare default color

            //custom일 경우
            Color current_hsv = Utility.StringColorToColor(rgb, decoType, id);

            Color hsv = Utility.RGBtoHSV(current_hsv);      //for compare custom color;

            int angle = 30;
            // Hues are whole degrees: the item hue's offset from yellow becomes the shift, and a
            // 30 degree window around yellow gives begin and end. For example, if yellow floors to
            // 55 and the item to 10, diff -45 wraps to 315, begin is 25 and end is 85.
            int _s_Hue = Mathf.FloorToInt(Utility.RGBtoHSV(yellow).r * 360);
            int _c_Hue = Mathf.FloorToInt(hsv.r * 360);

            int diff = _c_Hue - _s_Hue;

            int begin = _s_Hue - angle;
            int end = _s_Hue + angle;
            if (diff < 0) { diff += 360; }
            else if (360 < diff) { diff -= 360; }

            if (begin < 0) { begin += 360; }
            else if (360 < begin) { begin -= 360; }

            if (end < 0) { end += 360; }
            else if (360 < end) { end -= 360; }

            // _Begin and _End reach the shader as fractions of a full turn, while _Shift stays in
            // degrees.
            Material mat = Allocator.Material(maskTex.shader);
            mat.SetTexture("_RGBTex", sourceTex);
            mat.SetTexture("_Mask", maskTexture);
            mat.SetFloat("_Shift", diff);
            mat.SetFloat("_Begin", begin / 360f);
            mat.SetFloat("_End", end / 360f);
            mat.SetFloat("_Sat", hsv.g);
            mat.SetFloat("_Bright", hsv.b);

            // The material from the previous call is released before the new one is assigned.
            Allocator.Release(maskTex.material);
            maskTex.material = mat;
        }

        void OnDestroy()
        {
            if (null != maskTex)
            {
                // Releases the HSV texture built in SetMask along with the material set by
                // SetIcon.
                Allocator.Release(maskTex.mainTexture);

                //내부에서 Destroy 처리 하는 것 같음
                Allocator.Release(maskTex.material);
            }

            if (null != sourceList)
            {
                sourceList.Clear();
                sourceList = null;
            }

            if (null != maskList)
            {
                maskList.Clear();
                maskList = null;
            }
        }

        public void SetDecoAttribute(Item itemFly)
        { 
            if (null == itemFly)
            {
                decoAttribute.gameObject.SetActive(false);
                return;
            }
            
            decoAttribute.gameObject.SetActive(true);
            decoAttribute.text = string.Empty;
            
            // Only the first non-zero bonus is shown, checked in the order boost, crash, speed,
            // accel; if all are zero the label stays visible but empty.
            if (itemFly.Stat.boostAbstract != 0)
            {
                decoAttribute.text = string.Format(Content.Flyweight.Localize.POOL.Create("item_boost_desc").ToString()
                                                    + " +{0}", itemFly.Stat.boostAbstract);
            } 
            else if (itemFly.Stat.crashAbstract != 0)
            {
                decoAttribute.text = string.Format(Content.Flyweight.Localize.POOL.Create("item_crash_desc").ToString()
                                                    + " +{0}", itemFly.Stat.crashAbstract);
            }
            else if (itemFly.Stat.speedAbstract != 0)
            {
                decoAttribute.text = string.Format(Content.Flyweight.Localize.POOL.Create("item_speed_desc").ToString()
                                                    + " +{0}", itemFly.Stat.speedAbstract);
            }
            else if (itemFly.Stat.accelAbstract != 0)
            {
                decoAttribute.text = string.Format(Content.Flyweight.Localize.POOL.Create("item_accel_desc").ToString()
                                                    + " +{0}", itemFly.Stat.accelAbstract);
            }
        }
    }
}
