/*
 * Rain toggle for one weather; RainControl activates its object only when enable is set.
 */
using UnityEngine;
using Newtonsoft.Json;

namespace RALNEZO
{
    public class WeatherRain : MonoBehaviour
    {
        [System.Serializable]
        public class Stock
        {
            public bool enable = false;
        }

        public Stock stock;
    }
}
