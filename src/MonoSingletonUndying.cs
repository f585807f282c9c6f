using UnityEngine;

namespace RALNEZO
{
    /// <summary>
    /// Global singleton made on first use: Inst and INST() create its GameObject once and keep it
    /// across scene loads.
    /// </summary>
    public class MonoSingletonUndying<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T inst;

        public static T Inst
        {
            get
            {
                if (null == inst)
                {
                    inst = (T)FindObjectOfType(typeof(T));
                    if (null == inst)
                    {
                        GameObject go = new GameObject(typeof(T).Name);
                        DontDestroyOnLoad(go);
                        inst = go.AddComponent<T>();
                    }
                }
                return inst;
            }
        }

        public static T INST()
        {
            return Inst;
        }
    }
}
