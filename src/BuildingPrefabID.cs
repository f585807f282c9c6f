/*
 * Marks a pooled building with its prefab id for BuildingPool.
 */
namespace RALNEZO
{
    public class BuildingPrefabID : UnityEngine.MonoBehaviour
    {
        public int id;
    }
}
