using UnityEngine;

namespace RALNEZO
{
    /// <summary>
    /// Put on an object whose renderers (or UITexture) hold material instances made at run time:
    /// when the object is destroyed, those materials are released through Allocator.
    /// </summary>
    public class DestroyMaterial : MonoBehaviour
    {
        public string tagName = string.Empty;

        public static void Add(Component component, string tag)
        {
            Add(component.gameObject, tag);
        }

        public static void Add(GameObject go, string tag)
        {
            DestroyMaterial destroyer = go.GetComponent<DestroyMaterial>();
            if (null == destroyer)
            {
                destroyer = go.AddComponent<DestroyMaterial>();
            }
            destroyer.tagName = tag;
        }

        private void OnDestroy()
        {
            foreach (Renderer renderer in GetComponents<Renderer>())
            {
                foreach (Material material in renderer.sharedMaterials)
                {
                    Allocator.Release(material);
                }
            }
            UITexture texture = GetComponent<UITexture>();
            if (null != texture)
            {
                Allocator.Release(texture.material);
            }
        }
    }
}
