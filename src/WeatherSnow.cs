/*
 * Snow settings for one weather: enable activates SnowControl's object, and maxSpeedAmp scales how
 * much particle playback speeds up.
 */
using UnityEngine;
using Newtonsoft.Json;

namespace RALNEZO
{
    public class WeatherSnow : MonoBehaviour
    {
        [System.Serializable]
        public class Stock
        {
            public bool enable = false;
            public bool fronzenWindow = false;
            public float maxSpeedAmp = 1f;
        }

        public Stock stock;
    }
}
