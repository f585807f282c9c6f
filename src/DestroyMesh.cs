using UnityEngine;

namespace RALNEZO
{
    /// <summary>
    /// Put on an object whose MeshFilter holds a mesh made at run time: when the object is
    /// destroyed, the mesh is released through Allocator.
    /// </summary>
    public class DestroyMesh : MonoBehaviour
    {
        public static void Add(MeshFilter filter)
        {
            if (null == filter.GetComponent<DestroyMesh>())
            {
                filter.gameObject.AddComponent<DestroyMesh>();
            }
        }

        private void OnDestroy()
        {
            MeshFilter filter = GetComponent<MeshFilter>();
            if (null != filter)
            {
                Allocator.Release(filter.sharedMesh);
            }
        }
    }
}
