using System.Collections.Generic;
using UnityEngine;

namespace RALNEZO
{
    /// <summary>
    /// The in-game scene's traffic: the head light prefabs that traffic cars put on, and the traffic
    /// cars on the road; WithDraw takes one off the road.
    /// </summary>
    public class TrafficManager : MonoBehaviour
    {
        public static TrafficManager Inst = null;

        public GameObject leftLight;
        public GameObject rightLight;

        private readonly List<GameObject> traffics = new List<GameObject>();

        public uint CurTrafficCount
        {
            get { return (uint)traffics.Count; }
        }

        private void Awake()
        {
            Inst = this;
        }

        private void OnDestroy()
        {
            if (this == Inst)
            {
                Inst = null;
            }
        }

        /// <summary>Puts a traffic car on the road.</summary>
        public void Deploy(GameObject traffic)
        {
            traffics.Add(traffic);
        }

        public void WithDraw(GameObject traffic)
        {
            traffics.Remove(traffic);
            Destroy(traffic);
        }
    }
}
