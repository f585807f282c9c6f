using UnityEngine;

namespace RALNEZO
{
    /// <summary>
    /// Global singleton made only by CREATE(): INST is null until then. The GameObject is kept
    /// across scene loads.
    /// </summary>
    public class MonoSingletonUndyingPassive<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T inst;

        public static T INST
        {
            get { return inst; }
        }

        public static T CREATE()
        {
            if (null == inst)
            {
                GameObject go = new GameObject(typeof(T).Name);
                DontDestroyOnLoad(go);
                inst = go.AddComponent<T>();
            }
            return inst;
        }
    }
}
