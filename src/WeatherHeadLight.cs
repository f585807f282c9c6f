/*
 * Headlight settings for one weather, passed along by WeatherControl in the WeatherChanged event.
 * The Range attributes limit the inspector sliders to 0–8 for intensity and 0–90 for rotateX.
 */
using UnityEngine;
using Newtonsoft.Json;

namespace RALNEZO
{
    public class WeatherHeadLight : MonoBehaviour
    {
        [System.Serializable]
        public class Stock
        {
            public bool enable = false;
            [JsonConverter(typeof(ConverterColor))]
            public Color color = Color.white;
            public float range = 10f;
            public float spotAngle = 25f;
            [Range(0f, 8f)]
            public float intensity = 1.0f;
            [Range(0f, 90f)]
            public float rotateX = 45f;
            public float height = 1f;
            public float frontDistance = 1f;
        }

        public Stock stock;
    }
}
