/*
 * Main light settings for one weather: LightControl applies colour, intensity and rotateX as
 * pitch, and WeatherControl turns the LensFlare on or off from lensFlare.
 */
using UnityEngine;
using Newtonsoft.Json;

namespace RALNEZO
{
    public class WeatherLight : MonoBehaviour
    {
        [System.Serializable]
        public class Stock
        {
            public bool lensFlare = false;
            [JsonConverter(typeof(ConverterColor))]
            public Color color = Color.gray;
            [Range(0f, 8f)]
            public float intensity = 1.0f;
            [Range(0f, 90f)]
            public float rotateX = 45f;
        }

        public Stock stock;
    }
}
