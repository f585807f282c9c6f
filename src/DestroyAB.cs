/*
 * On creation, has the asset manager, if present, destroy and reload all asset bundles, then
 * destroys its own GameObject.
 */
using UnityEngine;

namespace RALNEZO
{
    public class DestroyAB : MonoBehaviour
    {
        void Awake()
        {
            if (null != AssetManager.INST)
            {
                AssetManager.INST.DestroyAllABAndReload();
            }
            Destroy(gameObject);
        }
    }
}
