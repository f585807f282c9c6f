using UnityEngine;

namespace RALNEZO
{
    /// <summary>
    /// Put on an object whose MeshFilter holds a mesh made at run time: when the object is
    /// destroyed, the mesh it was put on for is released through Allocator. A copy of the object
    /// (Instantiate) shares that mesh and releases nothing: the field is not serialized.
    /// </summary>
    public class DestroyMesh : MonoBehaviour
    {
        Mesh mesh;

        public static void Add(MeshFilter filter)
        {
            DestroyMesh destroyer = filter.GetComponent<DestroyMesh>();
            if (null == destroyer)
            {
                destroyer = filter.gameObject.AddComponent<DestroyMesh>();
            }
            destroyer.mesh = filter.sharedMesh;
        }

        private void OnDestroy()
        {
            Allocator.Release(mesh);
        }
    }
}
