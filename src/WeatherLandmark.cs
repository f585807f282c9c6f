/*
 * Holds the landmark prefabs that LandmarkControl.Set found for a weather; Set refills the list
 * every time, and it stays out of the JSON.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace RALNEZO
{
    public class WeatherLandmark : MonoBehaviour
    {
        [System.Serializable]
        public class Stock
        {
            public List<GameObject> landmarks = new List<GameObject>();
        }

        public Stock stock;
    }
}
