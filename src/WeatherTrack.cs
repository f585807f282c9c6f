/*
 * Track material for one weather. It is optional in the JSON table, and WeatherControl forwards it
 * in WeatherChanged.
 */
using UnityEngine;
using Newtonsoft.Json;

namespace RALNEZO
{
    public class WeatherTrack : MonoBehaviour
    {
        [System.Serializable]
        public class Stock
        {
            [JsonConverter(typeof(ConverterMaterial))]
            public Material material = null;
        }

        public Stock stock;
    }
}
