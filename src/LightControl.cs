/*
 * Applies a weather's light settings to this object's Light: color and intensity are copied
 * directly, and rotateX becomes the pitch while the current yaw and roll are kept. A null stock
 * leaves the light unchanged.
 */
using UnityEngine;

namespace RALNEZO
{
    public class LightControl : MonoBehaviour
    {
        WeatherLight.Stock stock;

        void OnEnable()
        {
			Evaluation.ASSERT((null != light));
        }

        public void Set(WeatherLight.Stock newStock)
        {
            stock = newStock;

            if (null != stock)
            {
                light.color = stock.color;
                light.intensity = stock.intensity;

                Vector3 euler = transform.eulerAngles;
                euler.x = stock.rotateX;

                Quaternion rotation = Quaternion.Euler(euler);
                transform.rotation = rotation;
            }
        }
    }
}
