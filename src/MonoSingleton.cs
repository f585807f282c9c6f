using UnityEngine;

namespace RALNEZO
{
    /// <summary>
    /// Scene singleton: Inst is the one component of type T in the loaded scene, or null.
    /// It goes with its scene.
    /// </summary>
    public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T inst;

        public static T Inst
        {
            get
            {
                if (null == inst)
                {
                    inst = (T)FindObjectOfType(typeof(T));
                }
                return inst;
            }
        }
    }
}
