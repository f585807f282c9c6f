/*
 * Holds inspector-editable landmark placement values (angle, distance, size and heights) plus a
 * per-weather tint looked up by name.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace RALNEZO
{
    public class Landmark : MonoBehaviour
    {
        [System.Serializable]
        public class ColorPair
        {
            public string nick = "DayFine";
            public Color color = Color.white;
        }

        public string nickName = string.Empty;

        public Texture2D texture = null;    // this is for editor, not for sets.
        public Texture2D mask = null;
        /// <summary>
        /// Range only limits the inspector slider; values set from code are not clamped.
        /// </summary>
        [Range(0, 360)]     public float angle = 0;
        [Range(0, 1000)]    public float distance = 200;
        [Range(0, 1000)]    public float width = 100;
        [Range(-500, 1000)] public float height = 200;
        [Range(-500, 1000)] public float skyLineHeight = 300;

        public List<ColorPair> colors = new List<ColorPair>();

        /// <summary>
        /// Scans the list and returns the first pair whose nick equals weatherName exactly, case
        /// included. With duplicate nicks the earlier pair wins, and an unknown name or an empty
        /// list gives white.
        /// </summary>
        public Color GetColor(string weatherName)
        {
            foreach(ColorPair pair in colors)
            {
                if(string.Compare(pair.nick, weatherName, false) == 0)
                {
                    return pair.color;
                }
            }
            return Color.white;
        }
    }

    public class LandmarkFactory : MonoBehaviour
    {
    }
}
