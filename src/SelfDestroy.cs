using UnityEngine;

namespace RALNEZO
{
    /// <summary>
    /// Destroys its GameObject lifeTime seconds after it starts (markers, pop-up texts). The
    /// lifetime may be set after AddComponent or Instantiate, before the first frame.
    /// </summary>
    public class SelfDestroy : MonoBehaviour
    {
        public float lifeTime;

        void Start()
        {
            Destroy(gameObject, lifeTime);
        }
    }
}
