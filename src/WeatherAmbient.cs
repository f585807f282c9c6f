/*
 * Carries a weather's ambient colour, which WeatherControl assigns to RenderSettings.ambientLight;
 * the JSON table stores it through ConverterColor.
 */
using UnityEngine;
using Newtonsoft.Json;

namespace RALNEZO
{
    public class WeatherAmbient : MonoBehaviour
    {
        [System.Serializable]
        public class Stock
        {
            [JsonConverter(typeof(ConverterColor))]
            public Color color = Color.gray;
        }

        public Stock stock;

        public void Start()
        {
        }
    }
}
