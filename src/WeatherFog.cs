/*
 * Fog settings for one weather. WeatherControl copies them into RenderSettings and divides density
 * by 1000, so the default 10 becomes 0.01.
 */
using UnityEngine;
using Newtonsoft.Json;

namespace RALNEZO
{
    public class WeatherFog : MonoBehaviour
    {
        [System.Serializable]
        public class Stock
        {
            public bool enable = true;
            [JsonConverter(typeof(ConverterColor))]
            public Color color = Color.white;
            public FogMode mode = FogMode.Exponential;
            public float density = 10f;
            public float nearDistance = 50f;
            public float farDistance = 500f;
        }

        public Stock stock;
    }
}
