/*
 * Shows or hides the rain object that hangs under the camera. Set activates it only when a stock
 * exists and its enable flag is set, and deactivates it otherwise.
 */
using UnityEngine;

namespace RALNEZO
{
    public class RainControl : MonoBehaviour
    {
        WeatherRain.Stock stock;

        #region MonoBehaviour

        void Start()
        {
            Evaluation.ASSERT(null != transform.parent.GetComponent<Camera>(), "[DC] please attach to camera");
        }

        #endregion

        public void Set(WeatherRain.Stock newStock)
        {
            stock = newStock;

            if (null == stock)
            {
                gameObject.SetActive(false);
            }
            else
            {
                gameObject.SetActive(stock.enable);
            }
        }
    }
}
