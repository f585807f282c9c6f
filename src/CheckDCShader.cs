/*
 * Runs one check at Start over this object and every descendant, passing each to CheckShaderName.
 */
using UnityEngine;

namespace RALNEZO
{
    /// <summary>
    /// Warns in the editor log about any material under this object whose shader name does not
    /// start with "RALNEZO".
    /// </summary>
    public class CheckDCShader
        : MonoBehaviour
    {
        private void Start()
        {
            GameObjectEx.Recursive(this.gameObject, CheckShaderName);
        }

        /// <summary>
        /// Reads each renderer's shared materials and skips empty material slots or missing
        /// shaders. Each warning names the object, material, shader and the root object the check
        /// started from.
        /// </summary>
        public void CheckShaderName(GameObject go)
        {
            Renderer renderer = go.renderer;
            if (null != renderer)
            {
                Material[] materials = renderer.sharedMaterials;

                foreach (Material mat in materials)
                {
                    if (null == mat ||
                        null == mat.shader)
                     {
                         continue;
                     }

                    if (!mat.shader.name.StartsWith("RALNEZO"))
                    {
                        string message = string.Format("[RALNEZO][ Name : {0} ], [ Material : {1} ], [ Shader : {2} ]\n[ ParentName : {3} ]",
                            go.name, mat.name, mat.shader.name, this.gameObject.name);
                        RALNEZO.Dev.Log.Warning(message);
                    }
                }
            }
        }
    }
}
