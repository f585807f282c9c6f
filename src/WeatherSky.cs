/*
 * Sky dome texture and tint for one weather, applied by SkyControl; custom converters read and
 * write both fields in the JSON table.
 */
using UnityEngine;
using Newtonsoft.Json;

namespace RALNEZO
{
    public class WeatherSky : MonoBehaviour
    {
        [System.Serializable]
        public class Stock
        {
            [JsonConverter(typeof(ConverterSkyTexture))]
            public Texture2D texture = null;
            [JsonConverter(typeof(ConverterColor))]
            public Color color = Color.white;
        }

        public Stock stock;
    }
}
